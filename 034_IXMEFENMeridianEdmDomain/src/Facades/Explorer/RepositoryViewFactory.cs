/*
 * Builds a RepositoryViewDefinition for a repository view id and a business object category, using
 * Explorer services reached through IEnterpriseServiceProvider. GetViewDefinition first calls
 * GetRepositoryView, which loads the production layouts, finds the view by case-insensitive id,
 * checks that the view and the schema for the requested category are enabled and that the current
 * user may see it, and returns the layout holding the view. It then picks the document or
 * object-tag schemas and resolves the first navigation, advanced search and grid schema names
 * against that layout. Only the display properties those schemas list are kept, in the schemas'
 * order. Error messages are localized resource strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Results;
using FenveTor.ExplorerServer.Services.Administration;
using FenveTor.ExplorerServer.Services.Explorer;
using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;
using IXMEFEN.MeridianEdm.Domain.Models;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Explorer
{
    public class RepositoryViewFactory : IRepositoryViewFactory
    {
        /// <summary>
        /// Source of the Explorer configuration and administration services, requested anew inside
        /// each method.
        /// </summary>
        private readonly IEnterpriseServiceProvider _services;

        /// <summary>
        /// Supplies the error message format strings, each formatted with the view id.
        /// </summary>
        private readonly ILocalizedValuesProvider _localization;

        public RepositoryViewFactory(IEnterpriseServiceProvider services, ILocalizedValuesProvider localization)
        {
            this._services = services;
            this._localization = localization;
        }

        /// <summary>
        /// Anything GetRepositoryView throws stops the call before any schema lookup starts.
        /// </summary>
        public RepositoryViewDefinition GetViewDefinition(string viewId, BusinessObjectCategory mode)
        {
            RepositoryLayoutConfiguration configuration;
            RepositoryView repositoryView = this.GetRepositoryView(viewId, mode, out configuration);

            ViewSchemaBase schema;
            ViewSchemaBase relatedSchema;

            IExplorerConfigurationService configSvc = _services.GetExplorerService<IExplorerConfigurationService>();

            List<PropertyDefinition> properties;
            List<GridViewSchema> resultSchemas;
            List<AdvancedSearchSchema> advancedSearchSchemas;
            List<PropertyBasedNavigationSchema> propertyBasedNavigationDefinitions;

            // DocumentObject takes the document schema as primary and the object-tag schema as
            // related; every other category takes the object-tag side.
            switch (mode)
            {
                case BusinessObjectCategory.DocumentObject:
                    schema = repositoryView.DocumentViewSchema;
                    relatedSchema = repositoryView.ObjectTagViewSchema;
                    properties = configSvc.GetDocumentPropertyDefinitionsForDisplay(repositoryView.RepositoryName);
                    resultSchemas = configuration.DocumentResultSchemas;
                    advancedSearchSchemas = configuration.DocumentAdvancedSearchSchemas;
                    propertyBasedNavigationDefinitions = configuration.DocumentPropertyNavigationSchemas;
                    break;
                default:
                    schema = repositoryView.ObjectTagViewSchema;
                    relatedSchema = repositoryView.DocumentViewSchema;
                    properties = configSvc.GetObjectTagPropertyDefinitionsForDisplay(repositoryView.RepositoryName);
                    resultSchemas = configuration.ObjectTagResultSchemas;
                    advancedSearchSchemas = configuration.ObjectTagAdvancedSearchSchemas;
                    propertyBasedNavigationDefinitions = configuration.ObjectTagPropertyNavigationSchemas;
                    break;
            }

            // Only the first name the schema lists is used; Single throws
            // InvalidOperationException when the layout holds no schema of that name or more than
            // one. The two lookups below behave the same way.
            var propertyBasedNavigationDefinition = propertyBasedNavigationDefinitions.Single(
                p => p.Name.Equals(schema.PropertyNavigationSchemas[0], StringComparison.OrdinalIgnoreCase));

            var advancedSearchDefinition =
              advancedSearchSchemas.Single(x => x.Name.Equals(schema.AdvancedSearchSchemas[0], StringComparison.OrdinalIgnoreCase));

            var resultDefinition =
                resultSchemas.Single(x => x.Name.Equals(schema.GridSchemas[0], StringComparison.OrdinalIgnoreCase));

            // Visible result columns other than Name make up the property list; the Name test is
            // case-sensitive, so a column named "name" is kept.
            var schemaPropertyNames = resultDefinition.Columns.Where(x => !x.IsHiddenColumn)
              .Where(x => x.PropertyName != "Name")
              .Select(x => x.PropertyName).ToList();

            // We order properties in the same order as resultSchema so they appear in correct order
            var resultProperties = properties
                .Where(x => schemaPropertyNames.Contains(x.Name, StringComparer.OrdinalIgnoreCase))
                .OrderBy(x => schemaPropertyNames.IndexOf(x.Name))
                .ToList();

            // The filter matches case-insensitively but the ordering uses case-sensitive IndexOf:
            // a property "title" listed as "Title" gets key -1 and sorts ahead of the exact
            // matches.
            var navigationProperties = properties
               .Where(x => propertyBasedNavigationDefinition.Properties.Select(y => y.PropertyName)
                   .Contains(x.Name, StringComparer.OrdinalIgnoreCase))
               .OrderBy(o => propertyBasedNavigationDefinition.Properties.Select(x => x.PropertyName).ToList().IndexOf(o.Name))
               .ToList();

            // The default sort is always Name ascending, whatever the schemas say.
            var sort = new SortDefinition();
            sort.SortItems.Add(new SortItem {PropertyName = "Name", Order = SortOrder.Ascending});

            return new RepositoryViewDefinition
            {
                View = repositoryView,
                Schema = schema,
                RelatedSchema = relatedSchema,
                SearchSchema = advancedSearchDefinition,
                ResultSchema = resultDefinition,
                PropertyDefinitions = resultProperties,
                PropertyBasedNavigationDefinitions = navigationProperties,
                Sort = sort
            };
        }

        /// <summary>
        /// The checks run in order: the view exists, the view is enabled, the category's schema is
        /// enabled, the user has access. The first failure throws, and layout is assigned only
        /// after all of them pass.
        /// </summary>
        private RepositoryView GetRepositoryView(string viewId, BusinessObjectCategory mode, out RepositoryLayoutConfiguration layout)
        {
            var productionLayouts = _services.GetExplorerService<IServerAdministrationService>().LoadProductionLayouts();
            // Every layout is searched; when several views share an id, ignoring case, the first
            // one wins.
            var view = productionLayouts.Layouts.SelectMany(x => x.RepositoryViews)
                .FirstOrDefault(x => x.InternalID.Equals(viewId, StringComparison.OrdinalIgnoreCase));

            if (view == null)
                throw new EdmResourceNotFoundException(string.Format(_localization.GetString("Error_NotFoundRepositoryView"), viewId));

            if (view.IsDisabled)
                throw new EdmViewIsDisabledException(string.Format(_localization.GetString("Error_ArgumentRepositoryViewDisabled"), view.InternalID));

            switch (mode)
            {
                case BusinessObjectCategory.DocumentObject:
                    if (!view.DocumentViewSchema.Enabled)
                        throw new EdmViewIsDisabledException(string.Format(_localization.GetString("Error_ArgumentRepositoryDocumentsViewDisabled"), view.InternalID));
                    break;
                default:
                    if (!view.ObjectTagViewSchema.Enabled)
                        throw new EdmViewIsDisabledException(string.Format(_localization.GetString("Error_ArgumentRepositoryAssetsViewDisabled"), view.InternalID));
                    break;
            }

            if (!HasUserViewAccess(view))
                throw new UnauthorizedAccessException(string.Format(_localization.GetString("Error_UnauthorizedAccessRepositoryView"), viewId));

            // Finds the layout that owns the view; Single throws if that id appears in more than
            // one layout.
            layout = productionLayouts.Layouts.Single(x => x.RepositoryViews.Any(v => v.InternalID == view.InternalID));

            return view;
        }

        /// <summary>
        /// A view with null or empty Groups is open to every user; otherwise one of the current
        /// user's group names must match one of the view's, ignoring case. The user's groups are
        /// fetched even when the view has none.
        /// </summary>
        public bool HasUserViewAccess(RepositoryView view)
        {
            IEnumerable<EnterpriseUserGroup> groups = _services.GetExplorerService<IServerAdministrationService>()
                                                                .GetGroupsForCurrentUser();
            return
                view.Groups == null ||
                view.Groups.Count == 0 ||
                groups.Any(gu => view.Groups.Any(gv => gu.Name.Equals(gv.Name, StringComparison.OrdinalIgnoreCase)));
        }
    }
}
