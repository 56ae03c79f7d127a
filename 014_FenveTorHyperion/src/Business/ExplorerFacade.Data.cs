namespace FenveTor.Hyperion.Business
{
    using System.Collections.Generic;
    using System.Linq;

    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Collections;
    using FenveTor.Explorer.Common.BusinessObjects.Items;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions;
    using FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages;
    using FenveTor.Explorer.Common.BusinessObjects.Security;
    using FenveTor.ExplorerServer;
    using FenveTor.ExplorerServer.Services.Collections;
    using FenveTor.ExplorerServer.Services.Explorer;
    using FenveTor.Hyperion.Business.WebCache;
    using FenveTor.Hyperion.LocalDtos;
    using FenveTor.Hyperion.Supports;

    /// <summary>
    /// Grid data members (ExplorerData): property definitions, property pages, revisions and
    /// references of the in-process Explorer server, within a view.
    /// </summary>
    public static partial class ExplorerFacade
    {
        /// <summary>The Explorer configuration service (in process).</summary>
        public static IExplorerConfigurationService ExplorerConfigurationService()
        {
            return DaldeVik.Application.Resolve<IExplorerConfigurationService>();
        }

        /// <summary>
        /// The property definitions of the view's repository for items of the category: those
        /// shown to users, or (forDisplay false) all of them.
        /// </summary>
        public static List<PropertyDefinition> GetPropertyDefinitions(ViewLayout view, BusinessObjectCategory category, bool forDisplay = true)
        {
            var config = ExplorerConfigurationService();
            switch (category)
            {
                case BusinessObjectCategory.ObjectTag:
                    return forDisplay ? config.GetObjectTagPropertyDefinitionsForDisplay(view.RepositoryName) : config.GetAllObjectTagPropertyDefinitions(view.RepositoryName);
                case BusinessObjectCategory.Area:
                    return forDisplay ? config.GetAreaPropertyDefinitionsForDisplay(view.RepositoryName) : config.GetAllAreaPropertyDefinitions(view.RepositoryName);
                default:
                    return forDisplay ? config.GetDocumentPropertyDefinitionsForDisplay(view.RepositoryName) : config.GetAllDocumentPropertyDefinitions(view.RepositoryName);
            }
        }

        /// <summary>A document revision with the server's default properties.</summary>
        public static Document GetDocumentRevision(ViewLayout view, string documentID, string revisionID)
        {
            return GetDocumentRevision(view, documentID, revisionID, null);
        }

        /// <summary>
        /// The property pages of an item of the view's mode and the given type, in the client's
        /// form: PageID is the page schema's type name (e.g. "ReferencePageSchema"), the
        /// columns carry client property names.
        /// </summary>
        public static List<ClientPageDefinition> GetPropertyPageDefinitions(ViewLayout view, string id, string typeName)
        {
            var pages = ExplorerService(view).GetPropertyPageDefinitions(view.RepositoryName, view.Mode, id, typeName);
            if (pages == null)
                return null;
            return pages.Select(page =>
            {
                var definition = new ClientPageDefinition
                {
                    PageID = page.GetType().Name,
                    PageName = page.Name,
                    PageHeader = page.Header,
                };
                definition.Columns.AddRange(page.Properties.Select(p => new ColumnSchema { PropertyName = p.PropertyName.ToClientPresentation() }));
                var referencePage = page as ReferencePageSchema;
                if (referencePage != null && referencePage.HiddenRefTypeNames != null)
                    definition.HiddenDocRefTypeNames.AddRange(referencePage.HiddenRefTypeNames);
                if (page.HiddenForViews != null)
                    definition.HiddenForViews.AddRange(page.HiddenForViews);
                return definition;
            }).ToList();
        }

        /// <summary>
        /// One page (start row, row count) of a document revision's references of every type.
        /// </summary>
        public static DocumentReferenceCollection GetDocumentReferences(ViewLayout view, string documentID, string revisionID, bool partsOnly, ReferenceDirection direction,
                                                                        Expression filter, List<string> propertyNames, SortDefinition sortDefinition, int start, int limit)
        {
            return ExplorerService(view).GetDocumentReferences(view.RepositoryName, view.PreconditionID, documentID, revisionID, null, partsOnly, direction,
                                                               filter, propertyNames, sortDefinition, start, limit);
        }

        /// <summary>
        /// One page (start row, row count) of an object tag revision's references of every type.
        /// </summary>
        public static ObjectTagReferenceCollection GetObjectTagReferences(ViewLayout view, string objectTagID, string revisionID, ReferenceDirection direction,
                                                                          Expression filter, List<string> propertyNames, SortDefinition sortDefinition, int start, int limit)
        {
            return ExplorerService(view).GetObjectTagReferences(view.RepositoryName, view.PreconditionID, objectTagID, revisionID, null, direction,
                                                                filter, propertyNames, sortDefinition, start, limit);
        }

        /// <summary>
        /// The property definitions of documents of the given type: the repository's document
        /// properties apply to every document type, so all of them when the type exists, else
        /// null.
        /// </summary>
        public static List<PropertyDefinition> GetDocumentPropertyDefinitions(ViewLayout view, string documentTypeName)
        {
            var config = ExplorerConfigurationService();
            if (string.IsNullOrEmpty(documentTypeName) || !config.GetAllDocumentTypes(view.RepositoryName).Any(t => documentTypeName.Equals(t.Name, System.StringComparison.OrdinalIgnoreCase)))
                return null;
            return config.GetAllDocumentPropertyDefinitions(view.RepositoryName);
        }

        /// <summary>Whether the signed-in user may edit the properties of the document revision.</summary>
        public static bool CanEditProperties(ViewLayout view, string revisionID)
        {
            return CheckPermission(view, BusinessObjectCategory.Document, string.Empty, revisionID, ItemPermission.EditProperty);
        }

        /// <summary>One page of the object tags related to a document revision.</summary>
        public static ObjectTagCollection GetObjectTagsFromDocRevision(ViewLayout view, string documentRevisionID, Expression filter, List<string> propertyNames,
                                                                     SortDefinition sortDefinition, int start, int limit)
        {
            return ExplorerService(view).GetRelatedObjectTags(view.RepositoryName, view.PreconditionID, filter, documentRevisionID, null, propertyNames, sortDefinition, start, limit, true);
        }

        /// <summary>One page of the documents related to an object tag revision.</summary>
        public static DocumentCollection GetDocumentsFromTagRevision(ViewLayout view, string objectTagRevisionID, Expression filter, List<string> propertyNames,
                                                                     SortDefinition sortDefinition, int start, int limit)
        {
            return ExplorerService(view).GetRelatedDocuments(view.RepositoryName, view.PreconditionID, filter, objectTagRevisionID, null, propertyNames, sortDefinition, start, limit, true);
        }

        /// <summary>The most child folders a folder tree node lists.</summary>
        public const int MaxChildFolderCount = 500;

        /// <summary>A project (area) by its ID, with the server's default properties.</summary>
        public static Area GetProject(ViewLayout view, string areaID)
        {
            return ExplorerService(view).GetProject(view.RepositoryName, view.PreconditionID, areaID, null);
        }

        /// <summary>The security areas of the view's repository (the roots of the area tree).</summary>
        public static AreaCollection GetRootSecurityAreas(ViewLayout view)
        {
            return ExplorerService(view).GetAllSecurityAreas(view.RepositoryName);
        }

        /// <summary>One page of the child folders of a folder (within an area when given).</summary>
        public static FolderCollection GetSubFolders(ViewLayout view, string areaID, string parentFolderID, Expression filter, SortDefinition sortDefinition, int start, int limit)
        {
            return ExplorerService(view).GetSubFolders(view.RepositoryName, view.PreconditionID, areaID, parentFolderID, filter, sortDefinition, start, limit, true);
        }

        /// <summary>
        /// The reference types of the view's repository for the category (document or object
        /// tag references).
        /// </summary>
        public static List<ConfigurationItem> GetReferenceTypes(ViewLayout view, BusinessObjectCategory category)
        {
            var config = ExplorerConfigurationService();
            if (category == BusinessObjectCategory.ObjectTag)
                return config.GetAllObjectTagReferenceTypes(view.RepositoryName).Cast<ConfigurationItem>().ToList();
            return config.GetAllDocumentReferenceTypes(view.RepositoryName).Cast<ConfigurationItem>().ToList();
        }

        /// <summary>
        /// One page of the distinct values of an area property, ascending. useCache: the client
        /// accepts cached values; the in-process server always answers fresh.
        /// </summary>
        public static PropertyValueCollection GetDistinctAreaPropertyValues(ViewLayout view, bool useCache, Expression filter, string propertyName, int start, int limit)
        {
            return ExplorerService(view).GetDistinctAreaPropertyValues(view.RepositoryName, view.PreconditionID, filter, propertyName, SortOrder.Ascending, start, limit, true);
        }

        /// <summary>One page of the distinct values of a document property, ascending.</summary>
        public static PropertyValueCollection GetDistinctDocValues(ViewLayout view, bool useCache, Expression filter, string collectionID, string propertyName, int start, int limit)
        {
            return ExplorerService(view).GetDistinctDocumentPropertyValues(view.RepositoryName, view.PreconditionID, filter, collectionID, propertyName, SortOrder.Ascending, start, limit, true);
        }

        /// <summary>One page of the distinct values of an object tag property, ascending.</summary>
        public static PropertyValueCollection GetDistinctObjectTagPropertyValues(ViewLayout view, bool useCache, Expression filter, string collectionID, string propertyName, int start, int limit)
        {
            return ExplorerService(view).GetDistinctObjectTagPropertyValues(view.RepositoryName, view.PreconditionID, filter, collectionID, propertyName, SortOrder.Ascending, start, limit, true);
        }

        /// <summary>
        /// Whether the signed-in user may have the revision's content of the given type: to
        /// download it (forDownload) or to view it; renditions and native files have their own
        /// permissions.
        /// </summary>
        public static bool RequestDocumentContentPermission(ViewLayout view, string documentID, string revisionID, ContentType contentType, bool forDownload)
        {
            var rendition = contentType == ContentType.Rendition;
            var permission = forDownload
                ? (rendition ? ItemPermission.DownloadRendition : ItemPermission.DownloadNative)
                : (rendition ? ItemPermission.ViewRendition : ItemPermission.ViewNative);
            return CheckPermission(view, BusinessObjectCategory.Document, documentID, revisionID, permission);
        }
    }
}
