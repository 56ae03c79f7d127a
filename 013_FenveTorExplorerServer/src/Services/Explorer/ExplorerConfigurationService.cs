/*
 * Serves the configuration side of a repository: property definitions, item types, reference
 * types, saved queries, security areas, search indexes and layout checks. Most methods pass their
 * arguments straight to one manager call and return its result. Calls that create, update, rename
 * or delete configuration run inside a WithGlobalPermission scope, which a using block disposes
 * when the call returns or throws. A few methods chain calls: the security root area is picked
 * from the full area list and then drives the import-folder lookup, most index rebuilds load the
 * production layout first, and layout validation gathers every definition list from this same
 * service before it validates.
 */
namespace FenveTor.ExplorerServer.Services.Explorer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.ExplorerServer.Security;
    using FenveTor.ExplorerServer.Services.Administration;
    using FenveTor.ExplorerServer.Services.Core;
    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Collections;
    using FenveTor.Explorer.Common.BusinessObjects.DatabaseItems;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions;
    using FenveTor.Explorer.Common.BusinessObjects.Layouts;
    using FenveTor.Explorer.Common.BusinessObjects.Security;
    using FenveTor.ExplorerServer.Business;

    /// <summary>
    /// Public methods are virtual, so a subclass can replace any one operation while keeping the
    /// rest.
    /// </summary>
    public class ExplorerConfigurationService : ServiceBase, IExplorerConfigurationService
    {
        /// <summary>
        /// All arguments, including requiresRepository, are handed to ServiceBase unchanged; this
        /// class keeps no state of its own.
        /// </summary>
        public ExplorerConfigurationService(ServiceFacade sf, BusinessFacade facade, BusinessManagers bl, Logging.ILogger logger, bool requiresRepository)
            : base(sf, facade, bl, logger, requiresRepository)
        {
        }
        /// <summary>
        /// The "ForDisplay" variants call the shared property-definition getters with true, and the
        /// "GetAll" variants further down call them with false, so both lists come from one source
        /// and differ only by that flag.
        /// </summary>
        public virtual List<PropertyDefinition> GetDocumentPropertyDefinitionsForDisplay(string repositoryName)
        {
            return ConfigurationManager.GetDocumentPropertyDefinitions(true);
        }

        public virtual List<PropertyDefinition> GetObjectTagPropertyDefinitionsForDisplay(string repositoryName)
        {
            return ConfigurationManager.GetObjectTagPropertyDefinitions(true);
        }

        public virtual List<PropertyDefinition> GetAreaPropertyDefinitionsForDisplay(string repositoryName)
        {
            return ConfigurationManager.GetAreaPropertyDefinitions(true);
        }

        /// <summary>
        /// The query, type and reference-type getters return whatever list ConfigurationManager
        /// builds, with no filtering or sorting here.
        /// </summary>
        public virtual List<DocumentQueryDefinition> GetAllDocumentQueries(string repositoryName)
        {
            return ConfigurationManager.GetAllDocumentQueries();
        }

        public virtual List<ObjectTagQueryDefinition> GetAllObjectTagQueries(string repositoryName)
        {
            return ConfigurationManager.GetAllObjectTagQueries();
        }

        public virtual List<AreaQueryDefinition> GetAllAreaQueries(string repositoryName)
        {
            return ConfigurationManager.GetAllAreaQueries();
        }

        /// <summary>
        /// A new, empty SortDefinition is passed, so any ordering comes from the SortDefinition
        /// defaults and the SecurityManager.
        /// </summary>
        public virtual AreaCollection GetAllSecurityAreas(string repositoryName)
        {
            return SecurityManager.GetAllSecurityAreas(new SortDefinition());
        }

        /// <summary>
        /// The root is found by its empty or null ParentAreaID. If several areas have no parent,
        /// First takes the first one in the returned list. If none has, First throws
        /// InvalidOperationException, and that exception also escapes GetImportSourceRootFolders.
        /// </summary>
        public virtual Area GetSecurityRootArea(string repositoryName)
        {
            return SecurityManager.GetAllSecurityAreas(new SortDefinition()).Items.First(a => string.IsNullOrEmpty(a.ParentAreaID));
        }

        /// <summary>
        /// The folders come in two steps: first resolve the security root area, then list the
        /// subfolders of that area's RootFolderID.
        /// </summary>
        public virtual List<Folder> GetImportSourceRootFolders(string repositoryName)
        {
            var rootArea = GetSecurityRootArea(repositoryName);
            // The paging and filter arguments are passed as literals, null, the default sort, 0,
            // -1 and false, and the resulting Items are copied into a new list.
            return DocumentManager.GetSubFolders(rootArea.RootFolderID, null, SortDefinition.Default, 0, -1, false).Items.ToList();
        }


        /// <summary>
        /// The name check runs inside the permission scope, so the scope is opened and disposed
        /// even when the name is rejected.
        /// </summary>
        public virtual void CreateSecurityArea(string repositoryName, string name)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                // IsNullOrWhiteSpace rejects null, "" and names such as "   ". The exception's
                // message is the literal "Area Name".
                if (string.IsNullOrWhiteSpace(name))
                {
                    throw new ArgumentException("Area Name");
                }

                SecurityManager.CreateSecurityArea(name);
            }
        }

        /// <summary>
        /// Counts items of one category, optionally narrowed by a stored precondition. The count is
        /// read from ActualRowCount of an ordinary list query, not from a separate count call.
        /// </summary>
        public virtual int GetItemCount(
            string repositoryName,
            BusinessObjectCategory category,
            string preconditionID)
        {
            // The whole count, including the precondition lookup, runs under the ListAny
            // permission scope.
            using (WithGlobalPermission.ListAny)
            {
                Expression preconditionExpr = null;
                // With a null or empty preconditionID the expression stays null, and each list
                // call receives no precondition filter.
                if (!string.IsNullOrEmpty(preconditionID))
                {
                    // The expression is built for the same category that selects the list call
                    // below, so a document precondition is only combined with a document query.
                    preconditionExpr = SystemManager.AppendPreConditionFilter(category, preconditionID, null, true);
                }

                // Only three categories are handled, and Folder is counted through
                // AreaManager.GetProjects. For example, category Folder with preconditionID ""
                // calls GetProjects(null, "", null, null, 0, 0, true) and returns its
                // ActualRowCount.
                switch (category)
                {
                    // The two zero arguments and the final true are the same in all three calls,
                    // so the three counts are requested the same way.
                    case BusinessObjectCategory.Document:
                        return DocumentManager.GetDocuments(preconditionExpr, false, string.Empty, null, null, 0, 0, true).ActualRowCount;
                    case BusinessObjectCategory.ObjectTag:
                        return ObjectTagManager.GetObjectTags(preconditionExpr, false, string.Empty, null, null, 0, 0, true).ActualRowCount;
                    case BusinessObjectCategory.Folder:
                        return AreaManager.GetProjects(preconditionExpr, string.Empty, null, null, 0, 0, true).ActualRowCount;
                    default:
                        // Any other category, for example one added to the enum later, throws
                        // NotSupportedException with the category name as its message.
                        throw new NotSupportedException(category.ToString());
                }
            }
        }

        /// <summary>
        /// The database object list is read under the configure-repository scope, not the ListAny
        /// scope used for counting.
        /// </summary>
        public virtual List<DbItemDto> GetDatabaseObjects(string repositoryName)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                return ConfigurationManager.GetDatabaseObjects();
            }
        }

        /// <summary>
        /// repositoryName, the query text and the commit flag are forwarded as given. Whether
        /// changes are kept depends on commit as ConfigurationManager handles it.
        /// </summary>
        public virtual List<QueryResult> ExecuteQueries(string repositoryName, string queryText, bool commit)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                return ConfigurationManager.ExecuteQueries(repositoryName, queryText, commit);
            }
        }

        public virtual List<PropertyDefinition> GetAllDocumentPropertyDefinitions(string repositoryName)
        {
            return ConfigurationManager.GetDocumentPropertyDefinitions(false);
        }

        public virtual List<PropertyDefinition> GetAllObjectTagPropertyDefinitions(string repositoryName)
        {
            return ConfigurationManager.GetObjectTagPropertyDefinitions(false);
        }

        public virtual List<PropertyDefinition> GetAllAreaPropertyDefinitions(string repositoryName)
        {
            return ConfigurationManager.GetAreaPropertyDefinitions(false);
        }

        public virtual List<DocumentType> GetAllDocumentTypes(string repositoryName)
        {
            return ConfigurationManager.GetAllDocumentTypes();
        }

        public virtual List<ObjectTagType> GetAllObjectTagTypes(string repositoryName)
        {
            return ConfigurationManager.GetAllObjectTagTypes();
        }

        public virtual List<AreaType> GetAllProjectTypes(string repositoryName)
        {
            return ConfigurationManager.GetAllProjectTypes();
        }


        /// <summary>
        /// The three custom-property creators differ only in the manager method they call. The
        /// PropertyDefinition is passed as received, with no checks here.
        /// </summary>
        public virtual void CreateCustomDocumentProperty(string repositoryName, PropertyDefinition propertyDefinition)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.CreateCustomDocumentProperty(propertyDefinition);
            }
        }

        public virtual void CreateCustomObjectTagProperty(string repositoryName, PropertyDefinition propertyDefinition)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.CreateCustomObjectTagProperty(propertyDefinition);
            }
        }

        public virtual void CreateCustomAreaProperty(string repositoryName, PropertyDefinition propertyDefinition)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.CreateCustomAreaProperty(propertyDefinition);
            }
        }

        /// <summary>
        /// The new AreaType sets only Name and DisplayName, so every other member keeps its
        /// default. The document, object-tag and reference-type creators below build their objects
        /// the same way.
        /// </summary>
        public virtual void CreateProjectType(string repositoryName, string name, string displayName)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.CreateProjectType(new AreaType { Name = name, DisplayName = displayName });
            }
        }

        public virtual void CreateDocumentType(string repositoryName, string name, string displayName)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.CreateDocumentType(new DocumentType { Name = name, DisplayName = displayName });
            }
        }

        public virtual void CreateDocumentReferenceType(string repositoryName, string name, string displayName, bool isPart)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                // Document reference types are the only ones here with a third setting: IsPart is
                // copied from the caller.
                ConfigurationManager.CreateDocumentReferenceType(new DocumentReferenceType() { Name = name, DisplayName = displayName, IsPart = isPart });
            }
        }

        public virtual void CreateObjectTagType(string repositoryName, string name, string displayName)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.CreateObjectTagType(new ObjectTagType { Name = name, DisplayName = displayName });
            }
        }

        public virtual void CreateObjectTagReferenceType(string repositoryName, string name, string displayName)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.CreateObjectTagReferenceType(new ObjectTagReferenceType { Name = name, DisplayName = displayName });
            }
        }

        public virtual List<DocumentReferenceType> GetAllDocumentReferenceTypes(string repositoryName)
        {
            return ConfigurationManager.GetAllDocumentReferenceTypes();
        }

        public virtual List<ObjectTagReferenceType> GetAllObjectTagReferenceTypes(string repositoryName)
        {
            return ConfigurationManager.GetAllObjectTagReferenceTypes();
        }

        public virtual Expression GetDocumentPreConditionExpression(string repositoryName, string preconditionID)
        {
            return ConfigurationManager.GetDocumentPreConditionExpression(preconditionID);
        }

        public virtual Expression GetObjectTagPreConditionExpression(string repositoryName, string preconditionID)
        {
            return ConfigurationManager.GetObjectTagPreConditionExpression(preconditionID);
        }

        public virtual Expression GetAreaPreConditionExpression(string repositoryName, string preconditionID)
        {
            return ConfigurationManager.GetAreaPreConditionExpression(preconditionID);
        }

        /// <summary>
        /// The repository argument plays no part in the check. The answer comes from the
        /// permissions of ExplorerContext.Current for the current caller.
        /// </summary>
        public virtual bool CheckIfUserHasGlobalPermission(string repository, ItemPermission permission)
        {
            return ExplorerContext.Current.HasGlobalPermission(permission);
        }

        /// <summary>
        /// The whole list of definitions goes to the manager in one call, so a failure part way
        /// through is handled there and not here.
        /// </summary>
        public virtual void UpdateDocumentProperty(string repositoryName, List<PropertyDefinition> propertyDefs)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.UpdateDocumentProperty(propertyDefs);
            }
        }

        public virtual void UpdateObjectTagProperty(string repositoryName, List<PropertyDefinition> propertyDefs)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.UpdateObjectTagProperty(propertyDefs);
            }
        }


        public virtual void UpdateAreaProperty(string repositoryName, List<PropertyDefinition> propertyDefs)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.UpdateAreaProperty(propertyDefs);
            }
        }

        /// <summary>
        /// Property names and new display names arrive as two separate lists and are passed through
        /// as given. Their lengths and order are not checked here.
        /// </summary>
        public virtual void UpdateDocumentPropertyDisplayNames(string repositoryName, List<string> propertyNames, List<string> newDisplayNames)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.UpdateDocumentPropertyDisplayName(propertyNames, newDisplayNames);
            }
        }

        public virtual void UpdateObjectTagPropertyDisplayNames(string repositoryName, List<string> propertyNames, List<string> newDisplayNames)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.UpdateObjectTagPropertyDisplayName(propertyNames, newDisplayNames);
            }
        }

        public virtual void UpdateAreaPropertyDisplayNames(string repositoryName, List<string> propertyNames, List<string> newDisplayNames)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.UpdateAreaPropertyDisplayName(propertyNames, newDisplayNames);
            }
        }

        /// <summary>
        /// The visibility map is keyed by property name, so a property can appear only once. This
        /// exists for document properties only.
        /// </summary>
        public virtual void UpdateDocumentPropertyVisibility(string repositoryName, Dictionary<string, bool> visibilityMap)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.UpdateDocumentPropertyVisibility(visibilityMap);
            }
        }

        public virtual void UpdateDocumentTypeDisplayName(string repositoryName, string typeName, string newDisplayName)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.UpdateDocumentTypeDisplayName(typeName, newDisplayName);
            }
        }

        public virtual void UpdateObjectTagTypeDisplayName(string repositoryName, string typeName, string newDisplayName)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.UpdateObjectTagTypeDisplayName(typeName, newDisplayName);
            }
        }

        public virtual void UpdateAreaTypeDisplayName(string repositoryName, string typeName, string newDisplayName)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.UpdateAreaTypeDisplayName(typeName, newDisplayName);
            }
        }

        /// <summary>
        /// Despite its name, this method also passes isPart, so updating a document reference type
        /// can change its IsPart setting as well as its display name.
        /// </summary>
        public virtual void UpdateDocumentReferenceType(string repositoryName, string typeName, string newDisplayName, bool isPart)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.UpdateDocumentReferenceTypeDisplayName(typeName, newDisplayName, isPart);
            }
        }

        public virtual void UpdateObjectTagReferenceType(string repositoryName, string typeName, string newDisplayName)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.UpdateObjectTagReferenceTypeDisplayName(typeName, newDisplayName);
            }
        }

        /// <summary>
        /// Renaming goes by the old and new query names only. The query definitions are not loaded
        /// here.
        /// </summary>
        public virtual void RenameDocumentQuery(string repositoryName, string oldName, string newName)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.RenameDocumentQuery(oldName, newName);
            }
        }

        public virtual void RenameObjectTagQuery(string repositoryName, string oldName, string newName)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.RenameObjectTagQuery(oldName, newName);
            }
        }

        public virtual void RenameAreaQuery(string repositoryName, string oldName, string newName)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.RenameAreaQuery(oldName, newName);
            }
        }

        /// <summary>
        /// Create, update and delete for each query kind each take the full definition object and
        /// pass it to the matching manager method.
        /// </summary>
        public virtual void CreateDocumentQuery(string repositoryName, DocumentQueryDefinition query)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.CreateDocumentQuery(query);
            }
        }

        public virtual void UpdateDocumentQuery(string repositoryName, DocumentQueryDefinition query)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.UpdateDocumentQuery(query);
            }
        }

        public virtual void DeleteDocumentQuery(string repositoryName, DocumentQueryDefinition query)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.DeleteDocumentQuery(query);
            }
        }

        public virtual void CreateObjectTagQuery(string repositoryName, ObjectTagQueryDefinition query)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.CreateObjectTagQuery(query);
            }
        }

        public virtual void UpdateObjectTagQuery(string repositoryName, ObjectTagQueryDefinition query)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.UpdateObjectTagQuery(query);
            }
        }

        public virtual void DeleteObjectTagQuery(string repositoryName, ObjectTagQueryDefinition query)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.DeleteObjectTagQuery(query);
            }
        }

        public virtual void CreateAreaQuery(string repositoryName, AreaQueryDefinition query)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.CreateAreaQuery(query);
            }
        }

        public virtual void UpdateAreaQuery(string repositoryName, AreaQueryDefinition query)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.UpdateAreaQuery(query);
            }
        }

        public virtual void DeleteAreaQuery(string repositoryName, AreaQueryDefinition query)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.DeleteAreaQuery(query);
            }
        }

        /// <summary>
        /// The full-text rebuild is delegated to PublishManager and gets the repository name
        /// directly. No permission scope is opened here.
        /// </summary>
        public virtual void RebuildFullTextIndexes(string repositoryName)
        {
            PublishManager.RebuildFullTextIndexes(repositoryName);
        }

        /// <summary>
        /// The production layout is loaded first because the property-index rebuild takes the
        /// layout as its input. If the layout load throws, no rebuild starts.
        /// </summary>
        public virtual void RebuildDocumentPropertyIndexes(string repositoryName)
        {
            var layout = ServerAdministrationService.LoadProductionLayoutCore(repositoryName);
            ConfigurationManager.RebuildDocumentPropertyIndexes(layout);
        }

        /// <summary>
        /// The text-index rebuilds take no layout, unlike the property-index rebuilds next to them.
        /// </summary>
        public virtual void RebuildDocumentPropertyTextIndex(string repositoryName)
        {
            ConfigurationManager.RebuildDocumentPropertyTextIndex();
        }

        public virtual void RebuildObjectTagPropertyIndexes(string repositoryName)
        {
            var layout = ServerAdministrationService.LoadProductionLayoutCore(repositoryName);
            ConfigurationManager.RebuildObjectTagPropertyIndexes(layout);
        }

        public virtual void RebuildObjectTagPropertyTextIndex(string repositoryName)
        {
            ConfigurationManager.RebuildObjectTagPropertyTextIndex();
        }

        /// <summary>
        /// This overload loads the layout and makes the same rebuild call as the overload without
        /// propertyNames.
        /// </summary>
        public virtual void RebuildObjectTagPropertyIndexes(string repositoryName, List<string> propertyNames)
        {
            var layout = ServerAdministrationService.LoadProductionLayoutCore(repositoryName);
            ConfigurationManager.RebuildObjectTagPropertyIndexes(layout);
        }

        public virtual void RebuildAreaPropertyIndexes(string repositoryName)
        {
            var layout = ServerAdministrationService.LoadProductionLayoutCore(repositoryName);
            ConfigurationManager.RebuildAreaPropertyIndexes(layout);
        }

        public virtual void RebuildAreaPropertyTextIndex(string repositoryName)
        {            
            ConfigurationManager.RebuildAreaPropertyTextIndex();
        }

        /// <summary>
        /// Returns true only if the validator accepts the layout. Any exception thrown while
        /// building the validator or validating becomes a logged error and a false result.
        /// </summary>
        public virtual bool ValidateLayoutConfiguration(string repositoryName, RepositoryLayoutConfiguration layout)
        {
            try
            {
                // The validator receives each list of properties, types and reference types, all
                // read through this service for layout.RepositoryName. Changes made to these lists
                // take effect in validation at once.
                var validator = new IxvoRaConfigurationValidator(
                    layout.RepositoryName,
                    GetAllDocumentPropertyDefinitions(layout.RepositoryName),
                    GetAllObjectTagPropertyDefinitions(layout.RepositoryName),
                    GetAllAreaPropertyDefinitions(layout.RepositoryName),
                    GetAllDocumentTypes(layout.RepositoryName),
                    GetAllObjectTagTypes(layout.RepositoryName),
                    GetAllProjectTypes(layout.RepositoryName),
                    GetAllDocumentReferenceTypes(layout.RepositoryName),
                    GetAllObjectTagReferenceTypes(layout.RepositoryName));

                // ValidateRepositoryLayout reports whether the layout is the default one, but the
                // result of this method does not depend on that value.
                bool isDefault;
                validator.ValidateRepositoryLayout(layout, out isDefault);

                return true;
            }
            catch (Exception e)
            {
                // The log line names the repository and the exception text, for example "Invalid
                // layout for Main, Unknown property" when the layout's RepositoryName is "Main".
                var msg = string.Format("Invalid layout for {0}, {1}", layout.RepositoryName, e.Message);
                WriteError(msg);
            }

            return false;
        }

        /// <summary>
        /// The widget list comes from ConfigurationManager as is, and is returned under the fully
        /// qualified Dashboard Widget type.
        /// </summary>
        public virtual List<FenveTor.Explorer.Common.BusinessObjects.Dashboard.Widget> GetDashboardWidgets(string repositoryName)
        {
            return ConfigurationManager.GetDashboardWidgets();
        }
    }
}
