/*
 * Edits repository view layouts for the administration configurator, as part of AdminFacade. It
 * can rename a view's internal ID, or copy a view together with the grid, advanced search and
 * property navigation schemas it points to. Both operations find the repository's layout, change
 * it in memory and then pass it to DRAFT_SAVE_HOOK. RenameViewID prefers the draft layouts from
 * the server administration service and otherwise uses GetRepositoryLayoutForConfigurator, which
 * is also what CreateACopyViewSchema uses. GetUniqueID adds a short random suffix to every
 * generated schema name so the new names stay distinct. CopyRepositoryView writes view settings
 * one property at a time onto an existing view object instead of replacing that object.
 */
using FenveTor.Utilities;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Security.Principal;
using FenveTor.Explorer.Common.Supports;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.ExplorerServer.Services.Administration;
using FenveTor.ExplorerServer.Services.Management;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.Hyperion.Supports;
using System.Windows.Forms;
using System.Xml.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.SiteCache.Models;

namespace FenveTor.Hyperion.Business
{
    public partial class AdminFacade
    {
        /// <summary>
        /// Resolved through ExplorerMiddlewareLocator on every access; the service is not stored in
        /// this class.
        /// </summary>
        private static IServerAdministrationService ServerAdministrationService => ExplorerMiddlewareLocator.ServerAdministrationService;
        /// <summary>
        /// Copies settings from repositoryView onto OriginalRepoView, so the target object stays
        /// the same instance. Anything not assigned here keeps the target's own value, including
        /// InternalID, each schema's Name and its grid, search and navigation name lists. The
        /// object tag and area schemas receive a smaller set of properties than the document
        /// schema.
        /// </summary>
        private static void CopyRepositoryView(RepositoryView repositoryView, RepositoryView OriginalRepoView)
        {
            OriginalRepoView.DefaultView = repositoryView.DefaultView;
            OriginalRepoView.DocumentViewSchema.EnableMobileAccess = repositoryView.DocumentViewSchema.EnableMobileAccess;
            OriginalRepoView.DocumentViewSchema.DisableMobileToDoList = repositoryView.DocumentViewSchema.DisableMobileToDoList;
            OriginalRepoView.DocumentViewSchema.HideFromHomePage = repositoryView.DocumentViewSchema.HideFromHomePage;
            OriginalRepoView.DocumentViewSchema.Enabled = repositoryView.DocumentViewSchema.Enabled;
            OriginalRepoView.DocumentViewSchema.AllowPreview = repositoryView.DocumentViewSchema.AllowPreview;
            OriginalRepoView.DocumentViewSchema.DefaultScopeAreaID = repositoryView.DocumentViewSchema.DefaultScopeAreaID;
            OriginalRepoView.DocumentViewSchema.Description = repositoryView.DocumentViewSchema.Description;
            OriginalRepoView.DocumentViewSchema.DisplayContentOption = repositoryView.DocumentViewSchema.DisplayContentOption;
            OriginalRepoView.DocumentViewSchema.EnableDraftPrint = repositoryView.DocumentViewSchema.EnableDraftPrint;
            OriginalRepoView.DocumentViewSchema.EnableShowRedlines = repositoryView.DocumentViewSchema.EnableShowRedlines;
            OriginalRepoView.DocumentViewSchema.EnableEditRedlines = repositoryView.DocumentViewSchema.EnableEditRedlines;
            OriginalRepoView.DocumentViewSchema.EnableComments = repositoryView.DocumentViewSchema.EnableComments;
            OriginalRepoView.DocumentViewSchema.EnableShowHotspots = repositoryView.DocumentViewSchema.EnableShowHotspots;
            OriginalRepoView.DocumentViewSchema.GroupDescription = repositoryView.DocumentViewSchema.GroupDescription;
            OriginalRepoView.DocumentViewSchema.PreconditionID = repositoryView.DocumentViewSchema.PreconditionID;
            OriginalRepoView.ObjectTagViewSchema.EnableComments = repositoryView.ObjectTagViewSchema.EnableComments;
            OriginalRepoView.ObjectTagViewSchema.EnableMobileAccess = repositoryView.ObjectTagViewSchema.EnableMobileAccess;
            OriginalRepoView.ObjectTagViewSchema.HideFromHomePage = repositoryView.ObjectTagViewSchema.HideFromHomePage;
            OriginalRepoView.ObjectTagViewSchema.Enabled = repositoryView.ObjectTagViewSchema.Enabled;
            OriginalRepoView.ObjectTagViewSchema.AllowPreview = repositoryView.ObjectTagViewSchema.AllowPreview;
            OriginalRepoView.ObjectTagViewSchema.DefaultScopeAreaID = repositoryView.ObjectTagViewSchema.DefaultScopeAreaID;
            OriginalRepoView.ObjectTagViewSchema.Description = repositoryView.ObjectTagViewSchema.Description;
            OriginalRepoView.ObjectTagViewSchema.GroupDescription = repositoryView.ObjectTagViewSchema.GroupDescription;
            OriginalRepoView.ObjectTagViewSchema.PreconditionID = repositoryView.ObjectTagViewSchema.PreconditionID;
            OriginalRepoView.AreaViewSchema.EnableMobileAccess = repositoryView.AreaViewSchema.EnableMobileAccess;
            OriginalRepoView.AreaViewSchema.HideFromHomePage = repositoryView.AreaViewSchema.HideFromHomePage;
            OriginalRepoView.AreaViewSchema.Enabled = repositoryView.AreaViewSchema.Enabled;
            OriginalRepoView.AreaViewSchema.AllowPreview = repositoryView.AreaViewSchema.AllowPreview;
            OriginalRepoView.AreaViewSchema.DefaultScopeAreaID = repositoryView.AreaViewSchema.DefaultScopeAreaID;
            OriginalRepoView.AreaViewSchema.Description = repositoryView.AreaViewSchema.Description;
            OriginalRepoView.AreaViewSchema.GroupDescription = repositoryView.AreaViewSchema.GroupDescription;
            OriginalRepoView.AreaViewSchema.EnableDocumentBrowsing = repositoryView.AreaViewSchema.EnableDocumentBrowsing;
            OriginalRepoView.AreaViewSchema.EnableObjectTagBrowsing = repositoryView.AreaViewSchema.EnableObjectTagBrowsing;
            OriginalRepoView.AreaViewSchema.PreconditionID = repositoryView.AreaViewSchema.PreconditionID;
            // Groups are cleared first, so the target ends up with exactly the source's groups. A
            // null source list leaves the target with no groups.
            OriginalRepoView.Groups.Clear();
            if (repositoryView.Groups != null)
                OriginalRepoView.Groups.AddRange(repositoryView.Groups);
            OriginalRepoView.PackagesEnabled = repositoryView.PackagesEnabled;
        }

