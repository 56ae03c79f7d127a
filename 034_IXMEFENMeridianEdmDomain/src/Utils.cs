using System;

namespace IXMEFEN.MeridianEdm.Domain
{
    /// <summary>
    /// Small conversions shared by the facades.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Gives the time in UTC; a time of unspecified kind is taken as local time.
        /// </summary>
        public static DateTime ToUniversalTime(DateTime value)
        {
            return value.Kind == DateTimeKind.Utc ? value : value.ToUniversalTime();
        }
    }
}
