/*
 * Runs web requests as coroutines on one shared component and returns each result to its callback.
 * Both AddDownload overloads start the same Download coroutine, one as a GET and one posting a
 * form.
 */
using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine;

namespace Saltr.UnitySdk.Network
{
    /// <summary>
    /// Runs downloads on a hidden object that survives scene loads; each callback comes on a later
    /// frame, never inside AddDownload. Results are text; a timeout of 0 means none.
    /// </summary>
    public class SLTDownloadManager : MonoBehaviour
    {
        private static SLTDownloadManager _instance;

        public static SLTDownloadManager Instance
        {
            get
            {
                // Unity's overloaded == also reports a destroyed component as null, so a fresh
                // object is built in that case too.
                if (_instance == null)
                {
                    var gameObject = new GameObject("SLTDownloadManager");
                    DontDestroyOnLoad(gameObject);
                    _instance = gameObject.AddComponent<SLTDownloadManager>();
                }
                return _instance;
            }
        }

        public void AddDownload(string url, Action<SLTDownloadResult> callback, float timeout, SLTDownloadResultType type)
        {
            StartCoroutine(Download(url, null, callback, timeout));
        }

        public void AddDownload(string url, WWWForm form, Action<SLTDownloadResult> callback, float timeout, SLTDownloadResultType type)
        {
            StartCoroutine(Download(url, form, callback, timeout));
        }

        private IEnumerator Download(string url, WWWForm form, Action<SLTDownloadResult> callback, float timeout)
        {
            yield return null;
            // Timing starts only after the first skipped frame, so the wait for that frame does
            // not count toward the timeout.
            var stopwatch = Stopwatch.StartNew();
            var www = form == null ? new WWW(url) : new WWW(url, form);
            yield return www;
            // Elapsed time is checked once the request has finished. A late answer keeps its text
            // but has its error replaced with the timeout message, and callers see it as a
            // failure.
            bool timedOut = timeout > 0 && stopwatch.Elapsed.TotalSeconds > timeout;
            callback(new SLTDownloadResult { Text = www.text, Error = timedOut ? "Request timeout" : www.error });
        }
    }
}
