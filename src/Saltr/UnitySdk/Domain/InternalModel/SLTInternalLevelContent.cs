/*
 * Parsed level content: boards and asset types by kind, matching rules, property objects and
 * version.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Saltr.UnitySdk.Domain.InternalModel
{
    public class SLTInternalLevelContent
    {
        public SLTInternalLevelContent()
        {

        }
        
        /// <summary>
        /// The JSON keys "Boards" and "Assets" map onto the two containers.
        /// </summary>
        [JsonProperty("Boards")]
        public SLTInternalBoardsContainer InternalBoardsContainer  { get; set; }
        
        [JsonProperty("Assets")]
        public SLTAssetTypesContainer AssetTypesContainer { get; set; }
        
        public SLTMatchingRules MatchingRules { get; set; }
        public Dictionary<string, Dictionary<string, object>> PropertyObjects { get; set; }
        public string Version { get; set; }
        
        public static SLTInternalLevelContent Deserialize(string json)
        {
            // Parses with Newtonsoft.Json plus the nested dictionary converter, which is passed
            // for the nested object maps such as the property objects.
            return JsonConvert.DeserializeObject<SLTInternalLevelContent>(json, new SLTNestedDictionaryConverter());
        }
        
    }
}
