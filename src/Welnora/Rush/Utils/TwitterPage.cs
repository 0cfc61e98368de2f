using UnityEngine;

namespace Welnora.Rush.Utils
{
    public class TwitterPage
    {
        public const string KetchapID = "examplepublisher";
        public const string WelnoraID = "examplestudio";
        const float Delay = 1f;

        public static void Open(string ID)
        {
            var lastTime = Time.timeSinceLevelLoad;
            if (Time.timeSinceLevelLoad - lastTime <= Delay)
            {
                string url = string.Format("https://www.twitter.com/{0}", ID);
                Application.OpenURL(url);
            }
        }
    }
}
