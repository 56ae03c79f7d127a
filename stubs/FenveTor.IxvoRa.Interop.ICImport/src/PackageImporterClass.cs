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

        public void Close()
        {
            throw State.NotKept("Close");
        }

        public object CreateDerivedVersion(string docID, string documentTypeName, string documentName)
        {
            throw State.NotKept("CreateDerivedVersion");
        }

        public object CreateNewDocument(string path, string documentTypeName, string documentName)
        {
            throw State.NotKept("CreateNewDocument");
        }

        public object CreateReplacedVersion(string docID, string documentTypeName, string documentName)
        {
            throw State.NotKept("CreateReplacedVersion");
        }

        public object CreateRevision(string docID, string documentTypeName, string documentName, bool forceNewRevision)
        {
            throw State.NotKept("CreateRevision");
        }

        public object CreateVersion(string docID, string documentTypeName, string documentName)
        {
            throw State.NotKept("CreateVersion");
        }

        public void Init(object underlyingObject, ref object importPackageForScripting)
        {
            throw State.NotKept("Init");
        }

        public void ReadTitleblock(object underlyingObject)
        {
            throw State.NotKept("ReadTitleblock");
        }

        public object ReleaseRevision(string docID)
        {
            throw State.NotKept("ReleaseRevision");
        }

        public void UpdateDocument(object underlyingObject, string documentTypeName, string documentName, string revisionNumber, object properties, string sourceContentFile, string renditionContentFile, bool readTitleBlock)
        {
            throw State.NotKept("UpdateDocument");
        }

        public void ValidatePropertyValidationRules(object propertiesMapped, object propertiesToBeValidated)
        {
            throw State.NotKept("ValidatePropertyValidationRules");
        }
    }
}
