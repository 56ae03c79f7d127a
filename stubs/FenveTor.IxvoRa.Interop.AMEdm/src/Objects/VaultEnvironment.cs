// Stand-in for the vault server's COM objects (no COM here): the configuration (environment) of an in-memory vault.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>The configuration of a vault; its settings are kept in memory as they are set.</summary>
    internal partial class VaultEnvironment
    {
        private readonly VaultStore _store;

        internal VaultEnvironment(VaultStore store)
        {
            _store = store;
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllDocumentProperties
        {
            get { return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection)VaultPropertySets.AllDefinitions(_store); }
        }
    }
}
