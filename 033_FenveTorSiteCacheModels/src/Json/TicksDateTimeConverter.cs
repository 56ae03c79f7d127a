/*
 * Json.NET converter that stores a DateTime as its raw tick count in a JSON integer and reads it
 * back.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;


namespace FenveTor.SiteCache.Models.Json
{
    public class TicksDateTimeConverter : DateTimeConverterBase
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Any token that is not an integer, including JSON null and date strings, becomes null
            // instead of raising an error.
            if (reader.TokenType != JsonToken.Integer)
            {
                return null;
            }

            // The result is marked UTC whatever the writer's Kind was; for example,
            // 621355968000000000 reads back as 1970-01-01 00:00 UTC.
            return new DateTime((long)reader.Value, DateTimeKind.Utc);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // This test is true for any boxed DateTime, and a null value fails it and takes the
            // null branch.
            if (value is DateTime?)
            {
                writer.WriteValue(((DateTime)value).Ticks);
            }
            else
            {
                writer.WriteValue((DateTime?)null);
            }
        }
    }
}
