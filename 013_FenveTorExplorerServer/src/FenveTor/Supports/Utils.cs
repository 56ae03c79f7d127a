/*
 * Builds query filters by joining an equality test, on the current-revision flag or on an item ID,
 * to an optional existing filter through AppendFilter.
 */
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;

namespace FenveTor.Supports
{
	class Utils
	{
		internal static Expression AppendIsCurrentRevisionFilter(Expression rawFilter)
		{
			return AppendFilter(Expression.Equal(Expression.Parameter(DtoProperty.IsCurrentRevision), Expression.Constant(true)), rawFilter);
		}

		internal static Expression AppendItemIDFilter(Expression rawFilter, string itemID)
		{
			return AppendFilter(Expression.Equal(Expression.Parameter(DtoProperty.ItemID), Expression.Constant(itemID)), rawFilter);
		}

		/// <summary>
		/// A null operand is dropped, so two nulls give null; otherwise both are joined with And,
		/// the first argument on the left.
		/// </summary>
		internal static Expression AppendFilter(Expression filter1, Expression filter2)
		{
			if (filter1 == null)
			{
				return filter2;
			}

			if (filter2 == null)
			{
				return filter1;
			}

			return Expression.And(filter1, filter2);
		}
	}
}
