/*
 * Contract for localized text. GetString takes a resource name, as RepositoryViewFactory does with
 * its error keys; each method has an overload that takes an explicit culture.
 */
using System.Globalization;

namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    public interface ILocalizedValuesProvider
    {
        string Localize(string value);
        string GetString(string name);
        string Localize(string value, CultureInfo culture);
        string GetString(string name, CultureInfo culture);
    }
}
