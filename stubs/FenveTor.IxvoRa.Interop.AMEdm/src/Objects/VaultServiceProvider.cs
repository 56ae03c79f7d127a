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
        private const string AMEdmUI = "FenveTor.IxvoRa.Interop.AMEdmUI.{0}, FenveTor.IxvoRa.Interop.AMEdmUI";

        /// <summary>
        /// A new service provider of the kind asked for (0 client and server, 0x80 server only),
        /// holding the metadata service (IAMMetaDataService of the AMEdmUI type library) with the
        /// script objects of this repository; the callers register their own services.
        /// </summary>
        public object CreateServiceProvider(int serviceProviderType)
        {
            VaultServiceProvider provider = new VaultServiceProvider();
            provider["ServiceProviderType"] = serviceProviderType;
            provider["Repository"] = this;
            provider.set_Service(Type.GetType(string.Format(AMEdmUI, "IAMMetaDataService"), true).GUID.ToString("B"),
                VaultObjectHandler.Create(new VaultMetadataService(this), Type.GetType(string.Format(AMEdmUI, "IAMMetaDataService2"), true)));
            return VaultObjectHandler.Create(provider, Type.GetType("FenveTor.IxvoRa.Interop.AMUI.DAMServiceProvider, FenveTor.IxvoRa.Interop.AMUI", true));
        }
    }

    /// <summary>The services of a provider by their service ID.</summary>
    internal sealed class VaultServiceProvider : VaultObjectHandler
    {
        private readonly Dictionary<string, object> _services = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The service registered under the ID; an ID with none fails as a COM query for it would.</summary>
        public object get_Service(string bstrService)
        {
            lock (_services)
            {
                if (bstrService == null || !_services.TryGetValue(bstrService, out var service))
                    throw new InvalidCastException("No service is registered under " + bstrService + ".");
                return service;
            }
        }

        public void set_Service(string bstrService, object pVal)
        {
            lock (_services) _services[bstrService] = pVal;
        }

        /// <summary>Removes the service of the ID; a null ID removes every service.</summary>
        public void Remove(string bstrService)
        {
            lock (_services)
            {
                if (bstrService == null)
                    _services.Clear();
                else
                    _services.Remove(bstrService);
            }
        }
    }
}
