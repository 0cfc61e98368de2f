/*
 * Opens the Twitter profile URL for a given id, and ignores calls that come within one second of
 * the last opened one.
 */
using UnityEngine;

namespace Welnora.Rush.Utils
{
    public class TwitterPage
    {
        public const string KetchapID = "examplepublisher";
        public const string WelnoraID = "examplestudio";
        const float Delay = 1f;
        /// <summary>
        /// Starts at negative infinity, so the first call always passes. timeSinceLevelLoad
        /// restarts at each level load, so calls are skipped until it goes past the old lastTime
        /// plus one second.
        /// </summary>
        static float lastTime = float.NegativeInfinity;

        public static void Open(string ID)
        {
            if (Time.timeSinceLevelLoad - lastTime > Delay)
            {
                lastTime = Time.timeSinceLevelLoad;
                string url = string.Format("https://www.twitter.com/{0}", ID);
                Application.OpenURL(url);
            }
        }
    }
}
