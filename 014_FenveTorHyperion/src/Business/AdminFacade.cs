/*
 * Builds the data an administration client needs to edit one repository view.
 * GetDetailsDTOForEditing first checks that the user may configure views. It then finds the
 * repository layout and the view whose InternalID matches the view schema's unique ID. For a
 * document, area or object tag view, it reads that kind's schema collections from the layout and
 * view, creating named defaults wherever either side is empty. It copies the first grid, advanced
 * search and property navigation schemas, the feature flags and every property browser schema into
 * a new DTO. Finally it hands off to PopulateCommandState and PopulatePageSchemaMap and adds data
 * type text to the advanced search filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FenveTor.Hyperion.Supports;

using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Results;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages;

namespace FenveTor.Hyperion.Business
{
    public partial class AdminFacade
    {
        /// <summary>
        /// Returns a new DTO for the view named by viewSchema.UniqueID. It throws
        /// UnauthorizedAccessException when view configuration is not allowed, and
        /// ArgumentException when the layout or view is unknown. repositoryName drives the
        /// permission check and layout lookup, while viewSchema.RepositoryName drives the error
        /// text and the property definitions. The layout and repository view objects it reads are
        /// changed in place whenever defaults are created.
        /// </summary>
        internal static FenveTor.Hyperion.LocalDtos.AdminSchemaDetailsDTO GetDetailsDTOForEditing(string repositoryName, FenveTor.Hyperion.LocalDtos.AdministrationViewSchema viewSchema)
        {
            // The permission check runs before any lookup, so a refused call reads no layout and
            // creates no defaults.
            if (false == AdminFacade.CanUserConfigureViews(repositoryName))
            {
                throw new UnauthorizedAccessException(string.Format("User cannot configure views for repository '{0}'.", repositoryName));
            }
            // Converts the unique ID into the string that is compared against each
            // RepositoryView.InternalID below.
            string viewRepresentation = viewSchema.UniqueID.ToServerViewRepresentation();

            // A null result means the repository has no layout and is reported as unrecognized.
            RepositoryLayoutConfiguration layout = AdminFacade.GetRepositoryLayoutForConfigurator(repositoryName);

            if (layout == null)
            {
                // The message names viewSchema.RepositoryName, while the lookup above used the
                // repositoryName argument.
                throw new ArgumentException(string.Format("Repository '{0}' is not recognized!", viewSchema.RepositoryName));
            }

            // The comparison ignores case, so if two InternalIDs differ only in case, the view
            // listed first in RepositoryViews is the one used.
            RepositoryView repositoryView = layout.RepositoryViews.FirstOrDefault<RepositoryView>(p => p.InternalID.Equals(viewRepresentation, StringComparison.OrdinalIgnoreCase));

            if (repositoryView == null)
            {
                throw new ArgumentException(string.Format("Repository View '{0}' is not recognized!", viewSchema.UniqueID));
            }

            // PropertyBrowsingSchemas starts empty so each branch can append to it. Every other
            // DTO field is set inside the branch for the view kind.
            FenveTor.Hyperion.LocalDtos.AdminSchemaDetailsDTO dtoToReturn = new FenveTor.Hyperion.LocalDtos.AdminSchemaDetailsDTO()
            {
                PropertyBrowsingSchemas = new List<FenveTor.Hyperion.LocalDtos.AdminPropertyBrowserSchema>()
            };

            // Each branch assigns this to the property definitions of its view kind. It is read
            // only at the end, to add data types to advanced search filters.
            List<PropertyDefinition> availablePropertyDefinitions = null;
            PropertyHandlersProvider handlersProvider = layout.PropertyHandlersProvider;

            // Declared before the branches because each branch assigns it and the lookup lambda
            // captures it.
            string schemaName;

            // Document is checked first, so a schema flagged as both document and area is handled
            // as a document view, and one flagged as neither falls through to the object tag
            // branch.
            if (viewSchema.IsDocumentView)
            {
                // Document property definitions, kept for the filter data type step after the
                // branches.
                availablePropertyDefinitions = ExplorerConfigurationService.GetDocumentPropertyDefinitionsForDisplay(viewSchema.RepositoryName);

                // A default is created when the view names no grid schema or the layout holds
                // none. Its name is put first in the view, so index 0 below selects the new
                // default.
                if (repositoryView.DocumentViewSchema.GridSchemas.Count <= 0 || layout.DocumentResultSchemas.Count <= 0)
                {
                    FenveTor.Explorer.Common.BusinessObjects.Layouts.Results.GridViewSchema gridViewSchema = LayoutDefaults.GetDefaultDocumentGridSchema();
                    // The default's name gets a "-" and a value from GetUniqueID appended; for
                    // example, a default named "Default" with ID "7" becomes "Default-7".
                    gridViewSchema.Name = string.Format("{0}-{1}", gridViewSchema.Name, AdminFacade.GetUniqueID());
                    // The default goes into the layout as well as into the view's name list, so
                    // the name lookup below can find it.
                    layout.DocumentResultSchemas.Add(gridViewSchema);
                    // If the view already listed names but the layout had no grid schemas, those
                    // names move to index 1 and later, and the new default is still the one
                    // selected.
                    repositoryView.DocumentViewSchema.GridSchemas.Insert(0, gridViewSchema.Name);
                }

                // Only the first listed grid schema is returned; any other names in GridSchemas
                // are not sent here.
                schemaName = repositoryView.DocumentViewSchema.GridSchemas[0];

                // Name match ignoring case against the layout's document result schemas.
                FenveTor.Explorer.Common.BusinessObjects.Layouts.Results.GridViewSchema viewSchemaToSendBackToClient = layout.DocumentResultSchemas.FirstOrDefault<GridViewSchema>(p => p.Name.Equals(schemaName, StringComparison.OrdinalIgnoreCase));

                if (viewSchemaToSendBackToClient == null)
                {
                    // This happens when the view lists a name that DocumentResultSchemas lacks
                    // while both lists are non-empty, because no default is created in that case.
                    throw new Exception(string.Format("DocumentResultSchema '{0}' not found", schemaName));
                }

                dtoToReturn.GridSchema = viewSchemaToSendBackToClient;
                // The four feature flags are copied straight from the document view schema.
                dtoToReturn.EnableFullTextSearch = repositoryView.DocumentViewSchema.EnableFullTextSearch;
                dtoToReturn.EnablePathBasedNavigation = repositoryView.DocumentViewSchema.EnablePathBasedNavigation;
                dtoToReturn.EnableWaterfallSearch = repositoryView.DocumentViewSchema.EnableWaterfallSearch;
                dtoToReturn.EnableAdvancedSearchSchema = repositoryView.DocumentViewSchema.EnableAdvancedSearch;

                // Same rule as the grid: a default is created when either the view's name list or
                // the layout's collection is empty, and it is put at index 0.
                if (repositoryView.DocumentViewSchema.AdvancedSearchSchemas.Count <= 0 || layout.DocumentAdvancedSearchSchemas.Count <= 0)
                {
                    AdvancedSearchSchema documentAdSchema = LayoutDefaults.GetDefaultDocumentAdvancedSearchSchema();
                    documentAdSchema.Name = string.Format("{0}-{1}", documentAdSchema.Name, AdminFacade.GetUniqueID());
                    layout.DocumentAdvancedSearchSchemas.Add(documentAdSchema);
                    repositoryView.DocumentViewSchema.AdvancedSearchSchemas.Insert(0, documentAdSchema.Name);
                }

                // Only the first listed advanced search schema is used.
                string adSchemaName = repositoryView.DocumentViewSchema.AdvancedSearchSchemas[0];

                AdvancedSearchSchema viewSchemaAdvancedSearchToSendBackToClient = layout.DocumentAdvancedSearchSchemas.FirstOrDefault<AdvancedSearchSchema>(p => p.Name.Equals(adSchemaName, StringComparison.OrdinalIgnoreCase));

                if (viewSchemaAdvancedSearchToSendBackToClient == null)
                {
                    // Thrown when the first listed name has no case-insensitive match in
                    // DocumentAdvancedSearchSchemas.
                    throw new Exception(string.Format("DocumentAdvancedSearchSchema '{0}' not found", adSchemaName));
                }

                // The filters of this schema get data type text after the branches.
                dtoToReturn.AdvancedSearchSchema = viewSchemaAdvancedSearchToSendBackToClient;

                dtoToReturn.EnablePropertyNavigation = repositoryView.DocumentViewSchema.EnablePropertyNavigation;

                // Same create-then-take-first pattern for property navigation. The default is
                // put first, and index 0 decides what is returned.
                if (repositoryView.DocumentViewSchema.PropertyNavigationSchemas.Count <= 0 || layout.DocumentPropertyNavigationSchemas.Count <= 0)
                {
                    PropertyBasedNavigationSchema propertyNavigationSchema = LayoutDefaults.GetDefaultDocumentPBNSchema();
                    propertyNavigationSchema.Name = string.Format("{0}-{1}", propertyNavigationSchema.Name, AdminFacade.GetUniqueID());
                    layout.DocumentPropertyNavigationSchemas.Add(propertyNavigationSchema);
                    repositoryView.DocumentViewSchema.PropertyNavigationSchemas.Insert(0, propertyNavigationSchema.Name);
                }

                // Only the first listed property navigation schema is looked up.
                string pbschemaName = repositoryView.DocumentViewSchema.PropertyNavigationSchemas[0];

                PropertyBasedNavigationSchema propertyBasedNavigationSchemaToSendBackToClient = layout.DocumentPropertyNavigationSchemas.FirstOrDefault<PropertyBasedNavigationSchema>(p => p.Name.Equals(pbschemaName, StringComparison.OrdinalIgnoreCase));

                if (propertyBasedNavigationSchemaToSendBackToClient == null)
                {
                    // Thrown when the first listed name has no match in
                    // DocumentPropertyNavigationSchemas.
                    throw new Exception(string.Format("DocumentPropertyNavigationSchema '{0}' not found", pbschemaName));
                }

                dtoToReturn.PropertyBasedNavigationSchema = propertyBasedNavigationSchemaToSendBackToClient;

                dtoToReturn.EnablePropertyBrowsing = repositoryView.DocumentViewSchema.EnablePropertyBrowsing;

                // Every property browser schema in the layout is sent, not just those the view
                // uses; IsSelected tells them apart.
                foreach (PropertyBrowserSchema nvSchema in layout.DocumentPropertyBrowseSchemas)
                {
                    FenveTor.Hyperion.LocalDtos.AdminPropertyBrowserSchema propertyBrowserSchemaToSendBackToClient = new FenveTor.Hyperion.LocalDtos.AdminPropertyBrowserSchema();
                    // Both names start equal to the layout schema's name.
                    propertyBrowserSchemaToSendBackToClient.NameBeforeEditingAtClient = propertyBrowserSchemaToSendBackToClient.Name = nvSchema.Name;
                    // PreSelectionExpression is always sent as null, while the raw expression,
                    // groups and rows values are copied from the layout schema.
                    propertyBrowserSchemaToSendBackToClient.PreSelectionExpression = (Expression)null;
                    propertyBrowserSchemaToSendBackToClient.Properties = nvSchema.Properties;
                    propertyBrowserSchemaToSendBackToClient.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 = nvSchema.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012;
                    propertyBrowserSchemaToSendBackToClient.RAW_GROUPS = nvSchema.RAW_GROUPS;
                    propertyBrowserSchemaToSendBackToClient.RAW_ROWS = nvSchema.RAW_ROWS;
                    // SingleOrDefault throws InvalidOperationException if the view lists the same
                    // browser schema name twice, ignoring case, for example both "Tags" and
                    // "tags".
                    string browserSchemaString = repositoryView.DocumentViewSchema.PropertyBrowsingSchemas.SingleOrDefault<string>(p => nvSchema.Name.Equals(p, StringComparison.OrdinalIgnoreCase));
                    // True exactly when the view's PropertyBrowsingSchemas contains this schema's
                    // name, ignoring case.
                    propertyBrowserSchemaToSendBackToClient.IsSelected = browserSchemaString != null;
                    dtoToReturn.PropertyBrowsingSchemas.Add(propertyBrowserSchemaToSendBackToClient);
                }

                // Command state and page mappings come from the document view schema and the
                // layout's document page schemas.
                AdminFacade.PopulateCommandState(repositoryView.DocumentViewSchema, dtoToReturn);
                // OfType passes on only the TypePropertyPageMap entries of DocumentTypePageMapping
                // and drops null entries.
                AdminFacade.PopulatePageSchemaMap(viewSchema, dtoToReturn, layout.DocumentPageSchemas, layout.DocumentTypePageMapping.OfType<TypePropertyPageMap>());
                // The default navigation type is read through ViewSchemaBase and sent as its
                // ToString text.
                dtoToReturn.DefaultNavigationOption = ((ViewSchemaBase)repositoryView.DocumentViewSchema).DefaultNavigationType.ToString();
            }

            // Area Schema
            else if (viewSchema.IsAreaView)
            {
                // The area branch follows the document steps, using the area collections of the
                // layout and view and the area property definitions.
                availablePropertyDefinitions = ExplorerConfigurationService.GetAreaPropertyDefinitionsForDisplay(viewSchema.RepositoryName);

                // Area grid default, created and put first under the same rule as for documents.
                if (repositoryView.AreaViewSchema.GridSchemas.Count <= 0 || layout.AreaResultSchemas.Count <= 0)
                {
                    GridViewSchema gridViewSchema = LayoutDefaults.GetDefaultAreaGridSchema();
                    gridViewSchema.Name = string.Format("{0}-{1}", gridViewSchema.Name, AdminFacade.GetUniqueID());
                    layout.AreaResultSchemas.Add(gridViewSchema);
                    repositoryView.AreaViewSchema.GridSchemas.Insert(0, gridViewSchema.Name);
                }

                // Only the first listed area grid schema is used.
                schemaName = repositoryView.AreaViewSchema.GridSchemas[0];

                // If no area result schema matches, FirstOrDefault yields null and GridSchema is
                // left null; this branch does not throw.
                GridViewSchema viewSchemaToSendBackToClient = layout.AreaResultSchemas.FirstOrDefault<GridViewSchema>(p => p.Name.Equals(schemaName, StringComparison.OrdinalIgnoreCase));

                dtoToReturn.GridSchema = viewSchemaToSendBackToClient;
                dtoToReturn.EnableFullTextSearch = repositoryView.AreaViewSchema.EnableFullTextSearch;
                dtoToReturn.EnablePathBasedNavigation = repositoryView.AreaViewSchema.EnablePathBasedNavigation;
                dtoToReturn.EnableWaterfallSearch = repositoryView.AreaViewSchema.EnableWaterfallSearch;
                dtoToReturn.EnableAdvancedSearchSchema = repositoryView.AreaViewSchema.EnableAdvancedSearch;

                // Area advanced search default, put at index 0 when either side is empty.
                if (repositoryView.AreaViewSchema.AdvancedSearchSchemas.Count <= 0 || layout.AreaAdvancedSearchSchemas.Count <= 0)
                {
                    AdvancedSearchSchema documentAdSchema = LayoutDefaults.GetDefaultAreaAdvancedSearchSchema();
                    documentAdSchema.Name = string.Format("{0}-{1}", documentAdSchema.Name, AdminFacade.GetUniqueID());
                    layout.AreaAdvancedSearchSchemas.Add(documentAdSchema);
                    repositoryView.AreaViewSchema.AdvancedSearchSchemas.Insert(0, documentAdSchema.Name);
                }

                string adSchemaName = repositoryView.AreaViewSchema.AdvancedSearchSchemas[0];
                // A null result here is covered by the null check before the final filter loop.
                AdvancedSearchSchema viewSchemaAdvancedSearchToSendBackToClient = layout.AreaAdvancedSearchSchemas.FirstOrDefault<AdvancedSearchSchema>(p => p.Name.Equals(adSchemaName, StringComparison.OrdinalIgnoreCase));
                dtoToReturn.AdvancedSearchSchema = viewSchemaAdvancedSearchToSendBackToClient;
                dtoToReturn.EnablePropertyNavigation = repositoryView.AreaViewSchema.EnablePropertyNavigation;

                // Area property navigation default, put first under the same rule.
                if (repositoryView.AreaViewSchema.PropertyNavigationSchemas.Count <= 0 || layout.AreaPropertyNavigationSchemas.Count <= 0)
                {
                    PropertyBasedNavigationSchema propertyNavigationSchema = LayoutDefaults.GetDefaultAreaPBNSchema();
                    propertyNavigationSchema.Name = string.Format("{0}-{1}", propertyNavigationSchema.Name, AdminFacade.GetUniqueID());
                    layout.AreaPropertyNavigationSchemas.Add(propertyNavigationSchema);
                    repositoryView.AreaViewSchema.PropertyNavigationSchemas.Insert(0, propertyNavigationSchema.Name);
                }

                string pbschemaName = repositoryView.AreaViewSchema.PropertyNavigationSchemas[0];
                // With no match, PropertyBasedNavigationSchema is set to null.
                PropertyBasedNavigationSchema propertyBasedNavigationSchemaToSendBackToClient = layout.AreaPropertyNavigationSchemas.FirstOrDefault<PropertyBasedNavigationSchema>(p => p.Name.Equals(pbschemaName, StringComparison.OrdinalIgnoreCase));
                dtoToReturn.PropertyBasedNavigationSchema = propertyBasedNavigationSchemaToSendBackToClient;
                dtoToReturn.EnablePropertyBrowsing = repositoryView.AreaViewSchema.EnablePropertyBrowsing;

                // As for documents, every area browser schema is sent and IsSelected marks those
                // the view lists.
                foreach (PropertyBrowserSchema nvSchema in layout.AreaPropertyBrowseSchemas)
                {
                    FenveTor.Hyperion.LocalDtos.AdminPropertyBrowserSchema propertyBrowserSchemaToSendBackToClient = new FenveTor.Hyperion.LocalDtos.AdminPropertyBrowserSchema();
                    propertyBrowserSchemaToSendBackToClient.NameBeforeEditingAtClient = propertyBrowserSchemaToSendBackToClient.Name = nvSchema.Name;
                    propertyBrowserSchemaToSendBackToClient.PreSelectionExpression = (Expression)null;
                    propertyBrowserSchemaToSendBackToClient.Properties = nvSchema.Properties;
                    propertyBrowserSchemaToSendBackToClient.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 = nvSchema.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012;
                    propertyBrowserSchemaToSendBackToClient.RAW_GROUPS = nvSchema.RAW_GROUPS;
                    propertyBrowserSchemaToSendBackToClient.RAW_ROWS = nvSchema.RAW_ROWS;
                    // Throws if the area view lists this name more than once, ignoring case.
                    string browserSchemaString = repositoryView.AreaViewSchema.PropertyBrowsingSchemas.SingleOrDefault<string>(p => nvSchema.Name.Equals(p, StringComparison.OrdinalIgnoreCase));
                    propertyBrowserSchemaToSendBackToClient.IsSelected = browserSchemaString != null;
                    dtoToReturn.PropertyBrowsingSchemas.Add(propertyBrowserSchemaToSendBackToClient);
                }

                // Command state and page mappings come from the area view schema and the layout's
                // area collections.
                AdminFacade.PopulateCommandState(repositoryView.AreaViewSchema, dtoToReturn);
                // Only TypePropertyPageMap entries of AreaTypePageMapping are passed on.
                AdminFacade.PopulatePageSchemaMap(viewSchema, dtoToReturn, layout.AreaPageSchemas, layout.AreaTypePageMapping.OfType<TypePropertyPageMap>());
                // The area view's default navigation type is sent as text.
                dtoToReturn.DefaultNavigationOption = ((ViewSchemaBase)repositoryView.AreaViewSchema).DefaultNavigationType.ToString();
            }

            // Object Tag Schema
            else
            {
                // Any view that is neither a document nor an area view, including one with both
                // flags false, is handled here with object tag property definitions.
                availablePropertyDefinitions = ExplorerConfigurationService.GetObjectTagPropertyDefinitionsForDisplay(viewSchema.RepositoryName);

                // Object tag grid default, created and put first when either side is empty.
                if (repositoryView.ObjectTagViewSchema.GridSchemas.Count <= 0 || layout.ObjectTagResultSchemas.Count <= 0)
                {
                    FenveTor.Explorer.Common.BusinessObjects.Layouts.Results.GridViewSchema gridViewSchema = LayoutDefaults.GetDefaultObjectTagGridSchema();
                    gridViewSchema.Name = string.Format("{0}-{1}", gridViewSchema.Name, AdminFacade.GetUniqueID());
                    layout.ObjectTagResultSchemas.Add(gridViewSchema);
                    repositoryView.ObjectTagViewSchema.GridSchemas.Insert(0, gridViewSchema.Name);
                }

                // Only the first listed object tag grid schema is used.
                schemaName = repositoryView.ObjectTagViewSchema.GridSchemas[0];

                // With no matching name, GridSchema is set to null and nothing is thrown.
                FenveTor.Explorer.Common.BusinessObjects.Layouts.Results.GridViewSchema viewSchemaToSendBackToClient = layout.ObjectTagResultSchemas.FirstOrDefault<FenveTor.Explorer.Common.BusinessObjects.Layouts.Results.GridViewSchema>(p => p.Name.Equals(schemaName, StringComparison.OrdinalIgnoreCase));
                dtoToReturn.GridSchema = viewSchemaToSendBackToClient;
                dtoToReturn.EnableFullTextSearch = repositoryView.ObjectTagViewSchema.EnableFullTextSearch;
                dtoToReturn.EnablePathBasedNavigation = repositoryView.ObjectTagViewSchema.EnablePathBasedNavigation;
                dtoToReturn.EnableWaterfallSearch = repositoryView.ObjectTagViewSchema.EnableWaterfallSearch;
                dtoToReturn.EnableAdvancedSearchSchema = repositoryView.ObjectTagViewSchema.EnableAdvancedSearch;

                // Object tag advanced search default, put at index 0 under the same rule.
                if (repositoryView.ObjectTagViewSchema.AdvancedSearchSchemas.Count <= 0 || layout.ObjectTagAdvancedSearchSchemas.Count <= 0)
                {
                    FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations.AdvancedSearchSchema documentAdSchema = LayoutDefaults.GetDefaultObjectTagAdvancedSearchSchema();
                    documentAdSchema.Name = string.Format("{0}-{1}", documentAdSchema.Name, AdminFacade.GetUniqueID());
                    layout.ObjectTagAdvancedSearchSchemas.Add(documentAdSchema);
                    repositoryView.ObjectTagViewSchema.AdvancedSearchSchemas.Insert(0, documentAdSchema.Name);
                }

                string adSchemaName = repositoryView.ObjectTagViewSchema.AdvancedSearchSchemas[0];
                // A null result leaves AdvancedSearchSchema null, which the final filter step
                // checks for.
                FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations.AdvancedSearchSchema viewSchemaAdvancedSearchToSendBackToClient = layout.ObjectTagAdvancedSearchSchemas.FirstOrDefault<FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations.AdvancedSearchSchema>(p => p.Name.Equals(adSchemaName, StringComparison.OrdinalIgnoreCase));
                dtoToReturn.AdvancedSearchSchema = viewSchemaAdvancedSearchToSendBackToClient;
                dtoToReturn.EnablePropertyNavigation = repositoryView.ObjectTagViewSchema.EnablePropertyNavigation;

                // Same rule as the grid. A new default is put first, and index 0 is read
                // afterwards.
                if (repositoryView.ObjectTagViewSchema.PropertyNavigationSchemas.Count <= 0 || layout.ObjectTagPropertyNavigationSchemas.Count <= 0)
                {
                    FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations.PropertyBasedNavigationSchema propertyNavigationSchema = LayoutDefaults.GetDefaultObjectTagPBNSchema();
                    propertyNavigationSchema.Name = string.Format("{0}-{1}", propertyNavigationSchema.Name, AdminFacade.GetUniqueID());
                    layout.ObjectTagPropertyNavigationSchemas.Add(propertyNavigationSchema);
                    repositoryView.ObjectTagViewSchema.PropertyNavigationSchemas.Insert(0, propertyNavigationSchema.Name);
                }

                // Index 0 is read after any default has been inserted there.
                string pbschemaName = repositoryView.ObjectTagViewSchema.PropertyNavigationSchemas[0];
                // With no match, PropertyBasedNavigationSchema is set to null.
                FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations.PropertyBasedNavigationSchema propertyBasedNavigationSchemaToSendBackToClient = layout.ObjectTagPropertyNavigationSchemas.FirstOrDefault<FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations.PropertyBasedNavigationSchema>(p => p.Name.Equals(pbschemaName, StringComparison.OrdinalIgnoreCase));
                dtoToReturn.PropertyBasedNavigationSchema = propertyBasedNavigationSchemaToSendBackToClient;
                dtoToReturn.EnablePropertyBrowsing = repositoryView.ObjectTagViewSchema.EnablePropertyBrowsing;

                // Every object tag browser schema is sent, with IsSelected set from the view's
                // name list.
                foreach (FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations.PropertyBrowserSchema nvSchema in layout.ObjectTagPropertyBrowseSchemas)
                {
                    FenveTor.Hyperion.LocalDtos.AdminPropertyBrowserSchema propertyBrowserSchemaToSendBackToClient = new FenveTor.Hyperion.LocalDtos.AdminPropertyBrowserSchema();
                    propertyBrowserSchemaToSendBackToClient.NameBeforeEditingAtClient = propertyBrowserSchemaToSendBackToClient.Name = nvSchema.Name;
                    propertyBrowserSchemaToSendBackToClient.PreSelectionExpression = (Expression)null;
                    propertyBrowserSchemaToSendBackToClient.Properties = nvSchema.Properties;
                    propertyBrowserSchemaToSendBackToClient.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 = nvSchema.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012;
                    propertyBrowserSchemaToSendBackToClient.RAW_GROUPS = nvSchema.RAW_GROUPS;
                    propertyBrowserSchemaToSendBackToClient.RAW_ROWS = nvSchema.RAW_ROWS;
                    // Throws if the object tag view lists this name more than once, ignoring case.
                    string browserSchemaString = repositoryView.ObjectTagViewSchema.PropertyBrowsingSchemas.SingleOrDefault<string>(p => nvSchema.Name.Equals(p, StringComparison.OrdinalIgnoreCase));
                    propertyBrowserSchemaToSendBackToClient.IsSelected = browserSchemaString != null;
                    dtoToReturn.PropertyBrowsingSchemas.Add(propertyBrowserSchemaToSendBackToClient);
                }

                // Command state and page mappings come from the object tag view schema and the
                // layout's object tag collections.
                AdminFacade.PopulateCommandState(repositoryView.ObjectTagViewSchema, dtoToReturn);
                // Only TypePropertyPageMap entries of ObjectTagTypePageMapping are passed on.
                AdminFacade.PopulatePageSchemaMap(viewSchema, dtoToReturn, layout.ObjectTagPageSchemas, layout.ObjectTagTypePageMapping.OfType<TypePropertyPageMap>());
                // The object tag view's default navigation type is sent as text.
                dtoToReturn.DefaultNavigationOption = ((ViewSchemaBase)repositoryView.ObjectTagViewSchema).DefaultNavigationType.ToString();
            }

            // Runs after whichever branch was taken. It is skipped when no advanced search schema
            // was found or the schema has no filter list.
            if (dtoToReturn.AdvancedSearchSchema != null && dtoToReturn.AdvancedSearchSchema.Properties != null)
            {
                foreach (PropertyFilterSchema filter in dtoToReturn.AdvancedSearchSchema.Properties)
                {
                    // Each filter's PropertyName is matched to a definition by name, ignoring
                    // case, and the first match wins.
                    PropertyDefinition propertyDefinition = availablePropertyDefinitions.FirstOrDefault<PropertyDefinition>(x => x.Name.Equals(filter.PropertyName, StringComparison.OrdinalIgnoreCase));
                    // A filter with no matching definition keeps its current
                    // RAW_DATATYPE_USED_BY_CONFIG_CLIENT_ONLY value. A matched one gets the data
                    // type's ToString text.
                    if (propertyDefinition != null)
                        filter.RAW_DATATYPE_USED_BY_CONFIG_CLIENT_ONLY = propertyDefinition.DataType.ToString();
                }
            }
            // The DTO holds schema objects taken from the layout, and any defaults created above
            // are already in the layout and view.
            return dtoToReturn;
        }
    }
}
