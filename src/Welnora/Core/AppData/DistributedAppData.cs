/*
 * Downloads app-store metadata as text from a URL, parses it as a JSON dictionary and lets
 * subclasses extract a version and track URL. Load queues the download. The success callback
 * deserializes the body with a dictionary converter and passes the result to the virtual
 * ParseAppData. It then raises either the success or the failure event, based on the download
 * error and the parse result. Subclasses supply Url through the base constructor and fill Version
 * and TrackUrl inside ParseAppData.
 */
using Newtonsoft.Json;
using Welnora.Core.Network;
using Welnora.Core.Utils;
using Welnora.Core.Utils.Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Welnora.Core.AppData
{
    public class DistributedAppData
    {
        public DistributedAppData(string url)
        {
            Url = url;
        }

        /// <summary>
        /// Both events start with an empty handler, so they can be raised without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event Action AppDataLoadFailed = () => { };
        public event Action AppDataLoadSucceed = () => { };

        protected string AppId { get; set; }

        public string Version { get; set; }

        public string TrackUrl { get; set; }

        public string Url { get; set; }

        public void Load()
        {
            // Only SuccessCallBack is registered, so download errors are handled through
            // result.Error inside that same callback.
            DownloadManager.Instance.AddDownload(Url, SuccessCallBack, 1.5f, DownloadResultType.Text);
        }

        /// <summary>
        /// The base version rejects all data, so a plain DistributedAppData reports failure even
        /// after a successful download.
        /// </summary>
        protected virtual bool ParseAppData(IDictionary<string, object> data)
        {
            return false;
        }

        private void SuccessCallBack(DownloadResult result)
        {
            if(result.Error == null)
            {
                // Runs only when the download had no error; a false parse result, a body that is not
                // JSON or a parse that throws is reported as a load failure.
                bool isParsed = false;
                try
                {
                    IDictionary<string, object> data = JsonConvert.DeserializeObject<IDictionary<string, object>>(result.Text, new DictionaryConverter());
                    isParsed = ParseAppData(data);
                }
                catch (Exception e)
                {
                    Debug.LogWarning(e.Message);
                }
                if(isParsed)
                    AppDataLoadSucceed();
                else
                    AppDataLoadFailed();
            }
            else
            {
                // On a download error, the error is logged and failure is reported without
                // attempting to parse.
                Debug.LogWarning(result.Error);
                AppDataLoadFailed();
            }
        }

        private void FailCallBack(DownloadResult result)
        {
            AppDataLoadFailed();
        }
    }
}
