namespace FenveTor.IxvoRa.Meridian.Client
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using FenveTor.IxvoRa.Meridian.Server;
    using FenveTor.IxvoRa.Interop.AMEdm;
    using FenveTor.IxvoRa.Interop.AMEdmUI;

    /// <summary>
    /// Represents an instance of a client object extender.
    /// </summary>
    public class BCObjectExtender : DisposableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BCObjectExtender"/> class.
        /// </summary>
        /// <exception cref="NotSupportedException">Always.</exception>
        [Obsolete("The default constructor is deprecated. Use the parameterized constructor of the \"BCObjectExtender\" class.", true)]
        public BCObjectExtender()
            : base(null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCObjectExtender"/> class that extends the specified repository object.
        /// </summary>
        /// <param name="objectToExtend">The repository object to extend.</param>
        /// <exception cref="InvalidCastException">The client extension of the <paramref name="objectToExtend"/> object is not registered.</exception>
        public BCObjectExtender(BCRepositoryObject objectToExtend)
            : this(objectToExtend, default(BCServiceProvider), default(IWin32Window))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCObjectExtender"/> class that extends the specified repository object using the given services.
        /// </summary>
        /// <param name="objectToExtend">The repository object to extend.</param>
        /// <param name="services">The services exposed by the object extender.</param>
        /// <exception cref="InvalidCastException">The client extension of the <paramref name="objectToExtend"/> object is not registered.</exception>
        public BCObjectExtender(BCRepositoryObject objectToExtend, BCServiceProvider services)
            : this(objectToExtend, services, default(IWin32Window))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCObjectExtender"/> class that extends the specified repository object using the given services and parent window.
        /// </summary>
        /// <param name="objectToExtend">The repository object to extend.</param>
        /// <param name="services">The services exposed by the object extender.</param>
        /// <param name="owner">The owner window to use as a parent for any window type that the object could display.</param>
        /// <exception cref="InvalidCastException">The client extension of the <paramref name="objectToExtend"/> object is not registered.</exception>
        public BCObjectExtender(BCRepositoryObject objectToExtend, BCServiceProvider services, IWin32Window owner)
            : this(createTracedComInstance(objectToExtend), objectToExtend, services, owner)
        {
        }

        /// <summary>
        /// Shared target of the public constructors. The COM instance is created first, in the
        /// chained call, so the base wrapper owns it before Init runs. If Init throws, the base has
        /// already taken the wrapped object.
        /// </summary>
        private BCObjectExtender(IAMObjectExtender objectToWrap, BCRepositoryObject objectToExtend, BCServiceProvider services, IWin32Window owner)
            : base(objectToWrap)
        {
            // Kept even though Init only needs the underlying object, so ExtendedObject can return
            // the wrapper that callers passed in.
            this._extendedObject = objectToExtend;
            this._theObjectExtender = objectToWrap;
            // Init is the only place the extender learns its target object, owner window and
            // services. A null services provider passes null through, and the owner is reduced to
            // a handle by Utils.GetOwnerHandle.
            this._theObjectExtender.Init(this._extendedObject != null ? this._extendedObject.UnderlyingObject : null, Utils.GetOwnerHandle(owner), services != null ? services.TheServiceProvider : null);
        }

        private static IAMObjectExtender createTracedComInstance(BCRepositoryObject anObject)
        {
            // Checked here because the chained constructor call runs before any constructor body,
            // so this is the earliest point a null object can be caught.
            if (anObject == null)
            {
                throw new ArgumentNullException("anObject");
            }

            // The raw extender is wrapped in a tracing proxy bound to the repository's
            // ObjectTracer, so every call through IAMObjectExtender goes through the interceptor.
            // The repository comes from the extended object, which is why a null object must be
            // rejected first.
            return (IAMObjectExtender)ComInterceptor.GetWrapper(
                                        new AMObjectExtenderClass(),
                                        typeof(IAMObjectExtender),
                                        anObject.Repository.ObjectTracer,
                                        true
                                    );
        }
        #region Overrides of Component Object Model Wrapper
        /// <summary>
        /// Detaches the extender from the extended object before releasing it.
        /// </summary>
        protected override void OnDispose()
        {
            // Detaching needs a live extender, because TheObjectExtender throws once the instance
            // is disposed, so a repeated dispose skips straight to the base.
            if (!this.IsDisposed)
            {
                // Calling Init with a null object, the handle for no owner and no services clears
                // the extender's references before the base releases the COM object. This order
                // must not be swapped.
                this.TheObjectExtender.Init(null, Utils.GetOwnerHandle(null), null);
            }
            base.OnDispose();
        }
        #endregion
        #region Extender specific members
        private readonly IAMObjectExtender _theObjectExtender;
        internal IAMObjectExtender TheObjectExtender
        {
            get
            {
                // Every public operation passes through this check, so any call after Dispose
                // throws instead of reaching a released COM object.
                this.ThrowIfDisposed();
                return this._theObjectExtender;
            }
        }
        /// <summary>
        /// Queried again on every access rather than cached, so each call pays for a
        /// QueryInterface. Every member routed through it also inherits the disposed check from
        /// TheObjectExtender.
        /// </summary>
        private IAMObjectExtenderEx3 theObjectExtenderEx
        {
            get
            {
                // Only the Ex3 interface exposes AfterInvoke, the wizard, the print, redline and
                // replace-content notifications, file-name calculation and type changes. The base
                // interface covers only delete, BeforeInvoke and rename.
                return Utils.QueryInterface<IAMObjectExtenderEx3>(this.TheObjectExtender);
            }
        }

        private readonly BCRepositoryObject _extendedObject;
        /// <summary>
        /// Gets the repository object extended by this instance.
        /// </summary>
        public BCRepositoryObject ExtendedObject
        {
            get
            {
                return this._extendedObject;
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <exception cref="NotSupportedException">Always.</exception>
        [Obsolete("This method is deprecated. Use the parameterized constructor of the \"BCObjectExtender\" class.", true)]
        public void Init()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Notifies the extender that the delete operation (passed to <see cref="BeforeDelete"/>) has been performed on the extended object.
        /// </summary>
        public void AfterDelete()
        {
            this.TheObjectExtender.AfterDelete();
        }
        /// <summary>
        /// Notifies the extender that the object has been invoked with the null verb.
        /// </summary>
        /// <remarks>
        /// See the remarks in <see cref="AfterInvoke(string)"/> for the exact meaning of invoking an object with the null verb.
        /// </remarks>
        public void AfterInvoke()
        {
            // The null verb is passed as an empty string, not as a null reference.
            this.AfterInvoke(string.Empty);
        }
        /// <summary>
        /// Notifies the extender that the execution of the specified verb has been performed on the extended object.
        /// </summary>
        /// <param name="verb">The context menu verb to execute, or the <see cref="String.Empty">null</see> verb.</param>
        /// <remarks>
        /// <para>By convention, invoking an object is equivalent to performing its default action, which in Meridian means:</para>
        /// <list type="bullet">
        /// <item>displaying the file associated with the object if the object is a document; in this case, the null verb is mapped to the "Open" verb that can also be named explicitly;</item>
        /// <item>displaying a Windows Explorer window if the object is a folder; this toolbar button is sometimes known as the "Go" button.</item>
        /// </list>
        /// </remarks>
        public void AfterInvoke(string verb)
        {
            // Unlike BeforeInvoke, this goes through the Ex3 interface, so the two halves of an
            // invoke use different COM interfaces.
            theObjectExtenderEx.AfterInvoke(verb);
        }
        /// <summary>
        /// Notifies the extender that the extended object is about to be deleted.
        /// </summary>
        public void BeforeDelete()
        {
            this.TheObjectExtender.BeforeDelete();
        }
        /// <summary>
        /// Notifies the extender that the object is about to be invoked with the specified verb.
        /// </summary>
        /// <param name="verb">The context menu verb to execute, or the <see cref="String.Empty">null</see> verb.</param>
        public void BeforeInvoke(string verb)
        {
            this.TheObjectExtender.BeforeInvoke(verb);
        }
        /// <summary>
        /// Notifies the extender that the extended object is about to be renamed to the specified displayed name.
        /// </summary>
        /// <param name="newDisplayName">The new name of the extended object; <see cref="String.Empty">null</see> is acceptable only if the renaming does not occur.</param>
        public void Rename(string newDisplayName)
        {
            this.TheObjectExtender.Rename(newDisplayName);
        }
        /// <summary>
        /// Runs the new wizard on the selected object.
        /// </summary>
        /// <returns>0 if the new operation was canceled, 1 if it completed successfully.</returns>
        public NewDocFlags RunNewWizard()
        {
            return RunNewWizard(null, null, NewDocFlags.None);
        }
        /// <summary>
        /// Runs the new wizard on the selected object, using the specified name.
        /// </summary>
        /// <param name="displayName">The initial name to display in the wizard.</param>
        /// <returns>0 if the new operation was canceled, 1 if it completed successfully.</returns>
        public NewDocFlags RunNewWizard(string displayName)
        {
            return RunNewWizard(displayName, null, NewDocFlags.None);
        }
        /// <summary>
        /// Runs the new wizard on the selected object, using the specified name and in the specified folder.
        /// </summary>
        /// <param name="displayName">The initial name to display in the wizard.</param>
        /// <param name="parentFolder">The folder in which the new object will be created; or <see cref="String.Empty">null</see> for the default folder or a folder chooser.</param>
        /// <returns>0 if the new operation was canceled, 1 if it completed successfully.</returns>
        public NewDocFlags RunNewWizard(string displayName, BCFolder parentFolder)
        {
            return RunNewWizard(displayName, parentFolder, NewDocFlags.None);
        }
        /// <summary>
        /// Runs the new wizard on the selected object, using the specified name, folder and flags.
        /// </summary>
        /// <param name="displayName">The initial name to display in the wizard.</param>
        /// <param name="parentFolder">The folder in which the new object will be created; or <see cref="String.Empty">null</see> for the default folder or a folder chooser.</param>
        /// <param name="oldFlags">Legacy flags whose exact purpose is obscure.</param>
        /// <returns>0 if the new operation was canceled, 1 if it completed successfully.</returns>
        public NewDocFlags RunNewWizard(string displayName, BCFolder parentFolder, NewDocFlags oldFlags)
        {
            // The wizard result comes back as an int and is cast straight to NewDocFlags, so
            // values outside the enum's declared members pass through unchanged. A null folder is
            // passed as null.
            return (NewDocFlags)theObjectExtenderEx.RunNewWizardEx(displayName, parentFolder != null ? parentFolder.TheFolder : null, (int)oldFlags);
        }
        /// <summary>
        /// Notifies the extender that the edit redlines operation on the extended object has succeeded.
        /// </summary>
        public void AfterEditRedline()
        {
            theObjectExtenderEx.AfterEditRedline();
        }
        /// <summary>
        /// Notifies the extender that the print operation on the extended object has succeeded.
        /// </summary>
        public void AfterPrint()
        {
            theObjectExtenderEx.AfterPrint();
        }
        /// <summary>
        /// Notifies the extender that the content of the object has been replaced with a file.
        /// </summary>
        /// <param name="filePath">The file path of the new content.</param>
        public void AfterReplaceContent(string filePath)
        {
            theObjectExtenderEx.AfterReplaceContent(filePath);
        }
        /// <summary>
        /// Notifies the extender that the extended object is about to be edited with redlines.
        /// </summary>
        public void BeforeEditRedline()
        {
            theObjectExtenderEx.BeforeEditRedline();
        }
        /// <summary>
        /// Notifies the extender that the extended object is about to be printed.
        /// </summary>
        public void BeforePrint()
        {
            // A plain call counts as a real print, not a preview.
            BeforePrint(false);
        }
        /// <summary>
        /// Notifies the extender that the extended object is about to be printed.
        /// </summary>
        /// <param name="isPreview">True if the print operation is a preview.</param>
        public void BeforePrint(bool isPreview)
        {
            // The preview flag is sent only through BeforePrintEx. There is no matching flag on
            // AfterPrint.
            theObjectExtenderEx.BeforePrintEx(isPreview);
        }
        /// <summary>
        /// Notifies the extender that the content of the object is about to be replaced with a given file.
        /// </summary>
        /// <param name="filePath">The file path of the new content.</param>
        public void BeforeReplaceContent(string filePath)
        {
            theObjectExtenderEx.BeforeReplaceContent(filePath);
        }
        /// <summary>
        /// Computes the correct file name of the extended object.
        /// </summary>
        /// <returns>The proper name for a file associated with the extended object.</returns>
        public string CalculateFileName()
        {
            return theObjectExtenderEx.CalculateFileName();
        }
        /// <summary>
        /// Changes the type of the extended object to the specified type.
        /// </summary>
        /// <param name="newType">The destination type of the extended object.</param>
        public void ChangeDocumentType(BCDocumentType newType)
        {
            // The wrapped document type is cast to the concrete AMDocumentType class, not an
            // interface, so a type object of another COM class fails the cast. A null type is
            // passed as null.
            theObjectExtenderEx.ChangeDocumentType(newType != null ? (AMDocumentType)newType.TheDocumentType : null);
        }
        /// <summary>
        /// Prints the extended object.
        /// </summary>
        public void Print()
        {
            // Prints without showing the setup dialog.
            Print(false);
        }
        /// <summary>
        /// Prints the extended object.
        /// </summary>
        /// <param name="showSetup">True if the print setup dialog must be displayed.</param>
        public void Print(bool showSetup)
        {
            theObjectExtenderEx.Print(showSetup);
        }
        #endregion
    }
}
