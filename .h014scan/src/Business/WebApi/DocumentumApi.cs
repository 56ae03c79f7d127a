using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.LocalDtos.Publisher;
using System;


namespace FenveTor.Hyperion.Business.WebApi
{

    public sealed class DocumentumApi : JsonServiceBase
    {
        /// <summary>
        /// Gets the locations from Documentum.
        /// </summary>
        /// <param name="serverURL">The server URL.</param>
        /// <param name="documentBase">The document base.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="unsafePassword">The unsafe password.</param>
        /// <returns></returns>
        [JsonMethod(nameof(EnterprisePermission.PUB_DMS_DOCUMENTUM), EnterprisePermission.PUB_DMS_EDIT)]
        public DmsAgileCollection GetDocumentumLocations(string serverURL, string documentBase, string userName, string unsafePassword)
        {
            var response = new DmsAgileCollection();
            try
            {
                using (var documentumServiceClient = ProxyFacade.GetDocumentumClientContract())
                {
                    var docuMakerSpec = new EnterpriseService.Contracts.DataContracts.DocumentumSpecification
                    {
                        ServerUrl = serverURL,
                        Docbase = documentBase,
                        UserName = userName,
                        UnsafePassword = unsafePassword
                    };
                    var locationList = documentumServiceClient.Client.GetLocations(docuMakerSpec);
                    locationList.ForEach(x => response.Items.Add(DmsAgileSpec.ToBlackBox(x)));
                }
            }
            catch (Exception ex)
            {
                response.IsInvalid = true;
                response.ErrorMessage = ex.Message;
                LogFacade.WriteError(ex, global::FenveTor.Logging.LogCategory.CloudHosting);
            }
            return response;
        }
    }

}
