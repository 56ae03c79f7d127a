// ReSharper disable All

namespace IXMEFEN.MeridianEdm.Domain.Facades.Explorer
{
    using FenveTor.EnterpriseService.Common;
    using FenveTor.EnterpriseService.Contracts;
    using FenveTor.EnterpriseService.Contracts.DataContracts;
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
    using FenveTor.EnterpriseService.Contracts.Publishing;
    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Collections;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions;
    using FenveTor.Explorer.Common.BusinessObjects.Layouts;
    using FenveTor.Explorer.Common.Converters;
    using FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations;
    using FenveTor.Explorer.Common.BusinessObjects.Layouts.Results;
    using FenveTor.ExplorerServer.Services.Administration;
    using FenveTor.ExplorerServer.Services.Explorer;
    using FenveTor.ExplorerServer.Services.Personalization;
    using FenveTor.Supports;
    using log4net;
    using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;
    using IXMEFEN.MeridianEdm.Domain.Models;
    using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using RepositoryLayoutConfiguration =
        FenveTor.Explorer.Common.BusinessObjects.Layouts.RepositoryLayoutConfiguration;

    public class RepositoryViewFacade : IRepositoryViewFacade
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IEnterpriseServiceProvider _services;

        private readonly IEdmConnectionFactory _connection;

        private const string SavedFilterSettingsName = "EXPLORER_USER_SAVED_SEARCHES";

        private readonly IRepositoryViewFactory _viewFactory;

        private readonly ILocalizedValuesProvider _localization;

        private readonly IExplorerClientService _explorerClient;

        private readonly IRepositoryItemProvider _repositoryItemProvider;

        public RepositoryViewFacade(IEnterpriseServiceProvider services, IEdmConnectionFactory connection,
            IRepositoryViewFactory viewFactory, ILocalizedValuesProvider localization,
            IRepositoryItemProvider repositoryItemProvider)
        {
            _services = services;
            _connection = connection;
            _explorerClient = _services.GetExplorerService<IExplorerClientService>();
            _viewFactory = viewFactory;
            _localization = localization;
            _repositoryItemProvider = repositoryItemProvider;
        }

        public List<GetRepositoryViewResponse> GetViews()
        {
            var perfTimer = new Stopwatch();
            perfTimer.Start();

            var views = new List<GetRepositoryViewResponse>();
            var serverAdminService = _services.GetExplorerService<IServerAdministrationService>();
            var explorerConfigurationService = _services.GetExplorerService<IExplorerConfigurationService>();

            // GET ALL SYNCJOBS 
            var syncJobs = GetRepositorySyncJobs();

            // GET PRODUCTION LAYOUTS
            var productionLayouts = serverAdminService.LoadProductionLayouts();
            foreach (var productionLayout in productionLayouts.Layouts)
            {
                var repositoryName = productionLayout.RepositoryName;

                // GET THE VAULTS SYNCHRONIZED TO THIS REPOSITORY
                var layoutVaultIds = syncJobs
                    .Where(x => x.TargetSystems.Any(t => t.Name.Equals(repositoryName, StringComparison.OrdinalIgnoreCase)))
                    .SelectMany(x => x.SourceSystems)
                    .OfType<MeridianSpecification>()
                    .Select(x => x.Name)
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToList();

                // SHOW ONLY LAYOUT VAULTS THAT HAVE ACCESS
                var layoutVaults = new List<GetRepositoryViewResponse.Vault>();
                layoutVaultIds.ForEach(x =>
                {
                    // Vaults the user cannot access are left out. All views of this layout share
                    // this one list.
                    var vault = _connection.GetIfHasAccess(x);
                    if (vault != null)
                    {
                        layoutVaults.Add(new GetRepositoryViewResponse.Vault {Id = vault.Id, Name = vault.Name});
                    }
                });

                // A view is listed only when it is enabled, has at least one enabled schema, and
                // the user has access to it.
                var productionRepoviews = productionLayout.RepositoryViews
                    .Where(x => x.IsDisabled == false)
                    .Where(x => x.DocumentViewSchema.Enabled || x.ObjectTagViewSchema.Enabled)
                    .Where(_viewFactory.HasUserViewAccess)
                    .ToList();

                // CREATE VIEWS
                if (productionRepoviews.Count != 0)
                {
                    var propertyDefs
                        = explorerConfigurationService.GetDocumentPropertyDefinitionsForDisplay(repositoryName);

                    var tagPropertyDefs
                        = explorerConfigurationService.GetObjectTagPropertyDefinitionsForDisplay(repositoryName);

                    foreach (var productionRepoview in productionRepoviews
                    )
                    {
                        var docSchema = productionRepoview.DocumentViewSchema;
                        var objSchema = productionRepoview.ObjectTagViewSchema;

                        var view = new GetRepositoryViewResponse
                            {
                                Id = productionRepoview.InternalID,
                                Name = repositoryName,
                                IsDefault = productionRepoview.DefaultView,
                                IsMobile = IsViewMobile(docSchema, objSchema),
                                Vaults = layoutVaults,
                                ShowToDoList = !docSchema.DisableMobileToDoList
                            }
                            ;

                        if (docSchema.Enabled)
                        {
                            var docViewSearches
                                = GetSavedSearches(BusinessObjectCategory.Document, productionRepoview);

                            view.DocumentView = new GetRepositoryViewResponse.ViewSchema
                                {
                                    Name = docSchema.Description,

                                    ExpressionSearchEnabled = docSchema.EnableAdvancedSearch
                                    ,

                                    TextSearchEnabled = docSchema.EnableFullTextSearch
                                    ,

                                    SavedSearches = docViewSearches.Select(x => x.ItemName).ToList()
                                    ,

                                    ExpressionFields = GetExpressionFields(docSchema,
                                        productionLayout.DocumentAdvancedSearchSchemas, propertyDefs)
                                }
                                ;

                            // Get whether view has draft print configuration
                            view.IsDraftPrintEnabled = docSchema.EnableDraftPrint;
                        }

                        if (objSchema.Enabled)
                        {
                            var tagViewSearches
                                = GetSavedSearches(BusinessObjectCategory.ObjectTag, productionRepoview);

                            view.AssetView = new GetRepositoryViewResponse.ViewSchema
                                {
                                    Name = objSchema.Description,

                                    ExpressionSearchEnabled = objSchema.EnableAdvancedSearch
                                    ,

                                    TextSearchEnabled = objSchema.EnableFullTextSearch
                                    ,

                                    SavedSearches = tagViewSearches.Select(x => x.ItemName).ToList()
                                    ,

                                    ExpressionFields = GetExpressionFields(objSchema,
                                        productionLayout.ObjectTagAdvancedSearchSchemas, tagPropertyDefs)
                                }
                                ;
                        }

                        views.Add(view);
                    }
                }
            }

            Log.Info("Get all repository views. " +
                     $"Count: {views.Count}, " +
                     $"TimeSpent: {perfTimer.Elapsed:hh\\:mm\\:ss\\.fff}");

            return views;
        }

