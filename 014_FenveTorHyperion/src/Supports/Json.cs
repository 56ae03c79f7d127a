namespace FenveTor.Hyperion.Supports
{
    using System;
    using System.Globalization;
    using System.Web;

    using Newtonsoft.Json;

    /// <summary>
    /// Helpers for the JSON that the web client and this application exchange.
    /// </summary>
    public static class Json
    {
        /// <summary>The marker the client sends and receives for a null value.</summary>
        public const string NullValue = "__BC_NULL__";

        /// <summary>The marker the client sends and receives for an empty string (kept apart from null).</summary>
        public const string EmptyStringValue = "__BC_EMPTY__";

        /// <summary>A new identifier for client-side objects (grids, nodes).</summary>
        public static string UniqueString => Guid.NewGuid().ToString("N");

        /// <summary>The value as the content of a JavaScript string literal (quotes and escapes).</summary>
        public static string ToJsonString(string value, bool quoted = true)
        {
            var json = JsonConvert.ToString(value ?? string.Empty);
            return quoted ? json : json.Substring(1, json.Length - 2);
        }

        public static string ToJsStringValue(this bool value) => value ? "true" : "false";

        /// <summary>A property name or value as the client reads it: null and empty become their markers.</summary>
        public static string FormatJsonPropertyValue(string value)
        {
            if (value == null)
                return NullValue;
            return value.Length == 0 ? EmptyStringValue : HttpUtility.JavaScriptStringEncode(value);
        }

        public static string ToJsonData(object value) => JsonConvert.SerializeObject(value);

        public static string GetJsonShortDateString(this DateTime value) => value.ToString("d", CultureInfo.CurrentCulture);

        /// <summary>A UTC time of the server as local time (unspecified kinds are taken as UTC).</summary>
        public static DateTime ConvertToLocalTime(DateTime value)
        {
            if (value == DateTime.MinValue || value == DateTime.MaxValue || value.Kind == DateTimeKind.Local)
                return value;
            return DateTime.SpecifyKind(value, DateTimeKind.Utc).ToLocalTime();
        }

        public static DateTime? ConvertToLocalTime(this DateTime? value) => value.HasValue ? ConvertToLocalTime(value.Value) : (DateTime?)null;
    }
}
