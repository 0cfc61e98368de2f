/*
 * Feature record as received: token, version and required flag, a type read by its enum name, and
 * properties kept as raw JSON text.
 */
using System;
using System.Collections.Generic;
using Saltr.UnitySdk.Domain.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Saltr.UnitySdk.Domain.InternalModel
{

    [Serializable]
    public class SLTInternalFeature
    {
        
        public string Token;
        public string Version;
        
        [JsonProperty("required")]
        public bool IsRequired;
        
        [JsonConverter(typeof(StringEnumConverter))]
        public SLTFeatureType Type;
        
        [JsonProperty("Properties")]
        public string PropertiesJson;

        /// <summary>
        /// Properties is skipped by the serializer and rebuilt by the feature generator from
        /// PropertiesJson on every read, so callers should keep the result rather than read it
        /// repeatedly.
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, object> Properties { get { return SLTFeatureGenerator.GeneratePropertiesOutOfJson(PropertiesJson); } }
        
    }
}
