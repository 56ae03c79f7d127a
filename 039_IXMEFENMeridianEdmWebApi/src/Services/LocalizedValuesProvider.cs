/*
 * Looks up resource strings for a culture and swaps null or empty values for localized placeholder
 * text. The overloads without a culture pass null, and GetString then falls back to the user
 * culture from the enterprise service provider.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using IXMEFEN.MeridianEdm.Domain.Facades;

namespace IXMEFEN.MeridianEdm.Web.Api.Services
{
    [ExcludeFromCodeCoverage]
    public class LocalizedValuesProvider : ILocalizedValuesProvider
    {
        private readonly IEnterpriseServiceProvider _services;

        public LocalizedValuesProvider(IEnterpriseServiceProvider services)
        {
            _services = services;
        }

        public string Localize(string value)
        {
            return Localize(value, null);
        }

        public string GetString(string name)
        {
            return GetString(name, null);
        }

        /// <summary>
        /// Null and empty values get placeholder strings looked up with a null culture, so they
        /// follow the user culture. Any other value is returned unchanged.
        /// </summary>
        public string Localize(string value, CultureInfo culture)
        {
            if (value == null)
            {
                return GetString("PropertyNullValue", null);
            }

            if (value == string.Empty)
            {
                return GetString("PropertyEmptyValue", null);
            }

            return value;
        }

        public string GetString(string name, CultureInfo culture)
        {
            var result = culture ?? _services.GetUserCulture();
            var message = Resources.Strings.ResourceManager.GetString(name, result);

            // An unknown key comes back as itself, so "Error_X" with no resource returns
            // "Error_X".
            return message ?? name;
        }
    }
}
