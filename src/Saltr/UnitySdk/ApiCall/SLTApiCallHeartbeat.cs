/*
 * Sets up a heartBeat request that carries only the client, device and optional social identity.
 */
namespace Saltr.UnitySdk.ApiCall {
    public class SLTApiCallHeartbeat : SLTApiCallIdentified {

        public SLTApiCallHeartbeat(string clientKey, string deviceId, string socialId = null) : base(clientKey, deviceId, socialId) {
            _url = "https://api.saltr.com/call";
            _arguments.Action = "heartBeat";
        }
    }
}
