/*
 * Rounds a DateTime down to a whole multiple of a span, e.g. 10:00:00.1234567 becomes .123 with
 * one millisecond. Zero spans and MinValue/MaxValue pass through unchanged.
 */
using System;

namespace FenveTor.MeridianServices
{
  internal static class Extension {
    public static DateTime Truncate(this DateTime dateTime, TimeSpan timeSpan) {
      if (timeSpan == TimeSpan.Zero) return dateTime;
      if (dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue) return dateTime; // do not modify "guard" values
      return dateTime.AddTicks(-(dateTime.Ticks % timeSpan.Ticks));
    }
  }
}
