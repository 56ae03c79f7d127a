/*
 * Extension that shifts a DateTime by a minute offset and formats it with the current thread's
 * culture, keeping the unshifted value if the shift throws.
 */
using System;
using System.Threading;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.DataExport
{
    public static class EXTUTIL
    {
        public static string GetJsonShortDateString(this DateTime utcTime, int minOffset)
        {
            try
            {
                utcTime = utcTime.AddMinutes(minOffset);
            }
            catch
            {

            }
            return utcTime.ToString(Thread.CurrentThread.CurrentCulture);
        }
    }
}
