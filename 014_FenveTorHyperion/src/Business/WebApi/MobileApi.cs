/*
 * Serves JSON endpoints for the mobile client, each registered under a JsonMethod name. They
 * return item details, grid columns, home page views, query link descriptions, result counts and
 * the user's collections. Each call builds its own ExplorerData, ExplorerConfig or LayoutFacade
 * lookups and shapes the results into response DTOs or anonymous objects, so the methods share no
 * state. The page data endpoint runs in a fixed order: basic properties, then summary entries,
 * then custom sections, whose page list decides whether the revision and reference counts are
 * kept. The view and link endpoints check authentication first and return a reduced object to
 * anonymous users.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.LocalDtos.Mobile;
using FenveTor.Hyperion.Supports;
using FenveTor.Supports;

namespace FenveTor.Hyperion.Business.WebApi
{
    public class MobileApi : ExplorerClientJsonServiceBase
    {
        [JsonMethod("MOBILE_LOAD_PAGE_DATA")]
        public object LoadMobilePageInfo(string viewID, string typeName, string ID)
        {
            // Both collections are created here because FillSummaryList and FillCustomSections add
            // to them without checking for null.
            var response = new MobileBasicInfoResponse
            {
                SummaryItems = new Dictionary<string, string>(),
                CustomSections = new List<MobileCustomPageSection>()
            };

            //Lets load some common values first
            var api = new ExplorerData();
            // Every key read below must exist in this dictionary, because the Dictionary indexer
            // throws on a missing key.
            var basicProperties = api.LoadBasicData(viewID, ID);

            response.Name = basicProperties["Name"].ToString();
            // The related count depends on the view mode. A Document view reports its related tags
            // (relTagsCount), and any other mode reports its related documents (relDocsCount).
            response.RelatedItemCount =
                LayoutFacade.GetViewMode(viewID) == BusinessObjectCategory.Document
                    ? basicProperties["relTagsCount"].ToString()
                    : basicProperties["relDocsCount"].ToString();

            response.ThumbnailImageURL = basicProperties["thumbnailImageURL"].ToString();
            response.RevisionsCount = basicProperties["revisionsCount"].ToString();
            // The reference count is the sum of incoming and outgoing references. For example, 2
            // incoming and 3 outgoing give 5.
            response.ReferenceCount = ((int) basicProperties["inRefCount"]) + ((int) basicProperties["outRefCount"]);

            FillSummaryList(response.SummaryItems, basicProperties);

            bool hasRevisionPage;
            bool hasReferencesPage;

            // This call must come before the two lines below, because its out flags decide whether
            // the counts read above survive.
            FillCustomSections(response, api, viewID, typeName, ID, out hasRevisionPage, out hasReferencesPage);

            // If the configured pages have no revisions page, the count is forced to "0". If they
            // have no references page, the count is forced to 0. This keeps the client from
            // showing counts for pages it cannot open.
            response.RevisionsCount = hasRevisionPage ? response.RevisionsCount : "0";
            response.ReferenceCount = hasReferencesPage ? response.ReferenceCount : 0;

            FillFeedbackComments(response, api, viewID, typeName, ID);

            return response;
        }

        /// <summary>
        /// Each label always gets an entry. A null value becomes an empty string, so the client
        /// shows the label with no text.
        /// </summary>
        private void FillSummaryList(Dictionary<string, string> summaryItems, Dictionary<string, object> basicProperties)
        {
            //This section will have a properties by default if the information is not provided will just 
            //show the mapped information but with nothing on the UI
            summaryItems.Add("Revision Number", basicProperties["revisionNumber"] != null ? basicProperties["revisionNumber"].ToString()
                                                                                                  : string.Empty);

            summaryItems.Add("Modified By", basicProperties["modifiedBy"] != null ? basicProperties["modifiedBy"].ToString()
                                                                                                  : string.Empty);
        }

        /// <summary>
        /// Collects a section for each grid-showing property page and reports, through the out
        /// flags, whether revision and reference pages exist for this item.
        /// </summary>
        private void FillCustomSections(MobileBasicInfoResponse response, ExplorerData api, string viewID, string typeName, string ID,
                                        out bool hasRevisionPage, out bool hasReferencesPage)
        {
            var explorerConfig = new ExplorerConfig();
            var pagesInformation = explorerConfig.GetPages(viewID, typeName, ID);

            // Only property-schema pages that show a grid and are not feedback pages become custom
            // sections.
            var customPages = pagesInformation.Where(page => page.PageID == "PropertyPageSchema"
                                                             && !page.ShowFeedbackInformation && page.ShowGrid);


            hasRevisionPage = pagesInformation.Any(p => p.PageID == "RevisionsPageSchema");
            hasReferencesPage = pagesInformation.Any(p => p.PageID == "ReferencePageSchema");

            foreach (ClientPageDefinition customPage in customPages)
            {
                // The page is loaded by its header, not its ID, and the same header becomes the
                // section name. The dynamic Records value is converted to a List<PropertyValueDto>
                // at run time when it is assigned.
                dynamic pageValues = api.LoadPageProperties(viewID, customPage.PageHeader, ID);
                List<PropertyValueDto> properties = pageValues.Records;

                response.CustomSections.Add(new MobileCustomPageSection
                {
                    SectionName = customPage.PageHeader,
                    PropertyValues = properties
                });
            }
        }

        private void FillFeedbackComments(MobileBasicInfoResponse response, ExplorerData api, string viewID, string typeName, string revisionID)
        {
        }

        /// <summary>
        /// Load the properties for the grid (Mobile App)
        /// </summary>
        [JsonMethod("MOBILE_GRID_PROPERTIES")]
        public object GetMobileProperties(string viewID, string pageID, string typeName, string ID)
        {
            // Stays null when no page matches pageID, so the client gets a null result in that
            // case.
            List<ColumnSchema> properties = null;

            // Find the Details Grid Page for evaluation
            var explorerConfig = new ExplorerConfig();
            var pageInformation = explorerConfig.GetPages(viewID, typeName, ID);

            // If several pages share the ID, the first one in configuration order is used.
            var selectedPage = pageInformation.Where(page => page.PageID == pageID)
                                              .FirstOrDefault();

            //Get first 5 properties
            if(selectedPage!=null)
            {
                // Take(5) returns at most five columns in configured order, or fewer if the page
                // has fewer.
                properties = selectedPage.Columns.Take(5).ToList();
            }
            return properties;
        }

        /// <summary>
        /// Load the properties for the view grid (Mobile App)
        /// </summary>
        [JsonMethod("MOBILE_VIEWGRID_PROPERTIES")]
        public object GetMobileViewProperties(string viewID, string resultType)
        {
            List<ColumnSchema> properties = null;
            
            //Find the specified view grid for evaluation
            var viewConfig = new ExplorerConfig().GetViewConfigurations(viewID);

            // Any resultType other than the exact, case-sensitive "ObjectTag" selects the document
            // view's columns.
            var gridView = resultType == "ObjectTag" ? viewConfig.TagView : viewConfig.DocView;

            //Get first 5 properties
            properties = gridView.Columns.Take(5).ToList();

            return properties;
        }


        [JsonMethod("MOBILE_VIEW")]
        public object GetMobileViewID(string categoryString, string selectedDocViewID, string selectedTagViewID)
        {
            // A blank doc view ID becomes an empty string, which skips the explicit match below
            // and goes straight to the fallback selection.
            var selectedViewId = string.IsNullOrWhiteSpace(selectedDocViewID) ? string.Empty : selectedDocViewID.ToServerViewRepresentation();

            // Anonymous callers get only the two fields below, with the auto-create flag off.
            if (!SecurityUtils.IsUserAuthenticated())
            {
                return new
                {
                    folderCategory = string.Empty,
                    enableOnelinkAutoCreate = false
                };
            }

            var homePageInfo = new ExplorerConfig().GetHomePageViews(true);

            HyperionIcon docViewItem = null;
            HyperionIcon tagViewItem = null;
            ViewLayout layoutDetail = null;

            // With no home page icons, both items stay null. The result then reports neither
            // documents nor tags, and its comment flags are null.
            if (homePageInfo.ViewIcons != null && homePageInfo.ViewIcons.Any())
            {
                if (!string.IsNullOrEmpty(selectedViewId))
                {
                    // The selected ID is matched, ignoring case, against the server form of each
                    // icon's ID, once among Document icons and once among ObjectTag icons. A
                    // single view ID can therefore fill both slots.
                    docViewItem = homePageInfo.ViewIcons.FirstOrDefault(v => v.Category == BusinessObjectCategory.Document &&
                                                     selectedViewId.Equals(v.UniqueID.ToServerViewRepresentation(), StringComparison.OrdinalIgnoreCase));

                    tagViewItem = homePageInfo.ViewIcons.FirstOrDefault(v => v.Category == BusinessObjectCategory.ObjectTag &&
                                                     selectedViewId.Equals(v.UniqueID.ToServerViewRepresentation(), StringComparison.OrdinalIgnoreCase));
                }

                // Fallback when nothing matched: the first Document icon is taken, then a tag icon
                // with the same server ID. If there is no Document icon, the first ObjectTag icon
                // is used instead.
                if (docViewItem == null && tagViewItem == null)
                {
                    docViewItem = homePageInfo.ViewIcons.FirstOrDefault(v => v.Category == BusinessObjectCategory.Document);

                    if (docViewItem == null)
                    {
                        tagViewItem = homePageInfo.ViewIcons.FirstOrDefault(v => v.Category == BusinessObjectCategory.ObjectTag);
                    }
                    else
                    {
                        tagViewItem = homePageInfo.ViewIcons.FirstOrDefault(v => v.Category == BusinessObjectCategory.ObjectTag &&
                                                      docViewItem.UniqueID.ToServerViewRepresentation().Equals(v.UniqueID.ToServerViewRepresentation(),StringComparison.OrdinalIgnoreCase));
                    }
                }
            }

            // The layout comes from the document item when one exists. The tag item is used only
            // when there is no document item.
            if (docViewItem != null)
            {
                layoutDetail = LayoutFacade.GetServerViewLayout(docViewItem.UniqueID.ToClientSideViewID(BusinessObjectCategory.Document), true);
            }
            else if (tagViewItem != null)
            {
                layoutDetail = LayoutFacade.GetServerViewLayout(tagViewItem.UniqueID.ToClientSideViewID(BusinessObjectCategory.ObjectTag), true);
            }

            // folderCategory and both comment flags come from the chosen layout and are null
            // without one. The show flags reflect which items were found.
            return new
            {
                folderCategory = layoutDetail != null ? layoutDetail.ClientViewID.ToClientSideDocumentViewID() : null,
                docviewid = docViewItem != null ? docViewItem.UniqueID : "",
                tagviewid = tagViewItem != null ? tagViewItem.UniqueID : "",
                docTitle = docViewItem != null ? docViewItem.Description : "",
                tagTitle = tagViewItem != null ? tagViewItem.Description : "",
                enableOnelinkAutoCreate = true,
                webSiteListLimit = 3,
                showDocuments = docViewItem != null,
                showTags = tagViewItem != null,
                enableDocumentComments = (layoutDetail!=null ? layoutDetail.EnableDocumentComments: (bool?) null),
                enableTagComments = (layoutDetail!=null ? layoutDetail.EnableTagComments : (bool?) null),
                schemeType = !String.IsNullOrWhiteSpace(WebConfigDto.Current.IOSSchemaForDownload) ? WebConfigDto.Current.IOSSchemaForDownload : "https"
            };
        }

        [JsonMethod("LOAD_MOBILE_VIEWS")]
        public List<object> LoadMobileViews(string categoryString)
        {
            // Entries are keyed by the upper-cased server view ID. Document and tag icons that
            // share a view are therefore merged into one entry.
            var homePageInfo = new ExplorerConfig().GetHomePageViews(true);
            var data = new Dictionary<string,object>();
            // A null home page or icon list yields an empty list rather than an error.
            if (homePageInfo == null || homePageInfo.ViewIcons == null)
            {
                return new List<object>();
            }

            // For a duplicate key, a Document icon replaces the stored entry and any other icon is
            // ignored. For example, a tag icon for view V followed by a document icon for V leaves
            // the document's description.
            foreach (var item in homePageInfo.ViewIcons)
            {
                var viewData = new { viewid = item.UniqueID.ToClientSideDocumentViewID(),
                                     description = item.Description,
                                     schemeType = !String.IsNullOrWhiteSpace(WebConfigDto.Current.IOSSchemaForDownload) ? WebConfigDto.Current.IOSSchemaForDownload : "https"
                                    };
                var viewKey = item.UniqueID.ToServerViewRepresentation().ToUpperInvariant();
                if(data.ContainsKey(viewKey))
                {
                    if(item.Category == BusinessObjectCategory.Document)
                    {
                        data[viewKey] = viewData;
                    }
                }
                else
                {
                    data.Add(viewKey, viewData);
                }
            }

            // Only the values are returned, one per distinct view key.
            return data.Select(v=>v.Value).ToList();
        }

        [JsonMethod("MOBILE_MMLINK")]
        public object GetMobileMMLink(string BCEX_GBL_QUERYSTRING)
        {
            // Anonymous callers get only a disabled calculation flag, without description or
            // queryName.
            if (!SecurityUtils.IsUserAuthenticated())
            {
                return new
                {
                    automaticQdefCalcEnabled = false
                };
            }
            string queryName = "";
            string description = "";
            if (!string.IsNullOrEmpty(BCEX_GBL_QUERYSTRING))
            {
                // The argument is JSON for a BCExpClientURLSpec. Its QueryString is parsed into
                // name/value pairs.
                FenveTor.Hyperion.Supports.QueryStringHelper.QueryStringValueCollection urlQuerystring =
                FenveTor.Hyperion.Supports.QueryStringHelper.GetQStringValues((SerializationHelper.JsonDeserialize(BCEX_GBL_QUERYSTRING, typeof(BCExpClientURLSpec)) as BCExpClientURLSpec).QueryString);
                if (urlQuerystring.HasItem("VIEWID"))
                {
                    // A description is looked up only when VIEWID is present and at least one of
                    // DOCFILTER or TAGFILTER is present. A missing filter becomes an empty GUID
                    // string.
                    if (urlQuerystring.HasItem("DOCFILTER") || urlQuerystring.HasItem("TAGFILTER") )
                    {
                        var viewLayout = LayoutFacade.GetServerViewLayout(urlQuerystring.GetItem("VIEWID"),true);
                        string docFilterGUID = (urlQuerystring.GetItem("DOCFILTER") ?? "");
                        string tagFilterGUID = (urlQuerystring.GetItem("TAGFILTER") ?? "");
                        queryName = urlQuerystring.GetItem("TITLE");

                        QueryDefinition qdef = null;
                        // The tag filter's query definition takes priority. The document filter's
                        // definition is used only when no tag definition is found.
                        qdef = QueryStringHelper.FindObjectTagQDef(viewLayout, tagFilterGUID);
                        qdef = qdef == null ? QueryStringHelper.FindDocumentQDef(viewLayout, docFilterGUID) : qdef;
                        description = qdef != null ? qdef.DisplayName : "";
                    }
                }
                // Each {Name} placeholder in the display name is replaced, ignoring case, by that
                // query string item's value. For example, with VIEWID=7, "Items in {viewid}"
                // becomes "Items in 7".
                if (description.Length > 0)
                {
                    foreach (var item in urlQuerystring)
                    {
                        description = CaseInsenstiveReplace(description, "{" + item.Name + "}", item.Value);
                    }
                }
            }
            // Without a TITLE, a description shorter than 40 characters also serves as the query
            // name. A description of 40 or more characters leaves queryName empty.
            if (string.IsNullOrEmpty(queryName) && description.Length < 40)
            {
                queryName = description;
            }
            return new { 
                description = description,
                queryName = queryName
            };
        }

        /// <summary>
        /// Replaces every case-insensitive occurrence of oldValue. Escaping oldValue makes its
        /// characters match literally instead of as regex syntax.
        /// </summary>
        public static string CaseInsenstiveReplace(string originalString, string oldValue, string newValue)
        {
            System.Text.RegularExpressions.Regex regEx =
                new System.Text.RegularExpressions.Regex(System.Text.RegularExpressions.Regex.Escape(oldValue),
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);
            // Each "$" in the replacement is doubled so Regex.Replace inserts it literally.
            // Otherwise "$1" in a value would be read as a group reference.
            return regEx.Replace(originalString, newValue != null ? newValue.Replace("$", "$$") : newValue);
        }
        
        [JsonMethod("MOBILE_RESULT_COUNT")]
        public object GetMobileResultCount(string viewID, string expressionfilter, string fullTextFilter)
        {
            var api = new ExplorerData();
            // Only totalCount is read from the result. The same call shape is used with a
            // collection ID in the method below.
            var total = api.LoadGridRows(viewID, string.Empty, expressionfilter, 
                        string.Empty, fullTextFilter, string.Empty, null, string.Empty, 
                        string.Empty, string.Empty, string.Empty, 0, 0);
            return new { 
                count = total.totalCount
            };
        }

        [JsonMethod("MOBILE_COLLECTION_RESULT_COUNT")]
        public object GetMobileCollectionResultCount(string viewID, string collectionId)
        {
            var api = new ExplorerData();
            var total = api.LoadGridRows(viewID, string.Empty, string.Empty,
                        string.Empty, string.Empty, string.Empty, null, collectionId,
                        string.Empty, string.Empty, string.Empty, 0, 0);
            return new
            {
                count = total.totalCount
            };
        }


        [JsonMethod("MOBILE_COLLECTIONS")]
        public List<MobileCollectionsResponse> GetAllUserList(string viewID)
        {
            var data = new List<MobileCollectionsResponse>();
            var layout = LayoutFacade.GetServerViewLayout(viewID, true);
            // The collections are read for the view's repository. The flags from the same layout
            // are copied into every response item.
            StaticCollectionCollection collections = ExplorerFacade.CollectionsService().GetCollectionsForCurrentUser(layout.RepositoryName, true);
            try
            {
                foreach (StaticCollection collection in collections.Items)
                {
                    data.Add(new MobileCollectionsResponse { 
                        Name = collection.Name,
                        ID = collection.ID.ToString(),
                        Repository = layout.RepositoryName,
                        DocumentCount = collection.DocumentCount,
                        ObjectTagCount = collection.ObjectTagCount,
                        Shared = collection.Shared,
                        EnableDocumentView = layout.ShowDocumentView ,
                        EnableAssetView = layout.ShowObjectTagView
                    });
                }

            }
            catch (Exception ex)
            {
                // A failure while mapping is logged, and the items built before it are still
                // returned.
                LogFacade.WriteError(ex);
            }

            return data;
        }
    }
}
