using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMEdmUI;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Client
{
    /// <summary>
    /// Represents a work area extender in the Meridian environment.
    /// </summary>
    /// <remarks>
    /// <para>A work area extender allows extending the behavior of the standard Meridian work area UI. It does so by publishing its own COM object on work area items added to
    /// Meridian work areas.</para>
    /// </remarks>
    public class BCWorkAreaExtender : DisposableObject
    {
        /// <summary>
        /// The wrapped COM object, held as its second interface. Code reads it through
        /// TheWPExtender, so each access runs the disposal check first.
        /// </summary>
        private readonly IAMWPExtender2 _theWPExtender;
        private readonly BCWorkPackage _workArea;

        /// <summary>
        /// Every public operation below goes through this getter, so each one calls ThrowIfDisposed
        /// before it touches the COM object.
        /// </summary>
        internal IAMWPExtender2 TheWPExtender
        {
            get
            {
                ThrowIfDisposed();
                return _theWPExtender;
            }
        }

        /// <summary>
        /// Not supported !
        /// </summary>
        [Obsolete("The default constructor is deprecated. Use the parameterized constructor of the \"BCWorkAreaExtender\" class.", true)]
        public BCWorkAreaExtender()
            : base(null)
        {
            // Obsolete with error set to true already stops compiled callers. This throw covers
            // calls made by reflection or late binding.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCWorkAreaExtender"/> class.
        /// </summary>
        /// <param name="workArea">The work area on which to work / operate. Must <b>not</b> be <see langword="null"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="workArea"/> is <see langword="null"/>.</para>
        /// </exception>
        public BCWorkAreaExtender(BCWorkPackage workArea)
            : this(workArea, null)
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="BCWorkAreaExtender"/> class.
        /// </summary>
        /// <param name="workArea">The work area on which to work / operate. Must <b>not</b> be <see langword="null"/>.</param>
        /// <param name="services">The Meridian service provider to attach to this object. Can be <see langword="null"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="workArea"/> is <see langword="null"/>.</para>
        /// </exception>
        public BCWorkAreaExtender(BCWorkPackage workArea, BCServiceProvider services)
            : this(workArea, services, null)
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="BCWorkAreaExtender"/> class.
        /// </summary>
        /// <param name="workArea">The work area on which to work / operate. Must <b>not</b> be <see langword="null"/>.</param>
        /// <param name="services">The Meridian service provider to attach to this object. Can be <see langword="null"/>.</param>
        /// <param name="owner"><see cref="IWin32Window"/> object that any windows that might be displayed should be owned by.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="workArea"/> is <see langword="null"/>.</para>
        /// </exception>
        public BCWorkAreaExtender(BCWorkPackage workArea, BCServiceProvider services, IWin32Window owner)
            : this(createTracedComInstance(workArea), workArea, services, owner)
        {}

        /// <summary>
        /// All public constructors end here. createTracedComInstance runs as an argument of the
        /// constructor initializer, so a null workArea is rejected before the base constructor runs
        /// and before _workArea is dereferenced.
        /// </summary>
        private BCWorkAreaExtender(IAMWPExtender objectToWrap, BCWorkPackage workArea, BCServiceProvider services, IWin32Window owner)
            : base(objectToWrap)
        {
            _workArea = workArea;
            // Init and ChangeStateEx are members of IAMWPExtender2, so the traced wrapper must be
            // queried for that interface rather than used as IAMWPExtender.
            _theWPExtender = Utils.QueryInterface<IAMWPExtender2>(objectToWrap);
            // A null services argument is passed to the COM object as a null provider rather than
            // rejected.
            _theWPExtender.Init(_workArea.TheWorkPackage, Utils.GetOwnerHandle(owner), services == null ? null : services.TheServiceProvider);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "False positive - private method, not reachable for derived classes."),
         SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private static IAMWPExtender createTracedComInstance(BCWorkPackage workArea)
        {
            // The null check sits here and not in a constructor body, because constructor
            // initializers run before any body. This is the first place workArea is used.
            if (workArea == null)
            {
                throw new ArgumentNullException("workArea");
            }
            // A new COM instance is wrapped by the interceptor with the repository's object
            // tracer, so calls made through it can be traced.
            return (IAMWPExtender)ComInterceptor.GetWrapper(new AMWPExtenderClass(), typeof(IAMWPExtender), workArea.Repository.ObjectTracer, true);
        }

        /// <summary>
        /// Called when this object is disposed.
        /// </summary>
        protected override void OnDispose()
        {
            // Init with nulls detaches the work package from the COM object before the base class
            // disposes it. The IsDisposed guard is needed because the TheWPExtender getter checks
            // for disposal once the object is disposed.
            if (! IsDisposed)
            {
                TheWPExtender.Init(null, Utils.GetOwnerHandle(null), null);
            }
            // The base call comes last so the COM object is still usable while it is detached
            // above.
            base.OnDispose();
        }

        /// <summary>
        /// Gets the work area of <see cref="BCWorkAreaExtender"/>.
        /// </summary>
        /// <value>The work area of <see cref="BCWorkAreaExtender"/>.</value>
        public BCWorkPackage WorkArea 
        {
            get
            {
                return _workArea;
            }
        }

        #region IAMWPExtender2 (adapted interfaces)

        /// <summary>
        /// Not supported !
        /// </summary>
        /// <remarks>
        /// <para>The parameterized constructor attaches the work area to the extender, so this method is not available.</para>
        /// </remarks>
        [Obsolete("This method is deprecated. Use the parameterized constructor of the \"BCWorkAreaExtender\" class.", true)]
        public void Init()
        {
            throw new NotSupportedException();
        }
        /// <overloads>Adds a document to the work area.</overloads>
        /// <summary>
        /// Adds a document to the work area.
        /// </summary>
        /// <param name="document">Document to add to work area.</param>
        /// <remarks>
        /// <para>This method adds a document to the work area.</para>
        /// </remarks>
        public void AddDocument(BCDocument document)
        {
            // A null document is passed on as null, not rejected. The COM method needs the
            // AMDocument class type, hence the cast.
            TheWPExtender.AddDocument(document == null ? null : (AMDocument)document.TheDocument);
        }

        /// <summary>
        /// Changes the state of a work package.
        /// </summary>
        /// <param name="transition">Transition to invoke.</param>
        /// <exception cref="FenveTorException">
        /// <para><paramref name="transition"/> is <see langword="null"/>.</para>
        /// <para>-or-</para>
        /// <para>The work package cannot be set to state that <paramref name="transition"/> leads to.</para>
        /// </exception>
        /// <remarks>
        /// <para>This method changes the state of a work package, that is the current work area, obeying all rules specified for the transition.</para>
        /// </remarks>
        public void ChangeState(BCWorkPackageTransition transition)
        {
            // The one-argument overload always uses userMode true, which goes through ChangeState,
            // not ChangeStateEx.
            ChangeState(transition, true);
        }

        /// <overloads>Assigns a document to the task owner.</overloads>
        /// <summary>
        /// Assigns a document to the task owner.
        /// </summary>
        /// <param name="document">Document to release.</param>
        /// <remarks>
        /// <para>The document cannot be accessed by other users until this method is called.</para>
        /// </remarks>
        public void ReleaseDocument(BCDocument document)
        {
            // Defaults reAssign to false, the task-owner case.
            ReleaseDocument(document, false);
        }

        /// <summary>
        /// Removes a document from the work area.
        /// </summary>
        /// <param name="document">Document to remove from work area.</param>
        /// <remarks>
        /// <para>This method removes a document from the work area without reassigning it.</para>
        /// </remarks>
        public void RemoveDocument(BCDocument document)
        {
            // Defaults reAssign to false, so the document is not reassigned.
            RemoveDocument(document, false);
        }

        /// <overloads>Changes the state of a work package.</overloads>
        /// <summary>
        /// Changes the state of a work package.
        /// </summary>
        /// <param name="transition">Transition to invoke.</param>
        /// <param name="userMode">If <see langword="true"/>, then the current user security is respected.</param>
        /// <exception cref="FenveTorException">
        /// <para><paramref name="transition"/> is <see langword="null"/>.</para>
        /// <para>-or-</para>
        /// <para>The work package cannot be set to state that <paramref name="transition"/> leads to.</para>
        /// </exception>
        /// <remarks>
        /// <para>This method changes the state of a work package, that is the current work area, obeying all rules specified for the transition.
        /// If <paramref name="userMode"/> is <see langword="true"/>, then the transition is performed with the current user rights. If it is <see langword="false"/>,
        /// then the transition is performed in whatever security way the last transition on the package was invoked.</para>
        /// </remarks>
        public void ChangeState(BCWorkPackageTransition transition, bool userMode)
        {
            // A null transition is passed on unchanged, not checked here.
            var theAMTransition = transition == null ? null : (AMWorkPackageTransition)transition.TheWorkPackageTransition;
            if (userMode)
            {
                // userMode true runs the transition with the current user's rights.
                TheWPExtender.ChangeState(theAMTransition);
            }
            else
            {
                // userMode false runs the transition through ChangeStateEx, which the
                // documentation ties to the security mode of the last transition on the package.
                TheWPExtender.ChangeStateEx(theAMTransition);
            }
        }

        /// <summary>
        /// Assigns a document to a regular user of the work area.
        /// </summary>
        /// <param name="document">Document to release.</param>
        /// <param name="reAssign">If <see langword="true"/>, the document is assigned to a regular user, otherwise to the task owner (default).</param>
        /// <remarks>
        /// <para>Once the work area is submitted, a document can normally only be accessed by the user, who owns the active task. With this method the package owner can override this restriction.</para>
        /// </remarks>
        public void ReleaseDocument(BCDocument document, bool reAssign)
        {
            // reAssign is passed straight through; false assigns to the task owner, true to a
            // regular user.
            TheWPExtender.ReleaseDocument(document == null ? null : (AMDocument)document.TheDocument, reAssign);
        }

        /// <summary>
        /// Removes a document from the work area.
        /// </summary>
        /// <param name="document">Document to remove from work area.</param>
        /// <param name="reAssign">If <see langword="true"/>, the document is reassigned to the last user.</param>
        /// <remarks>
        /// <para>This method removes a document from the work area.</para>
        /// </remarks>
        public void RemoveDocument(BCDocument document, bool reAssign)
        {
            // reAssign is passed straight through; true hands the document back to the last user.
            TheWPExtender.RemoveDocument(document == null ? null : (AMDocument)document.TheDocument, reAssign);
        }

        #endregion // IAMWPExtender2 (adapted interfaces)
    }
}
