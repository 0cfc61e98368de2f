using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Newtonsoft.Json.Converters
{
    /// <summary>
    /// Reads JSON into plain values: objects become Dictionary&lt;string, object&gt;, arrays
    /// List&lt;object&gt;, at every depth, instead of JObject and JArray. Read only.
    /// </summary>
    public class SLTNestedDictionaryConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType.IsAssignableFrom(typeof(Dictionary<string, object>)) || objectType.IsAssignableFrom(typeof(List<object>));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return ToPlainValue(JToken.ReadFrom(reader));
        }

        public override bool CanWrite { get { return false; } }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        private static object ToPlainValue(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(property => property.Name, property => ToPlainValue(property.Value));
                case JTokenType.Array:
                    return token.Select(ToPlainValue).ToList();
                default:
                    return ((JValue)token).Value;
            }
        }
    }
}
