/*
 * Opens a Facebook page by its page ID through Application.OpenURL. Both overloads share one
 * cooldown timestamp, so a second call from either of them within one second of the last open does
 * nothing.
 */
using UnityEngine;

namespace Welnora.Rush.Utils
{
    public class FBPage
    {
        public const string FBPageQualedorID = "YOUR_PUBLISHER_FACEBOOK_PAGE_ID";
        public const string FBPageWelnoraID = "YOUR_STUDIO_FACEBOOK_PAGE_ID";
        private const float Delay = 1.0f;
        /// <summary>
        /// Negative infinity makes the first call pass the cooldown check whatever the clock reads.
        /// </summary>
        private static float _lastOpenTime = float.NegativeInfinity;

        /// <summary>
        /// Opens the page named by FBPageQualedorID.
        /// </summary>
        public static void Open()
        {
            // timeSinceLevelLoad restarts at each scene load. If a page opened at 30 s and a new
            // scene then loads, calls are blocked until the new scene's clock passes 31 s.
            if (Time.timeSinceLevelLoad - _lastOpenTime > Delay)
            {
                _lastOpenTime = Time.timeSinceLevelLoad;
                var uri = string.Format("https://facebook.com/{0}", FBPageQualedorID);
                Application.OpenURL(uri);
            }
        }

        public static void Open(string ID)
        {
            if (Time.timeSinceLevelLoad - _lastOpenTime > Delay)
            {
                _lastOpenTime = Time.timeSinceLevelLoad;
                var uri = string.Format("https://facebook.com/{0}", ID);
                Application.OpenURL(uri);
            }
        }
    }
}
