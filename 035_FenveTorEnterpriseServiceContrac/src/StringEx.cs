/*
 * Internal string helpers: a whitespace check built on Trim, and JSON extension methods that
 * create a new JavaScriptSerializer for each call.
 */
namespace FenveTor.EnterpriseService.Contracts
{
    using System;
    using System.Web.Script.Serialization;

    internal static class StringEx
    {
        public static bool IsNullOrWhiteSpace(string value)
        {
            return string.IsNullOrEmpty(value) || value.Trim().Length == 0;
        }

        public static string JsonSerialize(this object data)
        {
            var serializer = new JavaScriptSerializer();
            return serializer.Serialize(data);
        }

        public static TPayload JsonDeserialize<TPayload>(this string json)
        {
            var serializer = new JavaScriptSerializer();
            // Null text yields the type's default value, such as null or 0, instead of being
            // passed to the serializer.
            return json == null ? default(TPayload) : serializer.Deserialize<TPayload>(json);
        }
    }
}
