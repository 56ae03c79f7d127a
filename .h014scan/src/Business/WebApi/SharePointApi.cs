using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.SharePoint;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.LocalDtos.Publisher;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Business.WebApi
{
    /// <summary>
    /// JSON endpoints that browse a SharePoint site through the SharePoint service.
    /// </summary>
    public sealed class SharePointApi : JsonServiceBase
    {
        /// <summary>
        /// Any failure, including a spec that does not cast to SharePointSpecification, is returned
        /// as an invalid collection with the exception message instead of being thrown.
        /// </summary>
        [JsonMethod("PUB_DMS_SHAREPOINT", EnterprisePermission.ViewCurrentUser, EnterprisePermission.ManageSchedules)]
        public DmsAgileCollection GetSharePointLibraries(LocalDtos.DmsAgileSpec dmsAgile)
        {
            DmsAgileCollection list = new DmsAgileCollection();

            try
            {
                SharePointSpecification spec = (SharePointSpecification)LocalDtos.DmsAgileSpec.ToWhiteBox(dmsAgile);

                using (ServiceClientWrapper<ISharePointService> broker = ProxyFacade.GetBCSharePointClientContract())
                {
                    List<SharePointSpecification> lbs = broker.Client.GetLibraries(spec);
                    foreach (SharePointSpecification l in lbs)
                    {
                        list.Items.Add(LocalDtos.DmsAgileSpec.ToBlackBox(l));
                    }
                }

                //lets remember the server entered.
                ServerCatalogConfigDto.Remember(DmsCategory.SharePoint, spec.SiteUrl);
            }
            catch (Exception x)
            {
                list.IsInvalid = true;
                list.ErrorMessage = x.Message;
                LogFacade.WriteError(x, FenveTor.Logging.LogCategory.Login);
            }

            return list;
        }

        /// <summary>
        /// Unlike GetSharePointLibraries, exceptions here are not caught, and the site is not
        /// remembered.
        /// </summary>
        [JsonMethod("GET_SHAREPOINT_SITES", EnterprisePermission.ViewCurrentUser, EnterprisePermission.ManageSchedules)]
        public List<SharePointSubsite> GetSharePointSites(LocalDtos.DmsAgileSpec dmsAgile)
        {
            SharePointSpecification spec = (SharePointSpecification)LocalDtos.DmsAgileSpec.ToWhiteBox(dmsAgile);

            using (ServiceClientWrapper<ISharePointService> broker = ProxyFacade.GetBCSharePointClientContract())
            {
                return broker.Client.GetSites(spec);
            }
        }
    }
}
