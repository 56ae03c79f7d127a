// Stand-in for the vault's package-import COM type library ICImport (interop assembly FenveTor.IxvoRa.Interop.ICImport): the PackageImporterClass coclass, its state kept in memory.
namespace FenveTor.IxvoRa.Interop.ICImport
{
    using FenveTor.IxvoRa.Interop.AMEdm;

    public partial class PackageImporterClass : PackageImporter
    {
        private readonly StandInState State = new StandInState("PackageImporterClass");

        public void Init(object p1, ref object p2)
        {
            throw State.NotKept("Init");
        }

        public void Close()
        {
            throw State.NotKept("Close");
        }

        public object CreateNewDocument(string p1, string p2, string p3)
        {
            throw State.NotKept("CreateNewDocument");
        }

        public object CreateVersion(string p1, string p2, string p3)
        {
            throw State.NotKept("CreateVersion");
        }

        public object CreateDerivedVersion(string p1, string p2, string p3)
        {
            throw State.NotKept("CreateDerivedVersion");
        }

        public object CreateReplacedVersion(string p1, string p2, string p3)
        {
            throw State.NotKept("CreateReplacedVersion");
        }

        public void UpdateDocument(object p1, string p2, string p3, string p4, object p5, string p6, string p7, bool p8)
        {
            throw State.NotKept("UpdateDocument");
        }

        public object AddHybridPart(object p1, string p2, string p3)
        {
            throw State.NotKept("AddHybridPart");
        }

        public object CreateRevision(string p1, string p2, string p3, bool p4)
        {
            throw State.NotKept("CreateRevision");
        }

        public object ReleaseRevision(string p1)
        {
            throw State.NotKept("ReleaseRevision");
        }

        public void ValidatePropertyValidationRules(object p1, object p2)
        {
            throw State.NotKept("ValidatePropertyValidationRules");
        }

        public void ReadTitleblock(object p1)
        {
            throw State.NotKept("ReadTitleblock");
        }
    }
}
