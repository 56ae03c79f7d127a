/*
 * Wraps a COM package importer that creates, versions, revises and updates documents in one
 * repository. Construction creates the COM object, wraps it so calls go through the repository's
 * object tracer, and then calls Init with the repository's underlying object before any other
 * method can run. Each public method forwards to the importer, passing raw underlying objects in
 * and turning returned objects into BCDocument wrappers through Repository.GetWrapper. Disposal
 * calls Close on the importer and then lets the base class release the COM object; after that,
 * every method throws.
 */
using System;

using IBCPackageImporter_t = FenveTor.IxvoRa.Interop.ICImport.IBCPackageImporter;
using DCPackageImporter_t = FenveTor.IxvoRa.Interop.ICImport.PackageImporterClass;

namespace FenveTor.IxvoRa.Meridian.Client
{
    /// <summary>
    /// Represents a PackageImporter object.
    /// </summary>
    public class QualeRex : DisposableObject
    {
        #region Fields

        /// <summary>
        /// Same COM object that the base class holds, seen through the importer interface; read it
        /// through ThePackageImporter so the disposed check runs.
        /// </summary>
        private readonly IBCPackageImporter_t _thePackageImporter;

        private readonly Server.BCRepository _repository;
        #endregion

        #region Internal properties

        internal IBCPackageImporter_t ThePackageImporter
        {
            get
            {
                // Stops every forwarding method from reaching a released COM object once disposal
                // has happened.
                ThrowIfDisposed();
                return _thePackageImporter;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="repository">Specify the respository object</param>
        public QualeRex(Server.BCRepository repository)
            : this(repository, null)
        {
        }

        /// <summary>
        /// The chained call to createTracedComInstance runs before the base constructor, so a null
        /// repository throws ArgumentNullException before any COM object exists.
        /// </summary>
        public QualeRex(Server.BCRepository repository, object importPackageForScripting)
            : this(createTracedComInstance(repository), repository, importPackageForScripting)
        {
        }

        private QualeRex(IBCPackageImporter_t objectToWrap, Server.BCRepository repository, object importPackageForScripting)
            : base(objectToWrap)
        {
            _repository = repository;

            // Init must run here in the constructor, because every other method assumes an
            // initialized importer.
            _thePackageImporter = Utils.QueryInterface<IBCPackageImporter_t>(objectToWrap); // this and the base object are the same object in COM
            // The scripting package is passed by ref; a value that Init writes back lands only in
            // this parameter and is not kept.
            _thePackageImporter.Init(repository.UnderlyingObject, ref importPackageForScripting);
        }

        private static IBCPackageImporter_t createTracedComInstance(Server.BCRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException("repository");
            }

            // A new importer instance is created for each QualeRex; none is shared.
            var comObject = new DCPackageImporter_t();

            // The wrapper sends calls through repository.ObjectTracer, so all importer calls made
            // by this class are traced.
            return (IBCPackageImporter_t)ComInterceptor.GetWrapper(comObject,
                typeof(IBCPackageImporter_t), repository.ObjectTracer, true);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Calls Close() of the underlying IBCPackageImporter.
        /// </summary>
        protected override void OnDispose()
        {
            // Close the package importer
            //
            if (!IsDisposed)
            {
                // The disposed check must come before this call, because ThePackageImporter throws
                // once disposed; errors from Close are swallowed so base.OnDispose still releases
                // the COM object.
                try { ThePackageImporter.Close(); }
                catch { }
            }

            // Now dispose the COM object
            base.OnDispose();
        }

        #endregion

        /// <summary>
        /// Set once in the constructor; used to wrap every document the importer returns.
        /// </summary>
        public Server.BCRepository Repository
        {
            get { return _repository; }
        }


        //============================================

        public Server.BCDocument CreateNewDocument(string Path, string DocumentTypeName, string DocumentName)
        {

            object aux = ThePackageImporter.CreateNewDocument(Path, DocumentTypeName, DocumentName);
            // GetWrapper turns the raw COM result into a BCDocument bound to this repository.
            return Repository.GetWrapper<Server.BCDocument>(aux);
          

        }
        //============================================

        public Server.BCDocument CreateVersion(string DocID, string DocumentTypeName, string DocumentName)
        {
            object aux = ThePackageImporter.CreateVersion(DocID, DocumentTypeName, DocumentName);
            return Repository.GetWrapper<Server.BCDocument>(aux);

        }
        //============================================

        public Server.BCDocument CreateDerivedVersion(string DocID, string DocumentTypeName, string DocumentName)
        {
            object aux = ThePackageImporter.CreateDerivedVersion(DocID, DocumentTypeName, DocumentName);
            return Repository.GetWrapper<Server.BCDocument>(aux);

        }
        //============================================

        public Server.BCDocument CreateReplacedVersion(string DocID, string DocumentTypeName, string DocumentName)
        {
            object aux = ThePackageImporter.CreateReplacedVersion(DocID, DocumentTypeName, DocumentName);
            return Repository.GetWrapper<Server.BCDocument>(aux);

        }
        //============================================

        public void UpdateDocument(Server.BCDocument Document, string DocumentTypeName, string DocumentName, string RevisionNumber, object Properties, string SourceContentFile, string RenditionContentFile, bool ReadTitleBlock)
        {
             
            // The document's UnderlyingObject is passed rather than the wrapper, so a null
            // Document throws NullReferenceException before the importer is called.
            ThePackageImporter.UpdateDocument(Document.UnderlyingObject, DocumentTypeName, DocumentName, RevisionNumber, Properties, SourceContentFile, RenditionContentFile, ReadTitleBlock);

        }
        //============================================

        public Server.BCDocument AddHybridPart(Server.BCDocument Document, string PartName, string SourceContentFile)
        {
            // Same wrap-in, wrap-out pattern: the raw document goes in and the returned object is
            // wrapped as a BCDocument.
            object aux = ThePackageImporter.AddHybridPart(Document.UnderlyingObject, PartName, SourceContentFile);
            return Repository.GetWrapper<Server.BCDocument>(aux);

        }
        //============================================

        public Server.BCDocument CreateRevision(string DocID, string DocumentTypeName, string DocumentName, bool ForceNewRevision)
        {
            // ForceNewRevision is forwarded unchanged; this class keeps no revision logic of its
            // own.
            object aux = ThePackageImporter.CreateRevision(DocID, DocumentTypeName, DocumentName, ForceNewRevision);
            return Repository.GetWrapper<Server.BCDocument>(aux);

        }
        //============================================

        public Server.BCDocument ReleaseRevision(string DocID)
        {
            object aux = ThePackageImporter.ReleaseRevision(DocID);
            return Repository.GetWrapper<Server.BCDocument>(aux);

        }//============================================

        public void ValidatePropertyValidationRules(object PropertiesMapped, object PropertiesToBeValidated)
        {
            // Both arguments are handed to the importer as they are; any validation failure comes
            // from the COM call.
            ThePackageImporter.ValidatePropertyValidationRules(PropertiesMapped, PropertiesToBeValidated);

        }
        //============================================

        public void ReadTitleblock(Server.BCDocument Document)
        {

            // Uses the underlying object of Document, so Document must not be null.
            ThePackageImporter.ReadTitleblock(Document.UnderlyingObject);

        }
        //============================================




    }
}
