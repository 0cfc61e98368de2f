namespace Saltr.UnitySdk.Domain.Model
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public static class SLTFeatureGenerator
    {
        /// <summary>
        /// A feature's properties as nested dictionaries and lists; null for null or empty JSON.
        /// </summary>
        public static Dictionary<string, object> GeneratePropertiesOutOfJson(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(json, new SLTNestedDictionaryConverter());
        }
    }
}
