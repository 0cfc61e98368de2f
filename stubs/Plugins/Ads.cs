// Stands in for the ad network's interstitial and rewarded video ads (namespace AudienceNetwork): an
// ad loads after a short delay, a shown ad "plays" (prints a line) for 2 s of engine time and then
// says it closed; the rewarded one first says it was watched to the end. Timed on a hidden object.
using System;
using System.Collections;
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd : AdRunner.Ad
    {
        public Action InterstitialAdDidClose { get; set; }

        public InterstitialAd(string placementId) : base("interstitial", placementId) { }
        internal override void Closed() => InterstitialAdDidClose?.Invoke();
    }

    public class RewardedVideoAd : AdRunner.Ad
    {
        public Action RewardedVideoAdComplete { get; set; }
        public Action RewardedVideoAdDidClose { get; set; }

        public RewardedVideoAd(string placementId) : base("rewarded video", placementId) { }
        internal override void Closed() { RewardedVideoAdComplete?.Invoke(); RewardedVideoAdDidClose?.Invoke(); }
    }

    public class AdRunner : MonoBehaviour
    {
        const float LoadSeconds = 0.5f, PlaySeconds = 2f;
        static AdRunner _runner;

        static void Run(IEnumerator routine)
        {
            if (_runner == null)
            {
                var go = new GameObject("[Ads]");
                DontDestroyOnLoad(go);
                _runner = go.AddComponent<AdRunner>();
            }
            _runner.StartCoroutine(routine);
        }

        public abstract class Ad
        {
            readonly string _kind, _placementId;
            bool _loaded;

            protected Ad(string kind, string placementId) { _kind = kind; _placementId = placementId; }

            internal abstract void Closed();

            public bool IsValid() => _loaded;

            public void LoadAd() => Run(Load());

            public bool Show()
            {
                if (!_loaded) return false;
                _loaded = false;
                EngineHost.Print("[Ad] " + _kind + " " + _placementId + " playing");
                Run(Play());
                return true;
            }

            IEnumerator Load()
            {
                yield return new WaitForSeconds(LoadSeconds);
                _loaded = true;
            }

            IEnumerator Play()
            {
                yield return new WaitForSeconds(PlaySeconds);
                Closed();
            }
        }
    }
}
