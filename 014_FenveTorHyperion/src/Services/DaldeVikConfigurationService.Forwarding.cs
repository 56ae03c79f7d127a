/*
 * Passes the import, content-removal, property-visibility, object-tag-type and folder operations
 * on to the Enterprise Service without changing them. Each method gets a client contract from
 * GetClientContract, makes one call on its Client and disposes it through the using block. A
 * result or an exception from the remote call reaches the caller unchanged.
 */
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.Hyperion.Services.Inspectors;

namespace FenveTor.Hyperion.Services
{
    /// <summary>
    /// Operations of the newer contract, forwarded to the Enterprise Service like the others.
    /// </summary>
    public partial class DaldeVikConfigurationService
    {
        [ServiceOperationBehavior(true)]
        public ImportContentConfig GetImportContentConfig(string repositoryName)
        {
            // The call runs inside the using block, so the result is read before the contract is
            // disposed. The contract is disposed even when the call throws.
            using (var sMgr = GetClientContract())
                return sMgr.Client.GetImportContentConfig(repositoryName);
        }

        [ServiceOperationBehavior(true)]
        public void SaveImportContentConfig(string repositoryName, ImportContentConfig config)
        {
            using (var sMgr = GetClientContract())
                sMgr.Client.SaveImportContentConfig(repositoryName, config);
        }

        /// <summary>
        /// Returns the service's TaskToken as it is; no local record of the task is kept.
        /// </summary>
        [ServiceOperationBehavior(true)]
        public TaskToken StartImportContentTask(string repositoryName, string taskDescription, int requestedByUserId)
        {
            using (var sMgr = GetClientContract())
                return sMgr.Client.StartImportContentTask(repositoryName, taskDescription, requestedByUserId);
        }

        [ServiceOperationBehavior(true)]
        public TaskToken StartRemoveContentTask(string repositoryName, string taskDescription, int requestedByUserId)
        {
            using (var sMgr = GetClientContract())
                return sMgr.Client.StartRemoveContentTask(repositoryName, taskDescription, requestedByUserId);
        }

        /// <summary>
        /// The map goes to the service as given; how keys missing from it are treated is decided
        /// there.
        /// </summary>
        [ServiceOperationBehavior(true)]
        public void UpdatePropertyVisibility(string repositoryName, Dictionary<string, bool> visibilityMap)
        {
            using (var sMgr = GetClientContract())
                sMgr.Client.UpdatePropertyVisibility(repositoryName, visibilityMap);
        }

        [ServiceOperationBehavior(true)]
        public List<DmsMetaDataDefinition> GetObjectTagTypes(DmsSpecification systemSpec)
        {
            using (var sMgr = GetClientContract())
                return sMgr.Client.GetObjectTagTypes(systemSpec);
        }

        /// <summary>
        /// Neither the spec nor the folder path is checked here, so an empty or null path reaches
        /// the service as it is.
        /// </summary>
        [ServiceOperationBehavior(true)]
        public List<string> GetSubFolderNames(DmsSpecification spec, string folderPath)
        {
            using (var sMgr = GetClientContract())
                return sMgr.Client.GetSubFolderNames(spec, folderPath);
        }

        [ServiceOperationBehavior(true)]
        public string GetFolderIDFromPath(DmsSpecification spec, string folderPath)
        {
            using (var sMgr = GetClientContract())
                return sMgr.Client.GetFolderIDFromPath(spec, folderPath);
        }
    }
}
