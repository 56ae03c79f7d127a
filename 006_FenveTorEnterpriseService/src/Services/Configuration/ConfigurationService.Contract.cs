using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Data.UserPreferences;
using FenveTor.EnterpriseService.ServerUtility.Persistance;

namespace FenveTor.EnterpriseService.Services.Configuration
{
    /// <summary>
    /// Members of IConfigurationService that the service class lacked, written on the DAOs that
    /// exist: app locations and toggles (DbSettingsDao) and global settings (DbUserPreferencesDao).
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
        /// No task of the program purges imported portal packages (the scheduler's
        /// ImportedPortalPackagePurge has no task behind it), so there is nothing to enqueue.
        /// </summary>
        public TaskToken ExecuteImportedPortaPackagePurgeTask(int RequestedByUserID)
        {
            throw new NotSupportedException("No imported portal package purge task is part of this program.");
        }

        /// <summary>
        /// No task or DAO of the program stores layer translations (DbLayerTranslationDao has no
        /// members), so there is nothing to enqueue.
        /// </summary>
        public TaskToken ImportLayerTranslations(LayerTranslationsImportInput input)
        {
            throw new NotSupportedException("No layer translation import task is part of this program.");
        }
    }
}
