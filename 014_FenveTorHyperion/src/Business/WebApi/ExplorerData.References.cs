/*
 * Serves the "REFERENCES" JSON call, which returns the references of one document or object tag as
 * grid rows. It loads the view layout, finds the reference property page whose header matches the
 * request, and builds a column list from it. It then asks the facade for references in every
 * direction, with optional paging and sort. Each reference that is not of a hidden type becomes a
 * flat dictionary of fixed keys plus one key per column. The layout mode picks one of two branches
 * that run the same steps: documents, or object tags for any other mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.Supports;
using FenveTor.Hyperion.Themes;
using FenveTor.Supports;
using std = System;
using Items = FenveTor.Explorer.Common.BusinessObjects.Items;

using FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages;

namespace FenveTor.Hyperion.Business.WebApi
{
    public partial class ExplorerData : ExplorerClientJsonServiceBase
    {
        /// <summary>
        /// All arguments arrive as strings from the request. The result is an anonymous object with
        /// records, success and totalCount, which the JSON layer serializes.
        /// </summary>
        [JsonMethod("REFERENCES")]
        public object GetDocumentReferences(
            string viewID,
            string ID,
            string PageHeader,
            string directionIncoming,
            string directionOutgoing,
            string directionAny,
            string sort,
            string dir,
            string start,
            string limit)
        {
            // Retrieving a layout info
            var layout = LayoutFacade.GetServerViewLayout(viewID, true);
            // Blank paging values become 0. Otherwise Convert.ToInt32 parses them and throws on
            // non-numeric text. For example, start "40" and limit "20" give skip 40 and maxCount
            // 20.
            var skip = std.Convert.ToInt32(std.String.IsNullOrWhiteSpace(start) ? "0" : start);
            var maxCount = std.Convert.ToInt32(std.String.IsNullOrWhiteSpace(limit) ? "0" : limit);
            // These are the labels shown in each row's referenceDirection. An empty argument falls
            // back to the enum member's name, such as "Incoming".
            var refDirectionIncStr = std.String.IsNullOrEmpty(directionIncoming) ? ReferenceDirection.Incoming.ToString() : directionIncoming;
            var refDirectionOtgStr = std.String.IsNullOrEmpty(directionOutgoing) ? ReferenceDirection.Outgoing.ToString() : directionOutgoing;
            var refDirectionAnyStr = std.String.IsNullOrEmpty(directionAny) ? ReferenceDirection.Any.ToString() : directionAny;

            var resultList = new List<Dictionary<string, object>>();
            SortDefinition sortDef = null;
            // filter is not assigned anywhere below, so both reference queries receive null.
            Expression filter = null;
            // Any maps to the any label and Incoming maps to the incoming label. Every other
            // direction gets the outgoing label.
            Func<ReferenceDirection, string, string, string, string> getDirectionStrValue = (rd, incStr, OtgStr, anyDStr) =>
                rd == ReferenceDirection.Any ? anyDStr : (rd == ReferenceDirection.Incoming ? incStr : OtgStr);

            // Sorting definition
            if (!std.String.IsNullOrEmpty(sort))
            {
                var sortProperty = sort;
                // The match is case-sensitive, so "asc" or an empty dir gives the cast value -1
                // rather than Ascending or Descending.
                var sortOrderCode = dir == "ASC" ? SortOrder.Ascending : dir == "DESC" ? SortOrder.Descending : (SortOrder)(-1);

                sortDef = new SortDefinition();
                // Only one sort item is ever built. The grid's property name is converted to its
                // server form first.
                sortDef.SortItems.Add(new SortItem() { PropertyName = sortProperty.ToServerPresentation(), Order = sortOrderCode });
            }

            var hiddenRecordCount = 0;
            // Property definitions are fetched once for the layout's mode and reused to build
            // every row's property bag in either branch.
            var propDefs = ExplorerFacade.GetPropertyDefinitions(layout, layout.Mode);

            // If this is a document 
            if (layout.Mode == BusinessObjectCategory.Document)
            {
                //Get the reference object so as to get the primary schema in order to get column schema
                var doc = ExplorerFacade.GetDocumentRevision(layout, std.String.Empty, ID);
                // The page definitions depend on the item's primary schema, so the revision must
                // be loaded first.
                var pageDefs = ExplorerFacade.GetPropertyPageDefinitions(layout, ID, doc.GetPropertyValueString(SystemProperty.PrimarySchema));

                // A page qualifies only if its PageID is the reference page schema's type name and
                // its header matches, ignoring case.
                var pageDef = pageDefs.FirstOrDefault(p => p.PageID.Equals(typeof(ReferencePageSchema).Name) && p.PageHeader.Equals(PageHeader, std.StringComparison.OrdinalIgnoreCase));

                // Fall back to the first reference page when the default header has no exact match
                if (pageDef == null && PageHeader.Equals("References"))
                {
                    // This fallback applies only when the header is exactly "References"
                    // (case-sensitive). It then takes the first reference page whatever its
                    // header.
                    pageDef = pageDefs.FirstOrDefault(p => p.PageID.Equals(typeof(ReferencePageSchema).Name));
                }

                // Column names come from the chosen page in server form. The same list is used for
                // the query, the property bag and the output keys.
                var columns = pageDef.Columns.Select(col => col.PropertyName.ToServerPresentation()).ToList();

                // This runs before the query, which is passed this same list object.
                AddSystemProperties(layout, columns);

                // ReferenceDirection.Any requests both directions, and the actual direction of
                // each result comes back in r.Direction.
                var references = ExplorerFacade
                    .GetDocumentReferences(
                        layout,
                        std.String.Empty,
                        ID,
                        false,
                        ReferenceDirection.Any,
                        filter,
                        columns,
                        sortDef,
                        skip,
                        maxCount);

                // OrderBy is stable, so rows with the same reference type display name keep the
                // order the facade returned, including any requested sort.
                foreach (var r in references.Items.OrderBy(p => p.ReferenceType.DisplayName).ToList())
                {
                    // References whose type name is in the page's hidden list are skipped and
                    // counted rather than emitted.
                    if (pageDef.HiddenDocRefTypeNames != null && pageDef.HiddenDocRefTypeNames.Count() > 0 && pageDef.HiddenDocRefTypeNames.Contains(r.ReferenceType.Name))
                    {
                        hiddenRecordCount++;
                        continue;
                    }
                    var bagOfProperties = new Dictionary<string, object>();
                    var Document = r.Document;
                    // Only the requested columns are put into the bag, using the shared
                    // definitions.
                    var docBag = Document.CreateDocumentPropertyBag(columns, propDefs);
                    var pc = Document.GetPropertyValueEnum<ProjectCopyStatus>(SystemProperty.ProjectCopyStatus);
                    var pMast = Document.GetPropertyValueInt32(SystemProperty.ProjectMaster);
                    var pwfst = Document.GetPropertyValueEnum<DocumentWorkflowState>(SystemProperty.WorkflowState);
                    var pIsArc = Document.GetPropertyValueBool(SystemProperty.IsArchived);
                    // The lock state stays at its default and pLocked stays false, so the revision
                    // image varies only by workflow state and archive flag.
                    var pLockS = default(Items.LockState);
                    var pLocked = false;
                    // Any checked-out count above zero marks the item as locked for the project
                    // copy image.
                    var pAnyLock = Document.GetPropertyValueInt32(SystemProperty.CheckedOutCount) > 0;

                    bagOfProperties.Add("iconName", StyleManager.GetIconCSSName(Document.Name));
                    // Each row gets its own grid key, separate from the ID fields.
                    bagOfProperties.Add("gridUniqueID", Json.UniqueString);
                    // ID holds the revision ID, while itemID holds the item ID.
                    bagOfProperties.Add("ID", Document.RevisionID);
                    bagOfProperties.Add("itemID", Document.ID);
                    bagOfProperties.Add("Name", Document.Name);
                    bagOfProperties.Add("referenceDirection",
                                    getDirectionStrValue(r.Direction, refDirectionIncStr, refDirectionOtgStr, refDirectionAnyStr));


                    // The reference and type names are converted with ToJsonString before they go
                    // into the row.
                    bagOfProperties.Add("referenceName", r.Name.ToJsonString());
                    bagOfProperties.Add("referenceTypeDisplayName", r.ReferenceType.DisplayName.ToJsonString());
                    bagOfProperties.Add("referenceTypeName", r.ReferenceType.Name.ToJsonString());


                    ////////// ----mark the copy and master status
                    bagOfProperties.Add("_BCEX_HasMasterCopy", pc.IsProjectCopy());
                    // The same default lock values are passed for every row.
                    bagOfProperties.Add("revisionImage", StyleManager.GetRevisionImageName(pwfst, pLockS, pLocked, pIsArc));
                    bagOfProperties.Add("projectCopyImage", StyleManager.GetProjectCopyImageName(layout, pc, pMast, pAnyLock));

                    foreach (var p in columns)
                    {
                        // Indexer assignment is used instead of Add, so a column whose client name
                        // equals a fixed key such as "Name" overwrites it instead of throwing. A
                        // column missing from the bag is emitted as null.
                        bagOfProperties[p.ToClientPresentation()] = docBag.ContainsKey(p) ? docBag[p] : null;
                    }

                    resultList.Add(bagOfProperties);
                }


                // totalCount is the facade's ActualRowCount as returned and is not reduced by
                // hiddenRecordCount.
                return
                    new
                    {
                        records = resultList,
                        success = true,
                        totalCount = references.ActualRowCount
                    };
            }
            // Else if : object tag
            else
            {
                // This branch has no fallback to the first reference page; the header must match,
                // ignoring case.
                var objectTag = ExplorerFacade.GetObjectTagRevision(layout, std.String.Empty, ID);
                //Get the reference object so as to get the primary schema in order to get column schema
                var pageDefs = ExplorerFacade.GetPropertyPageDefinitions(layout, ID, objectTag.GetPropertyValueString(SystemProperty.PrimarySchema));

                var pageDef = pageDefs.FirstOrDefault(p => p.PageID.Equals(typeof(ReferencePageSchema).Name) && p.PageHeader.Equals(PageHeader, std.StringComparison.OrdinalIgnoreCase));
                var columns = pageDef.Columns.Select(col => col.PropertyName.ToServerPresentation()).ToList();

                AddSystemProperties(layout, columns);
                // Unlike the document query, this one takes no boolean argument.
                var references = ExplorerFacade
                    .GetObjectTagReferences(
                        layout,
                        std.String.Empty,
                        ID,
                        ReferenceDirection.Any,
                        filter,
                        columns,
                        sortDef,
                        skip,
                        maxCount);

                foreach (var r in references.Items.OrderBy(p => p.ReferenceType.DisplayName).ToList())
                {
                    // The hidden-type check uses the same page property as the document branch.
                    if (pageDef.HiddenDocRefTypeNames != null && pageDef.HiddenDocRefTypeNames.Count() > 0 && pageDef.HiddenDocRefTypeNames.Contains(r.ReferenceType.Name))
                    {
                        hiddenRecordCount++;
                        continue;
                    }
                    var bagOfProperties = new Dictionary<string, object>();
                    var objTag = r.ObjectTag;
                    // The object-tag bag is built from the same columns and shared property
                    // definitions.
                    var docBag = objTag.CreateObjectTagPropertyBag(columns, propDefs);
                    var pc = objTag.GetPropertyValueEnum<ProjectCopyStatus>(SystemProperty.ProjectCopyStatus);
                    var pMast = objTag.GetPropertyValueInt32(SystemProperty.ProjectMaster);
                    var pwfst = objTag.GetPropertyValueEnum<DocumentWorkflowState>(SystemProperty.WorkflowState);
                    var pIsArc = objTag.GetPropertyValueBool(SystemProperty.IsArchived);
                    var pLockS = default(Items.LockState);
                    var pLocked = false;
                    var pAnyLock = objTag.GetPropertyValueInt32(SystemProperty.CheckedOutCount) > 0;

                    // Unlike the document branch, the icon comes from the object tag itself rather
                    // than its name.
                    bagOfProperties.Add("iconName", StyleManager.GetObjectTagIconCSSName(objTag));
                    bagOfProperties.Add("gridUniqueID", Json.UniqueString);
                    bagOfProperties.Add("ID", objTag.RevisionID);
                    bagOfProperties.Add("itemID", objTag.ID);
                    bagOfProperties.Add("Name", objTag.Name);
                    bagOfProperties.Add("referenceDirection",
                                       getDirectionStrValue(r.Direction, refDirectionIncStr, refDirectionOtgStr, refDirectionAnyStr));

                    bagOfProperties.Add("referenceName", r.Name.ToJsonString());
                    bagOfProperties.Add("referenceTypeDisplayName", r.ReferenceType.DisplayName.ToJsonString());
                    bagOfProperties.Add("referenceTypeName", r.ReferenceType.Name.ToJsonString());

                    ////////// ----mark the copy and master status
                    bagOfProperties.Add("_BCEX_HasMasterCopy", pc.IsProjectCopy());
                    bagOfProperties.Add("revisionImage", StyleManager.GetRevisionImageName(pwfst, pLockS, pLocked, pIsArc));
                    bagOfProperties.Add("projectCopyImage", StyleManager.GetProjectCopyImageName(layout, pc, pMast, pAnyLock));

                    foreach (var p in columns)
                    {
                        // As in the document branch, a column missing from the bag is written as
                        // null and a name clash overwrites the earlier key.
                        bagOfProperties[p.ToClientPresentation()] = docBag.ContainsKey(p) ? docBag[p] : null;
                    }

                    resultList.Add(bagOfProperties);
                }

                // The response has the same shape as in the document branch, so the client handles
                // both modes alike.
                return
                    new
                    {
                        records = resultList,
                        success = true,
                        totalCount = references.ActualRowCount
                    };
            }
        }
    }
}
