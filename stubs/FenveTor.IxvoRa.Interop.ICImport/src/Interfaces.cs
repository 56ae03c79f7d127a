// Stand-in for the vault's package-import COM type library ICImport (interop assembly FenveTor.IxvoRa.Interop.ICImport): interfaces.
namespace FenveTor.IxvoRa.Interop.ICImport
{
    public partial interface IBCPackageImporter
    {
    }

    /// <summary>Coclass interface of PackageImporterClass.</summary>
    public partial interface PackageImporter : IBCPackageImporter
    {
    }
}
