using System;
using System.Linq;
using System.Text;

namespace FenveTor.SiteCache.Models.Support
{
    /// <summary>
    /// functions to convert datetime to meridian context (yyddmm hhmmss) and vice versa
    /// </summary>
    public static class MeridianContext
    {
        /// <summary>
        /// custom attribute stores modification date - hex format
        /// </summary>
        public const string BCLastModified = "BCLastModified";

        /// <summary>
        /// custom attribute: cache client user name - login
        /// </summary>
        public const string BCSiteCacheUser = "BCSiteCacheUser";

        /// <summary>
        /// custom attribute: Site Cache request id
        /// </summary>
        public const string BCRequestID = "BCRequestID";

		/// <summary>
		/// converts CTX hex string to DateTime
		/// </summary>
		/// <param name="meridianContext">Hex string received from WA</param>
		/// <returns>DateTime with Kind set to UTC</returns>
		public static DateTime FromHex(string meridianContext)
        {
            // The input needs at least 16 hex digits: the first 8 go to the low dword and the next
            // 8 to the high dword. A shorter string throws from Substring, and a non-hex digit
            // throws FormatException.
            var high = Convert.ToUInt32(meridianContext.Substring(0, 8), 16);
            var low = Convert.ToUInt32(meridianContext.Substring(8, 8), 16);
            // Each dword's bytes go in the machine's byte order, and the 8 bytes then form an OLE
            // Automation date double. ToHex must produce the same layout for a round trip.
            return DateTime.SpecifyKind(DateTime.FromOADate(BitConverter.ToDouble(BitConverter.GetBytes(high).Concat(BitConverter.GetBytes(low)).ToArray(), 0)), DateTimeKind.Utc);
        }
        /// <summary>
        /// converts C2P DateTime to hex string
        /// </summary>
        /// <param name="dateTime">DateTime from C2P</param>
        /// <returns></returns>
        public static string ToHex(DateTime? dateTime)
        {
            // A null dateTime is written as the current UTC time. ToOADate stores time to the
            // millisecond only, so some precision is lost.
            var tmp = BitConverter.GetBytes((dateTime ?? DateTime.UtcNow).ToOADate());
            // The two uint halves of the double's bytes are written as "X8X8", 16 uppercase hex
            // digits that FromHex reads back in the same order.
            return string.Format("{0:X8}{1:X8}", BitConverter.ToUInt32(tmp, 0), BitConverter.ToUInt32(tmp, 4));
        }
        /// <summary>
        /// converts BCTX hex string to DateTime
        /// NOTE : The returned DateTime.Kind is always UTC.
        /// </summary>
        /// <param name="meridianBContext">Hex string received from WA</param>
        /// <returns></returns>
        public static DateTime FromBContext(string meridianBContext)
        {
            // This only makes an 8-byte buffer the size of a double. Its zero contents are all
            // overwritten.
            var tmp = BitConverter.GetBytes(0.0);
            for (int i = 0, sz = tmp.Length; i < sz; i++)
            {
                // Character 0 is a prefix (ToBContext writes "B") and is skipped. Byte i comes
                // from characters 1+2i and 2+2i, so the string needs at least 17 characters.
                tmp[i] = Convert.ToByte(meridianBContext.Substring(1 + i * 2, 2), 16);
            }
            return DateTime.SpecifyKind(DateTime.FromOADate(BitConverter.ToDouble(tmp, 0)), DateTimeKind.Utc);
        }
        /// <summary>
        /// converts C2P C2P DateTime DateTime format to BCTX hex string
        /// </summary>
        /// <param name="dateTime">DateTime from C2P</param>
        /// <returns></returns>
        public static string ToBContext(DateTime? dateTime)
        {
            // Unlike ToHex, the double's raw bytes are written one at a time in memory order, with
            // no dword grouping.
            var tmp = BitConverter.GetBytes((dateTime ?? DateTime.UtcNow).ToOADate());
            // The "B" prefix is what FromBContext skips. The result is always 17 characters long.
            var sb = new StringBuilder("B");
            foreach (var b in tmp)
                sb.AppendFormat("{0:X2}", b);
            return sb.ToString();
        }
        /// <summary>
        /// checks if hex string representation is equal to DateTime
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="hex"></param>
        /// <returns></returns>
        public static bool EqualsToHex(DateTime dt, string hex)
        {
            // FromHex throws if hex is malformed, so the string comparison below never runs for
            // bad input.
            if (dt == FromHex(hex))
                return true;
            // The string comparison ignores case, so lowercase hex from a client still matches. It
            // also catches values that differ only below OA-date precision when compared as
            // DateTime.
            if (ToHex(dt).Equals(hex, StringComparison.InvariantCultureIgnoreCase))
                return true;
            return false;
        }
        /// <summary>
		/// Retruns a DateTimeOffset that is rounded up to a multiple of 2 seconds.
		/// This is required when synchronizing with .NET and JavaScript because .NET's DateTimeOffset 
		/// includes higher precision for milliseconds as well as nano-seconds, while Javascript's Date 
		/// type (and thus JSON) counts only in millisecond precision, and thus cannot represent nano-seconds. 
		/// </summary>
		/// <param name="Org">The original DateTimeOffset</param>
		/// <returns>A the same DateTimeOffset but rounded upwards to a full 2nd</returns>
		public static DateTimeOffset Round2Sec(DateTimeOffset Org)
        {
            // Milliseconds since the Unix epoch, so any precision below a millisecond is dropped
            // first.
            var ms = Org.ToUnixTimeMilliseconds();
            var secs = ms / 2000;
            // Rounds up to the next multiple of 2000 ms. For example, 5001 ms becomes 6000 and
            // 4000 stays 4000. A result from a negative value before the epoch rounds toward zero
            // instead.
            if (ms % 2000 != 0)
                secs++;
            return DateTimeOffset.FromUnixTimeMilliseconds(secs * 2000);
        }
    }
}
