/*
 * Turns user expressions that refer to metadata as {Name} tokens into text the expression engine
 * can compile. Both public methods rewrite each token into an identifier through
 * ConvertValidExpressionName, bind that identifier as a variable in an ExpressionContext, then
 * compile and evaluate. ValidateExpression binds typed defaults from GetDefaultValue and checks
 * the result type with EnsureTypeSafety. EvaluateExpression first rejects tokens with no matching
 * source property, then binds real values through GetSafeValue and wraps the result in a
 * DmsMetaData for the target definition.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.ExpressionEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace FenveTor.EnterpriseService.Common.Supports
{
    public class MapExpressionUtils
    {
        /// <summary>
        /// Validate Expression on data source metadata collection
        /// </summary>
        /// <param name="sourceMetadataColl"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static ExpressionValidationResult ValidateExpression(List<DmsMetaDataDefinition> sourceMetadataColl, string expression, DataType targetPropertyDataType)
        {
            // Validation evaluates the expression once against dummy values, so it checks syntax,
            // references and result type, not behaviour on real data. Any exception, including one
            // from the type-check lookup, ends up as an entry in result.Errors with IsValid false.
            ExpressionValidationResult result = new ExpressionValidationResult();
            try
            {
                string userExpression = expression;
                ExpressionContext expressionContext = new ExpressionContext();
                foreach (DmsMetaDataDefinition sourceMetadata in sourceMetadataColl)
                {
                    string metadataValidExpressionName = sourceMetadata.ConvertValidExpressionName();
                    string metadataNameToReplace = sourceMetadata.SurroundDisplayName();
                    // Only metadata whose {Name} token occurs in the expression, ignoring case, is
                    // bound. For example, "Unit Price" turns "{unit price}*2" into "Unit_Price*2",
                    // with Unit_Price bound to the Decimal default of 0.
                    if (userExpression.ContainsEx(metadataNameToReplace, StringComparison.OrdinalIgnoreCase))
                    {
                        userExpression = userExpression.ReplaceEx(metadataNameToReplace, metadataValidExpressionName, StringComparison.OrdinalIgnoreCase);
                        object dummyPropertyValue = sourceMetadata.GetDefaultValue();
                        expressionContext.Variables.Add(metadataValidExpressionName, dummyPropertyValue);
                    }
                }

                CompiledExpression compiledExpression = expressionContext.CompileDynamic(userExpression);
                object evaluatedResult = compiledExpression.Evaluate();

                // When the type check fails, it has already set IsValid to false and added its
                // message, so nothing more happens here. On success, Errors is cleared and IsValid
                // is set.
                if (ExpressionEvalExtensions.EnsureTypeSafety(targetPropertyDataType, evaluatedResult, result))
                {
                    result.IsValid = true;
                    result.Errors.Clear();
                }
            }
            catch (Exception ex)
            {
                result.IsValid = false;
                // Engine messages mention the rewritten identifiers, so the _COMMA_, _PUNT_ and
                // _STAR_ tokens are turned back into their characters. A space mapped to '_'
                // cannot be told apart from a real underscore, so it stays '_'.
                string validationMessage = ex.Message.Replace("_COMMA_", ",").Replace("_PUNT_", ".").Replace("_STAR_", "*"); ;
                result.Errors.Add(validationMessage);
            }

            return result;
        }

        /// <summary>
        /// Evaluate expression on source properties and returns the result as DMD
        /// </summary>
        /// <param name="sourceProperties"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static DmsMetaData EvaluateExpression(List<DmsMetaData> sourceProperties, string expression, DmsMetaDataDefinition targetMetadataDefinition, Action<string> log = null)
        {
            // Unlike ValidateExpression, failures are not collected: the exception is logged
            // through log when one is given and then rethrown.
            try
            {
                string userExpression = expression;
                ExpressionContext expressionContext = new ExpressionContext();

                // Throw an error if the source metadata is not found in source metadata collection
                Regex sourcePropertyNameRegex = new Regex("{(?<sourcePropertyName>[^\\{\\}]+)}");
                // The pattern matches a brace pair with at least one non-brace character between
                // the braces; e.g. "{Qty}*{Unit Price}" yields "Qty" and "Unit Price". Each name
                // must equal a source property name, ignoring case, or the whole evaluation fails
                // before anything is compiled.
                Match match = sourcePropertyNameRegex.Match(expression);

                while (match.Success)
                {
                    foreach (Capture sourceMetadataNameWithBrackets in match.Groups["sourcePropertyName"].Captures)
                    {
                        string sourcePropertyName = sourceMetadataNameWithBrackets.Value;
                        if (!sourceProperties.Any(s => string.Equals(sourcePropertyName, s.Name, StringComparison.OrdinalIgnoreCase)))
                        {
                            throw new InvalidOperationException(string.Format("Source property \"{0}\" was not found.", sourcePropertyName));
                        }
                    }

                    // move to the next match
                    match = match.NextMatch();
                }

                foreach (DmsMetaData sourceProperty in sourceProperties)
                {
                    string metadataValidExpressionName = sourceProperty.MetaData.ConvertValidExpressionName();
                    // The token is built from sourceProperty.Name, while the identifier comes from
                    // the definition's name through ConvertValidExpressionName.
                    string metadataNameToReplace = "{" + sourceProperty.Name + "}";
                    if (userExpression.ContainsEx(metadataNameToReplace, StringComparison.OrdinalIgnoreCase))
                    {
                        userExpression = userExpression.ReplaceEx(metadataNameToReplace, metadataValidExpressionName, StringComparison.OrdinalIgnoreCase);
                        // Missing values are replaced by typed defaults, so e.g. a null Integer
                        // property evaluates as 0.
                        object metadataValue = sourceProperty.GetSafeValue();
                        expressionContext.Variables.Add(metadataValidExpressionName, metadataValue);
                    }
                }

                // Invariant culture makes numeric literals in the expression parse with '.' as the
                // decimal separator, whatever the thread culture.
                expressionContext.Options.ParseCulture = System.Globalization.CultureInfo.InvariantCulture;
                CompiledExpression compiledExpression = expressionContext.CompileDynamic(userExpression);
                object userPropertyValue = compiledExpression.Evaluate();
                // The result is not type-checked here; it is stored as the engine returned it.
                return new DmsMetaData(targetMetadataDefinition, userPropertyValue);
            }
            catch (Exception ex)
            {
                if (log != null)
                {
                    log(string.Format("An error occured while evaluating user expression in mapping. Error: {0}", ex.Message));
                }

                throw;
            }
        }
    }

    public static class ExpressionEvalExtensions
    {
        internal static bool ContainsEx(this string source, string toCheck, StringComparison comp)
        {
            // Returns true when toCheck occurs anywhere in source under the given comparison.
            return source.IndexOf(toCheck, comp) >= 0;
        }

        internal static string ReplaceEx(this string originalString, string oldValue, string newValue, StringComparison comparisonType)
        {
            // Replaces every occurrence under the given comparison, restarting the search just
            // after the inserted text so that a newValue containing oldValue is not rescanned. For
            // example, "{a}+{A}" with "{a}" replaced by "x", ignoring case, becomes "x+{A}",
            // resumes at index 1, then becomes "x+x".
            int startIndex = 0;
            while (true)
            {
                startIndex = originalString.IndexOf(oldValue, startIndex, comparisonType);

                if (startIndex == -1)
                {
                    break;
                }

                originalString = originalString.Substring(0, startIndex) + newValue + originalString.Substring(startIndex + oldValue.Length);

                startIndex += newValue.Length;
            }

            return originalString;
        }

        internal static bool EnsureTypeSafety(DataType targetDataType, object data, ExpressionValidationResult validationResult)
        {
            // A null result always passes the check.
            if (data != null)
            {
                Type resultType = data.GetType();
                // The map is rebuilt on each call, and a targetDataType missing from it throws
                // KeyNotFoundException.
                var DataTypeToExpectedTypeMap = new Dictionary<DataType, Type[]>();
                DataTypeToExpectedTypeMap.Add(DataType.Boolean, new Type[] { typeof(System.Boolean) });
                DataTypeToExpectedTypeMap.Add(DataType.DateTime, new Type[] { typeof(System.DateTime) });
                DataTypeToExpectedTypeMap.Add(DataType.Decimal, new Type[] { typeof(System.Single), typeof(System.Decimal), typeof(System.Double) });
                DataTypeToExpectedTypeMap.Add(DataType.Double, new Type[] { typeof(System.Single), typeof(System.Decimal), typeof(System.Double) });
                DataTypeToExpectedTypeMap.Add(DataType.Guid, new Type[] { typeof(System.Guid) });
                // Double is accepted for Integer and Long targets, so e.g. an expression yielding
                // 2.5 passes for an Integer target.
                DataTypeToExpectedTypeMap.Add(DataType.Integer, new Type[] { typeof(System.Int32), typeof(System.Int16), typeof(System.Double) });
                DataTypeToExpectedTypeMap.Add(DataType.List, new Type[] { typeof(string), typeof(string[]) });
                DataTypeToExpectedTypeMap.Add(DataType.Long, new Type[] { typeof(System.Int64), typeof(System.Double) });
                DataTypeToExpectedTypeMap.Add(DataType.LongText, new Type[] { typeof(System.String) });
                // String targets accept any of the listed primitive result types.
                DataTypeToExpectedTypeMap.Add(DataType.String, new Type[] { typeof(System.String), typeof(System.Boolean), typeof(System.DateTime), typeof(Single), typeof(Decimal), typeof(System.Double), typeof(System.Guid), typeof(System.Int32), typeof(Int16), typeof(System.Int64) });
                DataTypeToExpectedTypeMap.Add(DataType.Text, new Type[] { typeof(System.String) });

                if (!DataTypeToExpectedTypeMap[targetDataType].Contains(resultType))
                {
                    // The reported type name drops a leading "System.". For example, System.Int64
                    // for an Integer target gives "Invalid data type: 'Int64'! The expression
                    // should return a 'Integer' value."
                    string removedNamespaceText = resultType.ToString();
                    if (removedNamespaceText.StartsWith("System."))
                    {
                        removedNamespaceText = removedNamespaceText.Substring("System.".Length);
                    }

                    validationResult.IsValid = false;
                    validationResult.Errors.Add(string.Format("Invalid data type: '{0}'! The expression should return a '{1}' value.", removedNamespaceText, targetDataType.ToString()));
                    return false;
                }
            }
            return true;
        }

        public static object GetSafeValue(this DmsMetaData dmd)
        {
            object metadataValue = dmd.Value;
            // null, DBNull.Value and Missing.Value all count as missing and fall back to the
            // definition's default.
            if (metadataValue == null || metadataValue == (object)DBNull.Value || metadataValue == Missing.Value)
            {
                metadataValue = dmd.MetaData.GetDefaultValue();
            }
            return metadataValue;
        }

        public static object GetDefaultValue(this DmsMetaDataDefinition metadata)
        {
            object dummyPropertyValue = null;
            switch (metadata.DataType)
            {
                case DataType.Boolean:
                    dummyPropertyValue = false;
                    break;

                case DataType.DateTime:
                    // The DateTime default is the current time, so it differs between calls.
                    dummyPropertyValue = DateTime.Now;
                    break;

                case DataType.Decimal:
                    dummyPropertyValue = decimal.Zero;
                    break;

                case DataType.Double:
                    dummyPropertyValue = 0.0;
                    break;

                case DataType.Guid:
                    dummyPropertyValue = Guid.Empty;
                    break;

                case DataType.Integer:
                    dummyPropertyValue = 0;
                    break;

                case DataType.List:
                    dummyPropertyValue = string.Empty;
                    break;

                case DataType.Long:
                    dummyPropertyValue = 0L;
                    break;

                case DataType.LongText:
                    dummyPropertyValue = string.Empty;
                    break;

                case DataType.String:
                    dummyPropertyValue = string.Empty;
                    break;

                case DataType.Text:
                    dummyPropertyValue = string.Empty;
                    break;
            }

            // A DataType with no case above yields null.
            return dummyPropertyValue;
        }

        public static string ConvertValidExpressionName(this DmsMetaDataDefinition metadata)
        {
            // The result serves as an expression identifier: commas, dots, spaces and asterisks
            // are replaced in list order, and any other character passes through unchanged.
            // ValidateExpression maps the comma, dot and asterisk tokens back in its error
            // messages.
            string validExpressionName = metadata.Name;

            List<SubST<string, string>> invalidCharList = new List<SubST<string, string>>()
            {
                new SubST<String, String>(",", "_COMMA_"),
                new SubST<String, String>(".", "_PUNT_"),
                new SubST<String, String>(" ", "_"),
                new SubST<String, String>("*", "_STAR_")
            };

            foreach (var replaced in invalidCharList)
            {
                validExpressionName = validExpressionName.Replace(replaced.Ch, replaced.Rpl);
            }

            return validExpressionName;
        }

        public static string SurroundDisplayName(this DmsMetaDataDefinition metadata)
        {
            // This brace-wrapped name is the token form written in expressions, and it is what
            // ValidateExpression searches for.
            return "{" + metadata.Name + "}";
        }

    }

}
