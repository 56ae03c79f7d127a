using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Expressions
{
    /// <summary>
    /// Type of an expression.
    /// </summary>
    public enum ExpressionType
    {
        /// <summary>
        /// Enum And.
        /// </summary>
        [OperatorDescription]
        And,

        /// <summary>
        /// Enum Constant.
        /// </summary>
        [OperatorDescription]
        Constant,

        /// <summary>
        /// Enum Equal.
        /// </summary>
        [OperatorDescription("=")]
        Equal,

        /// <summary>
        /// Enum ExclusiveOr.
        /// </summary>
        [OperatorDescription]
        ExclusiveOr,

        /// <summary>
        /// Enum GreaterThan.
        /// </summary>
        [OperatorDescription(">")]
        GreaterThan,

        /// <summary>
        /// Enum GreaterThanOrEqual.
        /// </summary>
        [OperatorDescription(">=")]
        GreaterThanOrEqual,

        /// <summary>
        /// Enum LessThan.
        /// </summary>
        [OperatorDescription("<")]
        LessThan,

        /// <summary>
        /// Enum LessThanOrEqual.
        /// </summary>
        [OperatorDescription("<=")]
        LessThanOrEqual,

        /// <summary>
        /// Enum Not.
        /// </summary>
        [OperatorDescription("!")]
        Not,

        /// <summary>
        /// Enum NotEqual.
        /// </summary>
        [OperatorDescription("!=")]
        NotEqual,

        /// <summary>
        /// Enum Or.
        /// </summary>
        [OperatorDescription("")]
        Or,

        /// <summary>
        /// Enum Parameter.
        /// </summary>
        [OperatorDescription("")]
        Parameter,

        /// <summary>
        /// Enum StartsWith.
        /// </summary>
        [OperatorDescription("@")]
        StartsWith,

        /// <summary>
        /// Enum NotStartsWith.
        /// </summary>
        [OperatorDescription("!@")]
        NotStartsWith,

        /// <summary>
        /// Enum EndsWith.
        /// </summary>
        [OperatorDescription("@")]
        EndsWith,

        /// <summary>
        /// Enum NotEndsWith.
        /// </summary>
        [OperatorDescription("!@")]
        NotEndsWith,

        /// <summary>
        /// Contains.
        /// </summary>
        [OperatorDescription("~")]
        Contains,

        /// <summary>
        /// Not contains.
        /// </summary>
        [OperatorDescription("!~")]
        NotContains,

        /// <summary>
        /// Wildcard expression.
        /// </summary>
        [OperatorDescription("ø")]
        Wildcard,

        /// <summary>
        /// Not wildcard expression.
        /// </summary>
        [OperatorDescription("!ø")]
        NotWildcard,

        /// <summary>
        /// Enum ContainsIn.
        /// </summary>
        [OperatorDescription("~")]
        ContainsIn,

        /// <summary>
        /// Enum NotContainsIn.
        /// </summary>
        [OperatorDescription("!~")]
        NotContainsIn,

        /// <summary>
        /// Enum Area Ancestor.
        /// </summary>
        [OperatorDescription]
        AreaAncestor,

        /// <summary>
        /// Enum ContainsExact.
        /// </summary>
        [OperatorDescription("ø")]
        ContainsExact,

        /// <summary>
        /// Enum NotContainsExact.
        /// </summary>
        [OperatorDescription("!ø")]
        NotContainsExact,

        /// <summary>
        /// Enum ContainsAll.
        /// </summary>
        [OperatorDescription("~~")]
        ContainsAll,

        /// <summary>
        /// Negation of ContainsAll.
        /// </summary>
        NotContainsAll,

        /// <summary>
        /// Negation of AreaAncestor: the item does not lie in the area or below it.
        /// </summary>
        NotAncestor,

        /// <summary>
        /// Text search on a property.
        /// </summary>
        Search,

        // Other names of the members above, as the SQL and Oracle translations and the web
        // parts call them; each has the value of the member it names.
        EqualTo = Equal,
        NotEqualTo = NotEqual,
        GreaterEqual = GreaterThanOrEqual,
        LessEqual = LessThanOrEqual,
        BeginWith = StartsWith,
        Begins = StartsWith,
        NotBeginWith = NotStartsWith,
        NotBegins = NotStartsWith,
        DoesNotStartWith = NotStartsWith,
        EndWith = EndsWith,
        Ends = EndsWith,
        NotEndWith = NotEndsWith,
        NotEnds = NotEndsWith,
        DoesNotEndWith = NotEndsWith,
        Contain = Contains,
        NotContain = NotContains,
        DoesNotContain = NotContains,
        Like = Wildcard,
        WildCard = Wildcard,
        NotLike = NotWildcard,
        DoesNotMatchWildcard = NotWildcard,
        In = ContainsIn,
        NotIn = NotContainsIn,
        BelongsTo = AreaAncestor,
        IsMemberOf = AreaAncestor,
        AncestorPath = AreaAncestor
    }
}
