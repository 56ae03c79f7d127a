/*
 * Serves JSON endpoints for an explorer web client: the first item matching a view, distinct
 * property values, folder or security-area tree nodes, value-tree navigation nodes, and forwarding
 * of feedback commands. Most endpoints first resolve the view layout by ID through LayoutFacade.
 * The data queries then merge the view's shop-floor filters into any client filter through
 * AddShopFloorConditions before calling ExplorerFacade. Results are hand-built JSON text or lists
 * of anonymous objects, and a "buzz" flag marks a list when the server reports more rows than it
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands;
using FenveTor.Hyperion.Business.Facades.Meridian;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.Supports;
using FenveTor.Hyperion.Themes;
using FenveTor.Logging;

namespace FenveTor.Hyperion.Business.WebApi
{
    public partial class ExplorerData : FenveTor.Hyperion.Business.WebApi.Supports.ExplorerClientJsonServiceBase
    {
        /// <summary>
        /// Returns a hand-built JSON object string. When a row matches it holds Name, ID, iconName
        /// and Found true; otherwise it holds only Found false.
        /// </summary>
        [JsonMethod("LOAD_FIRST_ITEM")]
        public string LoadFirstRow(string ViewID)
        {
            var view = LayoutFacade.GetServerViewLayout(ViewID, true);

            var idr = new InternalFilterIdentifier();
            // No client filter is passed, so the shop-floor filters alone form the query
            // expression; idr collects any tag filter that is found.
            Expression expr = AddShopFloorConditions(view, null, ref idr);
            ItemBase item = null;

            // Mode picks the query: Document and Tag have their own branches, and every other
            // mode, SecurityArea included, runs the project query.
            if (view.Mode == BusinessObjectCategory.Document)
            {
                List<string> props = new List<string>() { SystemProperty.Name.ToString() };
                // Only the Name property is requested, with offset 0 and page size 1, so at most
                // one item comes back.
                var docs = ExplorerFacade.GetDocuments(view, props, expr, string.Empty, string.Empty, null, 0, 1, string.Empty);
                if (docs.Items.Count > 0)
                    item = docs.Items[0];
            }
            else if (view.Mode == BusinessObjectCategory.Tag)
            {
                List<string> props = new List<string>() { SystemProperty.Name.ToString() };
                var tags = ExplorerFacade.GetObjectTags(view, props, expr, string.Empty, null, null, 0, 1, string.Empty);
                if (tags.Items.Count > 0)
                    item = tags.Items[0];
            }
            else
            {
                List<string> props = new List<string>() { SystemProperty.Name.ToString() };
                var projects = ExplorerFacade.GetProjects(view, props, expr, null, 0, 1, string.Empty);
                if (projects.Items.Count > 0)
                    item = projects.Items[0];
            }

            StringBuilder record = new StringBuilder();
            bool isDocumentMode = view.Mode == BusinessObjectCategory.Document;
            if (item != null)
            {
                StringBuilder properyValue = new StringBuilder();
                properyValue.AppendFormat(@" ""Name"" : ""{0}"" ", Json.ToJsonString(item.Name, false));
                // An area row has no revision, so its ID is sent, as the area grid does.
                properyValue.AppendFormat(@", ""ID"" : ""{0}"" ", item is Area ? item.ID : ((RevisionedItemBase)item).RevisionID);
                // In document mode the icon follows the item name; an area gets the area icon,
                // and otherwise the item is read as an ObjectTag for its tag icon.
                properyValue.AppendFormat(@", ""iconName"" : ""{0}"" ", isDocumentMode ? StyleManager.GetIconCSSName(item.Name) : item is Area ? StyleManager.GetAreaIconCSSName((Area)item) : StyleManager.GetObjectTagIconCSSName(item as ObjectTag));
                properyValue.AppendFormat(@", ""Found"" : {0} ", Json.ToJsStringValue(true));

                // Wraps the fields in braces, giving text such as { "Name" : "X" , "ID" : "R1" ,
                // ... }; the extra spaces from the format string are plain JSON whitespace.
                record.AppendFormat("{0} {1} {2}", "{", properyValue.ToString(), "}");
            }
            else
            {
                StringBuilder properyValue = new StringBuilder();
                // A view with no matching row gets only the Found flag, with no Name or ID fields.
                properyValue.AppendFormat(@" ""Found"" : {0} ", Json.ToJsStringValue(false));

                record.AppendFormat("{0} {1} {2}", "{", properyValue.ToString(), "}");
            }

            return record.ToString();
        }

        [JsonMethod("DISTINCT_DATA")]
        public object LoadDistinctValues(string ViewID, string propertyName, string query, int start, int limit, string expressionfilter, string useCacheIfPossible, string scopePrecondition, List<WaterFallBlock> WFExpressions, bool editContext)
        {
            // schema stays empty here and is passed through to LoadRawDistinctValues as it is.
            string schema = string.Empty;
            propertyName = ExplorerApplicationExtensions.ToServerPresentation(propertyName);

            ViewLayout selView = LayoutFacade.GetServerViewLayout(ViewID, true);
            Expression expression = null;
            string expressionfilterText = expressionfilter != null ? expressionfilter : string.Empty;
            // A null or blank filter leaves expression null, so only the shop-floor conditions
            // restrict the distinct values.
            if (!string.IsNullOrEmpty(expressionfilterText) && expressionfilterText.Trim().Length > 0)
            {
                expressionfilterText = ExplorerApplicationExtensions.ToServerPresentation(expressionfilterText);
                Expression.TryParse(expressionfilterText, out expression);
            }

            var idr = new InternalFilterIdentifier();
            // Merges the shop-floor conditions into the parsed client filter before the
            // distinct-value query runs.
            expression = AddShopFloorConditions(selView, expression, ref idr);

            return LoadRawDistinctValues(selView, propertyName, query, start, limit, expression, scopePrecondition, schema, useCacheIfPossible);
        }

        [JsonMethod("NAVIGATE_PATH")]
        public object LoadFolderPath(string node, string viewID, string queryString, string CUR_NODE)
        {
            var selView = LayoutFacade.GetServerViewLayout(viewID, true);
            const string _NULL_NODE = "NULL";

            // The client sends the literal "NULL" for an absent node; it is mapped to empty so the
            // checks below treat it as the root request.
            node = node == _NULL_NODE ? string.Empty : node;
            // Both branches list their nodes sorted by Name in ascending order.
            SortDefinition sd = new SortDefinition();
            sd.SortItems.Add(new SortItem() { PropertyName = "Name", Order = SortOrder.Ascending });

            List<object> responseFolders = new List<object>();
            // In SecurityArea mode the tree lists security areas instead of folders.
            if (selView.Mode == BusinessObjectCategory.SecurityArea)
            {
                AreaCollection areas = null;
                // With no node, the root security areas are listed; otherwise the node is decoded
                // to an area ID and the areas whose ID equals it are queried, capped at the view's
                // PathNodeLimit.
                if (string.IsNullOrEmpty(node))
                    areas = ExplorerFacade.GetRootSecurityAreas(selView);
                else
                {
                    string areaID = node.DecodeAreaID();
                    BinaryExpression exp = Expression.Equal(new ParameterExpression(DtoProperty.ID.ToString()), new ConstantExpression(areaID));
                    areas = ExplorerFacade.GetProjects(selView, new List<string>(), exp, sd, 0, selView.PathNodeLimit);
                }
                // True when the server counts more rows than were returned, e.g. ActualRowCount
                // 120 with 100 items; every area node in the reply then carries isBuzzItem true.
                bool padWithBuzz = areas.ActualRowCount > areas.Items.Count;
                // Each area becomes a collapsed, non-leaf node: nodeID carries the encoded root
                // folder of the area and scopeID carries the encoded area ID.
                foreach (var area in areas.Items)
                    responseFolders.Add(new
                    {
                        leaf = false,
                        expanded = false,
                        nodeID = area.RootFolderID.EncodeFolderID(),
                        isBuzzItem = padWithBuzz,
                        Text = area.Name.ToJsonString(),
                        scopeID = area.ID.EncodeAreaID()
                    });
            }
            else
            {
                // The node is decoded twice: first as an area ID, then that result as a folder ID.
                string modelName = node.DecodeAreaID();
                string folderID = modelName.DecodeFolderID();
                // A CUR_NODE of "ROOT", in any case, asks for the starting folder of the tree; any
                // other value asks for the children of the node.
                if ("ROOT".Equals(CUR_NODE, StringComparison.OrdinalIgnoreCase))
                    AddRootFolder(selView, folderID, responseFolders, sd);
                else
                    AddSubFolders(selView, folderID, responseFolders, sd);            
            }            

            return responseFolders;
        }       

        /// <summary>
        /// An empty folder ID adds nothing. Otherwise up to MaxChildFolderCount children are read
        /// from offset 0; a child without children becomes a leaf, and all children get the
        /// more-nodes flag when the server counts more than were returned.
        /// </summary>
        private static void AddSubFolders(ViewLayout view, string nodeFolderID, List<object> responseFolders, SortDefinition sd)
        {
            if (!string.IsNullOrEmpty(nodeFolderID))
            {
                var children = ExplorerFacade.GetSubFolders(view, string.Empty, nodeFolderID, null, sd, 0, ExplorerFacade.MaxChildFolderCount);
                bool padWithBuzz = children.ActualRowCount > children.Items.Count;

                foreach (var child in children.Items)
                    AddTreeNodeFolder(responseFolders, child.ID, child.Name, !child.HasChildren, padWithBuzz);
            }
        }

        /// <summary>
        /// Falls back to the view's default scope area ID when none is given. With no ID at all,
        /// the view's own root folder is added. Otherwise the ID is looked up, ignoring case, among
        /// the security areas, then fetched as a project directly; the root folder of the area
        /// found is added, and nothing is added when neither lookup finds it.
        /// </summary>
        private void AddRootFolder(ViewLayout view, string itemID, List<object> responseFolders, SortDefinition sd)
        {
            if (string.IsNullOrEmpty(itemID))
                itemID = view.GetDefaultScopeAreaID();

            if (string.IsNullOrEmpty(itemID))
            {
                string folderID = string.Empty;
                string name = string.Empty;
                ExplorerFacade.GetRootForFolderView(view, out folderID, out name);
                AddTreeNodeFolder(responseFolders, folderID, name, false, false);
            }
            else
            {
                // The security areas are queried sorted by the same Name order as the rest of the
                // tree.
                var scopes = ExplorerFacade.GetSecurityAreas(view, sd);
                var scope = scopes.Items.FirstOrDefault(a => a.ID.Equals(itemID, StringComparison.OrdinalIgnoreCase));

                if (scope == null)  // let's try get it anyway
                    scope = ExplorerFacade.GetProject(view, itemID);
                
                if (scope != null)
                    AddTreeNodeFolder(responseFolders, scope.RootFolderID, scope.Name, false, false);
            }
        }

        /// <summary>
        /// Every node built here is marked expanded. Root nodes pass false for both flags, so only
        /// subfolders can be leaves or carry hasMoreNode.
        /// </summary>
        private static void AddTreeNodeFolder(List<object> responseFolders, string folderID, string name, bool isLeaf, bool hasModeNodes)
        {
            responseFolders.Add(new
            {
                leaf = isLeaf,
                expanded = true,
                hasMoreNode = hasModeNodes,
                Text = name.ToJsonString(),
                nodeID = folderID.EncodeFolderID(),
            });
        }

        /// <summary>
        /// Builds one level of a property-value tree. With no PropertyToLoad, the facade picks the
        /// property for the first level and reports it through propertyName. Otherwise each
        /// ancestor's name and value is added to the filter, so the child values are limited to
        /// that path.
        /// </summary>
        [JsonMethod("NAVIGATE_VALUETREE")]
        public object LoadValueTreeNodes(string PropertyToLoad, string schema, string ViewID, List <NameValuePair> NodeExpression, string scopePrecondition, string queryString)
        {
            ViewLayout selView = LayoutFacade.GetServerViewLayout(ViewID, true);


            string propertyName = null;
            // The schema argument is handed to the facade as its query filter.
            string queryfilter = schema;
            scopePrecondition = scopePrecondition == null ? string.Empty : scopePrecondition;
            List<PropertyDefinition> schemaProps = ExplorerFacade.GetPropertyDefinitions(selView, selView.Mode);

            Expression expression = null;
            // The scope precondition is the client filter here; a null or blank one leaves only
            // the shop-floor conditions.
            if (!string.IsNullOrEmpty(scopePrecondition) && scopePrecondition.Trim().Length > 0)
            {
                scopePrecondition = ExplorerApplicationExtensions.ToServerPresentation(scopePrecondition);
                Expression.TryParse(scopePrecondition, out expression);
            }
            var idr = new InternalFilterIdentifier();
            expression = AddShopFloorConditions(selView, expression, ref idr);

            PropertyValueCollection nodeData = null;
            if (string.IsNullOrWhiteSpace(PropertyToLoad))
            {
                ExplorerApplicationExtensions.AdjustExpression(expression, schemaProps);
                nodeData = ExplorerFacade.GetTreeNavigationData(selView, schemaProps, queryfilter, null, expression, out propertyName);
            }
            else
            {
                Expression expressionOfParent = expression;
                if (NodeExpression != null && NodeExpression.Count > 0)
                {
                    foreach (NameValuePair parentPath in NodeExpression)
                    {
                        string parentName = ExplorerApplicationExtensions.ToServerPresentation(parentPath.Name.UndoJsonFormatting());
                        // A null parent value becomes an empty string through the concatenation,
                        // so that level filters on "".
                        string parentValue = (parentPath.Value?.ToString() + string.Empty).UndoJsonFormatting();
                        var newExpression = Expression.Equal(new ParameterExpression(parentName), new ConstantExpression(parentValue));
                        // Pairs are ANDed left to right: a scope expression S with parents Area=A
                        // and Type=T gives ((S And Area=A) And Type=T).
                        if(expressionOfParent==null)
                            expressionOfParent = newExpression;
                        else
                            expressionOfParent = Expression.And(expressionOfParent, newExpression);
                    }
                }

                ExplorerApplicationExtensions.AdjustExpression(expressionOfParent, schemaProps);
                nodeData = ExplorerFacade.GetTreeNavigationData(selView, schemaProps, queryfilter, PropertyToLoad, expressionOfParent, out propertyName);                
            }

            // Matches, ignoring case, the definition of the property the facade reported; it may
            // be null and is passed to the icon lookup as it is.
            var schemaProp = schemaProps.FirstOrDefault(p => p.Name.Equals(ExplorerApplicationExtensions.ToServerPresentation(propertyName), StringComparison.OrdinalIgnoreCase));
            // A null result from the facade is treated as an empty list of rows.
            if (nodeData == null)
                nodeData = new PropertyValueCollection();

            // Set once from the totals, so every node in this reply gets the same buzzItem value.
            var isBuzzItem = nodeData.ActualRowCount > nodeData.Items.Count;

            List<object> responseData = new List<object>();

            foreach (var rawObj in nodeData.Items)
            {
                object rawValue = rawObj;
                string customDisplayValue = string.Empty;
                bool isEmptyString = false;

                // A facade item may be a Tuple of raw value and display text; any other item
                // serves as both value and text.
                if (rawObj is Tuple<object, string>)
                {
                    var tuple = rawObj as Tuple<object, string>;
                    rawValue = tuple.Item1;
                    customDisplayValue = tuple.Item2;
                }

                string valuestr = null;
                // Null and empty values put Json.NullValue or Json.EmptyStringValue into both
                // nodeID and Text, and are flagged as empty.
                if (rawValue == null)
                {
                    valuestr = Json.NullValue;
                    customDisplayValue = valuestr;
                    isEmptyString = true;
                }
                else if (string.IsNullOrEmpty(rawValue.ToString()))
                {
                    valuestr = Json.EmptyStringValue;
                    customDisplayValue = valuestr;
                    isEmptyString = true;
                }
                else
                {
                    valuestr = rawValue.ToString();
                    if (string.IsNullOrEmpty(customDisplayValue))
                    {
                        customDisplayValue = valuestr;
                    }
                }

                // For the Size property, numeric display text is reformatted by ToSizeString,
                // while nodeID keeps the raw number for filtering the next level.
                if (propertyName.Equals(SystemProperty.Size.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    long sizevalue = 0;
                    if (long.TryParse(customDisplayValue, out sizevalue))
                    {
                        customDisplayValue = ExplorerApplicationExtensions.ToSizeString(sizevalue);
                    }
                }

                // Null or empty values are left out unless the web configuration asks to include
                // them in navigation views.
                if (!isEmptyString || WebConfigDto.Current.IncludeEmptyValueInNavigationView)
                {
                    responseData.Add(new
                    {
                        buzzItem = isBuzzItem,
                        Text = Json.ToJsonString(customDisplayValue),
                        nodeID = Json.FormatJsonPropertyValue(valuestr),
                        nodeFieldName = Json.FormatJsonPropertyValue(propertyName),
                        iconCls = StyleManager.GetPropertyTreeCssName(schemaProp, propertyName, valuestr)
                    });
                }
            }

            return responseData;
        }

        /// <summary>
        /// Reads the view's shop-floor filter and shop-floor tag filter for the current explorer
        /// context. Any tag filter found in the incoming expression is ANDed in front of the
        /// shop-floor tag filter, or used alone when there is none. GetShopFloorExpression then
        /// builds the final expression from the view mode and all three parts. idr is passed by ref
        /// so the caller can also see what was found.
        /// </summary>
        private Expression AddShopFloorConditions(ViewLayout view, Expression expression, ref InternalFilterIdentifier idr)
        {
            Expression shopFloorExpression = null;
            Expression shopFloorTagExpression = null;

            QueryStringHelper.GetShopFloorFilters(view, GetExplorerContextParam(), out shopFloorExpression, out shopFloorTagExpression);

            // The as-cast passes null for a null expression or one that is not a BinaryExpression.
            InternalFilterIdentifier.ProcessExpression(expression as BinaryExpression, ref idr);
            if (idr.TagFilter != null)
            {
                if (shopFloorTagExpression == null)
                    shopFloorTagExpression = idr.TagFilter;
                else
                    shopFloorTagExpression = Expression.And(idr.TagFilter, shopFloorTagExpression);
            }

            expression = ExpressionSupport.GetShopFloorExpression(view, view.Mode, expression, shopFloorExpression, shopFloorTagExpression);

            return expression;
        }

        /// <summary>
        /// Request-type commands update change-management remarks; any other command is reported as
        /// a button press. Both calls use the source's Name and Server with GlobalID and
        /// commandName.
        /// </summary>
        [JsonMethod("EXECUTE_FEEDBACK_COMMANDS")]
        public object ExecuteCommandInMeridian(string ViewID, string PageName, string ID, string GlobalID, ImportSource Meridian, bool isRequestTypeCommand, string commandName, string remarks)
        {
            try
            {
                if (isRequestTypeCommand)
                {
                    ExplorerFeedbackFacade.UpdateChangeManagementRemarks(Meridian.Name, Meridian.Server, GlobalID, remarks, commandName);
                }
                else
                {
                    ExplorerFeedbackFacade.ButtonPressed(Meridian.Name, Meridian.Server, GlobalID, commandName);
                }
            }
            catch (Exception exp)
            {
                // The full exception text is logged, then rethrown with throw; so the stack trace
                // is kept and the success object is never returned.
                LogFacade.WriteError(exp.ToString());
                throw;
            }

            return new { success = true, returnmessage = string.Empty };
        }
    }
}
