/*
 * Turns grid requests from the explorer client into paged JSON rows, either for areas or for
 * documents and object tags. Each loader builds one filter expression from the text criteria it is
 * given, in a fixed order. It builds a sort definition and asks ExplorerFacade for one page of
 * items. It then turns each item's property bag into a dictionary keyed by client-side names and
 * adds display fields such as icons. The document/object-tag loader can also run a waterfall
 * search across both modes, and then the waterfall filters replace the combined expression.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.Supports;
using FenveTor.Explorer.Common.BusinessObjects;
using Newtonsoft.Json;
using FenveTor.Hyperion.Themes;
using System.Text;
using FenveTor.Supports;
using FenveTor.Explorer.Common.BusinessObjects.Expressions.Extensions.WaterFallSearch;

namespace FenveTor.Hyperion.Business.WebApi
{
public partial class ExplorerData : ExplorerClientJsonServiceBase {
#region base calls

/// <summary>
/// Loads one page of area rows for the grid. It ANDs the expression filter, the scope precondition,
/// the column filters and the full-text filter in that order, then queries the projects and returns
/// an anonymous object with records, totalCount and success.
/// </summary>
private object LoadAreaRows(ViewLayout view, string kickerID, string expressionfilter, string columnFilters, string fullTextFilter, string scopePrecondition, string queryString, string sort, string dir, int startINT, int limitINT)
{
    // kickerID and the filter strings are copied into local variables, and the later steps rewrite
    // those copies in place.
    string ckickerID = kickerID;
    string cexpressionfilter = expressionfilter;
    string ccolumnFilters = columnFilters;
    string cfullTextFilter = fullTextFilter;
    SortDefinition sortDef = null;
    Expression generalExpression = null;
    if (!string.IsNullOrEmpty(cexpressionfilter) && cexpressionfilter.Trim().Length > 0)
    {
        // Criteria arrive in client presentation and must be converted before parsing. The
        // TryParse result is not checked; only its out value is used.
        cexpressionfilter = cexpressionfilter.ToServerPresentation();
        Expression.TryParse(cexpressionfilter, out generalExpression);
    }

	List<string> names;
	List<PropertyDefinition> propDefList;
	AreaCollection areas;

	List<Dictionary<string, object>> res;

    if (!string.IsNullOrEmpty(scopePrecondition) && scopePrecondition.Trim().Length > 0)
    {
        Expression scopeExpr = null;
        scopePrecondition = scopePrecondition.ToServerPresentation();
        Expression.TryParse(scopePrecondition, out scopeExpr);
        // The scope precondition is ANDed with the expression filter when one exists; otherwise it
        // becomes the whole filter.
        generalExpression = generalExpression == null ? scopeExpr : Expression.And(generalExpression, scopeExpr);
    }

    // This runs on the expression before the column and full-text filters are joined in, so it
    // sees only the expression filter and the scope precondition.
    ExplorerApplicationExtensions.HandlePropertyBrowsingPreCondition(view, generalExpression);

    if (!string.IsNullOrEmpty(ccolumnFilters) && ccolumnFilters.Trim().Length > 0)
    {
        ccolumnFilters = ccolumnFilters.ToServerPresentation();
        Expression columnFilter = null;
        Expression.TryParse(ccolumnFilters, out columnFilter);
        // A column filter that fails to parse adds no clause.
        if(columnFilter != null)
        {
            if (generalExpression == null)
            {
                generalExpression = columnFilter;
            }
            else
            {
                generalExpression = Expression.And(generalExpression, columnFilter);
            }
        }
    }

    if (!string.IsNullOrEmpty(cfullTextFilter) && cfullTextFilter.Trim().Length > 0)
    {
        cfullTextFilter = cfullTextFilter.ToServerPresentation();
        Expression ftiFilter = null;
        Expression.TryParse(cfullTextFilter, out ftiFilter);
        if(ftiFilter != null)
        {
            if (generalExpression == null)
            {
                generalExpression = ftiFilter;
            }
            else
            {
                generalExpression = Expression.And(generalExpression, ftiFilter);
            }
        }
    }

    if (!string.IsNullOrEmpty(sort))
    {
        string sortProperty = sort.ToServerPresentation();		

        // dir is matched case-sensitively against "ASC" and "DESC"; any other value leaves the
        // order at the cast value -1.
        var  sortOrder = (SortOrder)(-1);
		switch (dir) 
		{
			case "ASC":
				 sortOrder = SortOrder.Ascending;
				break;
			case "DESC":
				 sortOrder = SortOrder.Descending;
				break;
		}

        sortDef = new SortDefinition();
        sortDef.SortItems.Add(new SortItem()
            {
                PropertyName = sortProperty,
                Order = sortOrder
            }
        );
    }

    // Image columns are left out. The result is a lazy query, so each later Select enumerates it
    // again.
    var schemaColumns = ExplorerFacade.GetGridColumns(view, view.Mode).Where(col => !col.IsImageColumn);
	names = schemaColumns.Select(c => c.PropertyName.ToServerPresentation()).ToList();
	propDefList = ExplorerFacade.GetPropertyDefinitions(view, view.Mode, false);

	// The combined expression is adjusted against the view's property definitions before the query
	// uses it.
	ExplorerApplicationExtensions.AdjustExpression(generalExpression, propDefList);
	// Only the names of non-image columns are requested, and startINT and limitINT select the
	// page.
	areas = ExplorerFacade.GetProjects(view, names, generalExpression, sortDef, startINT, limitINT, ckickerID);
	names = schemaColumns.Select(c => c.PropertyName.ToServerPresentation()).ToList();
		
	res = new List<Dictionary<string, object>>();
	foreach (var area in areas.Items)
	{
		var pb = ExplorerApplicationExtensions.CreateAreaPropertyBag(area, names, propDefList);
		var dic = new Dictionary<string, object>();
		foreach (string key in pb.Keys)
		{
			// Property keys are turned back into client names. Add throws ArgumentException if two
			// server keys map to the same client name.
			dic.Add(key.ToClientPresentation(), pb.ContainsKey(key) ? pb[key] : null);
		}
		// These are set through the indexer after the bag is copied, so they overwrite any bag
		// keys with the same names.
		dic["iconName"] = StyleManager.GetAreaIconCSSName(area);
		dic["ID"] = area.ID;
		dic["ItemTypeJS"] = area.GetPropertyValueString(SystemProperty.ObjectTypeId);

		res.Add(dic);
	}

	return new
	{
		records = res,
		totalCount = areas.ActualRowCount,
		success = true
	};
}
#endregion base calls

/// <summary>
/// Loads one page of document or object-tag rows, chosen by view.Mode. When waterfall blocks are
/// given, the query uses the processed waterfall expressions; otherwise it uses the filter built
/// from the search criteria, column filters, area scope, full-text key and shop-floor conditions.
/// </summary>
private __DATA_JSON_ LoadDocTagRows(	ViewLayout	view, 
										string optimizationIdentity, 
										string searchCriteria, 
										string columnFilterCriteria, 
										string fullTextSearchKey,
										string scopePrecondition, 
										List<WaterFallBlock> wfExpressions, 
										string collectionID, 
										string sort, 
										string dir, 
										int start, 
										int limit)
{
	string customViewID = view.RepositoryName;
    List<ViewLayout> multipleConfigs = new List<ViewLayout>() { view };
    // A waterfall search covers both modes, so the layout of the opposite-mode view is added. For
    // example, a document view also loads its object-tag view.
    if(wfExpressions != null)
    {
        if(ExplorerApplicationExtensions.GetViewMode(view.ClientViewID) == BusinessObjectCategory.Document)
        {
            string oppositeModeViewName = ExplorerApplicationExtensions.ToClientSideObjectTagViewID(view.ClientViewID);
            multipleConfigs.Add(LayoutFacade.GetServerViewLayout(oppositeModeViewName, true));
        }
        else
        {
            string oppositeModeViewName = ExplorerApplicationExtensions.ToClientSideDocumentViewID(view.ClientViewID);
            multipleConfigs.Add(LayoutFacade.GetServerViewLayout(oppositeModeViewName, true));
        }
    }
    // The blocks are processed against both layouts. If wfExpressions is null, the list holds only
    // the given view.
    List<WaterFallExpression> wfeExpresions = ExplorerApplicationExtensions.ProcessWaterfallSearch(multipleConfigs, wfExpressions);

    SortDefinition sortDef = null;
    Expression generalExpression = null;
    if (!string.IsNullOrEmpty(searchCriteria) && searchCriteria.Trim().Length > 0)
    {
        searchCriteria = searchCriteria.ToServerPresentation();
        Expression.TryParse(searchCriteria, out generalExpression);
    }

    // As in LoadAreaRows, this runs before the column filter is joined in, so here it sees only
    // the search criteria.
    ExplorerApplicationExtensions.HandlePropertyBrowsingPreCondition(view, generalExpression);

    if (!string.IsNullOrEmpty(columnFilterCriteria) && columnFilterCriteria.Trim().Length > 0)
    {
        columnFilterCriteria = columnFilterCriteria.ToServerPresentation();
        Expression columnFilter = null;
        Expression.TryParse(columnFilterCriteria, out columnFilter);
        if(columnFilter != null )
        {
            if (generalExpression == null)
            {
                generalExpression = columnFilter;
            }
            else
            {
                generalExpression = Expression.And(generalExpression, columnFilter);
            }
        }
    }

	// Check for area scope
	generalExpression = ExplorerApplicationExtensions.CheckForAreaScopePresence(generalExpression, scopePrecondition, view);

    if (!string.IsNullOrEmpty(fullTextSearchKey) && fullTextSearchKey.Trim().Length > 0)
    {
        fullTextSearchKey = fullTextSearchKey.ToServerPresentation();
        Expression ftiFilter = null;
        Expression.TryParse(fullTextSearchKey, out ftiFilter);
        if (ftiFilter != null)
        {
            if (generalExpression == null)
            {
                generalExpression = ftiFilter;
            }
            else
            {
                generalExpression = Expression.And(generalExpression, ftiFilter);
            }
        }
    }

    var schemaColumns = ExplorerFacade.GetGridColumns(view, view.Mode).Where(col => !col.IsImageColumn);

    if (!string.IsNullOrEmpty(sort))
    {
        string sortProperty = sort.ToServerPresentation();

        // Unlike the area loader, the order defaults to Ascending when dir is neither "ASC" nor
        // "DESC".
        var sortOrder = SortOrder.Ascending;

		switch (dir)
		{
			case "ASC":
				sortOrder = SortOrder.Ascending;
				break;
			case "DESC":
				sortOrder = SortOrder.Descending;
				break;
		}

        if(sort == "*")
        {
            // A sort of "*" picks the first non-image column. That name is used as it stands,
            // without ToServerPresentation. With no such column, the sort falls back to the
            // parent-item link property.
            sortProperty = (schemaColumns.Count() > 0 ? schemaColumns.First().PropertyName : DtoProperty.SystemLinkToParentItemID.ToString());
        }

        sortDef = new SortDefinition();
        sortDef.SortItems.Add(new SortItem()
            {
                PropertyName = sortProperty,
                Order = sortOrder
            }
        );
    }


	var names = schemaColumns.Select(c => c.PropertyName.ToServerPresentation()).ToList();
    // Extra system properties are added to the requested names for the query.
    AddSystemProperties(view, names);
    StringBuilder builder = new StringBuilder();

	var propDefList = ExplorerFacade.GetPropertyDefinitions(view, view.Mode, false);
	ExplorerApplicationExtensions.AdjustExpression(generalExpression, propDefList);

    if(wfeExpresions != null && wfeExpresions.Count > 0)
    {
        // The opposite of the view's mode. A filter whose block is in that mode is adjusted with
        // the opposite-mode definitions, and any other filter with the view's own definitions.
        BusinessObjectCategory expressionContainerMode = view.Mode == BusinessObjectCategory.Document ? BusinessObjectCategory.ObjectTag : BusinessObjectCategory.Document;
        var documentPdefs = propDefList;
        var objectTagPDefs = ExplorerFacade.GetPropertyDefinitions(view, expressionContainerMode, false);
		// Only views with a default scope area restrict waterfall results to master copies.
		BinaryExpression masterCopyExpression = string.IsNullOrEmpty(view.GetDefaultScopeAreaID()) ? null :
												new BinaryExpression(ExpressionType.Equal, Expression.Parameter(SystemProperty.ProjectCopyStatus), Expression.Constant(ProjectCopyStatus.Master));
        foreach (var item in wfeExpresions)
        {
			BusinessObjectCategory itemMode = item.IsDocumentMode ? BusinessObjectCategory.Document : BusinessObjectCategory.ObjectTag;
            ExplorerApplicationExtensions.AdjustExpression(item.Filter, itemMode == expressionContainerMode ? objectTagPDefs : documentPdefs);
			if(masterCopyExpression != null)
			{
                // The master-copy clause is ANDed onto each waterfall filter, or becomes the
                // filter when there is none.
                item.Filter = item.Filter != null ? Expression.And(item.Filter, masterCopyExpression) : masterCopyExpression;
			}
        }
    }

    var searchFilter = new InternalFilterIdentifier();
    // Shop-floor conditions may rewrite the expression and fill searchFilter through ref. Its
    // FullTextSearchKey is used only by the non-waterfall queries.
    generalExpression = AddShopFloorConditions(view, generalExpression, ref searchFilter);

    List<Dictionary<string, object>> res = new List<Dictionary<string, object>>();

    if (view.Mode == BusinessObjectCategory.Document)
    {
        DocumentCollection docsColl = new DocumentCollection();

        if(wfeExpresions != null && wfeExpresions.Count > 0)
        {
            // On the waterfall path, generalExpression and the full-text key are not passed; only
            // the processed waterfall expressions filter the results.
            docsColl = ExplorerFacade.GetWFDocuments(view, names, wfeExpresions, collectionID, sortDef, start, limit, optimizationIdentity);
        }
        else
        {
            docsColl = ExplorerFacade.GetDocuments(view, names, generalExpression, searchFilter.FullTextSearchKey, collectionID, sortDef, start, limit, optimizationIdentity);
        }
				
		// May return null. When it does not, it is looked up by each document's item ID below.
		var packageData = CheckPackageStateForDocuments(view, docsColl, collectionID);

        foreach (Document item in docsColl.Items)
        {
            var pb = ExplorerApplicationExtensions.CreateDocumentPropertyBag(item, names, propDefList);
            var dic = new Dictionary<string, object>();
            foreach (string key in pb.Keys)
            {
                dic.Add(key.ToClientPresentation(), pb.ContainsKey(key) ? pb[key] : null);
            }
			// Project Copy features
			ProjectCopyStatus pCopyStatus = item.GetPropertyValueEnum<ProjectCopyStatus>(SystemProperty.ProjectCopyStatus);
			int pCopyLeft = item.GetPropertyValueInt32(SystemProperty.ProjectCopiesLeft);
            DocumentWorkflowState wfState = item.GetPropertyValueEnum<DocumentWorkflowState>(SystemProperty.WorkflowState);
			bool inRevision = item.GetPropertyValueBool(SystemProperty.Data_InRevision);
			LockState lockState = LockState.Unlocked;
			bool isOwner = false;
			// A positive cloned-from object ID marks the row as a copy under master-copy review.
			bool isForMasterCopyReview = item.GetPropertyValueInt32(SystemProperty.ClonedFromObjectId) > 0;
            dic["iconName"] = StyleManager.GetIconCSSName(item.Name);
            // ID holds the revision ID, and the item's own ID is sent separately as itemID.
            dic["ID"] = item.RevisionID;
            dic["itemID"] = item.ID;
            dic["revisionImage"] = StyleManager.GetRevisionImageName(wfState, lockState, isOwner, inRevision);
			// The project-copy image depends on the view as well as on the copy status, the copies
			// left and the review flag.
			dic["projectCopyImage"] = StyleManager.GetProjectCopyImageName(view, pCopyStatus, pCopyLeft, isForMasterCopyReview);			
			dic["_BCEX_HasMasterCopy"] = pCopyStatus.IsProjectCopy();
            dic["ItemTypeJS"] = item.GetPropertyValueString(SystemProperty.ObjectTypeId);
            dic["areaID"] = item.AreaID;
			// When package data is null, both package icon fields are null.
			dic["_PackageIcon"] = packageData != null? packageData[item.ID] : null;
			dic["_StateInPackageIcon"] = packageData != null ? packageData[item.ID] : null;
			// Only document rows carry areaID and fileSize; object-tag rows do not.
			dic["fileSize"] = item.GetPropertyValueLong(SystemProperty.FileSize);
            res.Add(dic);
        }

        return new __DATA_JSON_
        {
            records = res,
            totalCount = docsColl.ActualRowCount,
            success = true
        };
    }
    else
    {
        ObjectTagCollection objectTagsColl = new ObjectTagCollection();

        if(wfeExpresions != null && wfeExpresions.Count > 0)
        {
            objectTagsColl = ExplorerFacade.GetWFObjectTags(view, names, wfeExpresions, collectionID, sortDef, start, limit, optimizationIdentity);
        }
        else
        {
            objectTagsColl = ExplorerFacade.GetObjectTags(view, names, generalExpression, searchFilter.FullTextSearchKey, collectionID, sortDef, start, limit, optimizationIdentity);
        }

        // The names are rebuilt from the grid columns after the query. This drops the names added
        // by AddSystemProperties, and the project-copy properties read below are added back
        // instead.
        names = schemaColumns.Select(c => c.PropertyName.ToServerPresentation()).ToList();

        // Project Copy Features
        CommonExplorerServerExtensions.AddIfNotPresent(names, SystemProperty.ProjectCopyStatus);
        CommonExplorerServerExtensions.AddIfNotPresent(names, SystemProperty.ProjectCopiesLeft);
        CommonExplorerServerExtensions.AddIfNotPresent(names, SystemProperty.WorkflowState);
        CommonExplorerServerExtensions.AddIfNotPresent(names, SystemProperty.Data_InRevision);
		CommonExplorerServerExtensions.AddIfNotPresent(names, SystemProperty.ObjectTypeId);
		CommonExplorerServerExtensions.AddIfNotPresent(names, SystemProperty.ClonedFromObjectId);

		foreach (ObjectTag objectTag in objectTagsColl.Items)
        {
            // The bag is built with the rebuilt names, which include the system properties added
            // just above.
            var pb = ExplorerApplicationExtensions.CreateObjectTagPropertyBag(objectTag, names, propDefList);
            var dic = new Dictionary<string, object>();
            foreach (string key in pb.Keys)
            {
                dic.Add(key.ToClientPresentation(), pb.ContainsKey(key) ? pb[key] : null);
            }

			// Project Copy features
			ProjectCopyStatus pCopyStatus = objectTag.GetPropertyValueEnum<ProjectCopyStatus>(SystemProperty.ProjectCopyStatus);
			int pCopyLeft = objectTag.GetPropertyValueInt32(SystemProperty.ProjectCopiesLeft);
			DocumentWorkflowState wfState = objectTag.GetPropertyValueEnum<DocumentWorkflowState>(SystemProperty.WorkflowState);
			bool inRevision = objectTag.GetPropertyValueBool(SystemProperty.Data_InRevision);
			LockState lockState = LockState.Unlocked;
			bool isOwner = false;						
			bool isForMasterCopyReview = objectTag.GetPropertyValueInt32(SystemProperty.ClonedFromObjectId) > 0;

			// Object tags use their own icon lookup, and they have no package state, so both
			// package fields are null.
			dic["iconName"] = StyleManager.GetObjectTagIconCSSName(objectTag);
			dic["ID"] = objectTag.RevisionID;
			dic["itemID"] = objectTag.ID;
			dic["revisionImage"] = StyleManager.GetRevisionImageName(wfState, lockState, isOwner, inRevision);
			dic["projectCopyImage"] = StyleManager.GetProjectCopyImageName(view, pCopyStatus, pCopyLeft, isForMasterCopyReview);
			dic["_BCEX_HasMasterCopy"] = pCopyStatus.IsProjectCopy();
			dic["ItemTypeJS"] = objectTag.GetPropertyValueString(SystemProperty.ObjectTypeId);
			dic["_PackageIcon"] = null;
			dic["_StateInPackageIcon"] = null;
			res.Add(dic);
        }

        // As for documents, totalCount comes from ActualRowCount rather than from the size of this
        // page.
        return new __DATA_JSON_
        {
            records = res,
            totalCount = objectTagsColl.ActualRowCount,
            success = true
        };
    }
}

}
}
