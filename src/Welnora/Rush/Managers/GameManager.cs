using System;
using Assets.Scripts.Soomla;
using Welnora.GamePlatform;
using Welnora.Rush.Gameplay;
using Welnora.Rush.Skin;
using Welnora.Rush.Utils;
using Welnora.UI;
using UnityEngine;

namespace Welnora.Rush.Managers
{
    /// <summary>
    /// Brings the main scene up, shows the start popup, and answers every popup's events: it starts and
    /// ends runs and moves between the popups.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        private const string RateUrl = "market://details?id=" + GPGSConstants.package_name;

        public static GameManager Instance { get; private set; }

        public bool isInBonusLevel;
        public bool isHighscoreAchieved;

        private UIManager _uiManager;
        private GameplayManager _gameplayManager;
        private RushSaltr _rushSaltr;
        private UpdateChecker _updateChecker;

        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            _uiManager = UIManager.Instance;
            _gameplayManager = GameplayManager.Instance;

            _rushSaltr = new RushSaltr();
            _rushSaltr.Init();

            SoomlaScript.Instance.Init();
            GameAchievementManager.Instance.Init();
            SkinItems.Instance.Init();
            SkinManager.Instance.Init();

            _gameplayManager.Init(_rushSaltr);
            ApplySkinPair();

            InitListeners();
            ShowStartPopup();
            _uiManager.Splash.UnloadSpriteAndDestroy();

            _updateChecker = new UpdateChecker();
            _updateChecker.CheckCompleteEvent += OnUpdateCheckComplete;
            _updateChecker.Check();
            _rushSaltr.Sync(isSynced => { });
        }

        private void InitListeners()
        {
            var startPopup = _uiManager.LevelStartPopup;
            startPopup.BtnPlayClickEvent += OnPlayClick;
            startPopup.FreeSpaceClickEvent += OnPlayClick;
            startPopup.BtnSettingsClickEvent += OnSettingsClick;
            startPopup.SettingsFreeSpaceClickEvent += OnSettingsFreeSpaceClick;
            startPopup.BtnLeaderboardClickEvent += ShowLeaderboard;
            startPopup.BtnRateClickEvent += OpenRatePage;

            _uiManager.HelpUI.BtnHelpClickEvent += () => TutorialManager.Instance.ResetShownCount();

            HeroController.Instance.HeroDiedEvent += OnHeroDied;
            TutorialManager.Instance.TutorialFinishedEvent += OnTutorialFinished;
        }

        private void ApplySkinPair()
        {
            var skinPair = SkinManager.Instance.CurrentSkinPair;
            Hero.Instance.ChangeSkin(SkinItems.Instance.GetSkinItemById(skinPair.heroSkinId));
            Enemy.Instance.ChangeSkin(SkinItems.Instance.GetSkinItemById(skinPair.enemySkinId));
        }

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

        private void OnPlayClick()
        {
            var startPopup = _uiManager.LevelStartPopup;
            startPopup.DisableButtons();
            startPopup.Hide(() =>
            {
                startPopup.Deactivate();
                StartGame();
            });
        }

        private void StartGame()
        {
            isHighscoreAchieved = false;
            _uiManager.TutorialHint.SetActive(false);
            _uiManager.HelpUI.Show();
            var tutorialManager = TutorialManager.Instance;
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
            isHighscoreAchieved = score > ScoreManager.BestScore;
            if (isHighscoreAchieved)
            {
                ScoreManager.BestScore = score;
            }
            GameAchievementManager.Instance.AddBestScore(ScoreManager.BestScore, isReported => { });
            RushAnalytics.Instance.TrackGameComplete(score, isHighscoreAchieved, ScoreManager.GemsBalance, SkinManager.Instance.CurrentSkinPair);
            PlayerPrefsUtils.IncreaseGameplayCount();
            _uiManager.HelpUI.Deactivate();
            _uiManager.LevelEndPopup.ShowAnim();
        }

        private void OnTutorialFinished()
        {
            SwitchInputToGameplay();
        }

        private void OnUpdateCheckComplete(bool haveUpdate)
        {
        }

        public void SwitchInputToTutorial()
        {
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
            var gemCount = ScoreManager.GemsBalance;
            return SkinPairs.Instance.GetSkinPairs().Exists(pair => IsSkinAvailableForPurchase(pair, gemCount));
        }

        public bool IsSkinAvailableForPurchase(SkinPair skinPair, int gemCount)
        {
            return SkinManager.Instance.IsLocked(skinPair.Id) && !skinPair.IsLikeable && skinPair.price <= gemCount;
        }

        public void ReversePair(SkinPair skinPair)
        {
            skinPair.Reverse();
            ApplySkinPair();
        }
    }
}
