/*
 * Sets up the main scene and then acts as the event hub for every popup, the hero and the
 * tutorial. Start builds the services, shows the start popup, initialises gameplay and wires all
 * handlers once in InitListeners. A run begins in StartGame, which resets a played board and
 * routes input either through the tutorial or straight to gameplay. OnHeroDied ends the run: it
 * records the best score, raises the gameplay count, shows the end popup and may show an
 * interstitial or the rate prompt. Popups that can be opened from several places remember their
 * origin in lastOpenedPopup, and closing them uses it to return there.
 */
using System;
using Assets.Scripts.Soomla;
using Welnora.GamePlatform;
using Welnora.Rush.Gameplay;
using Welnora.Rush.Skin;
using Welnora.Rush.Utils;
using Welnora.UI;
using Welnora.Utils;
using UnityEngine;

namespace Welnora.Rush.Managers
{
    /// <summary>
    /// Brings the main scene up, shows the start popup, and answers every popup's events: it starts and
    /// ends runs and moves between the popups.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// The market scheme opens the store page on Android; Share also uses it as its link.
        /// </summary>
        private const string RateUrl = "market://details?id=" + GPGSConstants.package_name;

        public static GameManager Instance { get; private set; }

        public bool isInBonusLevel;
        /// <summary>
        /// Set for each run in OnHeroDied and cleared in StartGame; Share reads it for analytics.
        /// </summary>
        public bool isHighscoreAchieved;

        private UIManager _uiManager;
        private GameplayManager _gameplayManager;
        private RushSaltr _rushSaltr;
        private UpdateChecker _updateChecker;
        /// <summary>
        /// True from StartGame until ResetBoard restarts the board, so a board that was never
        /// played is not restarted.
        /// </summary>
        private bool _isBoardPlayed;

        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            _uiManager = UIManager.Instance;
            _gameplayManager = GameplayManager.Instance;

            // Created and initialised before gameplay, because GameplayManager.Init receives it.
            _rushSaltr = new RushSaltr();
            _rushSaltr.Init();

            SoomlaScript.Instance.Init();
            GameAchievementManager.Instance.Init();
            SkinItems.Instance.Init();
            SkinManager.Instance.Init();

            // The start popup shows before the board is laid, so that its logo takes the first theme.
            ShowStartPopup();
            _gameplayManager.Init(_rushSaltr);
            ApplySkinPair();

            InitListeners();
            _uiManager.Splash.UnloadSpriteAndDestroy();

