// Stand-in for the vault server's COM objects (no COM here): the service provider (DAMServiceProvider of the AMUI type library) that a repository of the in-memory vault gives.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;

    public partial interface IAMDocumentRepository14
    {
        object CreateServiceProvider(int serviceProviderType);
    }

    public partial class AMDocumentRepositoryClass
    {
        /// <summary>
        /// A new service provider of the kind asked for (0 client and server, 0x80 server only). The
        /// in-memory server has no services of its own to put in it; the callers register theirs.
        /// </summary>
        public object CreateServiceProvider(int serviceProviderType)
        {
            VaultServiceProvider provider = new VaultServiceProvider();
            provider["ServiceProviderType"] = serviceProviderType;
            provider["Repository"] = this;
            return VaultObjectHandler.Create(provider, Type.GetType("FenveTor.IxvoRa.Interop.AMUI.DAMServiceProvider, FenveTor.IxvoRa.Interop.AMUI", true));
        }
    }

    /// <summary>The services of a provider by their service ID.</summary>
    internal sealed class VaultServiceProvider : VaultObjectHandler
    {
        private readonly Dictionary<string, object> _services = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object get_Service(string bstrService)
        {
            lock (_services) return _services.TryGetValue(bstrService, out var service) ? service : null;
        }

        public void set_Service(string bstrService, object pVal)
        {
            lock (_services) _services[bstrService] = pVal;
        }

        public void Remove(string bstrService)
        {
            lock (_services) _services.Remove(bstrService);
        }
    }
}
