using System;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.LocalDtos.Publisher;
using FenveTor.Hyperion.Supports;
using FenveTor.Logging;

namespace FenveTor.Hyperion.Business.WebApi
{
    public class ProjectPortalApi : JsonServiceBase
    {
        [JsonMethod("PUB_DMS_PROJECTPORTAL", new []{ EnterprisePermission.Edit, EnterprisePermission.Browse })]
        public DmsAgileCollection GetPortalWorkspaces(string siteAddress, string userName, string password)
           
        {
            // Created outside the try so a failure still returns a collection, marked invalid,
            // instead of throwing to the caller.
            var collection = new DmsAgileCollection();

            try
            {

                using (var client = ProxyFacade.GetBCPorjectPortalClientContract())
                {
                    var list = client.Client.GetWorkspaces(siteAddress, userName, password);
                    foreach (var spec in list)
                    {
                        collection.Items.Add(DmsAgileSpec.ToBlackBox(spec));
                    }
                    // Runs only after every workspace was converted, so a failed fetch or
                    // conversion never remembers the site address.
                    ServerCatalogConfigDto.Remember(DmsCategory.Projectportal, siteAddress);
                }
            }
            catch (Exception ex)
            {
                // Items added before the failure stay in the collection.
                collection.IsInvalid = true;
                collection.ErrorMessage = ex.Message;
                LogFacade.WriteError(ex, LogCategory.Publisher);
            }

            return collection;
        }
    }
}
