/*
 * Sets up an addProperties request to the call endpoint. The device id check, the optional social
 * id and the property handling come from the base classes, which skip null properties.
 */
using System;
using System.Collections.Generic;
using Saltr.UnitySdk.Domain;
using UnityEngine;

namespace Saltr.UnitySdk.ApiCall {
    public class SLTApiCallAddProperties : SLTApiCallWithProperties {

        public SLTApiCallAddProperties(string clientKey, string deviceId, string socialId = null, SLTBasicProperties basicProperties = null, Dictionary<string,object> customProperties = null) 
            : base(clientKey, deviceId, socialId, basicProperties, customProperties) {
            _url = "https://api.saltr.com/call";
            _arguments.Action = "addProperties";
        }
    }
}