        #region Repository Items

        public GetRepositoryViewItemsResponse GetDocuments(string viewId, string queryString, int offset, int limit,
            string sort, IDictionary<string, ExpressionValue> expression, string[] fields = null)
        {
            var repoItemsResponse = GetItems(BusinessObjectCategory.Document, viewId, null, queryString, offset, limit,
                sort, expression, fields);
            return repoItemsResponse;
        }

        public GetRepositoryViewItemsResponse GetAssets(string viewId, string queryString, int offset, int limit,
            string sort, IDictionary<string, ExpressionValue> expression)
        {
            var repoItemsResponse = GetItems(BusinessObjectCategory.Asset, viewId, null, queryString, offset, limit,
                sort, expression);
            return repoItemsResponse;
        }

        public GetRepositoryViewItemsResponse GetDocumentsFromSavedSearch(string viewId, string savedSearch,
            int offset, int limit, string sort, string[] fields = null)
        {
            var repoItemsResponse = GetItems(BusinessObjectCategory.Document, viewId, savedSearch, null, offset, limit,
                sort, null, fields);
            return repoItemsResponse;
        }

        public GetRepositoryViewItemsResponse GetAssetsFromSavedSearch(string viewId, string savedSearch, int offset,
            int limit, string sort)
        {
            var repoItemsResponse
                = GetItems(BusinessObjectCategory.Asset, viewId, savedSearch, null, offset, limit, sort, null);
            return repoItemsResponse;
        }

        public GetRepositoryViewRelatedItemsResponse GetRelatedDocuments(string assetId, int offset, int limit,
            string sort, IDictionary<string, ExpressionValue> expression = null, string[] fields = null)
        {
            var identity = ItemIdentifier.Parse(assetId);
            // Only numeric item IDs are accepted. Anything else is reported as not found before
            // any server call is made.
            if (!int.TryParse(identity.ItemId, out var _))
            {
                throw new EdmResourceNotFoundException(string.Format(_localization.GetString("Error_NotFoundRepositoryAsset"), identity.Id));
            }

            var repoRelatedItemsResponse = GetRelatedItems(BusinessObjectCategory.Document, identity, offset, limit,
                sort,
                expression, fields);

            return repoRelatedItemsResponse;
        }

        public GetRepositoryViewRelatedItemsResponse GetRelatedAssets(string documentId, int offset, int limit,
            string sort)
        {
            var identity = ItemIdentifier.Parse(documentId);
            if (!int.TryParse(identity.ItemId, out var _))
            {
                throw new EdmResourceNotFoundException(string.Format(_localization.GetString("Error_NotFoundRepositoryDocument"), identity.Id));
            }

            var repoRelatedItemsResponse
                = GetRelatedItems(BusinessObjectCategory.Asset, identity, offset, limit, sort);
            return repoRelatedItemsResponse;
        }

        public GetItemResponse GetAssetById(string assetId, string viewId, string[] fields = null)
        {
            return _repositoryItemProvider.GetItemById(assetId, BusinessObjectCategory.Asset, fields);
        }

        #endregion

        #region Property Values

        public GetPropertyValuesResponse GetPropertyValues(string viewId, string propertyName, string queryString,
            ItemType itemType, IDictionary<string, ExpressionValue> expression, int offset, int limit)
        {
            var mode = itemType == ItemType.Document ? BusinessObjectCategory.Document : BusinessObjectCategory.Asset;
            var viewDef = _viewFactory.GetViewDefinition(viewId, mode);

            Expression filterExpression = null;
            if (expression != null)
            {
                // The property whose values are being listed is removed from the filter. That way
                // its own current selection does not hide its other values.
                var expressions = expression
                    .Where(x => x.Key != propertyName)
                    .ToDictionary(x => x.Key, x => x.Value);
                filterExpression = GetSearchPropertiesFilter(viewDef, expressions, mode);
            }

            if (!string.IsNullOrWhiteSpace(queryString))
            {
                // The typed query narrows the values to those that contain the text.
                var queryExpression = new BinaryExpression(ExpressionType.Contains,
                    Expression.Parameter(propertyName),
                    Expression.Constant(queryString));

                filterExpression =
                    filterExpression == null ? queryExpression : Expression.And(filterExpression, queryExpression);
            }

            var response = new GetPropertyValuesResponse
            {
                Meta = new GetPropertyValuesResponse.PropertyValuesMeta()
            };
            // These placeholder instances are replaced in both branches of the switch, because
            // only Document and Asset are mapped above.
            var property = new GetPropertiesResponse.PropertyDefinition();
            var collection = new PropertyValueCollection();
            switch (mode)
            {
                case BusinessObjectCategory.Document:
                    property = GetProperty(viewId, BusinessObjectCategory.Document, propertyName);
                    collection = _explorerClient.GetDistinctDocumentPropertyValues(viewDef.View.RepositoryName,
                        viewDef.Schema.PreconditionID, filterExpression, null, propertyName, SortOrder.Ascending,
                        offset, limit, true);

                    break;
                case BusinessObjectCategory.Asset:
                    property = GetProperty(viewId, BusinessObjectCategory.Asset, propertyName);
                    collection = _explorerClient.GetDistinctObjectTagPropertyValues(viewDef.View.RepositoryName,
                        viewDef.Schema.PreconditionID, filterExpression, null, propertyName, SortOrder.Ascending,
                        offset, limit, true);
                    break;
            }

            response.Data = collection.Items.Select(value => GetPropertyValue(property, value)).ToList();
            response.Meta.TotalCount = collection.ActualRowCount;
            response.Name = property.DisplayName;
            response.Id = property.Name;
            response.Type = property.Type;

            return response;
        }

        public GetPropertiesResponse GetAllPropertyDefinitions(string viewId, ViewNavigationType viewNavigationType)
        {
            return new GetPropertiesResponse
            {
                ViewId = viewId,
                DocumentProperties = GetAllPropertyDefinitionsForView(viewId, BusinessObjectCategory.Document,
                    viewNavigationType),
                AssetProperties
                    = GetAllPropertyDefinitionsForView(viewId, BusinessObjectCategory.Asset, viewNavigationType)
            };
        }

        #endregion

        #region Private Methods

        private object GetPropertyValue(GetPropertiesResponse.PropertyDefinition property, object value)
        {
            var converted = value;

