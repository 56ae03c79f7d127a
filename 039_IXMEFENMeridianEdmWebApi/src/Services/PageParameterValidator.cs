/*
 * Turns the optional offset and limit of a list request into plain ints. The default and maximum
 * limit come from IWebConfig, and the error texts from ILocalizedValuesProvider, both read on each
 * call. The two methods share no state and can be called in either order.
 */
using System;
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Web.Api.Configuration;

namespace IXMEFEN.MeridianEdm.Web.Api.Services
{
    /// <summary>
    /// Paging of list requests: no offset starts at 0, no limit takes PageDefaultLimit; a negative
    /// offset, or a limit below 1 or above PageMaxLimit, is refused (400).
    /// </summary>
    public class PageParameterValidator : IPageParameterValidator
    {
        private readonly IWebConfig _webConfig;
        private readonly ILocalizedValuesProvider _localization;

        public PageParameterValidator(IWebConfig webConfig, ILocalizedValuesProvider localization)
        {
            _webConfig = webConfig;
            _localization = localization;
        }

        public int ValidateOffset(int? offset)
        {
            if (offset == null)
                return 0;
            if (offset < 0)
                throw new ArgumentException(string.Format(_localization.GetString("Error_ArgumentPageOffsetNotValid"), offset));
            return offset.Value;
        }

        public int ValidateLimit(int? limit)
        {
            // The configured default is returned unchecked, so it is not held to the
            // 1..PageMaxLimit range.
            if (limit == null)
                return _webConfig.PageDefaultLimit;
            // With PageMaxLimit 100, limits 0 and 101 throw while 1 and 100 pass. The rejected
            // value is the format argument.
            if (limit < 1 || limit > _webConfig.PageMaxLimit)
                throw new ArgumentException(string.Format(_localization.GetString("Error_ArgumentPageLimitNotValid"), limit));
            return limit.Value;
        }
    }
}
