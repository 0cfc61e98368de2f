/*
 * Loads one interstitial and one rewarded video at Start and reloads each as soon as it closes.
 * GetAdTypeToShow chooses the ad for the current run from the gameplay count and the no-ads state.
 * ShowIncentivizedAd reports its outcome only through IncentivizedAdCloseEvent: skipped when no
 * video is ready, otherwise complete or skipped on close, depending on whether the completion
 * callback ran.
 */
using System;
using System.Collections;
using Assets.Scripts.Soomla;
using AudienceNetwork;
using Soomla.Store;
using Welnora.Rush.Utils;
using UnityEngine;

namespace Welnora.Rush.Managers
{
    /// <summary>
    /// Interstitials between runs and a rewarded video every RewardedVideoFrequency runs, until it is
    /// watched at that run's level end. Owning no-ads, or any purchase, stops the interstitials; the
    /// rewarded video stays on offer.
    /// </summary>
    public class AdsManager : MonoBehaviour
    {
        /// <summary>
        /// Event payloads that listeners compare against to decide whether to grant the reward.
        /// </summary>
        public const string IncentivizedResultComplete = "incentivized_result_complete";
        public const string IncentivizedResultSkipped = "incentivized_result_skipped";
        private const string InterstitialPlacementId = "YOUR_INTERSTITIAL_PLACEMENT_ID";
        private const string RewardedPlacementId = "YOUR_REWARDED_PLACEMENT_ID";

        public static AdsManager Instance { get; private set; }

        /// <summary>
        /// Starts with an empty delegate so raising it never fails when nothing is subscribed.
        /// </summary>
        public event Action<string> IncentivizedAdCloseEvent = delegate { };

        private InterstitialAd _interstitialAd;
        private RewardedVideoAd _rewardedVideoAd;
        /// <summary>
        /// Cleared before each show and set by the completion callback, so a close reports complete
        /// only if that showing finished.
        /// </summary>
        private bool _isRewardCompleted;
        /// <summary>
        /// Gameplay count at the last finished video; -1 means none yet. It lives only in memory
        /// and starts over at each launch.
        /// </summary>
        private int _videoWatchedAtGameplaysCount = -1;

        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            LoadInterstitial();
            LoadRewardedVideo();
        }

        private bool IsNoAdsPurchased
        {
            // Any value other than "true" or "false" in either stored string makes bool.Parse
            // throw.
            get { return bool.Parse(PlayerPrefs.GetString(GameSettings.NoAdsToken, "false")) || StoreInventory.GetItemBalance(SoomlaAssets.NO_ADS_ITEM_ID) > 0 || bool.Parse(PlayerPrefs.GetString("IsPaidUser", "false")); }
        }

        public AdType GetAdTypeToShow()
        {
            var gameplaysCount = PlayerPrefsUtils.GetTotalGameplaysCount();
            // With a frequency of 3, counts 0, 3, 6 and so on offer the video, and once it is
            // watched at 6 that count falls through to the interstitial check.
            if (gameplaysCount % GameSettings.RewardedVideoFrequency == 0 && gameplaysCount != _videoWatchedAtGameplaysCount)
            {
                return AdType.Incentivized;
            }
            return IsNoAdsPurchased ? AdType.None : AdType.Interstitial;
        }

        public bool CheckIncentivizedAvailability()
        {
            return _rewardedVideoAd.IsValid();
        }

        public void ShowInterstitial()
        {
            if (!IsNoAdsPurchased && _interstitialAd.IsValid())
            {
                _interstitialAd.Show();
            }
        }

        public void ShowIncentivizedAd(float delay)
        {
            StartCoroutine(ShowIncentivizedAdCo(delay));
        }

        private IEnumerator ShowIncentivizedAdCo(float delay)
        {
            yield return new WaitForSeconds(delay);
            // When no video is loaded, the skipped result is raised at once, so the caller is
            // never left waiting.
            if (_rewardedVideoAd.IsValid())
            {
                _isRewardCompleted = false;
                _rewardedVideoAd.Show();
            }
            else
            {
                IncentivizedAdCloseEvent(IncentivizedResultSkipped);
            }
        }

        public void OnNoAdsPurchased()
        {
            // With a zero balance nothing is written.
            if (StoreInventory.GetItemBalance(SoomlaAssets.NO_ADS_ITEM_ID) > 0)
            {
                PlayerPrefs.SetString(GameSettings.NoAdsToken, "true");
            }
        }

        private void LoadInterstitial()
        {
            _interstitialAd = new InterstitialAd(InterstitialPlacementId);
            // Each close requests a new ad, so one is loading or ready for the next run.
            _interstitialAd.InterstitialAdDidClose = LoadInterstitial;
            _interstitialAd.LoadAd();
        }

        private void LoadRewardedVideo()
        {
            _rewardedVideoAd = new RewardedVideoAd(RewardedPlacementId);
            _rewardedVideoAd.RewardedVideoAdComplete = () =>
            {
                _isRewardCompleted = true;
                // Recording the count stops GetAdTypeToShow from offering the video again until
                // the count moves on.
                _videoWatchedAtGameplaysCount = PlayerPrefsUtils.GetTotalGameplaysCount();
            };
            _rewardedVideoAd.RewardedVideoAdDidClose = () =>
            {
                IncentivizedAdCloseEvent(_isRewardCompleted ? IncentivizedResultComplete : IncentivizedResultSkipped);
                LoadRewardedVideo();
            };
            _rewardedVideoAd.LoadAd();
        }
    }
}
