using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Data.UserPreferences;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.Services.LayerTranslation;
using FenveTor.EnterpriseService.Services.Meridian360;

namespace FenveTor.EnterpriseService.Services.Configuration
{
    /// <summary>
    /// Members of IConfigurationService that the service class lacked, written on the DAOs that
    /// exist: app locations and toggles (DbSettingsDao) and global settings (DbUserPreferencesDao),
    /// and on the task engine.
    /// </summary>
    public sealed partial class ConfigurationService
    {
        /// <summary>
        /// Registers as RegisterAppLocation(appLocs) does; with updateHyperionURL the Hyperion
        /// (Explorer web) locations given replace the registered one.
        /// </summary>
        public bool RegisterAppLocation(List<AppLocation> appLoc, bool updateHyperionURL)
        {
            bool changed = RegisterAppLocation(appLoc);
            if (updateHyperionURL && appLoc != null)
            {
                var dao = PersistanceHelper.GetDao<DbSettingsDao>();
                foreach (var hyperionLoc in appLoc.Where(p => p != null && p.AppType == ApplicationType.Hyperion && !string.IsNullOrWhiteSpace(p.URL)))
                {
                    dao.RegisterApplicationLocation(hyperionLoc, true);
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>
        /// All toggles when no names are given, else those named.
        /// </summary>
        public List<ToggleData> GetToggles(List<string> toggleNames)
        {
            List<ToggleData> allToggles = PersistanceHelper.GetDao<DbSettingsDao>().GetToggles(null);
            if (toggleNames == null)
            {
                return allToggles;
            }
            return allToggles.Where(td => toggleNames.Any(tn => tn.Equals(td.Name))).ToList();
        }

        public PdfTronViewerSettings GetPdfTronViewerSettings()
        {
            return PersistanceHelper.GetDao<DbUserPreferencesDao>().GetGlobalSettings<PdfTronViewerSettings>(typeof(PdfTronViewerSettings).Name)
                ?? new PdfTronViewerSettings();
        }

        public void SetPdfTronViewerSettings(PdfTronViewerSettings settings)
        {
            PersistanceHelper.GetDao<DbUserPreferencesDao>().SaveGlobalSettings<PdfTronViewerSettings>(typeof(PdfTronViewerSettings).Name, null, settings);
        }

        /// <summary>
        /// The purge settings of imported portal packages, stored as a global setting like the data
        /// purge settings; an empty one when none is saved.
        /// </summary>
        public ImportPackage GetImportedPortalPackagePurgeConfiguration()
        {
            return PersistanceHelper.GetDao<DbUserPreferencesDao>().GetGlobalSettings<ImportPackage>("ImportedPortalPackagePurge")
                ?? new ImportPackage();
        }

        /// <summary>
        /// Queues the task that deletes the content of imported portal packages from the shared
        /// drive.
        /// </summary>
        public TaskToken ExecuteImportedPortaPackagePurgeTask(int RequestedByUserID)
        {
            var input = new ImportedPortalPackagePurgeTaskInput()
            {
                Description = "Purging the content of imported portal packages",
                Process = ExecProcessModel.Regular,
                RequestedByUserID = RequestedByUserID,
                UseSurrogateProcess = false,
            };

            return TaskManagement.TaskExecution.Engine.EnqueueExecutionRequest<ImportedPortalPackagePurgeTask, ImportedPortalPackagePurgeTaskInput>(input);
        }

        public TaskToken ImportLayerTranslations(LayerTranslationsImportInput input)
        {
            return TaskManagement.TaskExecution.Engine.EnqueueExecutionRequest<LayerTranslationsImportTask, LayerTranslationsImportInput>(input);
        }
    }
}
