using System;
using System.Collections.Generic;
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Domain.Models;

namespace IXMEFEN.MeridianEdm.Web.Api.Services
{
    /// <summary>
    /// Turns filter expressions into property values by property id: "property=value" matches the
    /// value, "property~value" matches values containing it. An expression without a property id
    /// or operator, or a property given twice, is refused (400). No expressions give no filter.
    /// </summary>
    public class PropertyExpressionValidator : IPropertyExpressionValidator
    {
        private readonly ILocalizedValuesProvider _localization;

        public PropertyExpressionValidator(ILocalizedValuesProvider localization)
        {
            _localization = localization;
        }

        public IDictionary<string, ExpressionValue> ValidateExpression(string[] expression)
        {
            var result = new Dictionary<string, ExpressionValue>(StringComparer.OrdinalIgnoreCase);
            if (expression == null)
                return result;

            foreach (var item in expression)
            {
                var at = item == null ? -1 : item.IndexOfAny(new[] { '=', '~' });
                if (at <= 0)
                    throw new ArgumentException(string.Format(_localization.GetString("Error_ArgumentExpressionNotValid"), item));

                var propertyId = item.Substring(0, at).Trim();
                if (propertyId.Length == 0 || result.ContainsKey(propertyId))
                    throw new ArgumentException(string.Format(_localization.GetString("Error_ArgumentExpressionNotValid"), item));

                result.Add(propertyId, new ExpressionValue
                {
                    Value = item.Substring(at + 1),
                    Operator = item[at] == '~' ? ExpressionOperator.Contains : ExpressionOperator.Equals
                });
            }
            return result;
        }
    }
}