        /// <summary>
        /// Returns true once the renamed layout has been saved. Returns false with duplciatedFound
        /// set when newID is already taken. Throws ArgumentException for blank or equal IDs, an
        /// unknown repository, or when no view has oldID.
        /// </summary>
        internal static bool RenameViewID(string repositoryName, string oldID, string newID, out bool duplciatedFound)
        {
            duplciatedFound = false;
            RepositoryLayoutConfiguration repositoryLayout = null;
            // newID is normalized with ToServerViewRepresentation before any comparison. oldID is
            // normalized only at the lookup below, so the equality guard compares the raw oldID
            // with the normalized newID.
            if (!string.IsNullOrWhiteSpace(newID))
                newID = newID.ToServerViewRepresentation();
            if (string.IsNullOrWhiteSpace(newID) || string.IsNullOrWhiteSpace(oldID) || oldID.Equals(newID, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException($"Provided view ids are not valid. Can't rename!");
            List<RepositoryLayoutConfiguration> allLayouts = null;
            // When drafts exist, both the scan list and the target layout come from them. With
            // only production layouts, repositoryLayout stays null here: production layouts are
            // used only for the duplicate scan, and the target is built later by
            // GetRepositoryLayoutForConfigurator.
            var drafts = ServerAdministrationService.LoadDraftLayouts();
            if (drafts != null)
            {
                allLayouts = drafts.Layouts;
                repositoryLayout = drafts.Layouts.FirstOrDefault(l => l.RepositoryName.Equals(repositoryName, StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                var prods = ServerAdministrationService.LoadProductionLayouts();
                if (prods != null)
                    allLayouts = prods.Layouts;
            }

            if (allLayouts != null)
            {
                // The new ID is checked against every view in every repository's layout, not just
                // this one. A clash returns false with the flag set instead of throwing. When
                // drafts exist, only draft layouts are scanned here; a layout built below for a
                // repository missing from them is scanned after it is built.
                foreach (var layout in allLayouts)
                {
                    foreach (var view in layout.RepositoryViews)
                    {
                        if (view.InternalID.Equals(newID, StringComparison.OrdinalIgnoreCase))
                        {
                            duplciatedFound = true;
                            return false;
                        }
                    }
                }
            }

            if (repositoryLayout == null)
            {
                // The repository must be in the list returned by GetRepositories before a layout
                // is built. SingleOrDefault throws if two repositories match the name
                // case-insensitively.
                var allRepos = GetRepositories(false, true, true, false);
                if (allRepos.SingleOrDefault(p => p.Name.Equals(repositoryName, StringComparison.OrdinalIgnoreCase)) == null)
                    throw new ArgumentException($"Repository '{repositoryName}' is not recognized!");
                repositoryLayout = GetRepositoryLayoutForConfigurator(repositoryName);
                if (repositoryLayout == null)
                    throw new ArgumentException($"Either no layouts present to rename or Repository '{repositoryName}' is not recognized!");
                // The freshly built layout may hold views that the scan above never saw, so it is
                // checked again for newID.
                if (repositoryLayout.RepositoryViews.Any(v => v.InternalID.Equals(newID, StringComparison.OrdinalIgnoreCase)))
                {
                    duplciatedFound = true;
                    return false;
                }
            }
            // SingleOrDefault throws if more than one view matches oldID, and returns null when
            // none does, which leads to the exception below.
            RepositoryView viewToRename = repositoryLayout.RepositoryViews.SingleOrDefault(p => p.InternalID.Equals(oldID.ToServerViewRepresentation(), StringComparison.OrdinalIgnoreCase));
            if (viewToRename == null)
                throw new ArgumentException($"No Views found to rename!");

            // The ID is stored upper-cased, although every lookup in this code compares IDs
            // case-insensitively.
            viewToRename.InternalID = newID.ToUpper();
            // Each schema gets a new name made of a fixed prefix and its own GetUniqueID call, so
            // the three suffixes differ. For example, "DOCUMENT" becomes something like
            // "DOCUMENTa1b2c3".
            viewToRename.DocumentViewSchema.Name = $"DOCUMENT{GetUniqueID()}";
            viewToRename.ObjectTagViewSchema.Name = $"OBJECTTAG{GetUniqueID()}";
            viewToRename.AreaViewSchema.Name = $"AREA{GetUniqueID()}";
            // Passes null as the third argument, whereas the copy operation passes the source
            // view's InternalID.
            DRAFT_SAVE_HOOK(repositoryName, repositoryLayout, null);
            return true;
        }



        /// <summary>
        /// Clones the view whose InternalID matches viewSchema.UniqueID and gives the clone a new
        /// InternalID. Each of the clone's three schemas then gets a duplicate of the first grid,
        /// advanced search and property navigation schema it refers to, so the copy shares none of
        /// those with the source. The error message uses viewSchema.RepositoryName, while the
        /// lookup uses repositoryName.
        /// </summary>
        internal static bool CreateACopyViewSchema(string repositoryName, AdministrationViewSchema viewSchema)
        {
            RepositoryLayoutConfiguration repositoryLayout = GetRepositoryLayoutForConfigurator(repositoryName);
            if (repositoryLayout == null)
                throw new ArgumentException(string.Format(FenveTor.Explorer.Common.Localizations.ExplorerClientErrorCodes.ERR_LAYOUTCOPYFAILED, viewSchema.RepositoryName));
            RepositoryView viewToCopy = repositoryLayout.RepositoryViews.SingleOrDefault(p => p.InternalID.Equals(viewSchema.UniqueID.ToServerViewRepresentation(), StringComparison.OrdinalIgnoreCase));
            if (viewToCopy == null)
                throw new ArgumentException(FenveTor.Explorer.Common.Localizations.ExplorerClientErrorCodes.ERR_NOVIEWTOCOPY);
            // Once cloned, each schema name gets "Copy" in front and a six-character suffix at the
            // end. For example, "Main" becomes "CopyMain" followed by six hex characters, and a
            // description "Docs" becomes "Copy of Docs".
            var copyOfRepoView = viewToCopy.Clone();
            copyOfRepoView.InternalID = LayoutDefaults.NewViewInternalID();
            copyOfRepoView.DocumentViewSchema.Name = $"Copy{copyOfRepoView.DocumentViewSchema.Name }{GetUniqueID()}";
            copyOfRepoView.ObjectTagViewSchema.Name = $"Copy{copyOfRepoView.ObjectTagViewSchema.Name }{GetUniqueID()}";
            copyOfRepoView.AreaViewSchema.Name = $"Copy{copyOfRepoView.AreaViewSchema.Name }{GetUniqueID()}";
            copyOfRepoView.DocumentViewSchema.Description = $"Copy of {copyOfRepoView.DocumentViewSchema.Description}";
            copyOfRepoView.ObjectTagViewSchema.Description = $"Copy of {copyOfRepoView.ObjectTagViewSchema.Description}";
            copyOfRepoView.AreaViewSchema.Description = $"Copy of {copyOfRepoView.AreaViewSchema.Description}";
            // These helpers run on the clone only, so the source view keeps pointing at the
            // original schemas. Each helper replaces the clone's name list with one new name and
            // adds the cloned schema to the layout's list for that schema kind.
            CopyGridSchema(copyOfRepoView.DocumentViewSchema, repositoryLayout.DocumentResultSchemas);
            CopyGridSchema(copyOfRepoView.ObjectTagViewSchema, repositoryLayout.ObjectTagResultSchemas);
            CopyGridSchema(copyOfRepoView.AreaViewSchema, repositoryLayout.AreaResultSchemas);
            CopyAdvancedSearchSchema(copyOfRepoView.DocumentViewSchema, repositoryLayout.DocumentAdvancedSearchSchemas);
            CopyAdvancedSearchSchema(copyOfRepoView.ObjectTagViewSchema, repositoryLayout.ObjectTagAdvancedSearchSchemas);
            CopyAdvancedSearchSchema(copyOfRepoView.AreaViewSchema, repositoryLayout.AreaAdvancedSearchSchemas);
            CopyPropertyNavigationSchema(copyOfRepoView.DocumentViewSchema, repositoryLayout.DocumentPropertyNavigationSchemas);
            CopyPropertyNavigationSchema(copyOfRepoView.ObjectTagViewSchema, repositoryLayout.ObjectTagPropertyNavigationSchemas);
            CopyPropertyNavigationSchema(copyOfRepoView.AreaViewSchema, repositoryLayout.AreaPropertyNavigationSchemas);
            // The new view and its new schemas are added to the same in-memory layout, so the
            // single save below stores all of them together.
            repositoryLayout.RepositoryViews.Add(copyOfRepoView);
            DRAFT_SAVE_HOOK(repositoryName, repositoryLayout, viewToCopy.InternalID);
            return true;
        }

        /// <summary>
        /// Only the first name in PropertyNavigationSchemas is copied, and the list must hold at
        /// least one entry or indexing [0] throws. Afterwards the view's list holds just the new
        /// name; any further entries are dropped. SingleOrDefault throws if two schemas in the
        /// layout share that name case-insensitively. For example, a schema "Nav1" is copied as
        /// "CopyOf_Nav1_" followed by six hex characters.
        /// </summary>
        private static void CopyPropertyNavigationSchema(ViewSchemaBase copyOfRepoView, List<Explorer.Common.BusinessObjects.Layouts.Navigations.PropertyBasedNavigationSchema> allSchemasInLayout)
        {
            var navToCopy = allSchemasInLayout.SingleOrDefault(p => p.Name.Equals(copyOfRepoView.PropertyNavigationSchemas[0], StringComparison.OrdinalIgnoreCase));
            var copyOfNav = navToCopy.Clone();
            copyOfNav.Name = $"CopyOf_{navToCopy.Name}_{GetUniqueID()}";
            copyOfRepoView.PropertyNavigationSchemas.Clear();
            copyOfRepoView.PropertyNavigationSchemas.Add(copyOfNav.Name);
            allSchemasInLayout.Add(copyOfNav);
        }
        /// <summary>
        /// Works like the property navigation copy, but for AdvancedSearchSchemas. The first name
        /// is required, only that one is cloned, and the view's list ends up holding only the
        /// clone's name.
        /// </summary>
        private static void CopyAdvancedSearchSchema(ViewSchemaBase copyOfRepoView, List<Explorer.Common.BusinessObjects.Layouts.Navigations.AdvancedSearchSchema> allSchemasInLayout)
        {
            var navToCopy = allSchemasInLayout.SingleOrDefault(p => p.Name.Equals(copyOfRepoView.AdvancedSearchSchemas[0], StringComparison.OrdinalIgnoreCase));
            var copyOfNav = navToCopy.Clone();
            copyOfNav.Name = $"CopyOf_{navToCopy.Name}_{GetUniqueID()}";
            copyOfRepoView.AdvancedSearchSchemas.Clear();
            copyOfRepoView.AdvancedSearchSchemas.Add(copyOfNav.Name);
            allSchemasInLayout.Add(copyOfNav);
        }

        /// <summary>
        /// Works like the other two copies, but for GridSchemas. It needs at least one grid name,
        /// clones only the first, replaces the list with the clone's name and adds the clone to the
        /// layout's grid list.
        /// </summary>
        private static void CopyGridSchema(ViewSchemaBase copyOfRepoView, List<Explorer.Common.BusinessObjects.Layouts.Results.GridViewSchema> allSchemasInLayout)
        {
            var gridToCopy = allSchemasInLayout.SingleOrDefault(p => p.Name.Equals(copyOfRepoView.GridSchemas[0], StringComparison.OrdinalIgnoreCase));
            var copyOfGrid = gridToCopy.Clone();
            copyOfGrid.Name = $"CopyOf_{gridToCopy.Name}_{GetUniqueID()}";
            copyOfRepoView.GridSchemas.Clear();
            copyOfRepoView.GridSchemas.Add(copyOfGrid.Name);
            allSchemasInLayout.Add(copyOfGrid);
        }

        /// <summary>
        /// Takes the first six characters of a GUID in "N" format (32 hex digits with no hyphens),
        /// which gives 16^6, about 16.7 million, possible values. The result is not checked against
        /// names already in the layout.
        /// </summary>
        private static string GetUniqueID()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 6);
        }
    }
}
