using System;
using FenveTor.IxvoRa.Meridian.Server;
 
namespace FenveTor.IxvoRa.Meridian.Client
{ 
    using Interop = FenveTor.IxvoRa.Interop;

    /// <summary>
    /// Desktop-side wrapper over the document UI COM object for one BCDocument. Every member
    /// reaches COM through TheDocument, so each one throws once this wrapper is disposed.
    /// </summary>
    public class BCDocumentUI : DisposableObject
    {
        #region Fields

        private readonly Interop.AMEdmUI.IAMDocumentUI2 _theDocument;

        #endregion
        #region Constructors

        /// <summary>
        /// Marking this obsolete as an error makes any call fail to compile. The base(null) call
        /// exists only to satisfy the base constructor.
        /// </summary>
        [Obsolete("The default constructor is deprecated. Use the parameterized constructor of the \"BCDocumentUI\" class.", true)]
        public BCDocumentUI()
            : base(null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// All interface properties below go through this getter, so use after dispose fails here
        /// first.
        /// </summary>
        internal Interop.AMEdmUI.IAMDocumentUI2 TheDocument
        {
            get
            {
                ThrowIfDisposed();
                return _theDocument;
            }
        }
        private readonly BCDocument _document;

        #endregion
        #region Content interfaces

        /// <summary>
        /// Each access queries the interface again on every call, and the result is not cached.
        /// </summary>
        private Interop.AMEdmUI.IAMDocumentUI4 theDocumentUI4
        {
            get
            {
                return Utils.QueryInterface<Interop.AMEdmUI.IAMDocumentUI4>(TheDocument);
            }
        }

        private Interop.AMOmlUI.IAMUIStorage theUIStorage
        {
            get
            {
                return Utils.QueryInterface<Interop.AMOmlUI.IAMUIStorage>(TheDocument);
            }
        }

        private Interop.AMEdmUI.IAMEdmUICache2 theEdmUICache
        {
            get
            {
                return Utils.QueryInterface<Interop.AMEdmUI.IAMEdmUICache2>(TheDocument);
            }
        }

        private Interop.AMEdmUI.IAMEdmUIEdit theEdmUIEdit
        {
            get
            {
                return Utils.QueryInterface<Interop.AMEdmUI.IAMEdmUIEdit>(TheDocument);
            }
        }

        private Interop.AMEdmUI.IAMDocumentUISync2 theDocumentUISync
        {
            get
            {
                return Utils.QueryInterface<Interop.AMEdmUI.IAMDocumentUISync2>(TheDocument);
            }
        }

        private Interop.AMEdmUI.IAMEdmUIPersist theEdmUIPersist
        {
            get
            {
                return Utils.QueryInterface<Interop.AMEdmUI.IAMEdmUIPersist>(TheDocument);
            }
        }

        private Interop.AMEdmUI.IAMDocumentUI6 theDocumentUI6
        {
            get
            {
                return Utils.QueryInterface<Interop.AMEdmUI.IAMDocumentUI6>(TheDocument);
            }
        }

        #endregion
        #region Initialization

        /// <summary>
        /// Same as passing a null service provider.
        /// </summary>
        public BCDocumentUI(BCDocument document)
            : this(document, null)
        {
        }
        public BCDocumentUI(BCDocument document, BCServiceProvider services)
            : this(createTracedComInstance(document), document, services)
        {
        }

        private BCDocumentUI(Interop.AMEdmUI.IAMDocumentUI objectToWrap, BCDocument document, BCServiceProvider services)
            : base(objectToWrap)
        {
            _document = document;

            _theDocument = Utils.QueryInterface<Interop.AMEdmUI.IAMDocumentUI2>(objectToWrap);
            // This must run after _theDocument is assigned, because theEdmUIPersist reads it
            // through TheDocument. It binds the UI object to the repository document. When no
            // service provider is given, null is passed instead.
            theEdmUIPersist.Init(document.TheDocument, services == null ? null : services.TheServiceProvider);
        }

        private static Interop.AMEdmUI.IAMDocumentUI createTracedComInstance(BCRepositoryObject anObject)
        {
            // The null check runs in the constructor chain before any COM instance is created.
            // That keeps the later document.TheDocument access in the private constructor from
            // failing with a less useful exception.
            if (anObject == null)
            {
                throw new ArgumentNullException("anObject");
            }
            // The new COM object is wrapped so that calls on it are traced through the
            // repository's ObjectTracer.
            return (Interop.AMEdmUI.IAMDocumentUI)ComInterceptor.GetWrapper(
                new FenveTor.IxvoRa.Interop.AMEdmUI.AMDocumentUIClass(),
                typeof(Interop.AMEdmUI.IAMDocumentUI),
                anObject.Repository.ObjectTracer,
                true);
        }

        protected override void OnDispose()
        {
            if (!IsDisposed)
            {
                // This detaches the document from the UI object before the base dispose runs. The
                // IsDisposed guard is needed because theEdmUIPersist goes through TheDocument,
                // which throws once disposed.
                theEdmUIPersist.Init(null, null);
            }
            base.OnDispose();
        }

        #endregion

        #region Properties

        public BCDocument Document
        {
            get
            {
                return _document;
            }
        }
        #endregion

        #region ============================== Basic function

        /// <summary>
        /// Marked obsolete as an error. Initialization now happens in the parameterized
        /// constructor.
        /// </summary>
        [Obsolete("This method is deprecated. Use the parameterized constructor of the \"BCDocumentUI\" class.", true)]
        public void Init()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region ============================== Cache function

        public bool IsEmpty { get { return theUIStorage.IsEmpty(); } }
        public void Clean()
        {
            theUIStorage.Clean();
        }
        public void LoadFromFile(string filePath)
        {
            theUIStorage.LoadFromFile(filePath, null);
        }
        public StorageOptionFlags Options
        {
            get
            {
                // The stored int is cast straight to and from StorageOptionFlags, so the enum
                // values must match the COM option bits.
                return (StorageOptionFlags)theUIStorage.Options;
            }
            set
            {
                theUIStorage.Options = (int)value;
            }
        }
        public void SaveToFile(string filePath)
        {
            theUIStorage.SaveToFile(filePath, null);
        }
        public LockKind LockStatus
        {
            get
            {
                // The lock ID is read but discarded. Only the lock kind is returned.
                string lockID;
                return (LockKind)theEdmUICache.GetLockInfo(out lockID);
            }
        }

        [Obsolete("This property might be removed from future versions. Use the \"LockStatus\", \"Document.LockID\" properties.")]
        public LockKind GetLockInfo(out string lockID)
        {
            return (LockKind)theEdmUICache.GetLockInfo(out lockID);
        }
        public void SetLock(LockKind lockType)
        {
            // The second argument is always 0 from this wrapper.
            theEdmUICache.SetLock((FenveTor.IxvoRa.Interop.AMEdmUI.AMLOCKTYPE)lockType, 0);
        }
        public void ShowStatus(System.Windows.Forms.IWin32Window owner)
        {
            theEdmUICache.ShowStatus(Utils.GetOwnerHandle(owner), 0);
        }

        #endregion

        #region ============================== Cache Properties
        public bool IsAmfs { get { return theEdmUICache.IsAmfs; } }
        public CacheSyncKind Status
        {
            get
            {
                return (CacheSyncKind)theEdmUICache.Status;
            }
        }
        public void Sync()
        {
            // Uses AMUICACHE_DEFAULT as the sync kind.
            Sync(CacheSyncKind.AMUICACHE_DEFAULT);
        }
        public void Sync(CacheSyncKind syncType)
        {
            theEdmUICache.Sync((int)syncType);
        }
        public string Location()
        {
            // Uses the same default sync kind as Sync().
            return Location(CacheSyncKind.AMUICACHE_DEFAULT);
        }
        public string Location(CacheSyncKind syncType)
        {
            return theEdmUICache.get_Location((int)syncType);
        }
        #endregion


        #region ============================ Edit Functions
        public void ImportFile()
        {
            // Shows the import dialog with no owner, file path or title.
            ImportFile(null, true, null, null);
        }
        public void ImportFile(System.Windows.Forms.IWin32Window owner)
        {
            ImportFile(owner, true, null, null);
        }
        public void ImportFile(System.Windows.Forms.IWin32Window owner, bool showDialog, string filePath, string dialogTitle)
        {
            // With showDialog false, filePath is what selects the file to import.
            theEdmUIEdit.ImportFile(Utils.GetOwnerHandle(owner), showDialog, filePath, dialogTitle);
        }
        public void Run()
        {
            // Runs with no owner window.
            Run(null);
        }
        public void Run(System.Windows.Forms.IWin32Window owner)
        {
            theEdmUIEdit.Run(Utils.GetOwnerHandle(owner));
        }
        #endregion

        #region ========================== Synchronize document
        public void ReadTitleBlockFields()
        {
            theDocumentUISync.ReadTitleBlockFields();
        }
        public void UpdateReferences()
        {
            theDocumentUISync.UpdateReferences();
        }
        public void WriteTitleBlockFields(TitleBlockUpdateFlags flags)
        {
            // The flags are passed to COM as their raw unsigned bit pattern.
            theDocumentUISync.WriteTitleBlockFields((uint)flags);
        }

        /// <summary>
        /// If AutoRename returns NULL rename operation was cancelled.
        /// 
        /// Rename the document based on its tile block information.
        /// AutoRename uses the currently defined tile block-database naming relationships stored in the data dictionary to automatically determine an 
        /// appropriate new base name for a Meridian document based on its title block information. For El/Workgroup this is returned to the host application (not the server) for execution.
        /// </summary>
        /// <returns>This method returns a pointer to a BSTR containing the new base name of the document.</returns>
        public string AutoRename()
        {
            // Uses no owner window. A null result means the rename was cancelled, so callers must
            // check it before using the name.
            return this.AutoRename(null);
        }
        public string AutoRename(System.Windows.Forms.IWin32Window owner)
        {
            return this.TheDocument.AutoRename(Utils.GetOwnerHandle(owner));
        }
        #endregion

        #region ======================= Redline functions
        public bool IsRedlinesEmpty { get { return this.TheDocument.IsRedlinesEmpty; } }

        /// <summary>
        /// Gets or sets the path of a file containing Meridian redlines.
        /// </summary>
        public string RedlinesFile
        {
            get
            {
                return this.TheDocument.RedFile;
            }
            set
            {
                this.TheDocument.RedFile = value;
            }
        }
        #endregion

        #region ================== Content Storage
        public string GetStreamFile(string streamName)
        {
            // This queries IAMDocumentUI3 on each call instead of through a cached property. A
            // call still throws after dispose because it goes through TheDocument.
            Interop.AMEdmUI.IAMDocumentUI3 docUI3 = Utils.QueryInterface<Interop.AMEdmUI.IAMDocumentUI3>(this.TheDocument);
            return docUI3.GetStreamFile(streamName);
        }
        public void PutStreamFile(string streamName, string filePath)
        {
            Interop.AMEdmUI.IAMDocumentUI3 docUI3 = Utils.QueryInterface<Interop.AMEdmUI.IAMDocumentUI3>(this.TheDocument);
            docUI3.PutStreamFile(streamName, filePath);
        }
        #endregion


        #region =============== rendition

        public void AddRendition(string filePath)
        {
            // By default a new revision is created.
            AddRendition(filePath, true);
        }

        /// <summary>
        /// The AddRendition method adds a rendition to the document. A document revision is created containing the rendition as an extension of the primary file of the document.
        /// </summary>
        /// <param name="filePath">The file path of the rendition to add to the document.</param>
        /// <param name="newRevision">A Boolean value indicating if a new revision should or should not be created.</param>
        public void AddRendition(string filePath, bool newRevision)
        {
            this.theDocumentUI4.AddRendition(filePath, newRevision);
        }
        /// <summary>
        /// The DeleteRendition method deletes the rendition from the document. A new revision of the document is created excluding the rendition. This method is used to completely remove all renditions at once when the renditions are managed independently.
        /// </summary>
        public void DeleteRendition()
        {
            this.theDocumentUI4.DeleteRendition();
        }

        /// <summary>
        /// The ExportRendition method exports the rendition. If the document is not checked out, the file is extracted directly from the vault. Otherwise, the file is extracted from the local vault.
        /// </summary>
        /// <param name="filePath">The file path where the rendition file is extracted.</param>
        public void ExportRendition(string filePath)
        {
            this.theDocumentUI4.ExportRendition(filePath);
        }
        /// <summary>
        /// The RenditionStatus property contains the status of the native rendition.
        /// </summary>
        public RenditionStatusKind RenditionStatus
        {
            get
            {
                return (RenditionStatusKind)this.theDocumentUI4.RenditionStatus;
            }
        }
        /// <summary>
        /// The PutStreamFileEx method associates a file with the name of a stream.
        /// If a file extension is not specified, the SPECIAL_STREAM_INFO file extension is used.
        /// </summary>
        /// <example>
        /// if(oDoc.MayCheckIn)
        /// {
        ///     oDocUI.PutStreamFile("SummaryInfo", Application.StartupPath+"\\\\CustomInfo.txt", false);
        ///     oDoc.CheckIn();
        /// }
        /// </example>
        /// <param name="streamName">The special stream name that will be saved to the document. Using Application.GetSpecialStreamNames to enumerate the possible values.</param>
        /// <param name="filePath">The path of the associated file.</param>
        /// <param name="newRevision">A Boolean value indicating if a new revision should or should not be created.</param>
        public void PutStreamFile(string streamName, string filePath, bool newRevision)
        {
            // Unlike the two-argument PutStreamFile, this goes through IAMDocumentUI4 and lets the
            // caller choose whether a new revision is made.
            this.theDocumentUI4.PutStreamFileEx(streamName, filePath, newRevision);
        }

        /// <summary>
        /// The Rendition property contains the document rendition if one is associated.
        /// </summary>
        public string Rendition
        {
            get
            {
                return theDocumentUI4.Rendition;
            }
        }
        /// <summary>
        /// The HasRenditionRedlines property indicates if the rendition has redlines.
        /// </summary>
        public bool HasRenditionRedlines
        {
            get
            {
                return theDocumentUI4.HasRenditionRedlines;
            }
        }
        /// <summary>
        /// The RenditionRedlines property contains the path of a file containing redlines associated to the rendition.
        /// </summary>
        public string RenditionRedlines
        {
            get
            {
                return theDocumentUI4.RenditionRedlines;
            }
        }
        public void SetRenditionRedlines(string filePath)
        {
            // By default a new revision is created.
            SetRenditionRedlines(filePath, true);
        }
        /// <summary>
        /// The SetRenditionRedlines method associates a file with redlines to the rendition. Redlines are stored as a separated file of the latest revision of the document.
        /// </summary>
        /// <param name="filePath">The path of a file containing the redlines.</param>
        /// <param name="newRevision">A Boolean value indicating if a new revision should or should not be created.</param>
        public void SetRenditionRedlines(string filePath, bool newRevision)
        {
            this.theDocumentUI4.SetRenditionRedlines(filePath, newRevision);
        }
        /// <summary>
        /// The UpdateRendition method updates the rendition of a document with its native rendition if any. A document revision is created containing the rendition as an extension of the primary file of the document.
        /// </summary>
        public void UpdateRendition()
        {
            this.theDocumentUI4.UpdateRendition();
        }
        #endregion

        /// <summary>
        /// The AddRenditionToRevision method adds a rendition to an existing revision of the document.
        /// </summary>
        /// <param name="filePath">The file path of the rendition to be added to the document.</param>
        /// <param name="revisionID">The revision ID.</param>
        public void AddRenditionToRevision(string filePath, string revisionID)
        {
            // IAMDocumentUI5 is queried here on each call.
            Interop.AMEdmUI.IAMDocumentUI5 objectToWrap = Utils.QueryInterface<Interop.AMEdmUI.IAMDocumentUI5>(TheDocument);
            objectToWrap.AddRenditionToRevision(filePath, revisionID);
        }

        /// <summary>
        /// The ManualRendition property contains the document manual rendition if one is associated.
        /// </summary>
        public string ManualRendition
        {
            get
            {
                return theDocumentUI6.ManualRendition;
            }
        }
    }
}
