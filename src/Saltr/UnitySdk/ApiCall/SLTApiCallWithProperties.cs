/*
 * Adds basic and custom player properties to identified requests. Both setters ignore null, so
 * passing null in the constructor or later leaves the arguments with whatever value they already
 * held.
 */
using System.Collections.Generic;
using Saltr.UnitySdk.Domain;

namespace Saltr.UnitySdk.ApiCall {
    public abstract class SLTApiCallWithProperties : SLTApiCallIdentified {

        public SLTApiCallWithProperties(string clientKey, string deviceId, string socialId = null, SLTBasicProperties basicProperties = null, Dictionary<string, object> customProperties = null) : base(clientKey, deviceId, socialId) {
            this.BasicProperties = basicProperties;
            this.CustomProperties = customProperties;
        }

        public SLTBasicProperties BasicProperties { 
            set {
                // Null cannot clear a value set earlier; the previous properties are still
                // serialized on the next Execute.
                if(value != null) {
                    _arguments.BasicProperties = value;
                }
            }
        }

        public Dictionary<string, object> CustomProperties { 
            set {
                if(value != null) {
                    _arguments.CustomProperties = value;
                }
            }
        }
    }
}
