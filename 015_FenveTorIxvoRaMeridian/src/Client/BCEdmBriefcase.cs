using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Remoting;
using System.Windows.Forms;
using FenveTor.IxvoRa.Interop.AMEdmUI;
using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Client
{
    /// <summary>
    /// Represents a Briefcase object and allows you to customize the Meridian briefcase UI.
    /// </summary>
    public class BCEdmBriefcase : DisposableObject
    {
        /// <summary>
        /// Queried as the second version of the interface, which provides Init with a site id and
        /// dynamic properties.
        /// </summary>
        private readonly IAMEdmBriefcase2 _theEdmBriefcase;

        internal IAMEdmBriefcase2 TheEdmBriefcase
        {
            get
            {
                ThrowIfDisposed();
                return this._theEdmBriefcase;
            }
        }

        #region Constructors

        private static readonly BooleanSwitch _traceSwitch = BCTraceSwitchFactory.CreateInstance();


        /// <summary>
        /// This constructor is deprecated.
        /// </summary>
        /// <remarks>
        /// Use the parameterized constructor of the <see cref="BCEdmBriefcase"/> class instead.
        /// </remarks>
        [Obsolete("The default constructor is deprecated. Use the parameterized constructor of the " +
            "\"BCEdmBriefcase\" class.", true)]
        public BCEdmBriefcase() : base(null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCEdmBriefcase"/> class from an existing repository.
        /// </summary>
        /// <param name="repository">The repository upon which the briefcase is built.</param>
        public BCEdmBriefcase(BCRepository repository)
            : this(repository, null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCEdmBriefcase"/> class from an existing repository.
        /// </summary>
        /// <param name="repository">The repository upon which the briefcase is built.</param>
        /// <param name="services">The service provider.</param>
        public BCEdmBriefcase(BCRepository repository, BCServiceProvider services)
            : this(repository, services, null, null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="BCEdmBriefcase"/> class from an existing repository.
        /// </summary>
        /// <param name="repository">The repository upon which the briefcase is built.</param>
        /// <param name="services">The service provider.</param>
        /// <param name="currentSiteID">The <see cref="BCBriefcase"/> current site.</param>
        public BCEdmBriefcase(BCRepository repository, BCServiceProvider services, string currentSiteID)
            : this(repository, services, currentSiteID, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCEdmBriefcase"/> class from an existing repository.
        /// </summary>
        /// <param name="repository">The repository upon which the briefcase is built.</param>
        /// <param name="services">The service provider.</param>
        /// <param name="currentSiteID">The <see cref="BCBriefcase"/> current site.</param>
        /// <param name="owner">The Window object that will own the modal dialog box.</param>
        public BCEdmBriefcase(BCRepository repository, BCServiceProvider services, string currentSiteID, IWin32Window owner)
            : this(createTracedComInstance(), repository, services, currentSiteID, owner)
        {
        }

        private BCEdmBriefcase(IAMEdmBriefcase objectToWrap, BCRepository repository, BCServiceProvider services,
            string currentSiteID, IWin32Window owner)
            : base(objectToWrap)
        {
            // The collection only holds a back reference, so it is safe to build before Init.
            this._theEdmBriefcase = Utils.QueryInterface<IAMEdmBriefcase2>(objectToWrap);

            // Not deprecated, but not a public constructor.
            #pragma warning disable 612,618
            this.Properties = new BCBriefcasePropertyCollection(this);
            #pragma warning restore 612,618

            // Null arguments are passed to Init as null COM references rather than raising an
            // error here.
            this._theEdmBriefcase.Init(Utils.GetOwnerHandle(owner), repository == null ? null : repository.TheRepository,
                services == null ? null : services.TheServiceProvider, currentSiteID);
        }

        private static IAMEdmBriefcase createTracedComInstance()
        {
            // The wrapper does not own the target, unlike the stall and dialog wrappers, which are
            // created with ownership.
            return (IAMEdmBriefcase) ComInterceptor.GetWrapper(
                new AMEdmBriefcaseClass(), typeof (IAMEdmBriefcase), new ComTracer(), false);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the current instance and optionally releases the managed
        /// resources.
        /// </summary>
        protected override void OnDispose()
        {
            // Tracked objects are disposed first; then the briefcase is detached from its
            // repository and closed. Errors from the system are ignored so that disposal always
            // finishes.
            if (!IsDisposed)
            {
                ((ComInterceptor)RemotingServices.GetRealProxy(
                    this.UnderlyingObject)).ObjectTracer.DisposeObjects();

                try
                {
                    // Disassociate this instance.
                    this.TheEdmBriefcase.Init(Utils.GetOwnerHandle(null), null, null, null);

                    this.Close();
                }
                catch (MeridianException)
                {
                }
                finally
                {
                    base.OnDispose();
                }
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// This method is deprecated.
        /// </summary>
        /// <remarks>
        /// Use the parameterized constructor of the <see cref="BCEdmBriefcase"/> class instead.
        /// </remarks>
        [Obsolete("This method is deprecated. Use the parameterized constructor of the " +
            "\"BCEdmBriefcase\" class.", true)]
        public void Init()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Archives the briefcase in compressed or native file format.
        /// </summary>
        /// <returns>The full path of the briefcase archive.</returns>
        public string Archive()
        {
            return this.Archive(BriefcaseArchiveFlags.AM_SILENT);
        }

        /// <summary>
        /// Archives the briefcase in compressed or native file format.
        /// </summary>
        /// <param name="flags">The briefcase archive flags.</param>
        /// <returns>The full path of the briefcase archive.</returns>
        public string Archive(BriefcaseArchiveFlags flags)
        {
            // With no flags given, the archive is made silently.
            return this.TheEdmBriefcase.Archive((int)flags);
        }

        /// <summary>
        /// Adds a document to the <see cref="BCBriefcase"/>.
        /// </summary>
        /// <param name="documentID">The document.</param>
        /// <param name="flags">The add flags.</param>
        /// <returns>The added files.</returns>
        public Array AddDocument(string documentID, BriefcaseAddFlags flags)
        {
            return this.AddDocuments(new[] { documentID }, flags);
        }

        /// <summary>
        /// Adds a document to the <see cref="BCBriefcase"/>.
        /// </summary>
        /// <param name="documentID">The document id.</param>
        /// <param name="flags">The add flags.</param>
        /// <param name="targetSiteID">The <see cref="BCBriefcase"/> target site.</param>
        /// <returns>The added files.</returns>
        public Array AddDocument(string documentID, BriefcaseAddFlags flags, string targetSiteID)
        {
            return this.AddDocuments(new[] { documentID }, flags, targetSiteID);
        }

        /// <summary>
        /// Adds one or more documents to the <see cref="BCBriefcase"/>.
        /// </summary>
        /// <param name="documentIDs"> The list of document ids.</param>
        /// <param name="flags">The add flags.</param>
        /// <returns>The added files.</returns>
        public Array AddDocuments(IEnumerable<string> documentIDs, BriefcaseAddFlags flags)
        {
            return this.AddDocuments(documentIDs, flags, null);
        }

        /// <summary>
        /// Adds one or more documents to the <see cref="BCBriefcase"/>.
        /// </summary>
        /// <param name="documentIDs"> The list of document ids.</param>
        /// <param name="flags">The add flags.</param>
        /// <param name="targetSiteID">The <see cref="BCBriefcase"/> target site.</param>
        /// <returns>The added files.</returns>
        public Array AddDocuments(IEnumerable<string> documentIDs, BriefcaseAddFlags flags, string targetSiteID)
        {
            object ids = Utils.ConvertCollectionToArray(documentIDs, true);
            // A null result from COM becomes an empty two-dimensional array, so callers can always
            // index the result.
            return (Array)this.TheEdmBriefcase.AddDocuments(ref ids, (int)flags, targetSiteID) ?? new object[0, 0];
        }

        /// <summary>
        /// This method is deprecated.
        /// </summary>
        /// <remarks>
        /// Use the <see cref="Close"/> method instead.
        /// </remarks>
        [Obsolete("This method is deprecated. Use the \"Close\" method.", true)]
        public void CloseBrc()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Closes the briefcase at the end.
        /// </summary>
        public void Close()
        {
            this.TheEdmBriefcase.CloseBrc();
        }

        /// <summary>
        /// Imports metadata and documents into the briefcase based on an import template.
        /// </summary>
        /// <param name="templateName">The name of the import template to use.</param>
        /// <returns>The filepath created.</returns>
        public Array Import(string templateName)
        {
            // With no flags given, all import flags are used.
            return this.Import(templateName, BriefcaseImportFlags.AMBRC_IF_ALL);
        }

        /// <summary>
        /// Imports metadata and documents into the briefcase based on an import template.
        /// </summary>
        /// <param name="templateName">The name of the import template to use.</param>
        /// <param name="flags">Specifies how the document file names are and whether you should lock documents
        /// that are imported.</param>
        /// <returns>The filepath created.</returns>
        public Array Import(string templateName, BriefcaseImportFlags flags)
        {
            return (Array)this.TheEdmBriefcase.Import(templateName, (int)flags);
        }

        /// <summary>
        /// Opens a briefcase.
        /// </summary>
        /// <remarks>
        /// This method is deprecated.
        /// </remarks>
        [Obsolete("This method is deprecated. Use the \"Open\" method.", true)]
        public void OpenBrc()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Opens a briefcase.
        /// </summary>
        /// <param name="filePath">The full path of the file containing the document archive.</param>
        /// <param name="password">The briefcase password.</param>
        /// <param name="templateName">The briefcase template name</param>
        public void Open(string filePath, string password, string templateName)
        {
            // With no flags given, the briefcase is opened in multiuser mode.
            this.Open(filePath, password, templateName, BriefcaseOpenFlags.AMBRC_OF_MULTIUSER);
        }

        /// <summary>
        /// Opens a briefcase.
        /// </summary>
        /// <param name="filePath">The full path of the file containing the document archive.</param>
        /// <param name="password">The briefcase password.</param>
        /// <param name="templateName">The briefcase template name</param>
        /// <param name="flags">The briefcase extraction flags.</param>
        public void Open(string filePath, string password, string templateName, BriefcaseOpenFlags flags)
        {
            this.TheEdmBriefcase.OpenBrc(filePath, password, templateName, (int)flags);
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets a dynamic property for this briefcase, depending on the template.
        /// </summary>
        /// <remarks>
        /// This property is deprecated.
        /// </remarks>
        [Obsolete("This property is deprecated. Use the \"Properties\" property.", true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public object Property
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Gets a <see cref="BCBriefcasePropertyCollection"/> object that represent a collection of dynamic
        /// property for this briefcase, depending on the template.
        /// </summary>
        public BCBriefcasePropertyCollection Properties
        {
            get;
            private set;
        }

        /// <summary>
        /// Contains a collection of briefcase properties.
        /// </summary>
        public sealed class BCBriefcasePropertyCollection
        {
            private readonly BCEdmBriefcase _briefcase;

            internal BCBriefcasePropertyCollection(BCEdmBriefcase briefcase)
            {
                if (briefcase == null)
                {
                    throw new ArgumentNullException("briefcase");
                }
                this._briefcase = briefcase;
            }

            #region Properties

            /// <summary>
            /// Gets or sets the property value with the specified name.
            /// </summary>
            /// <param name="name">The property name.</param>
            public object this[string name]
            {
                get { return this._briefcase.TheEdmBriefcase.get_Property(name); }
                // The COM setter takes the value by reference, so it is passed through the
                // indexer's own parameter.
                set { this._briefcase.TheEdmBriefcase.set_Property(name, ref value); }
            }

            #endregion Properties
        }
        #endregion Properties
    }
}
