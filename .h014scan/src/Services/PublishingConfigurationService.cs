using FenveTor.EnterpriseService.Contracts.Publishing;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.Hyperion.Services.Inspectors;

namespace FenveTor.Hyperion.Services
{
    /// <summary>
    /// SOAP service used to execute custom actions related to the Enterprise Service.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
    public class PublishingConfigurationService : ServiceBase<IPublishingConfigurationService>, IPublishingConfigurationService
    {
        [ServiceOperationBehavior(enableDataProviderRestore: true)]
        public Collection<PublishingConfiguration> GetConfigurationsBySystemType(DmsCategory? sourceSystemType, DmsCategory? targetSystemType, string sourceName, string targetName)
        {
            using (var client = GetClientContract())
            {
                return client.Client.GetConfigurationsBySystemType(sourceSystemType, targetSystemType, sourceName, targetName);
            }
        }

        [ServiceOperationBehavior(enableDataProviderRestore: true)]
        public PublishingConfiguration GetPublishingConfigurationByName(string name, DmsSpecification workingSource = null, DmsSpecification workingTarget = null, bool deepLoad = true)
        {
            using (var client = GetClientContract())
            {
                return client.Client.GetPublishingConfigurationByName(name, workingSource, workingTarget, deepLoad);
            }
        }

        public void SaveConfiguration(PublishingConfiguration configuration, int requestedByUserID)
        {
            throw new NotSupportedException();
        }

        public Collection<PublishingConfiguration> GetConfigurations(bool deepLoad = false)
        {
            throw new NotSupportedException();
        }

        public PublishBehavior GetPublishingConfigurationDefaults(string name, out DmsSpecification defaultSourceSystem, out DmsSpecification defaultTargetSystem)
        {
            throw new NotSupportedException();
        }

        public void RemovePublishingConfigurationByName(string name, PendingItemRemoveKind removeType, int requestedByUserID)
        {
            throw new NotSupportedException();
        }

        public PublishingConfiguration NewPublishJob(string name, PublishBehavior behavior, List<DmsSpecification> sources, List<DmsSpecification> targets)
        {
            throw new NotSupportedException();
        }

        public PublishingConfiguration GetMasterImportJob(MeridianSpecification meridianSpec)
        {
            throw new NotSupportedException();
        }

        public PublishingConfiguration GetMasterSyncJob(MeridianSpecification meridianSpec)
        {
            throw new NotSupportedException();
        }

        public void ChangeStatusPublishingConfigurationByName(string name, int requestedByUserID)
        {
            throw new NotSupportedException();
        }

        public JobBundle ExportJobs(List<string> jobCodes)
        {
            throw new NotSupportedException();
        }

        public void ImportJobs(JobBundle bundles, int requestedByUserID, bool includeRenditions = true, bool updateExisting = true)
        {
            throw new NotSupportedException();
        }

        public PublishingConfiguration GetPublishingConfigurationByName(string name)
        {
            throw new NotSupportedException();
        }

        public void CopyConfiguration(string sourceName, string targetName, string displayName, int requestedByUserID)
        {
            throw new NotSupportedException();
        }

        public PublishingCapability GetPublishCapability()
        {
            throw new NotSupportedException();
        }
    }
}