            if (property.Type == "DateTime" && value != null)
            {
                try
                {
                    // Dates from the server are marked as UTC without any shift. A value that is
                    // not a DateTime is logged and returned unchanged.
                    converted = DateTime.SpecifyKind((DateTime) value, DateTimeKind.Utc);
                }
                catch (Exception ex)
                {
                    Log.Error("Error parsing the property as datetime. " +
                              $"PropertyName: {property.Name}" +
                              $"PropertyValue: {value}", ex);
                }
            }

            return converted;
        }

        private GetPropertiesResponse.PropertyDefinition GetProperty(string viewId,
            BusinessObjectCategory mode, string propertyName)
        {
            var properties = new List<PropertyDefinition>();
            var explorerConfigurationService = _services.GetExplorerService<IExplorerConfigurationService>();
            var viewDef = _viewFactory.GetViewDefinition(viewId, mode);

            if (mode == BusinessObjectCategory.Document)
            {
                properties = explorerConfigurationService.GetAllDocumentPropertyDefinitions(viewDef.View
                    .RepositoryName);
            }
            else
            {
                properties = explorerConfigurationService.GetAllObjectTagPropertyDefinitions(viewDef.View.RepositoryName);
            }

            var property = properties.FirstOrDefault(x => x.Name == propertyName);

            if (property == null)
                throw new EdmResourceNotFoundException(string.Format(_localization.GetString("Error_NotFoundProperty"), propertyName));

            return new GetPropertiesResponse.PropertyDefinition
            {
                DisplayName = property.DisplayName,
                Name = property.Name,
                Type = property.DataType.ToString()
            };
        }

        private List<GetPropertiesResponse.PropertyDefinition> GetAllPropertyDefinitionsForView(string viewId,
            BusinessObjectCategory mode, ViewNavigationType viewNavigationType)
        {
            #region Add ExecutionTime

            var perfTimer = new Stopwatch();
            perfTimer.Start();

            #endregion                                                                              

            RepositoryViewDefinition viewDef;

            try
            {
                viewDef = _viewFactory.GetViewDefinition(viewId, mode);
            }
            catch (EdmViewIsDisabledException)
            {
                return new List<GetPropertiesResponse.PropertyDefinition>();
            }

            List<PropertyDefinition> propertyDefinitions;

            // If View's Navigation property is disabled, always go for Advanced Search.
            if (viewNavigationType == ViewNavigationType.Property && !viewDef.Schema.EnablePropertyNavigation)
            {
                viewNavigationType = ViewNavigationType.AdvancedSearch;
            }

            if (viewNavigationType == ViewNavigationType.AdvancedSearch)
            {
                var explorerConfigurationService = _services.GetExplorerService<IExplorerConfigurationService>();

                List<PropertyDefinition> availableProperties;
                if (mode == BusinessObjectCategory.Document)
                {
                    availableProperties = explorerConfigurationService.GetAllDocumentPropertyDefinitions(viewDef.View
                        .RepositoryName);
                }
                else
                {
                    availableProperties =
                        explorerConfigurationService.GetAllObjectTagPropertyDefinitions(viewDef.View.RepositoryName);
                }

                propertyDefinitions = viewDef
                    ?.SearchSchema
                    ?.Properties
                    ?.Select(prop =>
                    {
                        var item = availableProperties.FirstOrDefault(x =>
                            x.Name == prop.PropertyName);
                        if (item == null)
                        {
                            Log.Warn($"Get all property defs | Advanced search prop not found . ViewId: {viewDef?.View?.InternalID}, " +
                                  $"Propname: {prop.PropertyName}," +
                                  $"Mode: {mode}, " +
                                  $"TimeSpent: {perfTimer.Elapsed:hh\\:mm\\:ss\\.fff}");
                        }
                        return item;
                    })
                    ?.Where(item => item != null)
                    ?.ToList();
            }
            else if (viewNavigationType == ViewNavigationType.Property)
            {
                propertyDefinitions = viewDef?.PropertyBasedNavigationDefinitions;
            }
            else
            {
                // Navigation types that are not handled give a null list, not an empty one.
                propertyDefinitions = null;
            }

            var result = propertyDefinitions != null
                ? propertyDefinitions
                    .Select(p => new GetPropertiesResponse.PropertyDefinition
                    {
                        Name = p.Name,
                        Type = p.DataType.GetClrType().Name,
                        DisplayName = p.DisplayName
                    })
                    .ToList()
                : null;

            #region Logging performance

            Log.Info($"Get repository view related properties. ViewId: {viewDef?.View?.InternalID}, " +
                     $"ViewName: {viewDef?.Schema?.Description}," +
                     $"Mode: {mode}, " +
                     $"TimeSpent: {perfTimer.Elapsed:hh\\:mm\\:ss\\.fff}");

            #endregion

            return result;
        }

