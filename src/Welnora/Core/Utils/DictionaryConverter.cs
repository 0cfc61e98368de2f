using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Welnora.Core.Utils.Newtonsoft.Json.Converters {
    /// <summary>
    /// Reads any JSON value into plain objects: objects become Dictionary&lt;string, object&gt;,
    /// arrays List&lt;object&gt;, and the rest their primitive values. Read only.
    /// </summary>
    public class DictionaryConverter : JsonConverter {
        public override bool CanWrite {
            get { return false; }
        }

        public override bool CanConvert(Type objectType) {
            return objectType.IsAssignableFrom(typeof(Dictionary<string, object>)) || objectType.IsAssignableFrom(typeof(List<object>));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            return ReadValue(reader);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            throw new NotSupportedException();
        }

        static object ReadValue(JsonReader reader) {
            switch (reader.TokenType) {
                case JsonToken.StartObject:
                    var dictionary = new Dictionary<string, object>();
                    while (reader.Read() && reader.TokenType == JsonToken.PropertyName) {
                        string key = (string)reader.Value;
                        reader.Read();
                        dictionary[key] = ReadValue(reader);
                    }
                    return dictionary;
                case JsonToken.StartArray:
                    var list = new List<object>();
                    while (reader.Read() && reader.TokenType != JsonToken.EndArray) {
                        list.Add(ReadValue(reader));
                    }
                    return list;
                default:
                    return reader.Value;
            }
        }
    }
}
