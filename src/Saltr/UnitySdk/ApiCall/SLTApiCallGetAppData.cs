/*
 * Sets up a getAppData request that can also carry a snapshot id and a ping flag. Both are
 * write-only setters that write into the shared arguments.
 */
using System;
using System.Collections.Generic;
using Saltr.UnitySdk.Domain;
using Saltr.UnitySdk.Network;
using Newtonsoft.Json;

namespace Saltr.UnitySdk.ApiCall {
    public class SLTApiCallGetAppData : SLTApiCallWithProperties {

        public SLTApiCallGetAppData(string clientKey, string deviceId, string socialId = null, SLTBasicProperties basicProperties = null, Dictionary<string,object> customProperties = null) 
            : base(clientKey, deviceId, socialId, basicProperties, customProperties) {
            _url = "https://api.saltr.com/call";
            _arguments.Action = "getAppData";
        }

        public bool Ping { set { _arguments.Ping = value; } }

        public string SnapshotId { set { _arguments.SnapshotId = value; } }
        
        public override void Execute(Action<SLTDownloadResult> callback, ApiCallMethod method = ApiCallMethod.Post) {
            base.Execute(callback, method);
            // Ping is cleared after base.Execute has already serialized the arguments. It is
            // therefore sent on one request only and must be set again for the next.
            _arguments.Ping = false;
        }
    }
}