        private GetRepositoryViewRelatedItemsResponse GetRelatedItems(BusinessObjectCategory mode,
            ItemIdentifier identity, int offset, int limit, string sort,
            IDictionary<string, ExpressionValue> searchExpressions = null, string[] fields = null)
        {
            // Logging performance
            var perfTimer = new Stopwatch();
            perfTimer.Start();

            string viewId = identity.SourceId;
            string itemId = identity.ItemId;
            var response = new GetRepositoryViewRelatedItemsResponse
            {
                Meta = new GetRepositoryViewRelatedItemsResponse.ViewMeta(),
                Data = new List<GetRepositoryViewRelatedItemsResponse.DataItem>()
            };

            var viewDef = _viewFactory.GetViewDefinition(viewId, mode);

            // adding fields
            if (fields != null)
            {
                var explorerConfigurationService = _services.GetExplorerService<IExplorerConfigurationService>();

                List<PropertyDefinition> allPropertyDefs = mode == BusinessObjectCategory.Document ?
                    explorerConfigurationService.GetAllDocumentPropertyDefinitions(viewDef.View.RepositoryName) :
                    explorerConfigurationService.GetAllObjectTagPropertyDefinitions(viewDef.View.RepositoryName);

                fields.ToList().ForEach(p =>
                {
                    var field = allPropertyDefs?.SingleOrDefault(d => string.Equals(d.Name, p, StringComparison.OrdinalIgnoreCase));
                    if (field != null)
                    {
                        viewDef.PropertyDefinitions.Add(new PropertyDefinition
                        {
                            Name = p,
                            DataType = field.DataType,
                            DisplayName = field.DisplayName
                        });
                    }
                });
            }

            var propertyDefNames = viewDef.PropertyDefinitions.Select(x => x.Name).ToList();

            // RelatedItemCount is always requested so that each returned item can report how many
            // related items it has.
            propertyDefNames.AddIfNotPresent(SystemProperty.RelatedItemCount.ToString());
            var sortDefinition = GetSortDefinition(sort, propertyDefNames);

            IEnumerable<RevisionedItemBase> resultItems;
            if (mode == BusinessObjectCategory.Document)
            {
                // The parent is looked up under the related schema's precondition, and the
                // children under the view schema's precondition.
                var assetRev = _explorerClient.GetObjectTagRevision(viewDef.View.RepositoryName,
                    viewDef.RelatedSchema.PreconditionID, itemId, null, null);

                if (assetRev == null)
                {
                    throw new EdmResourceNotFoundException(string.Format(_localization.GetString("Error_NotFoundRepositoryAsset"), identity.Id));
                }

                var expression = ConvertSearchExpressions(searchExpressions);
                var result = _explorerClient.GetRelatedDocuments(viewDef.View.RepositoryName,
                    viewDef.Schema.PreconditionID, expression, assetRev.RevisionID,
                    null, propertyDefNames, sortDefinition, offset, limit, true);

                response.Id = identity.Id;
                response.Name = assetRev.Name;
                response.Meta.TotalCount = result.ActualRowCount;
                resultItems = result.Items;
            }
            else
            {
                var documentRev = _explorerClient.GetDocumentRevision(viewDef.View.RepositoryName,
                    viewDef.RelatedSchema.PreconditionID, itemId, null, null);

                if (documentRev == null)
                {
                    throw new EdmResourceNotFoundException(string.Format(_localization.GetString("Error_NotFoundRepositoryDocument"), identity.Id));
                }

                var result = _explorerClient.GetRelatedObjectTags(viewDef.View.RepositoryName,
                    viewDef.Schema.PreconditionID, null, documentRev.RevisionID, null, propertyDefNames,
                    sortDefinition,
                    offset, limit, true);

                response.Id = identity.Id;
                response.Name = documentRev.Name;
                response.Meta.TotalCount = result.ActualRowCount;
                resultItems = result.Items;
            }

            // Repackage the result
            ConvertSearchResult(resultItems, viewDef.PropertyDefinitions).ForEach(x =>
            {
                var createdIdentity = new ItemIdentifier(viewId, x.Id);

                // Matches the converted item back to the raw item by ID so that system properties
                // and the revision can be read. Duplicate IDs in a page would all map to the first
                // match.
                var tag = resultItems.First(i => x.Id == i.ID);

                var dataItem = new GetRepositoryViewRelatedItemsResponse.DataItem
                {
                    Id = createdIdentity.Id,
                    Name = x.Name,
                    RelatedItemCount = tag.GetPropertyValueInt32(SystemProperty.RelatedItemCount),
                    Properties = x.Properties
                        .Select(p => new GetRepositoryViewRelatedItemsResponse.Property
                        {
                            Id = p.Id, Name = p.Name, Type = p.Type, Value = p.Value
                        }).ToList()
                };

                if (mode == BusinessObjectCategory.Document)
                {
                    // Checks for a PDF rendition with one extra server call for each returned
                    // document.
                    dataItem.HasPdfRendition =
                        _explorerClient.DocumentRevisionHasPdfRendition(viewDef.View.RepositoryName,
                            viewDef.Schema.PreconditionID, null, tag.RevisionID);
                }

                response.Data.Add(dataItem);
            });

            // Log performance
            Log.Info($"Get repository view related items. ViewId: {viewDef.View.InternalID}, " +
                     $"ViewName: {viewDef.Schema.Description}, " +
                     $"Mode: {mode}, ItemId: {response.Id}, " +
                     $"ItemName: {response.Name}, " +
                     $"Offset: {offset}, Limit: {limit}, " +
                     $"DataCount: {response.Data.Count}, TotalCount: {response.Meta.TotalCount}, " +
                     $"TimeSpent: {perfTimer.Elapsed:hh\\:mm\\:ss\\.fff}");

            return response;
        }

        private Expression ConvertSearchExpressions(IDictionary<string, ExpressionValue> searchExpressions)
        {
            // Null or empty input means no filter, so the server returns everything the
            // precondition allows.
            if (searchExpressions == null || searchExpressions.Count() == 0)
            {
                return null;
            }

            Expression expression = null;
            foreach (var item in searchExpressions)
            {
                var newExpressionItem = new BinaryExpression(
                    MapExpressionType(item.Value.Operator),
                    Expression.Parameter(item.Key),
                    Expression.Constant(item.Value.Value));

                // All conditions are ANDed in dictionary order.
                expression = expression == null ? newExpressionItem : Expression.And(expression, newExpressionItem);
            }

            return expression;
        }

        private ExpressionType MapExpressionType(ExpressionOperator expressionOperator)
        {
            switch (expressionOperator)
            {
                case ExpressionOperator.Equals:
                    return ExpressionType.Equal;
                case ExpressionOperator.Contains:
                    return ExpressionType.Contains;
                default:
                    // Only Equals and Contains are mapped. Any other operator ends the request.
                    throw new NotSupportedException($"Unsupported expression operator: {expressionOperator}");
            }
        }

