// Stand-in for the vault's package-import COM type library ICImport (interop assembly FenveTor.IxvoRa.Interop.ICImport): the PackageImporterClass coclass, its state kept in memory.
namespace FenveTor.IxvoRa.Interop.ICImport
{
    using FenveTor.IxvoRa.Interop.AMEdm;

    public partial class PackageImporterClass : PackageImporter
    {
        private readonly StandInState State = new StandInState("PackageImporterClass");

        public object AddHybridPart(object underlyingObject, string partName, string sourceContentFile)
        {
            throw State.NotKept("AddHybridPart");
        }

        /// <summary>Lets go of the vault session that Init bound.</summary>
        public void Close()
        {
            _repository = null;
        }

        public object CreateDerivedVersion(string docID, string documentTypeName, string documentName)
        {
            throw State.NotKept("CreateDerivedVersion");
        }

        /// <summary>
        /// A new document named documentName in the folder at path (a backslash path from the
        /// vault root; missing folders are made), of the vault's document type named documentTypeName
        /// (none named: the default type).
        /// </summary>
        public object CreateNewDocument(string path, string documentTypeName, string documentName)
        {
            IAMFolder4 folder = (IAMFolder4)Repository.Root;
            foreach (string name in (path ?? string.Empty).Split(new[] { '\\', '/' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                folder = (IAMFolder4)(folder.HasChildWithDisplayName(name) ? folder.get_FSObjectWithDisplayName(0, name) : folder.NewFolderWithName(name));
            }
            object documentType = documentTypeName;
            AMDocument document = folder.NewDocument(string.IsNullOrEmpty(documentTypeName) ? null
                : (AMDocumentType)((IAMEDMEnvironment9)Repository.Environment).DocumentTypes.Item(ref documentType), null);
            ((IAMFSObject)document).DisplayName = documentName;
            return document;
        }

        public object CreateReplacedVersion(string docID, string documentTypeName, string documentName)
        {
            throw State.NotKept("CreateReplacedVersion");
        }

        /// <summary>
        /// The new revision of the document docID, named documentName: the in-memory vault keeps the
        /// latest version of a document only, so it is the document itself, which UpdateDocument then
        /// gives the revision's properties and content.
        /// </summary>
        public object CreateRevision(string docID, string documentTypeName, string documentName, bool forceNewRevision)
        {
            IAMFSObject document = Repository.GetFSObject(docID);
            if (!string.IsNullOrEmpty(documentName))
            {
                document.DisplayName = documentName;
            }
            return document;
        }

        public object CreateVersion(string docID, string documentTypeName, string documentName)
        {
            throw State.NotKept("CreateVersion");
        }

        /// <summary>Binds the importer to the vault session (the repository's underlying object).</summary>
        public void Init(object underlyingObject, ref object importPackageForScripting)
        {
            _repository = (IAMDocumentRepository14)underlyingObject;
        }

        private IAMDocumentRepository14 _repository;

        private IAMDocumentRepository14 Repository
        {
            get
            {
                if (_repository == null)
                {
                    throw new System.Runtime.InteropServices.COMException("The importer is not initialised.", unchecked((int)0x8000FFFF));
                }
                return _repository;
            }
        }

        public void ReadTitleblock(object underlyingObject)
        {
            throw State.NotKept("ReadTitleblock");
        }

        public object ReleaseRevision(string docID)
        {
            throw State.NotKept("ReleaseRevision");
        }

        /// <summary>
        /// Renames the document, gives its version the revision number, saves the properties, given
        /// as { names[], values[] }, and stores the source and rendition content files as the
        /// document's content and rendition streams. The in-memory vault keeps no title blocks, so
        /// readTitleBlock is not applied.
        /// </summary>
        public void UpdateDocument(object underlyingObject, string documentTypeName, string documentName, string revisionNumber, object properties, string sourceContentFile, string renditionContentFile, bool readTitleBlock)
        {
            if (!string.IsNullOrEmpty(documentName))
            {
                ((IAMFSObject)underlyingObject).DisplayName = documentName;
            }
            if (!string.IsNullOrEmpty(revisionNumber))
            {
                ((IAMVersionable5)underlyingObject).VersionNr = revisionNumber;
            }
            object[] namesAndValues = properties as object[];
            if (namesAndValues != null && namesAndValues.Length == 2)
            {
                object names = namesAndValues[0];
                object values = namesAndValues[1];
                Repository.SavePropertyValuesEx(underlyingObject, ref names, 0, ref values);
            }
            storeFile(underlyingObject, ((AMDocument)underlyingObject).ContentStorage, sourceContentFile);
            storeFile(underlyingObject, ((IAMDocument14)underlyingObject).RenditionStorage, renditionContentFile);
        }

        /// <summary>Writes a file into a storage of the document as a new version of that storage.</summary>
        private static void storeFile(object document, object storage, string file)
        {
            if (string.IsNullOrEmpty(file))
            {
                return;
            }
            byte[] content = System.IO.File.ReadAllBytes(file);
            var holder = ((FenveTor.IxvoRa.Interop.AMOm.IPersistAMObject)document).AMObject;
            var amStorage = (FenveTor.IxvoRa.Interop.AMOm.AMStorage)storage;
            System.Guid iid = new System.Guid("0000000C-0000-0000-C000-000000000046");
            holder.BeginNewStorageVersion(amStorage);
            var stream = (System.Runtime.InteropServices.ComTypes.IStream)holder.GetStream(amStorage, 0x1002, ref iid);
            stream.Write(content, content.Length, System.IntPtr.Zero);
            stream.Commit(0);
            holder.EndNewStorageVersion(amStorage, 0);
        }

        public void ValidatePropertyValidationRules(object propertiesMapped, object propertiesToBeValidated)
        {
            throw State.NotKept("ValidatePropertyValidationRules");
        }
    }
}
