using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace FenveTor.Explorer.Common.BusinessObjects.Expressions.Supports
{
    /// <summary>
    /// Helper class to evaluate string input and create Expression based of the input.
    /// </summary>
    internal class ExpressionParsingHelper
    {
        /// <summary>
        /// Parses the Expression.
        /// </summary>
        /// <param name="szExpr">Expression to be parsed.</param>
        /// <returns>A Corresponding expression relative to the given string expression.</returns>
        internal Expression Parse(string szExpr)
        {
            // Null or empty input yields a null expression instead of an exception.
            if (string.IsNullOrEmpty(szExpr)) return null;
            Dictionary<string, string> parseQuotedStringsColl = new Dictionary<string, string>();

            // Quoted values are swapped for placeholder keys first. This stops AND/OR inside a
            // value from being rewritten and stops operator characters inside a value from being
            // split.
            szExpr = PreProcessQuotedStrings(szExpr, parseQuotedStringsColl);

            // Only the space-delimited forms AND, and, And, OR, or, Or are rewritten. Mixed cases
            // such as "aNd", or a keyword not surrounded by spaces, are left as they are.
            szExpr = szExpr.Replace(" AND ", " && ").Replace(" and ", " && ").Replace(" And ", " && ");
            szExpr = szExpr.Replace(" OR ", " || ").Replace(" or ", " || ").Replace(" Or ", " || ");

            // The outer parentheses make the final ")" fold the whole stack into one expression,
            // which line 163 then pops.
            List<string> tokenColl = (from p in new Tokenizer(string.Format("({0})", szExpr)).OfType<Token>() // Enveloped in parenthesis.
                                      select p.Value).ToList();

            // Drops the empty and whitespace-only pieces that the regex split leaves between
            // adjacent delimiters.
            tokenColl.RemoveAll(p => string.IsNullOrEmpty(p.Trim()));
            Stack stack = new Stack();

            // The stack holds "(" strings, LogicalOperator, ComparisonOperator,
            // ParameterExpression and built Expression objects. The order of the checks below
            // decides how a token is classified.
            foreach (string token in tokenColl)
            {
                if (token == "(")
                {
                    stack.Push(token);
                }
                else if (token == ")")
                {
                    Expression expr = null;

                    // Pops back to the matching "(", joining any "left op right" pieces. expr
                    // holds the rightmost piece seen so far.
                    while (stack.Count > 0)
                    {
                        object obj = stack.Pop();

                        if (obj is string && (obj as string) == "(") break;

                        if (obj is LogicalOperator)
                        {
                            LogicalOperator logicalExpr = obj as LogicalOperator;
                            // When the item below the operator is not a BinaryExpression, the cast
                            // gives null and GetLogicalExpression returns the other side alone.
                            BinaryExpression leftExpr = stack.Pop() as BinaryExpression;

                            expr = GetLogicalExpression(leftExpr, logicalExpr, expr as BinaryExpression);
                        }

                        if (obj is Expression)
                            expr = obj as Expression;
                    }

                    // Empty parentheses push nothing. A group that follows a logical operator is
                    // joined to the term before it, so groups are also joined left to right.
                    if (expr != null && stack.Count > 0 && stack.Peek() is LogicalOperator)
                    {
                        LogicalOperator logOp = stack.Pop() as LogicalOperator;
                        BinaryExpression leftExpr = stack.Pop() as BinaryExpression;
                        expr = GetLogicalExpression(leftExpr, logOp, expr as BinaryExpression);
                    }

                    if (expr != null) stack.Push(expr);
                }
                else if (IsLogicalOperator(token, stack))
                {
                    stack.Push(new LogicalOperator(token));
                }
                else if (IsOperator(token, stack))
                {
                    stack.Push(new ComparisonOperator(token));
                }
                else if (IsLeftOperand(token, stack))
                {
                    stack.Push(new ParameterExpression((token ?? "").Trim()));
                }
                else if (IsRightOperand(token, stack))
                {
                    // Any token that follows a comparison operator is taken as the value, whatever
                    // its text.
                    string tokenValue = token.Trim();
                    ComparisonOperator op = stack.Pop() as ComparisonOperator;
                    ParameterExpression param = stack.Pop() as ParameterExpression;
                    ConstantExpression co = new ConstantExpression(GetOriginalTokenValue(tokenValue, parseQuotedStringsColl));
                    Expression expr = GetExpression(param, op, co);

                    // Terms are joined left to right as soon as each one is complete, with no
                    // precedence between && and ||. For example, "a=1 || b=2 && c=3" becomes ((a=1
                    // || b=2) && c=3).
                    if (stack.Count > 0 && stack.Peek() is LogicalOperator)
                    {
                        LogicalOperator logOp = stack.Pop() as LogicalOperator;
                        BinaryExpression leftExpr = stack.Pop() as BinaryExpression;
                        expr = GetLogicalExpression(leftExpr, logOp, expr as BinaryExpression);
                    }

                    stack.Push(expr);
                }
            }

            // The cast gives null when the top item is not an Expression.
            return stack.Pop() as Expression;
        }

        /// <summary>
        /// Determines whether [is quote] [the specified ch].
        /// </summary>
        /// <param name="ch">The ch.</param>
        /// <returns>
        ///   <c>true</c> if [is quote] [the specified ch]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsQuote(char ch)
        {
            return ch == '»';
        }

        /// <summary>
        /// Peek back to the original token.
        /// </summary>
        /// <param name="tokenValue">The token value.</param>
        /// <param name="quotedStringPlaceHodlerColl">The quoted string place hodler coll.</param>
        /// <returns>The original tokenvalue if found otherwise return same.</returns>
        private string GetOriginalTokenValue(string tokenValue, Dictionary<string, string> quotedStringPlaceHodlerColl)
        {
            // The token was trimmed before this lookup so that it matches the key. Trim removes
            // every leading and trailing '»', not just one.
            if (quotedStringPlaceHodlerColl.ContainsKey(tokenValue)) return quotedStringPlaceHodlerColl[tokenValue].Trim('»');

            return tokenValue;
        }

        /// <summary>
        /// Preprocesses the quoted strings.
        /// </summary>
        /// <param name="szExpr">The expression.</param>
        /// <param name="quotedStrings">The quoted strings.</param>
        /// <returns>A preprocessed expression.</returns>
        private string PreProcessQuotedStrings(string szExpr, Dictionary<string, string> quotedStrings)
        {
            if (string.IsNullOrEmpty(szExpr)) return szExpr;

            // Quotes are paired in order from left to right. There is no escape, so a quoted value
            // can never contain '»' itself.
            for (int i = 0; i < szExpr.Length; i++)
            {
                if (IsQuote(szExpr[i]))
                {
                    int j = i + 1;

                    while (j < szExpr.Length && !IsQuote(szExpr[j]))
                    {
                        j++;
                    }

                    // An opening '»' without a closing one is rejected.
                    if (j >= szExpr.Length) throw new InvalidOperationException("Expression parsing error. Invalid quoted string encountered.");

                    string quotedString = szExpr.Substring(i, (j - i + 1));
                    // GUID text in "N" format is 32 hex digits, so it cannot contain a space,
                    // quote or parenthesis.
                    string tokenString = Guid.NewGuid().ToString("N");

                    quotedStrings.Add(tokenString, quotedString);
                    // Continue scanning after the closing quote.
                    i = j;
                }
            }

            foreach (string key in quotedStrings.Keys)
            {
                string quotedString = quotedStrings[key];
                string token = key;

                // Replace substitutes every occurrence. When the same quoted text appears twice,
                // the first key takes both places; the other key stays in the dictionary unused
                // and maps to the same text.
                szExpr = szExpr.Replace(quotedString, token);
            }

            return szExpr;
        }

        /// <summary>
        /// Gets the logical expression.
        /// </summary>
        /// <param name="leftExpr">The left expr.</param>
        /// <param name="logicalExpr">The logical expr.</param>
        /// <param name="binaryExpression">The binary expression.</param>
        /// <returns>Relative binary logical expression based on the operator input.</returns>
        private Expression GetLogicalExpression(BinaryExpression leftExpr, LogicalOperator logicalExpr, BinaryExpression binaryExpression)
        {
            // A logical operator missing one side collapses to the side that is present.
            if (leftExpr == null) return binaryExpression;
            if (binaryExpression == null) return leftExpr;

            if (logicalExpr.Value == "&&") return Expression.And(leftExpr, binaryExpression);
            if (logicalExpr.Value == "||") return Expression.Or(leftExpr, binaryExpression);

            throw new NotSupportedException("Unknown or not supported logical operator detected.");
        }

        /// <summary>
        /// Determines whether the specified token is logical operator.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="stack">The stack.</param>
        /// <returns>
        ///   <c>true</c> if the specified token is logical operator; otherwise, <c>false</c>.
        /// </returns>
        private bool IsLogicalOperator(string token, Stack stack)
        {
            // Only the symbols are accepted here, which is why the words are rewritten to && and
            // || earlier.
            token = token.ToUpper();
            return (token == "&&" || token == "||");
        }

        /// <summary>
        /// Gets the expression.
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <param name="cop">The cop.</param>
        /// <param name="co">The co.</param>
        /// <returns>A binary logical expression.</returns>
        private Expression GetExpression(ParameterExpression param, ComparisonOperator cop, ConstantExpression co)
        {
            if (cop.Value == "=") return Expression.Equal(param, co);
            if (cop.Value == "!=") return Expression.NotEqual(param, co);
            if (cop.Value == ">") return Expression.GreaterThan(param, co);
            if (cop.Value == ">=") return Expression.GreaterThanOrEqual(param, co);
            if (cop.Value == "<") return Expression.LessThan(param, co);
            if (cop.Value == "<=") return Expression.LessThanOrEqual(param, co);
            if (cop.Value == "~") return Expression.Contains(param, co);
            if (cop.Value == "!~") return Expression.NotContains(param, co);
            if (cop.Value == "@") return Expression.StartsWith(param, co);
            if (cop.Value == "!@") return Expression.NotStartsWith(param, co);
            if (cop.Value == "ø") return Expression.ContainsExact(param, co);
            if (cop.Value == "!ø") return Expression.NotContainsExact(param, co);

            // "π" and "!π" discard the right-hand value and compare against null. A value token
            // must still follow the operator for this branch to be reached.
            if (cop.Value == "π")
            {
                co.Value = null;
                return Expression.Equal(param, co);
            }

            if (cop.Value == "!π")
            {
                co.Value = null;
                return Expression.NotEqual(param, co);
            }

            // "$" passes the parameter name and the value as a string, not as a binary expression.
            if (cop.Value == "$") return Expression.AreaAncestor(param.Name, co.Value as String);

            throw new NotSupportedException("Unknown or not supported operator detected.");
        }

        /// <summary>
        /// Determines whether the specified token is right operand.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="stack">The stack.</param>
        /// <returns>
        ///   <c>true</c> if the specified token is right operand; otherwise, <c>false</c>.
        /// </returns>
        private bool IsRightOperand(string token, Stack stack)
        {
            if (stack.Count == 0) return false;

            if (stack.Peek() is ComparisonOperator) return true;

            return false;
        }

        /// <summary>
        /// Determines whether the specified token is left operand.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="stack">The stack.</param>
        /// <returns>
        ///   <c>true</c> if the specified token is left operand; otherwise, <c>false</c>.
        /// </returns>
        private bool IsLeftOperand(string token, Stack stack)
        {
            if (stack.Count == 0) return true;

            object o = stack.Peek();

            if (o is string && (o as string) == "(") return true;
            if (o is LogicalOperator) return true;

            return false;
        }

        /// <summary>
        /// Determines whether the specified token is operator.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="stack">The stack.</param>
        /// <returns>
        ///   <c>true</c> if the specified token is operator; otherwise, <c>false</c>.
        /// </returns>
        private bool IsOperator(string token, Stack stack)
        {
            bool lIsOperator = (token == "="
                || token == "!="
                || token == ">"
                || token == "<"
                || token == ">="
                || token == "<="
                || token == "~"
                || token == "!~"
                || token == "@"
                || token == "!@"
                || token == "$"
                || token == "π"
                || token == "!π"
                || token == "ø"
                || token == "!ø" // Wildcard
                );

            // An operator symbol counts only directly after a parameter. In any other position the
            // token falls through to the operand checks.
            return lIsOperator && stack.Peek() is ParameterExpression;
        }
    }
}
