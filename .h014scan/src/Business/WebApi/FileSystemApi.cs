using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.LocalDtos.Publisher;


namespace FenveTor.Hyperion.Business.WebApi
{
    public sealed class FileSystemApi : JsonServiceBase
    {
        [JsonMethod("PUB_DMS_FILESYSTEM", EnterprisePermission.CreateObject)]
        public DmsAgileCollection ValidateLocation(FileSystemSpecification location, bool isSource)
        {
            var result = new DmsAgileCollection();

            try
            {
                using (var client = ProxyFacade.GetFileSystemClientContract())
                {
                    client.Client.ValidateLocation(location, isSource);
                    result.Items.Add(LocalDtos.DmsAgileSpec.ToBlackBox(location));
                }
            }
            catch (Exception x)
            {
                result.IsInvalid = true;
                result.ErrorMessage = x.Message;
                LogFacade.WriteError(x, LogCategory.FenveTor);
            }

            return result;
        }


        [JsonMethod("WINFS_TEST_DB_CONNECTION", EnterprisePermission.CreateObject)]
        public object TestDatabaseConnection(string connectionString, string userName, string password)
        {
            var errorMessage = "";
            var success = true;

            try
            {
                using (var client = ProxyFacade.GetFileSystemClientContract())
                {
                    client.Client.TestDatabaseConnection(connectionString, userName, password);
                }
            }
            catch (Exception x)
            {
                success = false;
                errorMessage = x.Message;
            }

            return new
            {
                success,
                errortext = errorMessage
            };
        }


        [JsonMethod("WINFS_UPDATEDOCUMENTPROPERTIES", EnterprisePermission.CreateObject)]
        public void AddWinFsDocumentProperty(LocalDtos.DmsAgileSpec SPEC,
                                                DmsMetaDataDefinition[] ADDPROPERTY,
                                                DmsMetaDataDefinition[] DELETEPROPERTY,
                                                DmsMetaDataDefinition[] EDITOLDPROPERTY,
                                                DmsMetaDataDefinition[] EDITNEWPROPERTY)
        {

            if (SPEC.Category == DmsCategory.IntelliObject)
            {
                var spec = (Meridian360Specification)LocalDtos.DmsAgileSpec.ToWhiteBox(SPEC);
                using (ProxyFacade.GetMeridian360ClientContract())
                {
                }
            }
            else
            {
                var spec = (FileSystemSpecification)LocalDtos.DmsAgileSpec.ToWhiteBox(SPEC);
                using (var client = ProxyFacade.GetFileSystemClientContract())
                {
                    if (ADDPROPERTY.Length > 0)
                        client.Client.AddDocumentProperties(spec, ADDPROPERTY);

                    var deleteProperties = new List<string>(DELETEPROPERTY.Select(md => md.Name));
                    deleteProperties.AddRange(EDITOLDPROPERTY.Select(md => md.Name));
                    if (deleteProperties.Count > 0)
                        client.Client.RemoveDocumentProperties(spec, deleteProperties);

                    if (EDITNEWPROPERTY.Length > 0)
                        client.Client.AddDocumentProperties(spec, EDITNEWPROPERTY);
                }
            }
        }
    }

}
