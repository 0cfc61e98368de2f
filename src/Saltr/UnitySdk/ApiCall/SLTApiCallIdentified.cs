/*
 * Adds device and social identity to the shared request arguments. A null device id throws at
 * construction, while the social id and a replacement client key are written straight through by
 * write-only setters.
 */
using System;

namespace Saltr.UnitySdk.ApiCall {
    
    public abstract class SLTApiCallIdentified : SLTApiCall {
        
        public SLTApiCallIdentified(string clientKey, string deviceId, string socialId = null) : base(clientKey) {
            if(deviceId == null) {
                throw new Exception("Field 'deviceId' is required.");
            }
            
            _arguments.DeviceId = deviceId;
            this.SocialId = socialId;
        }
        
        public string SocialId {
            set{
                _arguments.SocialId = value;
            }
        }
        
        public string ClientKey {
            set {
                _arguments.ClientKey = value;
            }
        }
    }
}
