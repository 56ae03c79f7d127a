/*
 * Two JSON endpoints list the items linked to one item across a tag–document relation: object tags
 * related to a document revision, and documents related to an object tag revision. Each resolves
 * the requested view layout and a default view derived from its ID, builds a sort definition that
 * is always passed to EnsurePrioritySorting with the type display name, and parses the paging
 * strings. It then loads the source item, throwing if it is absent, and finds the matching
 * relation property page. The page's columns drive a paged fetch of related items, and each item
 * becomes a dictionary of fixed display keys plus one entry per column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.Supports;
using FenveTor.Hyperion.Themes;


using FenveTor.Supports;
using FenveTor.Afx.Extensions;
using FenveTor.Afx.Supports;



namespace FenveTor.Hyperion.Business.WebApi
{
    public partial class ExplorerData : ExplorerClientJsonServiceBase
    {
        #region Get Object Tag Relateds

        /// <summary>
        /// Serves RELATED_TAGS: for the document revision named by ID, returns one page of object
        /// tags linked to it; start and limit arrive as strings, sort and dir are optional.
        /// </summary>
        [JsonMethod("RELATED_TAGS")]
        public Object GetRelatedTags(
            string viewID, string ID, string PageHeader,
            string start, string limit, string sort, string dir)
        {

            // viewLayout drives the tag query and its property definitions, while
            // defaultViewLayout, derived through the document view form of viewID, loads the
            // document and its property pages; both must resolve or the call fails before any data
            // access.
            var viewLayout = LayoutFacade.GetServerViewLayout(viewID, true);
            var defaultViewLayout = LayoutFacade.GetServerViewLayout(viewID.ToServerViewRepresentation().ToClientSideDocumentViewID(), true);

            if (viewLayout == null || defaultViewLayout == null)
            {
                throw new ArgumentException("Invalid view ID " + viewID);
            }


            // Left null when the client sends no sort, then replaced by an empty definition below
            // so EnsurePrioritySorting always receives an object.
            SortDefinition sortDefinition = null;

            if (!String.IsNullOrEmpty(sort))
            {
                var field = sort;
                var direction = dir;
                // Any dir other than exactly "ASC" or "DESC", for example "asc" or null, leaves
                // the order Unknown while the sort item is still added.
                SortOrder sortDirection = SortOrder.Unknown;

                if (direction == "ASC")
                {
                    sortDirection = SortOrder.Ascending;
                }
                else if (direction == "DESC")
                {
                    sortDirection = SortOrder.Descending;
                }
                sortDefinition = new SortDefinition();
                // The client field name is converted to its server form before it is used as the
                // sort property.
                sortDefinition.SortItems.Add(
                    new SortItem()
                    {
                        PropertyName = field.ToServerPresentation(),
                        Order = sortDirection
                    });
            }

            sortDefinition = sortDefinition ?? new SortDefinition();
            // Runs whether or not a client sort was given, so the type display name is always
            // handed over for priority sorting.
            SystemProperty.TypeDisplayName.ToString().EnsurePrioritySorting(sortDefinition);

            // Blank or whitespace values become 0; other non-numeric text makes Convert.ToInt32
            // throw FormatException and out-of-range numbers throw OverflowException. For example
            // start "50" and limit "25" give pageStart 50 and pageLimit 25.
            int pageStart = Convert.ToInt32(String.IsNullOrWhiteSpace(start) ? "0" : start);
            int pageLimit = Convert.ToInt32(String.IsNullOrWhiteSpace(limit) ? "0" : limit);



            // Stays null in this method and is passed unchanged as the filter expression of the
            // tag query.
            Expression pageLevelExp = null;

            // A null result is reported as UnauthorizedAccessException rather than as a not-found
            // error.
            Document document = ExplorerFacade.GetDocumentRevision(defaultViewLayout, String.Empty, ID, null);
            if (document == null)
            {
                throw new UnauthorizedAccessException("The requested document is not available.");
            }

            var data = new List<Dictionary<string, object>>();
            // Stays 0, and data stays empty, when no matching page definition exists, so the
            // response still reports success with no records.
            int totalRelated = 0;

            // Page definitions are looked up by the document's type name, so whether a relation
            // page exists depends on that type.
            List<ClientPageDefinition> propertyPageDefnitions =
                ExplorerFacade.GetPropertyPageDefinitions(defaultViewLayout, ID, document.GetPropertyValueString(SystemProperty.TypeName));

            if (propertyPageDefnitions != null)
            {
                // A page qualifies when its PageID equals the TagDocRelationPageSchema type name
                // and its header matches PageHeader ignoring case.
                ClientPageDefinition pageDefinition =
                    propertyPageDefnitions.FirstOrDefault<ClientPageDefinition>(p =>
                    p.PageID.Equals(typeof(TagDocRelationPageSchema).Name) &&
                    p.PageHeader.Equals(PageHeader, StringComparison.OrdinalIgnoreCase));

                // Fallback for the literal header "Related Tags" only, compared case-sensitively
                // unlike the match above: the first relation page is then taken whatever its
                // header.
                if (pageDefinition == null && PageHeader.Equals("Related Tags"))
                {
                    pageDefinition = propertyPageDefnitions.FirstOrDefault<ClientPageDefinition>(p => p.PageID.Equals(typeof(TagDocRelationPageSchema).Name));
                }

                if (pageDefinition != null)
                {
                    var objectTagProperties = ExplorerFacade.GetPropertyDefinitions(viewLayout, viewLayout.Mode, false);
                    // Columns start from the page definition in server form; system properties and
                    // the type display name are appended so the query returns them even when the
                    // page does not list them.
                    List<string> columns = pageDefinition.Columns.Select(col => col.PropertyName.ToServerPresentation()).
                        ToList<String>();

                    AddSystemProperties(viewLayout, columns);
                    columns.AddIfNotPresent(SystemProperty.TypeDisplayName);

                    // Fetches only the requested page; ActualRowCount is the total used by the
                    // client for paging, not the number of Items returned.
                    var objectTags = ExplorerFacade.GetObjectTagsFromDocRevision(viewLayout, ID, pageLevelExp, columns, sortDefinition, pageStart, pageLimit);
                    totalRelated = objectTags.ActualRowCount;

                    foreach (var otr in objectTags.Items)
                    {
                        Dictionary<String, Object> propertyCollection = new Dictionary<string, object>();
                        // Values are keyed by server column name and read per column in the loop
                        // below.
                        var dictionaryProp = otr.CreateObjectTagPropertyBag(columns, objectTagProperties);

                        ProjectCopyStatus projectCopyStatus = otr.GetPropertyValueEnum<ProjectCopyStatus>(SystemProperty.ProjectCopyStatus);
                        int projectCopyLinkedCount = otr.GetPropertyValueInt32(SystemProperty.ProjectCopyLinkedCount);

                        DocumentWorkflowState savedState = otr.GetPropertyValueEnum<DocumentWorkflowState>(SystemProperty.DocumentWorkflowState);
                        bool hasCheckedOutVersions = otr.GetPropertyValueBool(SystemProperty.HasCheckedOutVersions);
                        // Lock state and current-user lock are fixed at unlocked and false, so the
                        // revision image here depends only on workflow state and checked-out
                        // versions.
                        LockState lockState = LockState.Unlocked;
                        bool isLockedByCurrentUser = false;
                        // Counts as versioning when more than zero checkout users are recorded;
                        // this only feeds the project copy image.
                        bool isVersioningDocument = otr.GetPropertyValueInt32(SystemProperty.CheckoutUserCount) > 0;

                        // Fixed keys go in through Add, so they must be distinct; the column loop
                        // below uses the indexer and overwrites a fixed key if a column's client
                        // name equals it.
                        propertyCollection.Add("iconName", StyleManager.GetObjectTagIconCSSName(otr));
                        propertyCollection.Add("ID", otr.RevisionID);
                        propertyCollection.Add("itemID", otr.ID);
                        propertyCollection.Add("Name", otr.Name);
                        propertyCollection.Add("_BCEX_HasMasterCopy", projectCopyStatus.IsProjectCopy());
                        propertyCollection.Add("revisionImage",
                            StyleManager.GetRevisionImageName(savedState, lockState,
                                isLockedByCurrentUser, hasCheckedOutVersions));
                        propertyCollection.Add("projectCopyImage", StyleManager.GetProjectCopyImageName(viewLayout, projectCopyStatus,
                                projectCopyLinkedCount, isVersioningDocument));
                        // Type name and display name are stored as JSON-encoded strings inside the
                        // record rather than as raw values.
                        propertyCollection.Add("ItemTypeJS", Json.ToJsonString(otr.GetPropertyValueString(SystemProperty.TypeName)));
                        propertyCollection.Add("TypeDisplayName", Json.ToJsonString(otr.GetPropertyValueString(SystemProperty.TypeDisplayName)));
                        propertyCollection.Add("areaID", otr.AreaID);

                        foreach (string col in columns)
                        {
                            // Every column gets a key in client form, set to null when the bag
                            // lacks it, so all records share the same key set.
                            propertyCollection[col.ToClientPresentation()] = dictionaryProp.ContainsKey(col) ? dictionaryProp[col] : null;
                        }

                        data.Add(propertyCollection); //add this object tag row into the return list  
                    }
                }
            }

            // success is true on every path that returns; failures surface only as the exceptions
            // thrown earlier.
            return new
            {
                success = true,
                totalCount = totalRelated,
                records = data,
            };
        }



        /// <summary>
        /// Serves RELATED_DOCS, the mirror of GetRelatedTags: ID names an object tag revision and
        /// the result lists documents related to it.
        /// </summary>
        [JsonMethod("RELATED_DOCS")]
        public Object GetRelatedDocs(
           string viewID, string ID, string PageHeader,
           string start, string limit, string sort, string dir)
        {

            SortDefinition sortDefinition = null;
            Expression pageLevelExp = null;

            var viewLayout = LayoutFacade.GetServerViewLayout(viewID, true);
            // Here the default view is derived through the object tag view form, since the source
            // item is a tag.
            var defaultViewLayout = LayoutFacade.GetServerViewLayout(viewID.ToServerViewRepresentation().ToClientSideObjectTagViewID(), true);
            if (defaultViewLayout == null || viewLayout == null)
            {
                throw new ArgumentException("Invalid view ID " + viewID);
            }

            // Same sort handling as in GetRelatedTags: only exact "ASC" or "DESC" set a direction,
            // otherwise the item is added with Unknown order.
            if (!String.IsNullOrEmpty(sort))
            {
                var field = sort;
                var direction = dir;
                SortOrder sortDirection = SortOrder.Unknown;

                if (direction == "ASC")
                {
                    sortDirection = SortOrder.Ascending;
                }
                else if (direction == "DESC")
                {
                    sortDirection = SortOrder.Descending;
                }
                sortDefinition = new SortDefinition();
                sortDefinition.SortItems.Add(
                    new SortItem()
                    {
                        PropertyName = field.ToServerPresentation(),
                        Order = sortDirection
                    });
            }

            sortDefinition = sortDefinition ?? new SortDefinition();
            SystemProperty.TypeDisplayName.ToString().EnsurePrioritySorting(sortDefinition);

            // Same parsing rules as above: blank gives 0, non-numeric text throws.
            int pageStart = Convert.ToInt32(String.IsNullOrWhiteSpace(start) ? "0" : start);
            int pageLimit = Convert.ToInt32(String.IsNullOrWhiteSpace(limit) ? "0" : limit);

            // A missing tag revision is reported as UnauthorizedAccessException.
            ObjectTag ot = ExplorerFacade.GetObjectTagRevision(defaultViewLayout, String.Empty, ID, null);
            if (ot == null)
            {
                throw new UnauthorizedAccessException("The requested object tag is not available.");
            }

            List<ClientPageDefinition> propertyPageDefnitions = ExplorerFacade.GetPropertyPageDefinitions(defaultViewLayout, ID, ot.GetPropertyValueString(SystemProperty.TypeName));

            int totalRelated = 0;
            var data = new List<Dictionary<string, object>>();

            if (propertyPageDefnitions != null)
            {

                ClientPageDefinition pageDefinition =
                    propertyPageDefnitions.FirstOrDefault<ClientPageDefinition>(p =>
                    p.PageID.Equals(typeof(TagDocRelationPageSchema).Name) &&
                    p.PageHeader.Equals(PageHeader, StringComparison.OrdinalIgnoreCase));

                // Fallback for the literal header "Related Documents" only: the first relation
                // page is taken regardless of its header.
                if (pageDefinition == null && PageHeader.Equals("Related Documents"))
                {
                    pageDefinition = propertyPageDefnitions.FirstOrDefault<ClientPageDefinition>(p => p.PageID.Equals(typeof(TagDocRelationPageSchema).Name));
                }

                if (pageDefinition != null)
                {
                    List<String> columns = pageDefinition.Columns.Select(col => col.PropertyName.ToServerPresentation()).
                        ToList<String>();

                    AddSystemProperties(viewLayout, columns);
                    columns.AddIfNotPresent(SystemProperty.TypeDisplayName);

                    // Unlike the tag query, the filter is passed through CheckForAreaScopePresence
                    // with the requested view first; it starts null, so any filter the query
                    // receives comes from that call.
                    pageLevelExp = pageLevelExp.CheckForAreaScopePresence(null, viewLayout);
                    DocumentCollection documents = ExplorerFacade.GetDocumentsFromTagRevision(viewLayout, ID, pageLevelExp, columns, sortDefinition, pageStart, pageLimit);
                    totalRelated = documents.ActualRowCount;

                    // Loaded only after a page definition matched, and used to build each
                    // document's property bag.
                    List<PropertyDefinition> propertyDefinitions = ExplorerFacade.GetPropertyDefinitions(viewLayout, viewLayout.Mode, false);

                    foreach (var doc in documents.Items)
                    {
                        Dictionary<String, Object> propertyCollection = new Dictionary<string, object>();
                        var dictionaryProp = doc.CreateDocumentPropertyBag(columns, propertyDefinitions);

                        ProjectCopyStatus projectCopyStatus = doc.GetPropertyValueEnum<ProjectCopyStatus>(SystemProperty.ProjectCopyStatus);
                        int projectCopyLinkedCount = doc.GetPropertyValueInt32(SystemProperty.ProjectCopyLinkedCount);

                        DocumentWorkflowState savedState = doc.GetPropertyValueEnum<DocumentWorkflowState>(SystemProperty.DocumentWorkflowState);
                        bool hasCheckedOutVersions = doc.GetPropertyValueBool(SystemProperty.HasCheckedOutVersions);
                        LockState lockState = LockState.Unlocked;
                        bool isLockedByCurrentUser = false;
                        bool isVersioningDocument = doc.GetPropertyValueInt32(SystemProperty.CheckoutUserCount) > 0;

                        // The document icon is chosen from the document name, whereas the tag
                        // method picks its icon from the whole object.
                        propertyCollection.Add("iconName", StyleManager.GetIconCSSName(doc.Name));
                        propertyCollection.Add("ID", doc.RevisionID);
                        propertyCollection.Add("itemID", doc.ID);
                        propertyCollection.Add("Name", doc.Name);
                        propertyCollection.Add("_BCEX_HasMasterCopy", projectCopyStatus.IsProjectCopy());
                        propertyCollection.Add("revisionImage",
                            StyleManager.GetRevisionImageName(savedState, lockState,
                                isLockedByCurrentUser, hasCheckedOutVersions));
                        propertyCollection.Add("projectCopyImage", StyleManager.GetProjectCopyImageName(viewLayout, projectCopyStatus,
                                projectCopyLinkedCount, isVersioningDocument));
                        propertyCollection.Add("ItemTypeJS", Json.ToJsonString(doc.GetPropertyValueString(SystemProperty.TypeName)));
                        propertyCollection.Add("TypeDisplayName", Json.ToJsonString(doc.GetPropertyValueString(SystemProperty.TypeDisplayName)));
                        propertyCollection.Add("areaID", doc.AreaID);

                        // Same null-filling as for tags, giving every record the full column key
                        // set.
                        foreach (string col in columns)
                        {
                            propertyCollection[col.ToClientPresentation()] = dictionaryProp.ContainsKey(col) ? dictionaryProp[col] : null;
                        }

                        data.Add(propertyCollection); //add this document row into the return list                    
                    }
                }
            }

            // Same response shape as GetRelatedTags, with totalCount taken from the query's
            // ActualRowCount.
            return new
            {
                success = true,
                totalCount = totalRelated,
                records = data,
            };
        }

        #endregion
    }
}
