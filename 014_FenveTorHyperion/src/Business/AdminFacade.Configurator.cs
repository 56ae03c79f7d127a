namespace FenveTor.Hyperion.Business
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FenveTor.EnterpriseService.Common;
    using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Layouts;
    using FenveTor.Hyperion.Supports;

    /// <summary>
    /// The repositories and the draft layouts that the view configurator edits.
    /// </summary>
    public partial class AdminFacade
    {
        /// <summary>
        /// The Explorer server's registered repositories, including those whose versions need an
        /// upgrade; unreachable ones only with includeDisabled. The repository descriptors of this
        /// server carry no extension, DMS 360 or export-only mark, so the other flags add no
        /// repositories of those kinds.
        /// </summary>
        internal static List<RepositoryDescriptor> GetRepositories(bool includeDisabled, bool includeExtensions, bool includeDms360, bool includeExportOnlyDisabled = false)
        {
            return ServerAdministrationService.GetRepositories(includeDisabled, true);
        }

        /// <summary>
        /// The layout the configurator edits for a repository: its draft when the drafts hold one,
        /// else its production layout (a new, empty one when none is deployed).
        /// </summary>
        internal static RepositoryLayoutConfiguration GetRepositoryLayoutForConfigurator(string repositoryName)
        {
            var drafts = ServerAdministrationService.LoadDraftLayouts();
            var draft = drafts?.Layouts?.FirstOrDefault(l => repositoryName.Equals(l.RepositoryName, StringComparison.OrdinalIgnoreCase));
            return draft ?? ServerAdministrationService.LoadProductionLayout(repositoryName);
        }

        /// <summary>
        /// Saves an edited repository layout into the drafts. With no drafts yet, the drafts start
        /// as a copy of all production layouts, so deploying them keeps the other repositories'
        /// layouts. sourceViewID names the view the edit was made from (a copied view), for the log.
        /// </summary>
        private static void DRAFT_SAVE_HOOK(string repositoryName, RepositoryLayoutConfiguration repositoryLayout, string sourceViewID)
        {
            var drafts = ServerAdministrationService.LoadDraftLayouts() ?? ServerAdministrationService.LoadProductionLayouts() ?? new LayoutContainerDto();
            if (drafts.Layouts == null)
                drafts.Layouts = new List<RepositoryLayoutConfiguration>();
            drafts.Layouts.RemoveAll(l => repositoryName.Equals(l.RepositoryName, StringComparison.OrdinalIgnoreCase));
            drafts.Layouts.Add(repositoryLayout);
            drafts.Track = new LayoutModificationTrackDto
            {
                UserName = SecurityUtils.UserName,
                TimeStamp = DateTime.Now,
                MachineName = Environment.MachineName
            };
            ServerAdministrationService.SaveDraftLayouts(drafts);
            if (sourceViewID != null)
                LogFacade.WriteInformation($"Draft layout of repository '{repositoryName}' saved with a copy of view '{sourceViewID}'.");
        }
    }
}
