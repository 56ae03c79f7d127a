using System;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;

namespace FenveTor.EnterpriseService.Dms.Explorer.Support
{
    /// <summary>
    /// Copy from server ExpressionUtils from ExplorerServer
    /// When we use complex expressions in the client, we need to copy those method. 
    /// </summary>
    internal class ExpressionUtilsDms
    {
        #region nested types

        internal enum SearchType
        {
            FolderID,
            FullText,
            TagNameSearch
        }

        #endregion

        internal SearchType SType
        {
            get; set;
        }

        internal string FolderID
        {
            get; set;
        }

        internal string FullTextSearchKey
        {
            get; set;
        }

        internal Expression TagFilter
        {
            get; set;
        }

        /// <summary>
        /// This function goes through recursively searching on left and right sides of endodes
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="internalFilterIdentifier"></param>
        internal static void SeekAndDestroyFullTextPropertyAndTagNameSpecialPropertyRelatedExpressions(BinaryExpression expression, ref ExpressionUtilsDms internalFilterIdentifier)
        {
            if (expression == null)
            {
                return;
            }

            var left = expression.Left as ParameterExpression;
            var right = expression.Right as ConstantExpression;

            // A node is a leaf comparison only when the left side is a parameter and the right a
            // constant; anything else is searched further.
            if (left != null && right != null)
            {
                // Property names are matched ignoring case.
                if (left.Name.Equals("FULLTEXTSEARCHPROPERTY", StringComparison.OrdinalIgnoreCase))
                {
                    internalFilterIdentifier.SType = SearchType.FullText;
                    // The search key is taken before neutralizing, because Neutralize overwrites
                    // the constant with 0.
                    internalFilterIdentifier.FullTextSearchKey = ((ConstantExpression)expression.Right as ConstantExpression).Value.ToString();
                    Neutralize(expression, left);
                }
                else if (left.Name.Equals("SPECIALPROPERTYTAGNAME", StringComparison.OrdinalIgnoreCase))
                {
                    // The tag condition keeps the original operator and value but moves them onto
                    // the TAGNAME property, in a new node, so neutralizing the old one does not
                    // change it.
                    var newCondition = new BinaryExpression(expression.NodeType, Expression.Parameter(DtoProperty.TAGNAME), new ConstantExpression(right.Value));

                    internalFilterIdentifier.SType = SearchType.TagNameSearch;
                    internalFilterIdentifier.TagFilter = newCondition;

                    Neutralize(expression, left);
                }
            }
            else
            {
                // Both sides are searched; a side that is not a BinaryExpression becomes null and
                // stops at the null check.
                SeekAndDestroyFullTextPropertyAndTagNameSpecialPropertyRelatedExpressions(expression.Left as BinaryExpression, ref internalFilterIdentifier);
                SeekAndDestroyFullTextPropertyAndTagNameSpecialPropertyRelatedExpressions(expression.Right as BinaryExpression, ref internalFilterIdentifier);
            }
        }

        /// <summary>
        /// Determines if an expression is used only to avoid empty results.
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static bool IsNeutralExpression(BinaryExpression expression)
        {
            var left = expression.Left as ParameterExpression;
            var right = expression.Right as ConstantExpression;

            if (left != null && right != null)
            {
                // Matches only the exact form Neutralize writes: the IDENTITY parameter against a
                // constant that parses as 0.
                if (left.Name == DtoProperty.IDENTITY.ToString())
                {
                    if (right.Value != null)
                    {
                        int newRightValue = -1;
                        if (int.TryParse(right.Value.ToString(), out newRightValue))
                        {
                            // The operator is not checked, so any comparison of IDENTITY with 0
                            // counts as neutral.
                            return newRightValue == 0;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces the given filter expression with an expression that retrieves no values instead
        /// </summary>
        /// <param name="expression">The filter expression</param>
        /// <param name="pexpr">The parameter of the filter expression</param>
        private static void Neutralize(BinaryExpression expression, ParameterExpression pexpr)
        {
            // Turns the node into IDENTITY >= 0 in place, so it stays in the tree without
            // narrowing the result.
            pexpr.Name = DtoProperty.IDENTITY.ToString();
            expression.NodeType = ExpressionType.GreaterThanOrEqual;
            ((ConstantExpression)expression.Right as ConstantExpression).Value = 0;
        }
    }
}
