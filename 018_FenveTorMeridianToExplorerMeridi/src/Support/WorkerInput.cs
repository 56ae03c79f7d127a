/*
 * Bundles the inputs for one worker request: the request ID, plus the sync settings, vault
 * configuration, vault specification and vault settings that the constructor copies from an
 * ExplorerSyncData's settings and source.
 */
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.MeridianToExplorer.Common.DataObjects;

namespace FenveTor.MeridianToExplorer.Meridian.Support
{
    public class WorkerInput
    {
        /// <summary>
        /// Not set by the constructor, so it stays null until a caller assigns it.
        /// </summary>
        public List<string> CustomPropertyNames;

        public WorkerInput(ExplorerSyncData data, System.Guid requestId)
        {
            RequestId = requestId;
            Settings = data.Settings;
            Configuration = data.Source.Configuration;
            MeridianVault = data.Source.MeridianVault;
            MeridianVaultSettings = data.Source.MeridianVaultSettings;
        }

        public System.Guid RequestId { get; set; }
        public VaultRegSettingsData MeridianVaultSettings { get; set; }
        public MeridianSpecification MeridianVault { get; set; }
        public MeridianVaultConfiguration Configuration { get; set; }
        public ExplorerSyncSettings Settings { get; set; }
    }
}
