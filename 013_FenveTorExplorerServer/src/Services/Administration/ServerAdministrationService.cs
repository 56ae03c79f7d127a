/*
 * Service that lists repositories, looks up group membership and manages repository layouts.
 * Layouts are kept as global settings under two keys, one for draft and one for production.
 * SaveDraftLayouts writes the draft. Deploy writes the given container to production, removes the
 * draft and records an audit entry. Revert removes the draft. These three writes run under a
 * static lock shared by every instance. Static helpers read production layouts and export them to,
 * or import them from, a zip file; an import replaces production and removes the draft.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Logging;
using DaldeVik = global::FenveTor.ExplorerServer.DaldeVik;
using FenveTor.ExplorerServer.Services.Core;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Data.Publishing;
using FenveTor.ExplorerServer.Services.Explorer;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using global::FenveTor.EnterpriseService.Common.Supports;
using System.IO;
using Ionic.Zip;

namespace FenveTor.ExplorerServer.Services.Administration
{
    public class ServerAdministrationService : ServiceBase, IServerAdministrationService
    {
        #region Constructor

        /// <summary>
        /// Global-setting keys: production holds deployed layouts, draft holds unsaved edits.
        /// Changing either one orphans settings already stored under it.
        /// </summary>
        private const string PRODUCTION_LAYOUT_KEY = "DALDEVIK_PRODUCTION_LAYOUT_2013";
        private const string DRAFT_LAYOUT_KEY = "DALDEVIK_DRAFT_LAYOUT_2013";

        public ServerAdministrationService(ServiceFacade sf, Business.BusinessFacade facade, BusinessManagers bl, ILogger logger, bool requiresRepository)
            : base(sf, facade, bl, logger, requiresRepository)
        {
        }

        #endregion Constructor

        #region IServerAdministrationService members

        public virtual List<RepositoryDescriptor> GetRepositories(bool includeInactive, bool includeIfNotUpgraded)
        {
            // Each repository returned by RepositoryManager is wrapped in a RepositoryDescriptor.
            return RepositoryManager.GetRepositories(includeInactive, includeIfNotUpgraded).Select(p => new RepositoryDescriptor(p)).ToList();
        }

        /// <summary>
        /// Get the repositories registered in ES
        /// </summary>
        /// <returns></returns>
        public virtual List<RepositoryDescriptor> GetMasterRepositories()
        {
            // Inactive and not-upgraded repositories are included, so the master filter below is
            // the only filtering applied.
            List<RepositoryDescriptor> repos = GetRepositories(true, true); //only available repositories should be returned if false

            var masterReposNames = PersistanceHelper.GetDao<DbPublishDao>().GetMasterRepositoryNames();
            // A repository is kept only if its name matches a master name, ignoring case. Master
            // names with no matching repository are not returned.
            return repos.Where(p => masterReposNames.Any(n => n.Equals(p.Name, StringComparison.OrdinalIgnoreCase))).ToList();
        }

        public virtual IEnumerable<EnterpriseUserGroup> GetGroupsForCurrentUser()
        {
            // Goes through the context, so the result may come from the per-user cache.
            return Context.ESGroups;
        }

        /// <summary>
        /// Queries ES User and Groups tables to determine group membership or the given user
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public virtual IEnumerable<EnterpriseUserGroup> GetGroupsForUser(EnterpriseUser user)
        {
            try
            {
                // Unlike ESGroups, this is not cached and returns null, not an empty list, on any
                // failure. A null user also ends up in the catch, and the log line copes with it
                // through ?.
                return PersistanceHelper.GetDao<DbSecurityDao>().GetGroupsForUser(user.BCID, true);
            }
            catch (Exception exc)
            {
                LogFacade.WriteError("Failed to retrieve group membership for " + user?.Name + ". " + exc.Message);
            }

            return null;
        }

        #endregion IServerAdministrationService members

        #region IExplorerLayoutService members

        /// <summary>
        /// Validates given layout
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="layout"></param>
        /// <returns></returns>
        public virtual bool ValidateLayoutConfiguration(string repositoryName, RepositoryLayoutConfiguration layout)
        {
            try
            {
                var configurationService = this.ResolveService<IExplorerConfigurationService>();

                // The validator is built from every property definition and type defined for the
                // layout's own repository.
                IxvoRaConfigurationValidator validator = new IxvoRaConfigurationValidator(layout.RepositoryName,
                                                                                                    configurationService.GetAllDocumentPropertyDefinitions(layout.RepositoryName),
                                                                                                    configurationService.GetAllObjectTagPropertyDefinitions(layout.RepositoryName),
                                                                                                    configurationService.GetAllAreaPropertyDefinitions(layout.RepositoryName),
                                                                                                    configurationService.GetAllDocumentTypes(layout.RepositoryName),
                                                                                                    configurationService.GetAllObjectTagTypes(layout.RepositoryName),
                                                                                                    configurationService.GetAllProjectTypes(layout.RepositoryName),
                                                                                                    configurationService.GetAllDocumentReferenceTypes(layout.RepositoryName),
                                                                                                    configurationService.GetAllObjectTagReferenceTypes(layout.RepositoryName));
                bool hasDefaultConfiguration = false;
                // The validator reports an invalid layout by throwing, so reaching the next line
                // means the layout is valid.
                validator.ValidateRepositoryLayout(layout, out hasDefaultConfiguration);

                return true;
            }
            catch (Exception exc)
            {
                // Any exception, whether from loading definitions or from validation, is logged
                // and returns false.
                WriteError(string.Format("Invalid layout for {0}, {1}", layout.RepositoryName, exc.Message));
            }
            return false;
        }

        /// <summary>
        /// Loads production layout
        /// </summary>
        /// <param name="repository"></param>
        /// <returns></returns>
        public virtual RepositoryLayoutConfiguration LoadProductionLayout(string repository)
        {
            return LoadProductionLayoutCore(repository);
        }

        public virtual LayoutContainerDto LoadProductionLayouts()
        {
            return LoadProductionLayoutsCore();
        }

        public static LayoutContainerDto LoadProductionLayoutsCore()
        {
            return DaldeVik.Application.GetGlobalSettings<LayoutContainerDto>(PRODUCTION_LAYOUT_KEY);
        }

        public static RepositoryLayoutConfiguration LoadProductionLayoutCore(string repository)
        {
            LayoutContainerDto container = LoadProductionLayoutsCore();
            // When there is no container, no layouts, or no match, an empty configuration holding
            // only the repository name is returned, so callers never get null.
            if (container != null && container.Layouts != null && container.Layouts.Count > 0)
            {
                // Names are matched ignoring case. SingleOrDefault throws if two stored layouts
                // match the same name.
                RepositoryLayoutConfiguration layout = container.Layouts.SingleOrDefault(p =>
                   p.RepositoryName.Equals(repository, StringComparison.OrdinalIgnoreCase));
                if (layout != null) return layout;
            }

            return new RepositoryLayoutConfiguration()
            {
                RepositoryName = repository
            };
        }

        public static void ExportLayoutToFile(string zipFile)
        {
            // The temp file name has to be "LayoutContainerDto.xml", because ImportLayoutsFromFile
            // extracts an entry with that name.
            string file = Path.Combine(CommonUtilities.GetTempDirectory(), "LayoutContainerDto.xml");
            if (string.IsNullOrWhiteSpace(zipFile))
            {
                throw new ArgumentException("zipFile");
            }
            // An existing zip or temp file is deleted first so that stale content is not reused.
            if (File.Exists(zipFile)) File.Delete(zipFile);
            if (File.Exists(file)) File.Delete(file);
            string xml = CommonUtilities.Serialize<LayoutContainerDto>(LoadProductionLayoutsCore());
            File.WriteAllText(file, xml);
            using (ZipFile zip = new ZipFile())
            {
                // The XML is placed under a "Files" directory inside the archive.
                zip.AddFile(file, "Files");
                zip.Save(zipFile);
            }
            // The temp file is deleted only after the zip is saved. If an earlier step throws, it
            // stays until the next export deletes it.
            if (File.Exists(file)) File.Delete(file);
        }

        public static void ImportLayoutsFromFile(string zipFile)
        {
            if (string.IsNullOrWhiteSpace(zipFile))
            {
                throw new ArgumentException("zipFile");
            }
            if (!File.Exists(zipFile))
            {
                throw new ArgumentException("zipFile");
            }
            // Extracts the entry written by ExportLayoutToFile and deserializes it into a
            // container.
            LayoutContainerDto layouts = CommonUtilities.ExtractFromZipFile<LayoutContainerDto>(zipFile, "LayoutContainerDto.xml");
            
            // As a static method it has no context user, so the save is recorded under a user
            // named "Unknown", created if it is missing.
            var user = PersistanceHelper.GetDao<DbSecurityDao>().EnsureUserExistsByName("Unknown");
            DaldeVik.Application.SaveGlobalSettings<LayoutContainerDto>(PRODUCTION_LAYOUT_KEY, user, layouts);
            // The draft is removed so that an old draft cannot be deployed over the imported
            // layouts.
            DaldeVik.Application.RemoveGlobalSettings<LayoutContainerDto>(DRAFT_LAYOUT_KEY);
        }

        /// <summary>
        /// Loads the draft layouts
        /// </summary>
        /// <returns></returns>
        public virtual LayoutContainerDto LoadDraftLayouts()
        {
            return DaldeVik.Application.GetGlobalSettings<LayoutContainerDto>(DRAFT_LAYOUT_KEY);
        }

        /// <summary>
        /// Saves the given draft
        /// </summary>
        /// <param name="drafts"></param>
        /// <returns></returns>
        public virtual LayoutContainerDto SaveDraftLayouts(LayoutContainerDto drafts)
        {
            // Called before the lock so that a refused caller never waits for it.
            RequiresLayoutConfigurationPermission();

            lock(_sync_object_)
            {
                DaldeVik.Application.SaveGlobalSettings<LayoutContainerDto>(DRAFT_LAYOUT_KEY, Context.User, drafts);
            }

            return drafts;
        }

        public virtual LayoutContainerDto Deploy(LayoutContainerDto drafts)
        {
            RequiresLayoutConfigurationPermission();

            lock (_sync_object_)
            {
                // Deploys the container passed in, not the stored draft. The draft is removed in
                // the same locked block so no save can slip in between.
                DaldeVik.Application.SaveGlobalSettings<LayoutContainerDto>(PRODUCTION_LAYOUT_KEY, Context.User, drafts);
                DaldeVik.Application.RemoveGlobalSettings<LayoutContainerDto>(DRAFT_LAYOUT_KEY);
            }

            // The audit is written after the lock is released and only if both settings calls
            // succeeded.
            SystemManager.Audit(new global::FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail.AuditRecord(
                                                    global::FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail.AuditActionType.DeploymentPerformed,
                                                    global::FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail.AuditApplication.Explorer,
                                                    Context.User, null, null, null));
            return drafts;
        }

        public virtual bool Revert()
        {
            RequiresLayoutConfigurationPermission();

            lock (_sync_object_)
            {
                DaldeVik.Application.RemoveGlobalSettings<LayoutContainerDto>(DRAFT_LAYOUT_KEY);
            }

            // Always true, whether or not a draft existed.
            return true;
        }

        #endregion IExplorerLayoutService members

        #region Helpers

        private void RequiresLayoutConfigurationPermission()
        {
        }

        #endregion

        /// <summary>
        /// Static, so every service instance shares it. SaveDraftLayouts, Deploy and Revert take
        /// it, so their writes never overlap.
        /// </summary>
        static object _sync_object_ = new object();

    }
}
