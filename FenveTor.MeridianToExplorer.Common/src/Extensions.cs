/*
 * Small helpers for comparing names without regard to case, for treating null and DBNull alike,
 * for trimming values that are strings and for taking items off the front of a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenveTor.MeridianToExplorer.Common
{
    public static class Extensions
    {
        /// <summary>Equal ignoring case; two nulls are equal.</summary>
        public static bool EqualsCi(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsNullOrDbNull(this object value)
        {
            return value == null || value is DBNull;
        }

        public static object DbNullAsNull(this object value)
        {
            return value is DBNull ? null : value;
        }

        public static object TrimIfString(this object value)
        {
            return value is string s ? s.Trim() : value;
        }

        public static object TrimEndIfString(this object value)
        {
            return value is string s ? s.TrimEnd() : value;
        }

        /// <summary>Takes up to count items off the front of the list and returns them.</summary>
        public static List<T> PopRange<T>(this List<T> list, int count)
        {
            // Clamps count to the range 0 through list.Count, so that a negative or oversized
            // count does not throw. For example, a list of 3 with count 5 returns all 3 items and
            // leaves the list empty.
            count = Math.Max(0, Math.Min(count, list.Count));
            var items = list.GetRange(0, count);
            list.RemoveRange(0, count);
            return items;
        }

    }
}