            _updateChecker = new UpdateChecker();
            _updateChecker.CheckCompleteEvent += OnUpdateCheckComplete;
            _updateChecker.Check();
            // Skin pair properties are rebuilt only when the sync succeeds; on failure the values
            // loaded at start stay in use.
            _rushSaltr.Sync(isSynced =>
            {
                if (isSynced)
                {
                    SkinPairs.Instance.InitSkinPairProperties(SkinManager.Instance.CurrentSkinPairId, SkinManager.Instance.UnlockedSkinPairIds);
                }
            });
        }

        /// <summary>
        /// Every subscription uses +=, so this must run only once or each handler would fire twice.
        /// </summary>
        private void InitListeners()
        {
            var startPopup = _uiManager.LevelStartPopup;
            startPopup.BtnPlayClickEvent += OnPlayClick;
            // A tap on empty space starts a run just as the play button does.
            startPopup.FreeSpaceClickEvent += OnPlayClick;
            startPopup.BtnSettingsClickEvent += OnSettingsClick;
            startPopup.SettingsFreeSpaceClickEvent += OnSettingsFreeSpaceClick;
            startPopup.BtnLeaderboardClickEvent += ShowLeaderboard;
            startPopup.BtnRateClickEvent += OpenRatePage;
            startPopup.BtnSkinsClickEvent += () => ShowSkinPopup(startPopup);
            startPopup.BtnLanguageClickEvent += ShowLanguagePopup;

            var levelEndPopup = _uiManager.LevelEndPopup;
            // On the end popup, empty space replays at once, while the restart button returns to
            // the start popup.
            levelEndPopup.FreeSpaceClickEvent += Replay;
            levelEndPopup.BtnRestartClickEvent += GoHome;
            levelEndPopup.BtnSkinsClickEvent += () => ShowSkinPopup(levelEndPopup);
            levelEndPopup.BtnRateClickEvent += OpenRatePage;
            levelEndPopup.BtnLeaderboardClickEvent += ShowLeaderboard;
            levelEndPopup.BtnShareClickEvent += Share;
            levelEndPopup.RewardVideoWatchedEvent += OnRewardVideoWatched;

            var skinPopup = _uiManager.SkinPopup;
            skinPopup.BtnBackClickEvent += HideSkinPopup;
            skinPopup.BtnPlusClickEvent += () => skinPopup.Hide(PopupAnimationType.Fade, () => ShowBuyGemsPopup(skinPopup));
            // The preview opens only after the skin popup has faded out and been deactivated.
            skinPopup.LockedSkinPairSelectedEvent += skinPair => skinPopup.Hide(PopupAnimationType.Fade, () =>
            {
                skinPopup.Deactivate();
                _uiManager.SkinPreviewPopup.Show(skinPair);
            });

            var skinPreviewPopup = _uiManager.SkinPreviewPopup;
            skinPreviewPopup.BtnBackClickEvent += () => ReturnToSkinPopup(skinPreviewPopup);
            skinPreviewPopup.NotEnoughGemsEvent += skinPair => ShowBuyGemsPopup(skinPreviewPopup);
            skinPreviewPopup.BtnPlayClickEvent += PlayWithSkinPair;

            var buyGemsPopup = _uiManager.BuyGemsPopup;
            buyGemsPopup.BtnBackClickEvent += HideBuyGemsPopup;
            // Both closing paths of the gem shop share one handler, so it returns to the popup
            // that opened it.
            buyGemsPopup.PopupHiddenEvent += HideBuyGemsPopup;

            var settingsPopup = _uiManager.SettingsPopup;
            settingsPopup.BtnLanguageClickEvent += ShowLanguagePopup;

            var languagePopup = _uiManager.LanguagePopup;
            languagePopup.LanguageSelectedEvent += ChangeLanguage;
            languagePopup.BtnCloseClickEvent += HideLanguagePopup;

            // The help button is only reachable during runs, since StartGame shows HelpUI and
            // OnHeroDied deactivates it.
            _uiManager.HelpUI.BtnHelpClickEvent += () => TutorialManager.Instance.ResetShownCount();

            HeroController.Instance.HeroDiedEvent += OnHeroDied;
            TutorialManager.Instance.TutorialFinishedEvent += OnTutorialFinished;
        }

        /// <summary>
        /// Both skins are looked up from SkinManager's current pair, so this runs after any change
        /// of pair or board restart.
        /// </summary>
        private void ApplySkinPair()
        {
            var skinPair = SkinManager.Instance.CurrentSkinPair;
            Hero.Instance.ChangeSkin(SkinItems.Instance.GetSkinItemById(skinPair.heroSkinId));
            Enemy.Instance.ChangeSkin(SkinItems.Instance.GetSkinItemById(skinPair.enemySkinId));
        }

        /// <summary>
        /// Used at startup, by GoHome and on return from the skin popup; the badge and gem count
        /// are recomputed each time.
        /// </summary>
        private void ShowStartPopup()
        {
            var startPopup = _uiManager.LevelStartPopup;
            startPopup.InitCharacters();
            startPopup.Show();
            _uiManager.TutorialHint.SetActive(true);
            startPopup.EnableExclamationBadge(CheckNewAvailableSkin());
            startPopup.EnableButtons();
            _uiManager.GemUI.UpdateGemCountText(ScoreManager.GemsBalance);
            _uiManager.GemUI.Show();
        }

        private void ShowSkinPopup(Welnora.UI.Popup fromPopup)
        {
            // A static field, read by HideSkinPopup to choose where to go back to.
            SkinPopup.lastOpenedPopup = fromPopup;
            _uiManager.SkinPopup.Show(ScoreManager.GemsBalance, PopupAnimationType.Scale);
        }

        private void HideSkinPopup()
        {
            var skinPopup = _uiManager.SkinPopup;
            skinPopup.Hide(PopupAnimationType.Scale, () =>
            {
                skinPopup.Deactivate();
                if (SkinPopup.lastOpenedPopup == _uiManager.LevelStartPopup)
                {
                    ShowStartPopup();
                }
                else
                {
                    // The gem count is refreshed before the end popup returns to view.
                    _uiManager.GemUI.UpdateGemCountText(ScoreManager.GemsBalance);
                    _uiManager.LevelEndPopup.ShowWithScaleAnimation();
                }
            });
        }

        /// <summary>
        /// Reopens the skin popup with a fade after closing whichever popup sat on top of it.
        /// </summary>
        private void ReturnToSkinPopup(Welnora.UI.Popup fromPopup)
        {
            fromPopup.Deactivate();
            _uiManager.SkinPopup.Show(ScoreManager.GemsBalance, PopupAnimationType.Fade, null, true);
        }

        private void ShowBuyGemsPopup(Welnora.UI.Popup fromPopup)
        {
            var buyGemsPopup = _uiManager.BuyGemsPopup;
            // Unlike SkinPopup's static origin, this one is kept on the popup instance.
            buyGemsPopup.lastOpenedPopup = fromPopup;
            buyGemsPopup.Show(ScoreManager.GemsBalance, true);
        }

        private void HideBuyGemsPopup()
        {
            var buyGemsPopup = _uiManager.BuyGemsPopup;
            buyGemsPopup.Hide(true, () =>
            {
                // Any other origin is the preview, which stays open and only needs its input
                // turned back on.
                if (buyGemsPopup.lastOpenedPopup == _uiManager.SkinPopup)
                {
                    ReturnToSkinPopup(_uiManager.SkinPopup);
                }
                else
                {
                    _uiManager.SkinPreviewPopup.EnableInteractability(true);
                }
            });
        }

        /// <summary>
        /// The chosen pair is applied before StartGame; StartGame's ResetBoard applies it again if
        /// the board had been played.
        /// </summary>
        private void PlayWithSkinPair(SkinPair skinPair)
        {
            SkinManager.Instance.SelectSkinPair(skinPair.Id);
            ApplySkinPair();
            _uiManager.SkinPreviewPopup.Deactivate();
            _uiManager.LevelStartPopup.Deactivate();
            _uiManager.LevelEndPopup.Reset();
            _uiManager.GemUI.UpdateGemCountText(ScoreManager.GemsBalance);
            StartGame();
        }

        private void ShowLanguagePopup()
        {
            _uiManager.LanguagePopup.UpdateTexts();
            _uiManager.LanguagePopup.Show();
        }

        private void HideLanguagePopup()
        {
            _uiManager.LanguagePopup.Deactivate();
            // The start popup's buttons are re-enabled even when the language popup was opened
            // from settings.
            _uiManager.LevelStartPopup.EnableButtons();
        }

        /// <summary>
        /// The language changes first, so the refreshed UI and tutorial texts read the new
        /// language.
        /// </summary>
        private void ChangeLanguage(Language language)
        {
            RushLangManager.ChangeLanguage(language);
            _uiManager.UpdateTexts();
            TutorialManager.Instance.UpdateTexts();
            HideLanguagePopup();
        }

        private void OnPlayClick()
        {
            // An open settings popup closes as the run starts.
            OnSettingsFreeSpaceClick();
            var startPopup = _uiManager.LevelStartPopup;
            // Buttons stay disabled during the hide animation so repeated taps cannot start a
            // second run; the run starts when the animation ends.
            startPopup.DisableButtons();
            startPopup.Hide(() =>
            {
                startPopup.Deactivate();
                StartGame();
            });
        }

        private void Replay()
        {
            _uiManager.LevelEndPopup.Reset();
            StartGame();
        }

        private void GoHome()
        {
            // The board is reset here so the start popup shows a fresh board rather than the
            // finished one.
            _uiManager.LevelEndPopup.Reset();
            ResetBoard();
            ShowStartPopup();
        }

        private void ResetBoard()
        {
            // The flag makes a second call a no-op until another run has been played.
            if (_isBoardPlayed)
            {
                _gameplayManager.Restart();
                ApplySkinPair();
                _isBoardPlayed = false;
            }
        }

        private void Share()
        {
            UserActivity.Instance.ShareScreenshot(LanguageTexts.Common.ShareMessage, RateUrl);
            RushAnalytics.Instance.TrackShare(SkinManager.Instance.CurrentSkinPair, isHighscoreAchieved);
        }

        /// <summary>
        /// Gem grant and analytics use the same setting, so the tracked amount always matches what
        /// was given.
        /// </summary>
        private void OnRewardVideoWatched(string adState)
        {
            SoomlaScript.Instance.GiveGems(GameSettings.RewardedVideoGemCount);
            RushAnalytics.Instance.TrackVideoAd(GameSettings.RewardedVideoGemCount);
        }

        private void StartGame()
        {
            // Reset comes before setting the flag, so the next Replay or GoHome restarts the board
            // this run leaves behind.
            ResetBoard();
            _isBoardPlayed = true;
            isHighscoreAchieved = false;
            _uiManager.TutorialHint.SetActive(false);
            _uiManager.HelpUI.Show();
            var tutorialManager = TutorialManager.Instance;
            // The tutorial deactivates itself, and its static tutorial's timer with it, when it ends.
            tutorialManager.gameObject.SetActive(true);
            // In a tutorial run, input goes through TutorialManager until TutorialFinishedEvent
            // switches it back; a normal run gets direct input, the score UI and the static
            // tutorial.
            if (tutorialManager.IsTutorialTurnToShow())
            {
                SwitchInputToTutorial();
                _gameplayManager.StartGame(true);
                tutorialManager.ShowTutorial();
            }
            else
            {
                SwitchInputToGameplay();
                _gameplayManager.StartGame(false);
                _uiManager.ScoreUI.Show();
                tutorialManager.ShowStaticTutorial();
            }
        }

        private void OnSettingsClick(bool isOpened)
        {
            var settingsPopup = _uiManager.SettingsPopup;
            if (isOpened)
            {
                // The popup is deactivated only after its hide animation ends; either branch then
                // re-enables the start popup's buttons.
                settingsPopup.Hide(settingsPopup.Deactivate);
            }
            else
            {
                settingsPopup.Show();
            }
            _uiManager.LevelStartPopup.EnableButtons();
        }

        private void OnSettingsFreeSpaceClick()
        {
            // Settings are closed through the start popup's own settings click, so its button
            // state and the popup stay in step.
            if (_uiManager.SettingsPopup.gameObject.activeSelf)
            {
                _uiManager.LevelStartPopup.PerformSettingClick();
            }
        }

        private void ShowLeaderboard()
        {
            GameAchievementManager.Instance.ShowLeaderBoard();
        }

        private void OpenRatePage()
        {
            Application.OpenURL(RateUrl);
        }

        private void OnHeroDied()
        {
            var score = ScoreManager.Score;
            // The comparison is strict, so equalling the best score does not count as a new
            // highscore.
            isHighscoreAchieved = score > ScoreManager.BestScore;
            if (isHighscoreAchieved)
            {
                ScoreManager.BestScore = score;
            }
            GameAchievementManager.Instance.AddBestScore(ScoreManager.BestScore, isReported => { });
            RushAnalytics.Instance.TrackGameComplete(score, isHighscoreAchieved, ScoreManager.GemsBalance, SkinManager.Instance.CurrentSkinPair);
            // The count is raised before the ad and rate checks, so both see this run included;
            // with a rate setting of 5, the fifth death prompts once because the test is equality.
            PlayerPrefsUtils.IncreaseGameplayCount();
            _uiManager.HelpUI.Deactivate();
            _uiManager.LevelEndPopup.HideScoreUI();
            _uiManager.LevelEndPopup.ShowAnim();
            // Only interstitials are shown from here; an Incentivized or None answer shows nothing
            // at this point.
            if (AdsManager.Instance.GetAdTypeToShow() == AdType.Interstitial)
            {
                AdsManager.Instance.ShowInterstitial();
            }
            if (PlayerPrefsUtils.GetTotalGameplaysCount() == GameSettings.ShowRateUsAfterPlayCount)
            {
                AskToRate();
            }
        }

        private void AskToRate()
        {
            // The answer is matched by its button text, so the same localized string is captured
            // for the button and for the check.
            var rateNow = LanguageTexts.Common.CommonRateNow;
            NativeDialogs.Instance.ShowMessageBox(LanguageTexts.Common.RateMessage, LanguageTexts.Common.CommonRateTitle,
                new[] { rateNow, LanguageTexts.Common.CommonRateNoThanks }, true, answer =>
                {
                    if (answer == rateNow)
                    {
                        OpenRatePage();
                    }
                });
        }

        private void OnUpdateCheckComplete(bool haveUpdate)
        {
            // No dialog is shown unless an update exists; accepting opens the checker's store
            // link.
            if (!haveUpdate)
            {
                return;
            }
            var updateNow = LanguageTexts.Common.CommonUpdateNow;
            NativeDialogs.Instance.ShowMessageBox(LanguageTexts.Common.UpdateMessage, LanguageTexts.Common.CommonUpdateTitle,
                new[] { updateNow, LanguageTexts.Common.CommonUpdateLater }, true, answer =>
                {
                    if (answer == updateNow)
                    {
                        Application.OpenURL(_updateChecker.TrackUrl);
                    }
                });
        }

        private void OnTutorialFinished()
        {
            SwitchInputToGameplay();
        }

        public void SwitchInputToTutorial()
        {
            // Removing from both sources before adding leaves exactly one subscription whatever
            // the previous state, since removing a handler that is not attached does nothing.
            InputManager.Instance.InputEvent -= _gameplayManager.OnInput;
            TutorialManager.Instance.InputEvent -= _gameplayManager.OnInput;
            TutorialManager.Instance.InputEvent += _gameplayManager.OnInput;
        }

        private void SwitchInputToGameplay()
        {
            TutorialManager.Instance.InputEvent -= _gameplayManager.OnInput;
            InputManager.Instance.InputEvent -= _gameplayManager.OnInput;
            InputManager.Instance.InputEvent += _gameplayManager.OnInput;
        }

        /// <summary>
        /// True when a locked, enabled pair can be bought with the gems held.
        /// </summary>
        public bool CheckNewAvailableSkin()
        {
            // The balance is read once and the same value is used for every pair.
            var gemCount = ScoreManager.GemsBalance;
            return SkinPairs.Instance.GetSkinPairs().Exists(pair => IsSkinAvailableForPurchase(pair, gemCount));
        }

        public bool IsSkinAvailableForPurchase(SkinPair skinPair, int gemCount)
        {
            // For example, a locked pair priced 100 that is not likeable counts with 120 gems but
            // not with 99; likeable pairs never count.
            return SkinManager.Instance.IsLocked(skinPair.Id) && !skinPair.IsLikeable && skinPair.price <= gemCount;
        }

        public void ReversePair(SkinPair skinPair)
        {
            // ApplySkinPair reads SkinManager's current pair, so the reversal shows on hero and
            // enemy only when the passed pair is that same pair.
            skinPair.Reverse();
            ApplySkinPair();
        }
    }
}
