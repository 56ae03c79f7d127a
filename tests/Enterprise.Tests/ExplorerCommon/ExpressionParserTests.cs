/*
 * Tests Expression.TryParse, which turns query text into a tree of BinaryExpression nodes whose
 * left sides are ParameterExpressions and right sides ConstantExpressions. It also tests
 * ExplorerCommonUtilities.Clone, which copies a tree. The parse tests cover operator mapping, how
 * AND and OR group, quoted values and the result on bad input. The clone test checks that an IN
 * list keeps its node type and its values.
 */
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.Supports;
using Xunit;

namespace Enterprise.Tests.ExplorerCommon
{
    public class ExpressionParserTests
    {
        [Fact]
        public void QueryStringBecomesExpressionTree()
        {
            Expression parsed;
            // Text between the » marks is one value, so the AND inside it is not read as an
            // operator.
            Assert.True(Expression.TryParse("Name = »a AND b» AND FileSize >= 10 OR Title ~ pump", out parsed));

            // Terms are joined left to right: ((Name = "a AND b" && FileSize >= 10) || Title ~ pump).
            var or = Assert.IsType<BinaryExpression>(parsed);
            Assert.Equal(ExpressionType.Or, or.NodeType);
            var and = Assert.IsType<BinaryExpression>(or.Left);
            Assert.Equal(ExpressionType.And, and.NodeType);

            var name = Assert.IsType<BinaryExpression>(and.Left);
            Assert.Equal(ExpressionType.Equal, name.NodeType);
            Assert.Equal("Name", Assert.IsType<ParameterExpression>(name.Left).Name);
            // The constant holds the quoted text without the » marks.
            Assert.Equal("a AND b", Assert.IsType<ConstantExpression>(name.Right).Value);

            Assert.Equal(ExpressionType.GreaterThanOrEqual, and.Right.NodeType);
            var title = Assert.IsType<BinaryExpression>(or.Right);
            Assert.Equal(ExpressionType.Contains, title.NodeType);
            // The ~ operator maps to ExpressionType.Contains, and the bare word after it becomes
            // the constant.
            Assert.Equal("pump", ((ConstantExpression)title.Right).Value);
        }

        [Fact]
        public void ParenthesizedGroupsJoinLeftToRight()
        {
            Expression parsed;
            // Parentheses around each comparison do not change the grouping: the result is still
            // (first AND second) OR third.
            Assert.True(Expression.TryParse("(Name = a) AND (Size = 1) OR (Title = b)", out parsed));
            var or = Assert.IsType<BinaryExpression>(parsed);
            Assert.Equal(ExpressionType.Or, or.NodeType);
            Assert.Equal(ExpressionType.And, or.Left.NodeType);
        }

        [Fact]
        public void NullOperatorComparesWithNull()
        {
            Expression parsed;
            Assert.True(Expression.TryParse("Title !π x", out parsed));
            var node = Assert.IsType<BinaryExpression>(parsed);
            Assert.Equal(ExpressionType.NotEqual, node.NodeType);
            // The word after the operator is not kept as the operand: the node compares the
            // property with a null constant.
            Assert.Null(((ConstantExpression)node.Right).Value);
        }

        [Fact]
        public void UnclosedQuoteOrEmptyTextIsNoExpression()
        {
            Expression parsed;
            Assert.False(Expression.TryParse("Name = »open", out parsed));
            // On failure the out value is null, so callers have to check the return value before
            // using it.
            Assert.Null(parsed);
            // Empty text also fails to parse.
            Assert.False(Expression.TryParse("", out parsed));
        }

        [Fact]
        public void StoredQueryKeepsItsTreeThroughXml()
        {
            // Queries are stored as XML of a BinaryExpression (see the configuration DAO).
            BinaryExpression query = Expression.And(
                Expression.ContainsIn(Expression.Parameter("ID"), new ConstantCollectionExpression(new object[] { 1, 2 })),
                Expression.Equal("Title", "x"));

            BinaryExpression copy = ExplorerCommonUtilities.Clone(query);

            Assert.Equal(query.ToString(), copy.ToString());
            // After copying, the IN list is still a ConstantCollectionExpression with its values
            // in their original order.
            var inList = Assert.IsType<ConstantCollectionExpression>(((BinaryExpression)copy.Left).Right);
            Assert.Equal(new object[] { 1, 2 }, inList.Values.ToArray());
        }
    }
}
