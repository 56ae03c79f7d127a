using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Client
{
    /// <summary>
    /// Represents the dialog that displays the list of repository defined baselines.
    /// </summary>
    /// <remarks>
    /// <para>The class provides methods and properties giving access to the remarks of the selected baseline and allows selecting an arbitrary baseline.</para>
    /// </remarks>
    /// <seealso cref="BCRepository.Baselines">Baselines property of BCRepository class</seealso>
    public class BCBaselinesDialog : BCCommonDialog
    {
        /// <summary>
        /// Services may be null; the repository never is, because the constructor checks it.
        /// </summary>
        private readonly BCServiceProvider _services;
        private readonly BCRepository _repository;

        /// <summary>
        /// Initializes a new instance of the <see cref="BCBaselinesDialog"/> class.
        /// </summary>
        /// <param name="repository">The repository serving this dialog. Must <b>not</b> be <see langword="null"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="repository"/> is <see langword="null"/>.</para>
        /// </exception>
        public BCBaselinesDialog(BCRepository repository)
            : this(repository, null)
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="BCBaselinesDialog"/> class.
        /// </summary>
        /// <param name="repository">The repository serving this dialog. Must <b>not</b> be <see langword="null"/>.</param>
        /// <param name="services">The Meridian service provider to attach to this object. Can be <see langword="null"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="repository"/> is <see langword="null"/>.</para>
        /// </exception>
        public BCBaselinesDialog(BCRepository repository, BCServiceProvider services)
        {
            // The repository is checked here because OnShowDialog dereferences it without a
            // further check.
            if (repository == null)
            {
                throw new System.ArgumentNullException("repository");
            }
            _repository = repository;
            _services = services;
        }

        /// <summary>
        /// Gets a <see cref="BCBaseline"/> that has been selected by a user.
        /// </summary>
        /// <value>A <see cref="BCBaseline"/> object that was selected by a user.</value>
        /// <remarks>
        /// <para>This is a read-only property.</para>
        /// </remarks>
        /// <seealso cref="ShowDialog()">BCBaselinesDialog.ShowDialog()</seealso>
        public BCBaseline Baseline
        {
            // Only OnShowDialog sets this. It is null before the first showing and after a showing
            // that returns no result.
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the options of the dialog.
        /// </summary>
        /// <value>One of the values, that determine which button is default and whether to show “Remarks“ window.</value>
        public CommonDialogFlags Options
        {
            get;
            set;
        }

        /// <summary>
        /// Called by <see cref="BCCommonDialog.ShowDialog(IWin32Window)"/>, in order to show the Meridian common dialog box.
        /// </summary>
        /// <param name="owner"><see cref="IWin32Window"/> object that any windows that will be displayed by this method, will be owned by.</param>
        /// <returns><see langword="true"/>.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", MessageId = "e", Justification = "Candidate to be disposed in the parent.")]
        protected override bool OnShowDialog(IWin32Window owner)
        {
            // The old value is reset first so a second showing that returns nothing does not leave
            // the previous selection in place.
            Baseline = null;
            // Options is passed as its raw int value, so flags that are combined or undefined
            // reach the COM dialog unchanged.
            var theResult = TheCommonDialog.Baselines(_repository.TheRepository, Utils.GetOwnerHandle(owner), _services == null ? null : _services.TheServiceProvider, (int)Options);
            // A null result leaves Baseline null. Callers must test Baseline, because the return
            // value does not tell them.
            if (theResult != null)
            {
                // The result must implement IDisposable; otherwise this cast throws
                // InvalidCastException. The COM result is released when the block ends, so only
                // its ID is kept.
                using((System.IDisposable)theResult)
                {
                    var theAMBaseline = Utils.QueryInterface<IAMBaseline>(theResult);
                    // The baseline is looked up again by ID through the repository, so the object
                    // handed out does not depend on the released COM result.
                    Baseline = _repository.GetBaseline(theAMBaseline.ID);
                }
            }
            // This always returns true, whether or not a baseline was picked.
            return true;
        }
    }

    /// <summary>
    /// Represents the the standard Meridian properties dialog.
    /// </summary>
    public class BCPropertiesDialog : BCCommonDialog
    {
        private readonly BCServiceProvider _services;
        private readonly BCRepositoryObject _repositoryObject;

        /// <summary>
        /// Initializes a new instance of the <see cref="BCPropertiesDialog"/> class.
        /// </summary>
        /// <param name="anObject">Repository object whose properties are to be displayed.	Must <b>not</b> be <see langword="null"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="anObject"/> is <see langword="null"/>.</para>
        /// </exception>
        public BCPropertiesDialog(BCRepositoryObject anObject)
            : this(anObject, null)
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="BCPropertiesDialog"/> class.
        /// </summary>
        /// <param name="anObject">Repository object whose properties are to be displayed.	Must <b>not</b> be <see langword="null"/>.</param>
        /// <param name="services">The Meridian service provider to attach to this object. Can be <see langword="null"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="anObject"/> is <see langword="null"/>.</para>
        /// </exception>
        public BCPropertiesDialog(BCRepositoryObject anObject, BCServiceProvider services)
        {
            // The object is checked here because OnShowDialog reads UnderlyingObject without a
            // further check.
            if (anObject == null)
            {
                throw new System.ArgumentNullException("anObject");
            }
            _repositoryObject = anObject;
            _services = services;
        }

        /// <summary>
        /// Gets or sets the options of the dialog.
        /// </summary>
        /// <value>One of the values, that determine which button is default and whether to show “Remarks“ window.</value>
        public CommonDialogFlags Options
        {
            get;
            set;
        }

        /// <summary>
        /// Called by <see cref="BCCommonDialog.ShowDialog(IWin32Window)"/>, in order to show the Meridian common dialog box.
        /// </summary>
        /// <param name="owner"><see cref="IWin32Window"/> object that any windows that will be displayed by this method, will be owned by.</param>
        /// <returns><see langword="true"/>.</returns>
        protected override bool OnShowDialog(IWin32Window owner)
        {
            // Any result of the Properties call is ignored; the dialog always reports true.
            TheCommonDialog.Properties(_repositoryObject.UnderlyingObject, Utils.GetOwnerHandle(owner), _services == null ? null : _services.TheServiceProvider, (int)Options);
            return true;
        }
    }

    /// <summary>
    /// Represents the the standard Meridian document viewer.
    /// </summary>
    /// <remarks>
    /// <para>The standard Meridian viewer is using a standard viewer for your operating system, or a client application, that was used to create the displayed document
    /// if such an application is installed on the user workstation. Therefore a complete list of supported viewer types cannot be shown, because it changes
    /// from workstation to workstation. Microsoft Office applications, Adobe Reader, Acrobat, Adobe Photoshop or Internet Explorer are typical viewers installed
    /// on your workstation. </para>
    /// <para><see cref="BCApplication.TheViews">TheViews</see> holds the COM Viewer Server objects used to view documents.
    /// If "LAUNCH" is called with a document, the view type assigned for the document is located. Then within the types list, the view with the highest priority, that
    /// claims the ability to view the document, is used to actually view the document. </para>
    /// Each viewer publishes a set of file extensions for the data types, that it is capable of viewing.
    /// The preferred viewer is never overwritten from the Registry if you modify the current preferred viewer, either using DOM objects or the “Common Viewer Setup“dialog box.
    /// Although a view is able to open a certain type of document, it may not be able to launch it as the right application might not be installed on the user’s workstation.
    /// </remarks>
    public class BCViewDialog : BCCommonDialog
    {
        /// <summary>
        /// Only one source is meaningful. The document constructors set _document, and the path
        /// constructors leave it null and set _filePath.
        /// </summary>
        private readonly string _filePath;
        private readonly BCServiceProvider _services;
        private readonly BCDocument _document;

        /// <summary>
        /// Initializes a new instance of the <see cref="BCViewDialog"/> class.
        /// </summary>
        /// <param name="document">The <see cref="BCDocument"/> to view. Must <b>not</b> be <see langword="null"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="document"/> is <see langword="null"/>.</para>
        /// </exception>
        public BCViewDialog(BCDocument document)
            : this(document, null)
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="BCViewDialog"/> class.
        /// </summary>
        /// <param name="document">The <see cref="BCDocument"/> to view. Must <b>not</b> be <see langword="null"/>.</param>
        /// <param name="services">The Meridian service provider to attach to this object. Can be <see langword="null"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="document"/> is <see langword="null"/>.</para>
        /// </exception>
        public BCViewDialog(BCDocument document, BCServiceProvider services)
        {
            // The document is checked here, but the path constructors do not check filePath.
            if (document == null)
            {
                throw new System.ArgumentNullException("document");
            }
            _document = document;
            _services = services;
        }

        /// <overloads>Initializes a new instance of the <see cref="BCViewDialog"/> class.</overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="BCViewDialog"/> class.
        /// </summary>
        /// <param name="filePath">The <see cref="String"/> that specifies the path to a file to view.</param>
        public BCViewDialog(string filePath)
            : this(filePath, null)
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="BCViewDialog"/> class.
        /// </summary>
        /// <param name="filePath">The <see cref="String"/> that specifies the path to a file to view.</param>
        /// <param name="context">The Meridian service provider to attach to this object. Can be <see langword="null"/>.</param>
        public BCViewDialog(string filePath, BCServiceProvider context)
        {
            // A null or empty path is stored as is and reaches ViewEx unchanged.
            _filePath = filePath;
            _services = context;
        }

        /// <summary>
        /// Gets or sets the options of the dialog.
        /// </summary>
        /// <value>One of the values, that determine which button is default and whether to show “Remarks“ window.</value>
        public CommonDialogFlags Options
        {
            get;
            set;
        }

        /// <summary>
        /// Called by <see cref="BCCommonDialog.ShowDialog(IWin32Window)"/>, in order to show the Meridian common dialog box.
        /// </summary>
        /// <param name="owner"><see cref="IWin32Window"/> object that any windows that will be displayed by this method, will be owned by.</param>
        /// <returns><see langword="true"/>.</returns>
        protected override bool OnShowDialog(IWin32Window owner)
        {
            // The document takes precedence over the path whenever it is set. The value is boxed
            // into a local because ViewEx takes it by reference. Whatever ViewEx writes back is
            // not read.
            object theObject = _document == null ? (object)_filePath : _document.UnderlyingObject;
            TheCommonDialog.ViewEx(ref theObject, Utils.GetOwnerHandle(owner), _services == null ? null : _services.TheServiceProvider, (int)Options);
            return true;
        }
    }

    /// <summary>
    /// Represents the dialog that displays the list of users named within the specified repository.
    /// </summary>
    /// <remarks>
    /// <para>The class provides methods and properties giving access to attributes of the selected user and allows selecting an arbitrary user.</para>
    /// </remarks>
    public class BCUsersDialog : BCCommonDialog
    {
        private readonly BCServiceProvider _services;
        private readonly BCRepository _repository;

        /// <summary>
        /// Initializes a new instance of the <see cref="BCUsersDialog"/> class.
        /// </summary>
        /// <param name="repository">The repository serving this dialog. Must <b>not</b> be <see langword="null"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="repository"/> is <see langword="null"/>.</para>
        /// </exception>
        public BCUsersDialog(BCRepository repository)
        : this(repository, null)
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="BCUsersDialog"/> class.
        /// </summary>
        /// <param name="repository">The repository serving this dialog. Must <b>not</b> be <see langword="null"/>.</param>
        /// <param name="services">The Meridian service provider to attach to this object. Can be <see langword="null"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="repository"/> is <see langword="null"/>.</para>
        /// </exception>
        public BCUsersDialog(BCRepository repository, BCServiceProvider services)
        {
            // The repository is checked here because OnShowDialog dereferences it without a
            // further check.
            if (repository == null)
            {
                throw new System.ArgumentNullException("repository");
            }
            _repository = repository;
            _services = services;
        }

        /// <summary>
        /// Gets a <see cref="BCWorkList"/> of users that have been selected by a user.
        /// </summary>
        /// <value>A <see cref="BCWorkList"/> object that was selected by a user.</value>
        public BCWorkList WorkList
        {
            // Only OnShowDialog sets this. It is null until the dialog has been shown and returned
            // a result.
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the options of the dialog.
        /// </summary>
        /// <value>One of the values, that determine which button is default and whether to show “Remarks“ window.</value>
        public CommonDialogFlags Options
        {
            get;
            set;
        }

        /// <summary>
        /// Called by <see cref="BCCommonDialog.ShowDialog(IWin32Window)"/>, in order to show the Meridian common dialog box.
        /// </summary>
        /// <param name="owner"><see cref="IWin32Window"/> object that any windows that will be displayed by this method, will be owned by.</param>
        /// <returns><see langword="true"/>.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", MessageId = "e", Justification = "Candidate to be disposed in the parent.")]
        protected override bool OnShowDialog(IWin32Window owner)
        {
            // The old value is reset first so a showing that returns nothing does not leave the
            // previous work list in place.
            WorkList = null;
            var theResult = TheCommonDialog.Users(_repository.TheRepository, Utils.GetOwnerHandle(owner), _services == null ? null : _services.TheServiceProvider, (int)Options);
            if (theResult != null)
            {
                // The result must implement IDisposable; otherwise this cast throws
                // InvalidCastException. It is released when the block ends, so only its ID is
                // kept.
                using((System.IDisposable)theResult)
                {
                    var theAMWorkList = Utils.QueryInterface<IAMWorkList>(theResult);
                    // The work list is looked up again by ID through the repository, so the
                    // returned object does not depend on the released COM result.
                    WorkList = _repository.GetWorkList(theAMWorkList.ID);
                }
            }
            // This always returns true. Test WorkList for null to learn whether anything was
            // selected.
            return true;
        }
    }
}
