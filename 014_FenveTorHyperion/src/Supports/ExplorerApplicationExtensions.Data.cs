namespace FenveTor.Hyperion.Supports
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions;
    using FenveTor.Hyperion.Business.WebCache;

    /// <summary>
    /// The client form of property names, the grid values of items, and the sorting and area
    /// scope of grid queries.
    /// </summary>
    public static partial class ExplorerApplicationExtensions
    {
        /// <summary>The client form of a server property name.</summary>
        public static string ToClientPresentation(this string serverText)
        {
            return serverText?.Replace(".", ClientDotToken);
        }

        /// <summary>A byte count as the client shows it ("1.5 KB", "_" for none).</summary>
        public static string ToSizeString(this long size)
        {
            return FenveTor.EnterpriseService.Contracts.DataContracts.Notifications.DiagnosticsInfo.ToSizeString(size);
        }

        /// <summary>The value as a quoted JSON string (see <see cref="Json.ToJsonString"/>).</summary>
        public static string ToJsonString(this string value)
        {
            return Json.ToJsonString(value);
        }

        /// <summary>The value as a JSON string, quoted or not (see <see cref="Json.ToJsonString"/>).</summary>
        public static string ToJsonString(this string value, bool quoted)
        {
            return Json.ToJsonString(value, quoted);
        }

        /// <summary>
        /// The grid values of the requested properties the document carries, keyed by the
        /// requested names (see <see cref="FormatPropertyValue"/>).
        /// </summary>
        public static IDictionary<string, object> CreateDocumentPropertyBag(this Document document, List<string> propertyNames, List<PropertyDefinition> propertyDefinitions)
        {
            return CreatePropertyBag(document, propertyNames, propertyDefinitions);
        }

        /// <summary>The grid values of the requested properties the object tag carries.</summary>
        public static IDictionary<string, object> CreateObjectTagPropertyBag(this ObjectTag objectTag, List<string> propertyNames, List<PropertyDefinition> propertyDefinitions)
        {
            return CreatePropertyBag(objectTag, propertyNames, propertyDefinitions);
        }

        private static IDictionary<string, object> CreatePropertyBag(ItemBase item, List<string> propertyNames, List<PropertyDefinition> propertyDefinitions)
        {
            var bag = new Dictionary<string, object>();
            foreach (var name in propertyNames ?? new List<string>())
            {
                var property = item.Properties.FirstOrDefault(p => name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                if (property == null || bag.ContainsKey(name))
                    continue;
                var definition = propertyDefinitions?.FirstOrDefault(d => name.Equals(d.Name, StringComparison.OrdinalIgnoreCase));
                bag[name] = FormatPropertyValue(property.Value, definition);
            }
            return bag;
        }

        /// <summary>
        /// A property value as the grid shows it: dates as local short dates, booleans in the
        /// current culture, lists joined with "|", decimals rounded to the definition's
        /// precision; other values as they are.
        /// </summary>
        public static object FormatPropertyValue(object value, PropertyDefinition definition)
        {
            if (value is DateTime)
                return Json.ConvertToLocalTime((DateTime)value).GetJsonShortDateString();
            if (value is bool)
                return ((bool)value).ToString(Thread.CurrentThread.CurrentCulture);
            if (value is decimal && definition != null && definition.ValuePrecision.HasValue && definition.ValuePrecision.Value > 0)
                return Math.Round((decimal)value, definition.ValuePrecision.Value, MidpointRounding.AwayFromZero);
            if (value is IEnumerable && !(value is string))
                return string.Join("|", ((IEnumerable)value).Cast<object>().Select(v => v?.ToString() + string.Empty));
            return value;
        }

        /// <summary>
        /// Makes the property the first sort key (ascending unless the definition already sorts
        /// on it), keeping the other keys in their order after it: rows are grouped by it.
        /// </summary>
        public static void EnsurePrioritySorting(this string propertyName, SortDefinition sortDefinition)
        {
            var item = sortDefinition.SortItems.FirstOrDefault(p => propertyName.Equals(p.PropertyName, StringComparison.OrdinalIgnoreCase));
            if (item != null)
                sortDefinition.SortItems.Remove(item);
            else
                item = new SortItem { PropertyName = propertyName, Order = SortOrder.Ascending };
            sortDefinition.SortItems.Insert(0, item);
        }

        /// <summary>
        /// Limits the filter to an area unless it already names one (an AreaAncestor
        /// condition): to the scope the client sent (expression text in client form), else to
        /// the view's default scope area. The result is the filter ANDed with that condition.
        /// </summary>
        public static Expression CheckForAreaScopePresence(this Expression expression, string scopePrecondition, ViewLayout view)
        {
            if (HasAreaScope(expression))
                return expression;

            Expression scope = null;
            if (!string.IsNullOrWhiteSpace(scopePrecondition))
                Expression.TryParse(scopePrecondition.ToServerPresentation(), out scope);
            if (scope == null && view != null && !string.IsNullOrEmpty(view.GetDefaultScopeAreaID()))
                scope = Expression.AreaAncestor(SystemProperty.Area.ToString(), view.GetDefaultScopeAreaID());

            if (scope == null)
                return expression;
            return expression == null ? scope : Expression.And(expression, scope);
        }

        private static bool HasAreaScope(Expression expression)
        {
            var binary = expression as BinaryExpression;
            if (binary == null)
                return false;
            return binary.NodeType == ExpressionType.AreaAncestor || HasAreaScope(binary.Left) || HasAreaScope(binary.Right);
        }
    }
}
