/*
 * Turns one HTTP byte-range item into inclusive start and end offsets for content of totalLength
 * bytes.
 */
using System.Net.Http.Headers;

namespace IXMEFEN.MeridianEdm.Domain.Extensions
{
    public static class RangeItemHeaderValueExtensions
    {
        public static void GetByteRangeValues(this RangeItemHeaderValue range, long totalLength, out long start, out long end)
        {
            if (range.From.HasValue)
            {
                start = range.From.Value;
                if (range.To.HasValue)
                {
                    end = range.To.Value;
                }
                else
                {
                    // An open-ended range such as "500-" runs to the last byte: with 2000 bytes,
                    // end is 1999.
                    end = totalLength - 1;
                }
            }
            else
            {
                end = totalLength - 1;
                if (range.To.HasValue)
                {
                    // A suffix range such as "-500" means the last 500 bytes: with 2000 bytes,
                    // start is 1500 and end 1999.
                    start = totalLength - range.To.Value;
                }
                else
                {
                    start = 0;
                }
            }
        }
    }
}
