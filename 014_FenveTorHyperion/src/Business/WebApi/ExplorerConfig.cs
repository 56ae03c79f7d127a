/*
 * Builds the Explorer client's view configuration from the repositories' production layouts.
 * GetPages and GetViewConfigurations first resolve the client view ID through
 * LayoutFacade.GetServerViewLayout, which throws on an unknown ID, so both can use the view
 * without a null check. They then read the view's repository for page definitions or for the
 * production layout, and map the schemas into client objects with ToClientPage and ToViewSettings.
 * GetHomePageViews walks the cached production views, skips the group-restricted ones the current
 * user cannot use, and lets AddViewIcon add one icon for each usable side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Results;
using FenveTor.ExplorerServer;
using FenveTor.ExplorerServer.Services.Administration;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Business.WebApi
{
    /// <summary>
    /// The configuration of the Explorer client's views, from the repositories' production
    /// layouts: the views a user may open, the settings of one view, the property pages of an item.
    /// </summary>
    public class ExplorerConfig : ExplorerClientJsonServiceBase
    {
        /// <summary>
        /// The property pages of an item of the view's mode and the given type, in the client's
        /// form: PageID is the page schema's type name (e.g. "PropertyPageSchema",
        /// "RevisionsPageSchema", "ReferencePageSchema").
        /// </summary>
        public List<ClientPageDefinition> GetPages(string viewID, string typeName, string ID)
        {
            // Passing true makes an unknown view ID throw ArgumentException here instead of
            // returning null.
            var view = LayoutFacade.GetServerViewLayout(viewID, true);
            var pages = ExplorerFacade.ExplorerService(view).GetPropertyPageDefinitions(view.RepositoryName, view.Mode, ID, typeName);
            // A null answer becomes an empty list, so the client always receives a list. Otherwise
            // the pages keep the order the service returned.
            return pages == null ? new List<ClientPageDefinition>() : pages.Select(ToClientPage).ToList();
        }

        /// <summary>
        /// The settings of the view's document, object tag and area sides: captions, options and
        /// the columns of each side's grid.
        /// </summary>
        public BrowseTabConfig GetViewConfigurations(string viewID)
        {
            var view = LayoutFacade.GetServerViewLayout(viewID, true);
            var repositoryView = view.RepositoryView;
            // The layout is null when the repository has none. The null-conditional reads below
            // then pass null grid lists, and each side gets its captions and options but no
            // columns or thumbnail size.
            var layout = LayoutFacade.GetProductionLayout(view.RepositoryName);

            var config = new BrowseTabConfig
            {
                Repository = view.RepositoryName,
                EnablePackages = repositoryView.PackagesEnabled,
                DocView = ToViewSettings(repositoryView.DocumentViewSchema, layout?.DocumentResultSchemas),
                TagView = ToViewSettings(repositoryView.ObjectTagViewSchema, layout?.ObjectTagResultSchemas),
                AreaView = ToViewSettings(repositoryView.AreaViewSchema, layout?.AreaResultSchemas)
            };
            // The two area browsing flags are set only when the view has an area schema; otherwise
            // they keep the BrowseTabConfig defaults.
            if (repositoryView.AreaViewSchema != null)
            {
                config.ShowDocumentsInAreaView = repositoryView.AreaViewSchema.EnableDocumentBrowsing;
                config.ShowObjectTagsInAreaView = repositoryView.AreaViewSchema.EnableObjectTagBrowsing;
            }
            return config;
        }

        /// <summary>
        /// The home page's view icons: one for each enabled side (documents, object tags, areas) of
        /// each production view the user may use (a view with groups only for their members), with
        /// mobileOnly only the sides open to mobile access. UniqueID is the side's client view ID.
        /// </summary>
        public HomePageData GetHomePageViews(bool mobileOnly)
        {
            var data = new HomePageData();
            // The user's groups are fetched at most once, and only when the first group-restricted
            // view is met. A view list with no restricted views never calls the administration
            // service.
            List<EnterpriseUserGroup> userGroups = null;
            foreach (var view in LayoutFacade.GetProductionViews())
            {
                if (view.Groups != null && view.Groups.Count > 0)
                {
                    // A null answer from GetGroupsForCurrentUser becomes an empty list, so every
                    // restricted view is then skipped, not shown.
                    if (userGroups == null)
                        userGroups = (DaldeVik.Application.Resolve<IServerAdministrationService>().GetGroupsForCurrentUser() ?? Enumerable.Empty<EnterpriseUserGroup>()).ToList();
                    // Group names are matched ignoring case, as in CheckAccesToViewForUser. A
                    // single shared group is enough to grant the view.
                    if (!userGroups.Any(gu => view.Groups.Any(gv => string.Equals(gu.Name, gv.Name, StringComparison.OrdinalIgnoreCase))))
                        continue;
                }

                // A view yields up to three icons, in the order documents, object tags, areas.
                // AddViewIcon drops the sides that are missing, disabled or not mobile-enabled.
                AddViewIcon(data, view, view.DocumentViewSchema, BusinessObjectCategory.Document, mobileOnly);
                AddViewIcon(data, view, view.ObjectTagViewSchema, BusinessObjectCategory.ObjectTag, mobileOnly);
                AddViewIcon(data, view, view.AreaViewSchema, BusinessObjectCategory.Area, mobileOnly);
            }
            return data;
        }

        private static void AddViewIcon(HomePageData data, RepositoryView view, ViewSchemaBase schema, BusinessObjectCategory mode, bool mobileOnly)
        {
            // For example, with mobileOnly true, a side with Enabled true but EnableMobileAccess
            // false adds no icon. With mobileOnly false the same side does add one.
            if (schema == null || !schema.Enabled || (mobileOnly && !schema.EnableMobileAccess))
                return;

            // Exactly one of the three Open flags is true, the one matching mode. The client uses
            // them to decide which side the icon opens.
            data.ViewIcons.Add(new HyperionIcon
            {
                IsViewSchema = true,
                UniqueID = view.InternalID.ToClientSideViewID(mode),
                Category = mode,
                ViewName = schema.Name,
                Description = schema.Description,
                GroupName = schema.GroupDescription,
                Repository = view.RepositoryName,
                HideFromHomePage = schema.HideFromHomePage,
                OpenDocumentView = mode == BusinessObjectCategory.Document,
                OpenObjectTagView = mode == BusinessObjectCategory.ObjectTag,
                OpenAreaView = mode == BusinessObjectCategory.Area
            });
        }

        private static CommonViewSettings ToViewSettings(ViewSchemaBase schema, List<GridViewSchema> gridSchemas)
        {
            // A missing schema returns default settings rather than null, so BrowseTabConfig
            // always holds three settings objects.
            var settings = new CommonViewSettings();
            if (schema == null)
                return settings;

            settings.Caption = schema.Description;
            settings.IsEnabled = schema.Enabled;
            settings.AllowPreview = schema.AllowPreview;
            settings.WaterfallSearchEnabled = schema.EnableWaterfallSearch;
            settings.IsDraftPrintEnabled = schema.EnableDraftPrint;
            settings.EnableComments = schema.EnableComments;

            // The side's grid is the first of its grid schemas that the layout holds.
            var grid = gridSchemas == null ? null : schema.GridSchemas
                .Select(name => gridSchemas.FirstOrDefault(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase)))
                .FirstOrDefault(g => g != null);
            // The grid is null when the layout has no grid schemas or none of the side's names
            // match. For example, names ["A", "B"] against a layout holding only "b" select "b",
            // because the match ignores case. With no grid, the thumbnail size and column list
            // stay empty.
            if (grid != null)
            {
                settings.ThumbnailWidth = grid.ThumbnailWidth;
                settings.ThumbnailHeight = grid.ThumbnailHeight;
                // Columns are appended in the grid's order. DisplayInTooltip maps to the client's
                // DisplayInToolTip.
                settings.Columns.AddRange(grid.Columns.Select(c => new ColumnSchema
                {
                    PropertyName = c.PropertyName,
                    Caption = c.Caption,
                    IsHiddenColumn = c.IsHiddenColumn,
                    IsHotProperty = c.IsHotProperty,
                    AllowSorting = c.AllowSorting,
                    DisplayInToolTip = c.DisplayInTooltip
                }));
            }
            return settings;
        }

        private static ClientPageDefinition ToClientPage(PageSchemaBase page)
        {
            // PageID is the runtime type name of the schema, so renaming a page schema class
            // changes the PageID the client receives.
            var definition = new ClientPageDefinition
            {
                PageID = page.GetType().Name,
                PageName = page.Name,
                PageHeader = page.Header
            };
            // Page columns carry only the property name, unlike view columns, which also carry the
            // caption, sorting and visibility.
            definition.Columns.AddRange(page.Properties.Select(p => new ColumnSchema { PropertyName = p.PropertyName }));

            // These display flags exist only on property pages, so other page types keep the
            // definition's defaults. Note that ShowThumbnailContent comes from ShowThumbnailOnly.
            var propertyPage = page as PropertyPageSchema;
            if (propertyPage != null)
            {
                definition.ShowGrid = propertyPage.ShowPropertyGrid;
                definition.ShowViewer = propertyPage.ShowViewer;
                definition.ShowThumbnailContent = propertyPage.ShowThumbnailOnly;
                definition.ShowWAContent = propertyPage.ShowWAContent;
                definition.UseMeridianRedlines = propertyPage.UseMeridianRedlines;
                definition.ShowFeedbackInformation = propertyPage.ShowFeedbackInformation;
            }

            var referencePage = page as ReferencePageSchema;
            // Hidden reference types are copied only from reference pages that have a list. A null
            // list leaves the definition's list empty.
            if (referencePage != null && referencePage.HiddenRefTypeNames != null)
                definition.HiddenDocRefTypeNames.AddRange(referencePage.HiddenRefTypeNames);
            // HiddenForViews applies to every page type, and is copied only when the schema's list
            // is not null.
            if (page.HiddenForViews != null)
                definition.HiddenForViews.AddRange(page.HiddenForViews);
            return definition;
        }
    }
}
