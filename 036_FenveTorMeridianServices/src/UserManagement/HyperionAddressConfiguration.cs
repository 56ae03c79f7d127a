/*
 * Looks up the address of the metadata management application for COM callers. It opens its own
 * configuration-service client from the given connection string, separate from the shared helper
 * in ServiceProxyBase. It reads the registered application locations and returns the URL of the
 * first one typed MetadataManagement.
 */
using System;
using System.EnterpriseServices;
using System.Linq;
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.MeridianServices.UserManagement
{
    [ComVisible(true)]
    [Guid("9891EDC3-B24F-4B62-9030-B611703BCDE6")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FenveTor.MeridianServices.HyperionAddressConfiguration")]
    public class HyperionAddressConfiguration : ServicedComponent, IBCHyperionAddressConfiguration
    {
        string IBCHyperionAddressConfiguration.GetHyperionAddress(string connectionString)
        {
            if (!string.IsNullOrEmpty(connectionString))
            {
                // The helper is built per call from the caller's connection string, so this lookup
                // does not depend on UserManagerConnection.Open having been called.
                var sh = new ServiceHelper(connectionString);
                System.Collections.Generic.List<AppLocation> locations;
                // The client is disposed as soon as the list is read; the search below runs on the
                // returned list alone.
                using (var sc = sh.GetClientContract<EnterpriseService.Contracts.Configurations.IConfigurationService>())
                {
                    locations = sc.Client.GetRegisteredAppLocations();
                }
                if (locations != null)
                {
                    // If several locations share the MetadataManagement type, only the first in
                    // list order is used.
                    var metaDataLocation = locations.FirstOrDefault(p => p.AppType == ApplicationType.MetadataManagement);
                    if (metaDataLocation != null)
                    {
                        return metaDataLocation.URL;
                    }
                }
            }

            // Reached on a null or empty connection string, a null location list, or no matching
            // location.
            return null;
        }
    }
}
