namespace FenveTor.Hyperion.Supports
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;

    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions.Extensions.WaterFallSearch;
    using FenveTor.Hyperion.Business.WebCache;
    using FenveTor.Hyperion.LocalDtos;

    /// <summary>
    /// The filters of grid queries (ExplorerData): the values the client sends in them, the
    /// waterfall search blocks, and the grid values of areas.
    /// </summary>
    public static partial class ExplorerApplicationExtensions
    {
        /// <summary>
        /// Turns the values the property browser (value tree) and the grid send for "no value"
        /// in the filter into what the server compares with, in place: Json.NullValue becomes null
        /// (IS NULL) and Json.EmptyStringValue the empty string (markers matched ignoring case).
        /// </summary>
        public static void HandlePropertyBrowsingPreCondition(this ViewLayout view, Expression expression)
        {
            var binary = expression as BinaryExpression;
            if (binary == null)
                return;
            if (binary.Left is ParameterExpression && !(binary.Right is DynamicConstantExpression))
                ReadNoValueMarker(binary.Right as ConstantExpression);
            HandlePropertyBrowsingPreCondition(view, binary.Left);
            HandlePropertyBrowsingPreCondition(view, binary.Right);
        }

        /// <summary>Json.NullValue becomes null, Json.EmptyStringValue the empty string; true when it was one of them.</summary>
        private static bool ReadNoValueMarker(ConstantExpression constant)
        {
            var text = constant?.Value as string;
            if (text == null)
                return false;
            if (text.Equals(Json.NullValue, StringComparison.OrdinalIgnoreCase))
                constant.Value = null;
            else if (text.Equals(Json.EmptyStringValue, StringComparison.OrdinalIgnoreCase))
                constant.Value = string.Empty;
            else
                return false;
            return true;
        }

        /// <summary>
        /// Gives the text values of the filter's conditions the type of their property, in place,
        /// as the server compares them: dates (in the current culture, as the grid shows them),
        /// numbers and booleans; the no-value markers of the column filters' value lists (see
        /// HandlePropertyBrowsingPreCondition) become null and the empty string. A value that does
        /// not read as its type, and a property without a definition, stay as they are.
        /// </summary>
        public static void AdjustExpression(Expression expression, List<PropertyDefinition> propertyDefinitions)
        {
            var binary = expression as BinaryExpression;
            if (binary == null || propertyDefinitions == null)
                return;
            var parameter = binary.Left as ParameterExpression;
            var constant = binary.Right as ConstantExpression;
            var text = constant?.Value as string;
            if (parameter != null && text != null && !(constant is DynamicConstantExpression) && !ReadNoValueMarker(constant))
            {
                var definition = propertyDefinitions.FirstOrDefault(d => string.Equals(d.Name, parameter.Name, StringComparison.OrdinalIgnoreCase));
                object value;
                if (definition != null && TryConvert(text, definition.DataType, out value))
                    constant.Value = value;
            }
            AdjustExpression(binary.Left, propertyDefinitions);
            AdjustExpression(binary.Right, propertyDefinitions);
        }

        private static bool TryConvert(string text, DataType dataType, out object value)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            value = null;
            switch (dataType)
            {
                case DataType.DateTime:
                    DateTime date;
                    if (!DateTime.TryParse(text, culture, DateTimeStyles.AssumeLocal, out date))
                        return false;
                    value = date;
                    return true;
                case DataType.Integer:
                    int integer;
                    if (!int.TryParse(text, NumberStyles.Integer, culture, out integer))
                        return false;
                    value = integer;
                    return true;
                case DataType.LongInteger:
                    long longInteger;
                    if (!long.TryParse(text, NumberStyles.Integer, culture, out longInteger))
                        return false;
                    value = longInteger;
                    return true;
                case DataType.Decimal:
                    decimal number;
                    if (!decimal.TryParse(text, NumberStyles.Number, culture, out number))
                        return false;
                    value = number;
                    return true;
                case DataType.Double:
                    double real;
                    if (!double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, culture, out real))
                        return false;
                    value = real;
                    return true;
                case DataType.Boolean:
                    bool flag;
                    if (!bool.TryParse(text, out flag))
                        return false;
                    value = flag;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The waterfall search steps of the client's blocks, in their order (null for none):
        /// each block's filter (client form) parsed, its category (an ExpressionCategory name,
        /// ignoring case; Document when it names none) and reference type. The filter is read
        /// with the property browser's values (see HandlePropertyBrowsingPreCondition) against
        /// the given layout of the step's mode (document or object tag), else the first.
        /// </summary>
        public static List<WaterFallExpression> ProcessWaterfallSearch(List<ViewLayout> layouts, List<WaterFallBlock> blocks)
        {
            if (blocks == null)
                return null;

            var result = new List<WaterFallExpression>();
            foreach (var block in blocks)
            {
                ExpressionCategory category;
                if (!Enum.TryParse(block.Category, true, out category))
                    category = ExpressionCategory.Document;

                Expression filter = null;
                if (!string.IsNullOrWhiteSpace(block.Fitler))
                    Expression.TryParse(block.Fitler.ToServerPresentation(), out filter);

                var item = new WaterFallExpression { Category = category, Filter = filter, ReferenceTypeName = block.ReferenceTypeName };
                var mode = item.IsDocumentMode ? BusinessObjectCategory.Document : BusinessObjectCategory.ObjectTag;
                var layout = layouts?.FirstOrDefault(l => l != null && l.Mode == mode) ?? layouts?.FirstOrDefault();
                layout.HandlePropertyBrowsingPreCondition(filter);
                result.Add(item);
            }
            return result;
        }

        /// <summary>The grid values of the requested properties the area carries.</summary>
        public static IDictionary<string, object> CreateAreaPropertyBag(this Area area, List<string> propertyNames, List<PropertyDefinition> propertyDefinitions)
        {
            return CreatePropertyBag(area, propertyNames, propertyDefinitions);
        }
    }
}
