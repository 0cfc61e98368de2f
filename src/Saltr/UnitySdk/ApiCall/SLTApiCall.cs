/*
 * Base class for requests to the remote API. The constructor fills a shared argument object with
 * the client name, API version and client key, and subclasses add the URL and action. Execute
 * serializes that object to JSON as a single "args" field and hands it to the download manager,
 * either as a POST form or as a GET query string. It then sets IsInProgress, and a wrapped
 * callback clears the flag before passing the result on to the caller's callback.
 */
using System;
using System.Collections.Generic;
using Saltr.UnitySdk.Domain;
using UnityEngine;
using Saltr.UnitySdk.Network;

namespace Saltr.UnitySdk.ApiCall {
    public abstract class SLTApiCall {

        public const string Client = "Unity";
        public const string ApiVersion = "1.9.0";

        protected string _url;
        protected SLTRequestArguments _arguments;
        protected SLTDownloadResultType _resultType;
        
        public SLTApiCall(string clientKey) {
            _arguments = new SLTRequestArguments();
            _arguments.Client = Client;
            _arguments.ApiVersion = ApiVersion;
            _arguments.ClientKey = clientKey;
            _resultType = SLTDownloadResultType.Text;
            
            Timeout = 0f;
            IsInProgress = false;
        }

        public float Timeout { get; set; }
        public bool IsInProgress { get; set; }

        public virtual void Execute(Action<SLTDownloadResult> callback, ApiCallMethod method = ApiCallMethod.Post) {
            LogCall();
            // OnDownloadComplete runs first, so IsInProgress is already false when the caller's
            // callback sees the result.
            Action<SLTDownloadResult> resultCallback = (result) => {
                OnDownloadComplete(result);
                callback(result);
            };
            
            var dataParameters = new Dictionary<string, string>();
            // The arguments are serialized here, at send time. Setters called before Execute take
            // effect, but changes made afterwards do not reach this request.
            dataParameters["args"] = _arguments.JsonSerialize();
            switch(method){
                case ApiCallMethod.Post:
                    SLTDownloadManager.Instance.AddDownload(_url, ConstructPostRequestParameters(dataParameters), resultCallback, Timeout, _resultType);
                    break;
                case ApiCallMethod.Get:
                    SLTDownloadManager.Instance.AddDownload(ConstructGetRequestParameters(_url, dataParameters), resultCallback, Timeout, _resultType);
                    break;
            }
            
            IsInProgress = true;
        }

        protected void OnDownloadComplete(SLTDownloadResult result) {
            LogResult(result);
            IsInProgress = false;
        }
        
        protected void LogCall() {
        }
        
        protected void LogResult(SLTDownloadResult result) {
        }

        protected static WWWForm ConstructPostRequestParameters(Dictionary<string, string> parameters) {
            var requestParameters = new WWWForm();
            foreach (string key in parameters.Keys) {
                // Each entry becomes one form field encoded as UTF-8.
                requestParameters.AddField(key, parameters[key], System.Text.Encoding.UTF8);
            }

            return requestParameters;
        }

        protected static string ConstructGetRequestParameters(string url, Dictionary<string, string> parameters) {
            if (parameters != null) {
                char separator = '?';
                foreach (var param in parameters) {
                    url = url + separator + param.Key + "=" + WWW.EscapeURL(param.Value);
                    if (separator == '?') separator = '&';
                }
            }
            
            return url;
        }
    }
}
