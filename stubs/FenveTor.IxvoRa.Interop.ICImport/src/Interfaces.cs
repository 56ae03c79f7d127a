// Stand-in for the vault's package-import COM type library ICImport (interop assembly FenveTor.IxvoRa.Interop.ICImport): interfaces.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.ICImport
{
    public partial interface IBCPackageImporter
    {
        object AddHybridPart(object underlyingObject, string partName, string sourceContentFile);
        void Close();
        object CreateDerivedVersion(string docID, string documentTypeName, string documentName);
        object CreateNewDocument(string path, string documentTypeName, string documentName);
        object CreateReplacedVersion(string docID, string documentTypeName, string documentName);
        object CreateRevision(string docID, string documentTypeName, string documentName, bool forceNewRevision);
        object CreateVersion(string docID, string documentTypeName, string documentName);
        void Init(object underlyingObject, ref object importPackageForScripting);
        void ReadTitleblock(object underlyingObject);
        object ReleaseRevision(string docID);
        void UpdateDocument(object underlyingObject, string documentTypeName, string documentName, string revisionNumber, object properties, string sourceContentFile, string renditionContentFile, bool readTitleBlock);
        void ValidatePropertyValidationRules(object propertiesMapped, object propertiesToBeValidated);
    }

    /// <summary>Coclass interface of PackageImporterClass.</summary>
    public partial interface PackageImporter : IBCPackageImporter
    {
    }
}
