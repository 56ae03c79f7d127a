namespace FenveTor.Hyperion.Supports
{
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions;
    using FenveTor.Hyperion.Business.WebApi.Supports;
    using FenveTor.Hyperion.Business.WebCache;

    /// <summary>
    /// Builds the filter a search of the Explorer server gets from the client's expression and
    /// the filters of the request (shop floor links).
    /// </summary>
    public static class ExpressionSupport
    {
        /// <summary>
        /// The client's expression without its internal filters (see InternalFilterIdentifier:
        /// the full-text key goes to the server apart, the tag conditions into the tag filter),
        /// ANDed with the shop floor filter of the items the search lists: the document filter
        /// for documents, the object tag filter for object tags. Areas take neither, and the
        /// Explorer server's document search takes no object tag condition (nor the other way
        /// round). Null when no condition is left.
        /// </summary>
        public static Expression GetShopFloorExpression(ViewLayout view, BusinessObjectCategory mode, Expression expression,
                                                        Expression documentFilter, Expression objectTagFilter)
        {
            expression = InternalFilterIdentifier.RemoveInternalFilters(expression);

            Expression shopFloorFilter = null;
            if (mode == BusinessObjectCategory.Document)
                shopFloorFilter = documentFilter;
            else if (mode == BusinessObjectCategory.ObjectTag)
                shopFloorFilter = objectTagFilter;

            if (shopFloorFilter == null)
                return expression;
            return expression == null ? shopFloorFilter : Expression.And(expression, shopFloorFilter);
        }
    }
}
