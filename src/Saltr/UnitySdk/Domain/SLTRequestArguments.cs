using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Saltr.UnitySdk.Domain
{
    /// <summary>
    /// The "args" of a request. Property names go out in camelCase, custom property keys as they are;
    /// unset (null) arguments are left out.
    /// </summary>
    public class SLTRequestArguments
    {
        public string Client { get; set; }
        public string ApiVersion { get; set; }
        public string ClientKey { get; set; }
        public string Action { get; set; }
        public string DeviceId { get; set; }
        public string SocialId { get; set; }
        public bool Ping { get; set; }
        public string SnapshotId { get; set; }
        public SLTBasicProperties BasicProperties { get; set; }
        public Dictionary<string, object> CustomProperties { get; set; }

        public string JsonSerialize()
        {
            return JsonConvert.SerializeObject(this, new JsonSerializerSettings
            {
                ContractResolver = new SLTCamelCasePropertyNamesExceptDictionaryKeysContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            });
        }
    }
}