        private GetRepositoryViewItemsResponse GetItems(BusinessObjectCategory mode, string viewId,
            string savedSearchName,
            string queryString, int offset, int limit, string sort, IDictionary<string, ExpressionValue> expression,
            string[] fields = null)
        {
            var perfTimer = new Stopwatch();
            perfTimer.Start();

            var response = new GetRepositoryViewItemsResponse
            {
                Meta = new GetRepositoryViewItemsResponse.ViewMeta(),
                Data = new List<GetRepositoryViewItemsResponse.DataItem>(),
            };

            var viewDef = _viewFactory.GetViewDefinition(viewId, mode);

            response.Id = viewDef.View.InternalID;
            response.Name = viewDef.Schema.Description;

            var explorerConfigurationService = _services.GetExplorerService<IExplorerConfigurationService>();

            var fieldDefinitions = new List<PropertyDefinition>();

            var allPropertyDefs = mode == BusinessObjectCategory.Document ?
                explorerConfigurationService.GetAllDocumentPropertyDefinitions(viewDef.View.RepositoryName) :
                explorerConfigurationService.GetAllObjectTagPropertyDefinitions(viewDef.View.RepositoryName);

            // adding fields
            if (fields != null)
            {
                // Requested extra fields are collected and later appended to the requested columns. Unknown
                // names are skipped, and the caller's spelling is kept as the property name.
                fields.ToList().ForEach((p) =>
                {
                    var field = allPropertyDefs?.SingleOrDefault(d => string.Equals(d.Name, p, StringComparison.OrdinalIgnoreCase));
                    if (field != null)
                    {
                        fieldDefinitions.Add(new PropertyDefinition
                        {
                            Name = p,
                            DataType = field.DataType,
                            DisplayName = field.DisplayName
                        });
                    }
                });
            }

            // property definitions from the advanced search schema
            var propertyDefinitions = viewDef?
                .SearchSchema?
                .Properties?
                .Select(prop => allPropertyDefs?.FirstOrDefault(x => x.Name == prop.PropertyName))
                .Where((propertyDef) => propertyDef != null)
                .ToList();

            fieldDefinitions.ForEach(f =>
            {
                if (propertyDefinitions != null &&
                    !propertyDefinitions.Any(d => string.Equals(d.Name, f.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    propertyDefinitions.Add(f);
                }
            });

            // This throws if the view has no search schema, because propertyDefinitions is then
            // null.
            var propertyDefNames = propertyDefinitions.Select(x => x.Name).ToList();

            propertyDefNames.AddIfNotPresent(SystemProperty.RelatedItemCount.ToString());

            var filterExpression = GetSearchFilter(mode, viewDef, savedSearchName, expression, queryString);
            var sortDefinition = GetSortDefinition(sort, propertyDefNames);

            IEnumerable<RevisionedItemBase> resultItems;
            if (mode == BusinessObjectCategory.Document)
            {
                var result = _explorerClient.FindDocuments(viewDef.View.RepositoryName, viewDef.Schema.PreconditionID,
                    filterExpression, queryString, null, propertyDefNames, sortDefinition, offset, limit, true);

                resultItems = result.Items;
                response.Meta.TotalCount = result.ActualRowCount;
            }
            else
            {
                var result = _explorerClient.FindObjectTags(viewDef.View.RepositoryName,
                    viewDef.Schema.PreconditionID, filterExpression, null, null, propertyDefNames, sortDefinition,
                    offset, limit, true);
                resultItems = result.Items;
                response.Meta.TotalCount = result.ActualRowCount;
            }

            // Repackage the result
            ConvertSearchResult(resultItems, propertyDefinitions).ForEach(x =>
            {
                var createdIdentity = new ItemIdentifier(viewId, x.Id);
                var item = resultItems.First(i => x.Id == i.ID);
                var dataItem = new GetRepositoryViewItemsResponse.DataItem
                {
                    Id = createdIdentity.Id,
                    Name = x.Name,
                    RelatedItemCount = item.GetPropertyValueInt32(SystemProperty.RelatedItemCount),
                    Properties = x.Properties
                        .Select(p => new GetRepositoryViewItemsResponse.Property
                            {Id = p.Id, Name = p.Name, Type = p.Type, Value = p.Value}).ToList()
                };

                if (mode == BusinessObjectCategory.Document)
                {
                    dataItem.HasPdfRendition = _explorerClient.DocumentRevisionHasPdfRendition(
                        viewDef.View.RepositoryName, viewDef.Schema.PreconditionID, null, item.RevisionID);
                }

                response.Data.Add(dataItem);
            });

            Log.Info($"Get repository view items. ViewId: {viewDef.View.InternalID}, " +
                     $"ViewName: {viewDef.Schema.Description}, " +
                     $"Mode: {mode}, Query: {queryString}, SavedSearch: {savedSearchName}, " +
                     $"Offset: {offset}, Limit: {limit}, " +
                     $"DataCount: {response.Data.Count}, TotalCount: {response.Meta.TotalCount}, " +
                     $"TimeSpent: {perfTimer.Elapsed:hh\\:mm\\:ss\\.fff}");

            return response;
        }

        private SortDefinition GetSortDefinition(string sort, List<string> searchPropertyNames)
        {
            //Sort is done as a ViewName-based sort definition        
            SortDefinition sortDefinition = new SortDefinition();
            // When no sort is given, the default is ascending by Name.
            string sortingField = sort ?? "Name";
            var sortOrder = SortOrder.Ascending;
            // A leading "-" means descending order. For example, "-Name" sorts by Name in
            // descending order.
            if (sortingField.IndexOf("-", StringComparison.Ordinal) == 0)
            {
                sortOrder = SortOrder.Descending;
                sortingField = sortingField.Substring(1);
            }

            sortDefinition.SortItems.Add(new SortItem()
            {
                PropertyName = sortingField,
                Order = sortOrder
            });

            // Validate if Sort propertynames are among DocumentPropertyName
            List<string> propNames = searchPropertyNames.ToList();
            // "Name" is always accepted as a sort field, even when the view does not return it.
            propNames.AddIfNotPresent("Name");

            var sortProp = sortDefinition.SortItems[0];

            string propToSortBy = sortProp.PropertyName;

            // The sort field must be one of the requested property names, ignoring case. Otherwise
            // a localized ArgumentException is thrown with the original sort text.
            if (!propNames.Contains(propToSortBy, StringComparer.OrdinalIgnoreCase))
            {
                throw new ArgumentException(string.Format(_localization.GetString("Error_ArgumentSortNotValid"), sort));
            }

            return sortDefinition;
        }

        private List<PublishingConfiguration> GetRepositorySyncJobs()
        {
            using (var publishClient = _services.GetEnterpriseService<IPublishingConfigurationService>())
            {
                var configs = publishClient.Client.GetConfigurationsBySystemType(DmsCategory.Repository,
                    DmsCategory.Vault, string.Empty, string.Empty);

                // Only active transfer jobs count as links between a vault and a repository.
                return configs
                    .Where(x => x.IsActive)
                    .Where(x => x.Behavior == PublishBehavior.TransferItem ||
                                x.Behavior == PublishBehavior.TransferItemUpdate)
                    .ToList();
            }
        }

        private List<GetRepositoryViewResponse.ExpressionField> GetExpressionFields(ViewSchemaBase viewSchema,
            List<AdvancedSearchSchema> searchSchemas, List<PropertyDefinition> propertyDefs)
        {
            var result = new List<GetRepositoryViewResponse.ExpressionField>();

            // no advanced search in this view at all
            if (!viewSchema.EnableAdvancedSearch) return result;

            // at the moment there is only one schema supported
            var schemaName = viewSchema.AdvancedSearchSchemas[0];

            // advch schema
            var schema = searchSchemas.Single(
                p => p.Name.Equals(schemaName, StringComparison.OrdinalIgnoreCase));

            // get the properties in advch schema that have default rule "EQ"
            var schemaFields = schema.Properties
                .Where(x => x.DefaultExpression == ExpressionType.Equal)
                .Where(x => x.ShowValues)
                .Where(x => x.AddAsDefault)
                .ToList();

            // Join and transform array with repo layout property definitions
            propertyDefs
                .Where(x => schemaFields.Any(s => s.PropertyName.Equals(x.Name, StringComparison.OrdinalIgnoreCase)))
                .Select(x => x.Name)
                .ToList()
                .ForEach(x =>
                {
                    var definition = propertyDefs.FirstOrDefault(p =>
                        x.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                    if (definition != null)
                    {
                        result.Add(new GetRepositoryViewResponse.ExpressionField
                        {
                            Id = definition.Name,
                            Name = definition.DisplayName,
                            Type = definition.DataType.GetClrType().Name
                        });
                    }
                });

            return result;
        }

        private List<DataItem> ConvertSearchResult(IEnumerable<RevisionedItemBase> resultItems,
            List<PropertyDefinition> propertyDefs)
        {
            var items = new List<DataItem>();

            foreach (var item in resultItems)
            {

                var convertedItem = new DataItem
                {
                    Id = item.ID,
                    Name = item.Name,
                    Properties = new List<DataItem.Property>()
                };

                foreach (Property resultProperty in item.Properties)
                {
                    // Properties without a definition are left out, so the response holds only the
                    // requested columns, with display names and CLR type names.
                    var propertyDef = propertyDefs.FirstOrDefault(p =>
                        resultProperty.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                    if (propertyDef != null)
                    {
                        convertedItem.Properties.Add(new DataItem.Property
                        {
                            Id = propertyDef.Name,
                            Name = propertyDef.DisplayName,
                            Value = resultProperty.Value,
                            Type = propertyDef.DataType.GetClrType().Name,
                        });
                    }
                }

                items.Add(convertedItem);
            }

            return items;
        }

        private List<FilterState> GetSavedSearches(BusinessObjectCategory mode, RepositoryView view)
        {
            var savedSearches = GetAllSavedSearches(mode, view);

            // A null list from GetAllSavedSearches stays null. GetAllSavedSearches itself never
            // returns null.
            if (savedSearches == null) return null;

            return savedSearches
                .Where(x => x.Type == (int) NavigationType.Search || x.Type == (int) NavigationType.Property)
                .ToList();
        }

        private List<FilterState> GetAllSavedSearches(BusinessObjectCategory mode, RepositoryView view)
        {
            // Saved searches are stored per user and keyed by a prefix plus the view ID. For
            // example, view 7 uses "DOC_7" for documents and "TAG_7" for assets.
            var searchViewId = mode == BusinessObjectCategory.Document ? "DOC_" + view.InternalID : "TAG_" + view.InternalID;
            var preferenceService = _services.GetExplorerService<IPreferenceService>();
            var result = new List<FilterState>();

            var searches = preferenceService.GetUserSettings<List<FilterState>>(SavedFilterSettingsName);
            if (searches == null) return result;

            var specificSearches = searches.Where(x => x.ViewID == searchViewId);
            result.AddRange(specificSearches);

            return result;
        }

        private bool IsViewMobile(DocumentViewSchema docSchema, ObjectTagViewSchema tagSchema)
        {
            var result = false;
            // When both schemas are enabled, both must allow mobile access. When only one is
            // enabled, that one decides. When neither is enabled, the view is not mobile.
            if (docSchema.Enabled && tagSchema.Enabled)
                result = docSchema.EnableMobileAccess && tagSchema.EnableMobileAccess;
            else if (docSchema.Enabled)
                result = docSchema.EnableMobileAccess;
            else if (tagSchema.Enabled) result = tagSchema.EnableMobileAccess;

            return result;
        }

        #region Saved Search

        private Expression GetSavedSearchFilter(BusinessObjectCategory mode, RepositoryViewDefinition viewDef,
            string savedSearch)
        {
            var search = GetAllSavedSearches(mode, viewDef.View)
                .FirstOrDefault(x => string.Equals(x.ItemName, savedSearch, StringComparison.OrdinalIgnoreCase));

            if (search == null)
            {
                throw new ArgumentException(string.Format(_localization.GetString("Error_ArgumentSearchNotFound"), savedSearch));
            }

            // Type is stored as an int. The outer switch rejects unknown types, and the inner
            // switch then chooses the filter builder.
            var type = ((NavigationType) search.Type);
            switch (type)
            {
                case NavigationType.Search:
                case NavigationType.Property:
                    var culture = GetSearchCulture(search);
                    // The localized text that stands for null or empty in this search's culture is
                    // resolved once. Value conversion compares against these markers.
                    var nullValue = _localization.Localize(null, culture);
                    var emptyStringValue = _localization.Localize(string.Empty, culture);
                    var explorerConfigurationService = _services.GetExplorerService<IExplorerConfigurationService>();

                    var allPropertyDefs = mode == BusinessObjectCategory.Document
                        ? explorerConfigurationService.GetAllDocumentPropertyDefinitions(viewDef.View.RepositoryName)
                        : explorerConfigurationService.GetAllObjectTagPropertyDefinitions(viewDef.View.RepositoryName);

                    switch (type)
                    {
                        case NavigationType.Search:
                            return GetAdvancedSavedSearchFilter(viewDef, savedSearch, search, nullValue,
                                emptyStringValue, culture, allPropertyDefs);
                        case NavigationType.Property:
                            return GetPropertyNavigationSavedSearchFilter(mode, viewDef, search, nullValue,
                                emptyStringValue);
                        default:
                            throw new NotSupportedException(string.Format(_localization.GetString("Error_NotSupportedSearch"), savedSearch, type));
                    }

                default:
                    throw new NotSupportedException(string.Format(_localization.GetString("Error_NotSupportedSearch"), savedSearch, type));
            }
        }

        private Expression GetAdvancedSavedSearchFilter(RepositoryViewDefinition viewDef, string savedSearch,
            FilterState search, string nullValue, string emptyStringValue, CultureInfo culture,
            List<PropertyDefinition> allPropertyDefs)
        {
            Expression expressions = null;
            // Form properties whose UI value is null or empty are skipped, so they add no
            // condition.
            var props = search.FormProperties.Where(x => !string.IsNullOrEmpty(Convert.ToString(x.UIValue))).ToList();
            foreach (var prop in props)
            {
                if (viewDef.SearchSchema.EnableTagSearch &&
                    string.Equals("SPECIALPROPERTYTAGNAME", prop.name, StringComparison.OrdinalIgnoreCase))
                {
                    var filterTagName = Expression.Equal(Expression.Parameter(DtoProperty.Name),
                        Expression.Constant(prop.UIValue));

                    // Only the first 100 matching tags are fetched. If more exist, the filter
                    // covers just those 100, and the warning below records the full count.
                    var tags = _explorerClient.FindObjectTags(viewDef.View.RepositoryName,
                        viewDef.RelatedSchema.PreconditionID, filterTagName, null, null, null, null, 0, 100, true);

                    // When no tag matches the name, the tag-name condition is dropped instead of
                    // forcing an empty result.
                    if (tags?.Items.Count > 0)
                    {
                        if (tags.ActualRowCount > 100)
                        {
                            Log.Warn($"Too many tags found for saved search. SearchName: {savedSearch}, " +
                                     $"TagName: {prop.UIValue}, Count: {tags.ActualRowCount}");
                        }

                        // Object tag IDs are parsed as Int32 here. A non-numeric ID throws and
                        // ends the whole saved-search request.
                        var ids = tags.Items.Select(x => Int32.Parse(x.ID)).ToList();
                        var filterSearchId = Expression.ContainsIn(Expression.Parameter(SystemProperty.SearchID),
                            new ConstantCollectionExpression(ids));

                        expressions = expressions == null ? filterSearchId : Expression.And(expressions, filterSearchId);
                    }
                }
                else
                {
                    var expressionParameter = DecodeExpressionPropertyName(prop.name);
                    PropertyDefinition propertyDef;

                    propertyDef = allPropertyDefs.FirstOrDefault(p =>
                        string.Equals(p.Name, expressionParameter, StringComparison.OrdinalIgnoreCase));

                    // Saved properties that are no longer defined in the repository are silently
                    // ignored.
                    if (propertyDef != null)
                    {
                        var expressionType = GetExpressionType(prop.defExpression);
                        var expressionValue = GetExpressionValue(nullValue, emptyStringValue, culture, prop.UIValue,
                            propertyDef);
                        var newExpressionItem = new BinaryExpression(
                            expressionType,
                            Expression.Parameter(expressionParameter),
                            Expression.Constant(expressionValue));

                        expressions = expressions == null ? newExpressionItem : Expression.And(expressions, newExpressionItem);
                    }
                }
            }

            return expressions;
        }

        private object GetExpressionValue(string nullValue, string emptyStringValue, CultureInfo culture,
            object propertyValue, PropertyDefinition propertyDef)
        {
            var propertyStrValue = Convert.ToString(propertyValue);
            object expressionValue;
            // The null check comes before the empty-string check. A localized null marker, a "\0"
            // or a blank value for a non-string type becomes a null constant. A blank string
            // property stays an empty string and reaches the typed parse in the last branch.
            if (propertyStrValue.Equals(nullValue) || propertyStrValue == "\0" ||
                propertyDef.DataType != DataType.String && string.IsNullOrEmpty(propertyStrValue))
            {
                expressionValue = null;
            }
            else if (propertyStrValue.Equals(emptyStringValue) || propertyStrValue == "\0")
            {
                expressionValue = String.Empty;
            }
            else
            {
                // GetExpressionValue returns null for String and for any type not in its switch,
                // so the raw value is used as given.
                expressionValue = GetExpressionValue(propertyDef, propertyStrValue, culture) ?? propertyValue;
            }

            return expressionValue;
        }

        private Expression GetPropertyNavigationSavedSearchFilter(BusinessObjectCategory mode,
            RepositoryViewDefinition viewDef,
            FilterState search, string nullValue, string emptyStringValue)
        {
            var propertyValues = new Dictionary<string, ExpressionValue>();
            foreach (var propSearch in search.PBNUnits)
            {
                var propertyName = DecodeExpressionPropertyName(propSearch.PropertyName);
                var filterRows = propSearch.PBNRows.Where(x => x.Selected).ToList();

                if (filterRows.Any())
                {
                    // The selected rows are joined with commas. GetSearchPropertiesFilter splits
                    // them again, so a value that itself contains a comma and no quotes becomes
                    // two values.
                    var gluedValue = string.Join(",", filterRows.Select(x => x.UIDataValue));
                    // Add throws if two units decode to the same property name.
                    propertyValues.Add(propertyName,
                        new ExpressionValue {Value = gluedValue, Operator = ExpressionOperator.Equals});
                }
            }

            return GetSearchPropertiesFilter(viewDef, propertyValues, mode, nullValue, emptyStringValue);
        }

        #endregion

        private Expression GetSearchFilter(BusinessObjectCategory mode, RepositoryViewDefinition viewDef,
            string savedSearch, IDictionary<string, ExpressionValue> propertyValues, string queryString)
        {
            Expression filterExpression = null;
            // A saved search replaces any ad-hoc expression and query text. The two are never
            // combined here.
            if (!string.IsNullOrEmpty(savedSearch))
            {
                filterExpression = GetSavedSearchFilter(mode, viewDef, savedSearch);
            }
            else
            {
                filterExpression = GetSearchPropertiesFilter(viewDef, propertyValues, mode);
                // Text search over properties is built only for assets. For documents the query
                // string is passed to FindDocuments separately.
                var textSearchExpression = GeFilterForAssetTextSearch(mode, viewDef, queryString);
                if (textSearchExpression != null)
                {
                    filterExpression = filterExpression == null
                        ? textSearchExpression
                        : Expression.And(filterExpression, textSearchExpression);
                }
            }

            return filterExpression;
        }

        private Expression GeFilterForAssetTextSearch(BusinessObjectCategory mode, RepositoryViewDefinition viewDef,
            string queryString)
        {
            Expression result = null;

            if (!string.IsNullOrEmpty(queryString) && mode == BusinessObjectCategory.Asset)
            {
                var propertyDefinitions = GetResultColumnPropertyDefinitions(viewDef, mode);
                var textSearchableProperties = propertyDefinitions?.Where(x => x.DataType == DataType.String);

                if (textSearchableProperties != null)
                {
                    foreach (var searchableProperty in textSearchableProperties)
                    {
                        var labelFilter = new BinaryExpression(ExpressionType.Contains, Expression.Parameter(searchableProperty.Name),
                            Expression.Constant(queryString));
                        // Each visible string column is ORed, so the query matches if any one of
                        // those columns contains it. If no such column exists, the result is null
                        // and no text filter is added.
                        result = result == null ? labelFilter : Expression.Or(result, labelFilter);
                    }
                }
            }

            return result;
        }

        private Expression GetSearchPropertiesFilter(RepositoryViewDefinition viewDef,
            IDictionary<string, ExpressionValue> expression, BusinessObjectCategory mode,
            string nullValue = null, string emptyStringValue = null)
        {
            Expression result = null;
            if (expression == null)
            {
                return null;
            }

            var propertyDefExplorer = _services.GetExplorerService<IExplorerConfigurationService>();

            List<PropertyDefinition> properties = mode == BusinessObjectCategory.Document ?
                propertyDefExplorer.GetAllDocumentPropertyDefinitions(viewDef
                    .View.RepositoryName) :
                propertyDefExplorer.GetAllObjectTagPropertyDefinitions(viewDef
                    .View.RepositoryName);
            foreach (var item in expression)
            {
                // Sanitize
                var propertyName = item.Key;
                // Splits on commas outside single quotes: the lookahead accepts a comma only if an
                // even number of quotes follow it. For "'a,b',c" this yields "'a,b'" and "c", then
                // the quotes are trimmed, giving "a,b" and "c".
                var propertyValues = Regex.Split(item.Value.Value, ",(?=(?:[^']*'[^']*')*[^']*$)");
                for (int i = 0; i < propertyValues.Length; i++)
                {
                    // Trim removes only leading and trailing quotes, so a quote inside a value
                    // stays as it is.
                    propertyValues[i] = propertyValues[i].Trim(new char[] { '\'' });
                }

                // The property name is matched case-sensitively here, while other lookups in this
                // class ignore case.
                var propertyDef = properties.FirstOrDefault(x => x.Name == propertyName);
                if (propertyDef == null)
                {
                    throw new ArgumentException(string.Format(_localization.GetString("Error_NotFoundProperty"), propertyName));
                }

                Expression propertyExpr = null;
                // Ad-hoc values are always parsed in the user's culture. Saved searches pass their
                // own culture only through the advanced path.
                var culture = _services.GetUserCulture();

                foreach (var value in propertyValues)
                {
                    object parsedValue = null;
                    try
                    {
                        parsedValue = GetExpressionValue(nullValue, emptyStringValue, culture, value, propertyDef);
                    }
                    catch (FormatException e)
                    {
                        throw new FormatException(string.Format(_localization.GetString("Error_ValueForPropertyIsInvalid"), value, propertyName), e);
                    }

                    var exprItem = new BinaryExpression(ExpressionType.Equal,
                        Expression.Parameter(propertyName),
                        Expression.Constant(parsedValue));

                    // Several values for one property are ORed, so "A,B" matches either value;
                    // different properties are then ANDed on the next step.
                    propertyExpr = propertyExpr == null ? exprItem : Expression.Or(propertyExpr, exprItem);
                }

                result = result == null ? propertyExpr : Expression.And(result, propertyExpr);
            }

            return result;
        }

        private List<PropertyDefinition> GetResultColumnPropertyDefinitions(RepositoryViewDefinition viewDefinition,
            BusinessObjectCategory mode)
        {
            var propertyDefExplorer = _services.GetExplorerService<IExplorerConfigurationService>();

            List<PropertyDefinition> propertyDefs = null;
            if (mode == BusinessObjectCategory.Document)
            {
                propertyDefs = propertyDefExplorer.GetDocumentPropertyDefinitionsForDisplay(viewDefinition
                    .View.RepositoryName);
            }
            else if (mode == BusinessObjectCategory.Asset)
            {
                propertyDefs = propertyDefExplorer.GetObjectTagPropertyDefinitionsForDisplay(viewDefinition
                    .View.RepositoryName);
            }

            if (propertyDefs == null)
            {
                return null;
            }

            // Keeps only the non-hidden result columns and orders them by their column position.
            // The position lookup is case-sensitive, so a name differing only in case gets -1 and
            // sorts first.
            return propertyDefs
                .Where(x =>
                    viewDefinition.ResultSchema.Columns
                        .Where(c => !c.IsHiddenColumn)
                        .Select(y => y.PropertyName)
                        .Contains(x.Name, StringComparer.OrdinalIgnoreCase)
                )
                .OrderBy(o =>
                    viewDefinition.ResultSchema.Columns
                        .Select(x => x.PropertyName)
                        .ToList()
                        .IndexOf(o.Name)
                )
                .ToList();
        }

        /// <summary>
        /// Parses with the given culture, so decimal separators and date order follow that culture.
        /// A bad string throws FormatException, and the caller wraps it in a localized message.
        /// </summary>
        private object GetExpressionValue(PropertyDefinition propertyDef, string strValue, CultureInfo culture)
        {
            object result = null;
            DataType type = propertyDef.DataType;

            switch (type)
            {
                case DataType.Time:
                    var dt = Convert.ToDateTime(strValue, culture);
                    // A time with no time-of-day part is kept as a plain date. Any other time is
                    // converted to UTC. For example, "2020-01-05" stays at midnight, and
                    // "2020-01-05 10:00" in a local zone of +2 becomes 08:00 UTC.
                    result = dt == dt.Date ? dt.Date : dt.ToUniversalTime();
                    break;
                case DataType.Boolean:
                    result = Convert.ToBoolean(strValue, culture);
                    break;
                case DataType.Currency:
                    result = Convert.ToDecimal(strValue, culture);
                    break;
                case DataType.Double:
                    result = Convert.ToDouble(strValue, culture);
                    break;
                case DataType.Integer:
                    result = Convert.ToInt32(strValue, culture);
                    break;
                case DataType.Long:
                    result = Convert.ToInt64(strValue, culture);
                    break;
            }

            return result;
        }

        private ExpressionType GetExpressionType(string expression)
        {
            // The short codes are matched ignoring case. A null code throws NullReferenceException
            // before this switch is reached.
            switch (expression.ToUpperInvariant())
            {
                case "EQ":
                    return ExpressionType.Equal;
                case "CT":
                    return ExpressionType.Contains;
                case "ST":
                    return ExpressionType.StartsWith;
                case "WC":
                    return ExpressionType.WildCard;
                default:
                    throw new NotSupportedException(string.Format(_localization.GetString("Error_NotSupportedSearchExpression"), expression));
            }
        }

        /// <summary>
        /// Turns the encoded form back into the real property name. "_DOT_" becomes "." and the
        /// HTML entities are unescaped, with &amp;amp; handled last.
        /// </summary>
        private static string DecodeExpressionPropertyName(string propertyName) =>
            propertyName.Replace("_DOT_", ".")
                .Replace("&lt;", "<")
                .Replace("&gt;", ">")
                .Replace("&amp;", "&");

        private CultureInfo GetSearchCulture(FilterState search)
        {
            CultureInfo culture = null;
            // The culture code may be a list separated by commas or semicolons, and only the first
            // entry is used. For example, "de-DE;en-US" gives de-DE.
            var cultures = search.CultureCode?.Split(",;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            var cultureCode = cultures != null && cultures.Length > 0 ? cultures[0] : null;

            try
            {
                // The second argument to CultureInfo means user overrides of the culture are used.
                // An unknown code is only logged, and the user's culture is used instead.
                culture = !string.IsNullOrEmpty(cultureCode) ? new CultureInfo(cultureCode, true) : null;
            }
            catch (ArgumentException e)
            {
                Log.Warn($"Saved search has invalid culture. CultureCode: {search.CultureCode}, " +
                         $"CultureName: {cultureCode}, " +
                         $"Error: {e.Message}", e);
            }

            return culture ?? _services.GetUserCulture();
        }

        #endregion

        #region Models

        private class DataItem
        {
            public string Id { get; set; }

            public string Name { get; set; }

            public List<Property> Properties { get; set; }

            public class Property
            {
                public string Id { get; set; }

                public string Name { get; set; }

                public string Type { get; set; }

                public object Value { get; set; }
            }
        }

        #endregion
    }
}
