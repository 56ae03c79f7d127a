// Stand-in for the vault's package-import COM type library ICImport (interop assembly FenveTor.IxvoRa.Interop.ICImport): interfaces.
namespace FenveTor.IxvoRa.Interop.ICImport
{
    public partial interface IBCPackageImporter
    {
        object AddHybridPart(object p1, string p2, string p3);
        void Close();
        object CreateDerivedVersion(string p1, string p2, string p3);
        object CreateNewDocument(string p1, string p2, string p3);
        object CreateReplacedVersion(string p1, string p2, string p3);
        object CreateRevision(string p1, string p2, string p3, bool p4);
        object CreateVersion(string p1, string p2, string p3);
        void Init(object p1, ref object p2);
        void ReadTitleblock(object p1);
        object ReleaseRevision(string p1);
        void UpdateDocument(object p1, string p2, string p3, string p4, object p5, string p6, string p7, bool p8);
        void ValidatePropertyValidationRules(object p1, object p2);
    }

    /// <summary>Coclass interface of PackageImporterClass.</summary>
    public partial interface PackageImporter : IBCPackageImporter
    {
    }
}
