/*
 * Runs the end-of-level popup. Init looks up its buttons, texts, character images and gem heap by
 * child path and wires their clicks to public events or local handlers. Show and ShowAnim fill in
 * the score, the best-score or new-highscore line, the hero and enemy faces of the current skin
 * pair, and the share and skins badges, then fire an opening animator trigger that depends on
 * whether an incentivized ad is ready. Buttons stay non-interactable until the show-end callback
 * runs, and replay, watch-ad and share each disable input again until their own completion path
 * restores it. Init must run first, because the other methods use the fields it fills without null
 * checks.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Welnora.Core.Utils;
using Welnora.Rush.Skin;
using Welnora.UI;
using Welnora.Utils;
using Welnora.Rush.Managers;
using Welnora.Rush.Utils;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Util = Welnora.Core.Utils.Util;

namespace Welnora.UI
{
	public class LevelEndPopup : Popup
	{
		private const string SkinsFolderName = "Skins/Faces";

		private Button _btnLeaderboard;

		private Button _btnSkins;
		private GameObject _exclamation;
		private GameObject _icon;

		private Button _btnHome;

		private Button _btnRate;

		private Button _btnShare;

		private Button _freeSpace;

		private Button _btnWatchAd;
		private Button _btnPlay;

		private Text _bestScore;
		private Text _score;

		private Image _enemyImage;
		private Image _heroImage;

		private Image _enemyBack;
		private Image _heroBack;


		private Animator _watchAdBlinkerAnimator;
		private Text _versusText;
		private GameObject _watchAd;

		private GemHeapScript _gemHeap;

		private Text textHint;
		private Text watchAdText;

		/// <summary>
		/// Guards Init so that a second call does not add a second copy of every click listener.
		/// </summary>
		private bool _isInitialized;

		private GameObject _shareExclamation;
		private GameObject _shareIcon;

		private CanvasGroup _canvasGroup;
		public LevelEndCharactersScript charackterScript;
		
		public event System.Action BtnSkinsClickEvent = delegate { };
		public event System.Action BtnLeaderboardClickEvent = delegate { };
		public event System.Action BtnRestartClickEvent = delegate { };
		public event System.Action BtnRateClickEvent = delegate { };
		public event System.Action BtnShareClickEvent = delegate { };
		public event System.Action FreeSpaceClickEvent = delegate { };
		public event System.Action<string> RewardVideoWatchedEvent = delegate { };
		/// <summary>
		/// Set false by ShowAnim and true only inside the show-end callback, so Replay ignores taps
		/// while the opening animation is still running.
		/// </summary>
		bool _isOpened = false;
		public Transform buttons;
		private Text _plusGemsCount;

		public GemHeapScript PrizeHeap { get; private set; }
		
		public UIPrizeButton BtnPrize { get; private set; }

		/// <summary>
		/// Every lookup is a path relative to this popup. If a child is renamed, the lookup returns
		/// null and the next call on it fails.
		/// </summary>
		public void Init()
		{
			if (!_isInitialized)
			{
				_isInitialized = true;

				buttons  = transform.FindChild("Buttons");				
				_shareExclamation = Util.GetChild(gameObject, "Buttons/BtnShare/Button/Image/Exclamation");
				_shareIcon = Util.GetChild(gameObject, "Buttons/BtnShare/Button/Image/ShareIcon");
				_btnShare = buttons.FindChild("BtnShare").GetChild(0).GetComponent<Button>();

				
				_btnSkins = buttons.FindChild("BtnSkins").GetChild(0).GetComponent<Button>();
				
				_exclamation = Util.GetChild(_btnSkins.gameObject, "Image/Exclamation");
				_icon = Util.GetChild(_btnSkins.gameObject, "Image/SkinIcon");
				
				_btnRate = buttons.FindChild("BtnRate").GetChild(0).GetComponent<Button>();
				_btnHome = buttons.FindChild("BtnHome").GetChild(0).GetComponent<Button>();
				_btnLeaderboard = buttons.FindChild("BtnLeaderboard").GetChild(0).GetComponent<Button>();
				_freeSpace = transform.FindChild("FreeSpace").GetComponent<Button>();
				_btnWatchAd = Util.GetChild<Button>(gameObject, "WatchAd/Background");
				// The watch-ad listener is attached here; all other click listeners are attached
				// in InitListeners.
				_btnWatchAd.onClick.AddListener(OnWatchAdClick);
				_btnPlay = buttons.FindChild("BtnPlay").GetChild(0).GetComponent<Button>();
				_gemHeap = Util.GetChild<GemHeapScript>(gameObject, "GemsHeap");
				PolaroidFrame =  Util.GetChild<Image>(gameObject, "PolaroidFrame");

				_watchAd = transform.FindChild("WatchAd").gameObject;
				_watchAdBlinkerAnimator = _watchAd.GetComponent<Animator>();
				_plusGemsCount = Util.GetChild<Text>(_watchAd, "Background/Plus");
				
				watchAdText = _btnWatchAd.transform.FindChild("Text").GetComponent<Text>();
				
				var textsRoot = transform.FindChild("Texts");

				_score = textsRoot.FindChild("TextScore").GetComponent<Text>();
				_bestScore = textsRoot.FindChild("BestScore").GetComponent<Text>();

				var charactersRoot = transform.FindChild("Characters");
				_heroImage = Util.GetChild<Image>(charactersRoot.gameObject, "Hero/HeroViewBack/HeroViewFront");
				_heroBack = Util.GetChild<Image>(charactersRoot.gameObject, "Hero/HeroViewBack");
				_enemyImage = Util.GetChild<Image>(charactersRoot.gameObject,
					"Enemy/EnemyViewBack/EnemyViewFront");
				_enemyBack = Util.GetChild<Image>(charactersRoot.gameObject,
					"Enemy/EnemyViewBack");
				var versusRoot = charactersRoot.FindChild("Background");
				_versusText = versusRoot.FindChild("VersusText").GetComponent<Text>();

				textHint = transform.FindChild("TextHint/Text").GetComponent<Text>();
				
				_canvasGroup = GetComponent<CanvasGroup>();
				InitListeners();
			}
		}

		/// <summary>
		/// Uses "ShowWatchAd" only when the ad manager's chosen type is Incentivized and
		/// CheckIncentivizedAvailability also passes. If either check fails, for example a ready
		/// interstitial, it uses "Show".
		/// </summary>
		private void ShowProperStartAnimation()
		{
			var adType = AdsManager.Instance.GetAdTypeToShow();
			var isAdReady = adType == AdType.Incentivized;
			isAdReady = isAdReady && AdsManager.Instance.CheckIncentivizedAvailability();
			var trigger = isAdReady ? "ShowWatchAd" : "Show";
			_animator.SetTrigger(trigger);
		}

		public void UpdateTexts()
		{
			textHint.text = LanguageTexts.PopupTexts.LevelEndTapToReplay;
			watchAdText.text = LanguageTexts.PopupTexts.LevelEndEarnFreeGems;
		}

		/// <summary>
		/// Sets the character faces before activating the popup so they are correct when it
		/// appears. The popup then grows on Y from 0 to 1 over 0.09 s, and the watch-ad and
		/// free-space buttons become tappable only when that tween completes.
		/// </summary>
		public void ShowWithScaleAnimation()
		{
			InitCharacters(SkinManager.Instance.CurrentSkinPairId);

			gameObject.SetActive(true);
			transform.localScale = new Vector3(1, 0, 1);

			transform.DOScaleY(1, 0.09f).OnComplete(() =>
			{
				EnableWatchAd(true);
			});
		}

		public void Restart()
		{
			BtnRestartClickEvent();
		}

		public void Show(int score, int bestScore, int gemCount, System.Action showEndCallback = null,
			bool isHighscoreAchieved = false)
		{
			// Input is locked from here until the show-end callback below unlocks it.
			EnableButtons(false);
			charackterScript.EnableAnimation();

			_plusGemsCount.text = "+" + GameSettings.RewardedVideoGemCount;
			
			// The heap stays hidden but is reset to the rewarded-video amount, so it is ready to
			// animate if a video completes.
			_gemHeap.gameObject.SetActive(false);
			_watchAd.SetActive(true);
			_gemHeap.Init(GameSettings.RewardedVideoGemCount);
			_gemHeap.SetMessageText(LanguageTexts.PopupTexts.LevelEndGemHeapMessage);

			InitCharacters(SkinManager.Instance.CurrentSkinPairId);
			UpdateScoreText(score);
			// A pair counts as new when its id is not yet in the played list stored in player
			// prefs. It is recorded right away, so only the first end screen with that pair shows
			// the share exclamation. A later round without a highscore shows the plain share icon.
			var currentSkinPairID = SkinPairs.Instance.GetSelectedPair().ToString();
			var list = PlayerPrefsUtils.GetAlreadyPlayedPairsIds();
			var isNewSkinsPair = !list.Contains(currentSkinPairID);

			
			_shareIcon.SetActive(!isHighscoreAchieved && !isNewSkinsPair);
			_shareExclamation.SetActive(isHighscoreAchieved || isNewSkinsPair);
			if (isNewSkinsPair)
			{
				PlayerPrefsUtils.SetAlreadyPlayedPair(currentSkinPairID);
			}

			// -1 is the sentinel that UpdateBestScoreText treats as a new highscore.
			if (isHighscoreAchieved)
			{
				UpdateBestScoreText(-1);
			}
			else
			{
				UpdateBestScoreText(bestScore);
			}

			gameObject.SetActive(true);
			// _isOpened and the buttons are unlocked only here, and the caller's callback runs
			// after that.
			SetShowEndCallback(() =>
			{
				_isOpened = true;
				EnableButtons(true);
				if (showEndCallback != null)
				{
					showEndCallback();
				}
			});
			ShowProperStartAnimation();
			charackterScript.GetComponent<Animator>().SetTrigger("Idle");
		}

		/// <summary>
		/// Pulls score, best score and gems from ScoreManager and the highscore flag from
		/// GameManager. It also refreshes the skins badge before showing.
		/// </summary>
		public void ShowAnim(System.Action callback = null)
		{
			_isOpened = false;
			gameObject.SetActive(true);
			EnableExclamation(GameManager.Instance.CheckNewAvailableSkin());
			Show(ScoreManager.Score, ScoreManager.BestScore, ScoreManager.GemsBalance, callback,
				GameManager.Instance.isHighscoreAchieved);
		}

		public void HideScoreUI()
		{
			// Reaches the "Image" child through UIManager's LevelEndPopup rather than through this
			// instance.
			Util.GetChild(UIManager.Instance.LevelEndPopup.gameObject, "Image").SetActive(false);
			UIManager.Instance.ScoreUI.Hide();
		}

		public void UpdateScoreText(int score)
		{
			_score.text = score.ToString();
		}

		public void UpdateGemCountText(int gemCount)
		{
		}

		/// <summary>
		/// A value of -1 switches both texts to green tints with the new-highscore label. Any other
		/// value, such as 42, gives white text reading the localized best label followed by ": 42".
		/// </summary>
		public void UpdateBestScoreText(int bestScore)
		{
			if (bestScore == -1)
			{
				_bestScore.text = LanguageTexts.PopupTexts.LevelEndNewHighscore;
				_bestScore.color = new Color(0.0f, 1.0f, 138.0f/255.0f);
				_score.color = new Color(3.0f/255.0f, 203.0f/255.0f, 111f/255.0f);
			}
			else
			{
				_bestScore.text = LanguageTexts.PopupTexts.LevelEndBest + ": " + bestScore;
				_bestScore.color = new Color(1.0f, 1.0f, 1.0f);
				_score.color = new Color(1.0f, 1.0f, 1.0f);
			}
		}

		/// <summary>
		/// The exclamation and the skin icon are shown exclusively: exactly one of the two is
		/// active.
		/// </summary>
		public void EnableExclamation(bool isActive)
		{
			_exclamation.SetActive(isActive);
			_icon.SetActive(!isActive);
		}

		/// <summary>
		/// GameManager may not exist yet when the popup is first enabled, so the badge refresh is
		/// skipped in that case.
		/// </summary>
		public void OnEnable()
		{
			if (GameManager.Instance == null)
			{
				return;
			}
			EnableExclamation(GameManager.Instance.CheckNewAvailableSkin());
		}

		public UnityEngine.UI.Image PolaroidFrame;

		public void ChangeShareToGrean()
		{
			_btnShare.GetComponent<ButtonSpriteChanger>().ChangeSprites();
		}

		/// <summary>
		/// The share flow runs SwitchToPolaroidMode (from the share button), then this method, then
		/// OnReadyForShare. The last two are not called from within this class.
		/// </summary>
		public void OnReadyForScreenShot()
		{
			BtnShareClickEvent();
		}

		/// <summary>
		/// Shares, replays the opening trigger and restores the gem UI. The canvas group becomes
		/// interactable again only after the coroutine's one-second wait.
		/// </summary>
		public void OnReadyForShare()
		{
			UserActivity.Instance.ShareScreen();
			ShowProperStartAnimation();
			GemUI.Instance.Show();
			StartCoroutine(SetInteractableCanvasGroup());
		}

		IEnumerator SetInteractableCanvasGroup()
		{
			yield return new WaitForSeconds(1f);
			_canvasGroup.interactable = true;
		}

		/// <summary>
		/// Registers the popup's "Image" child with UserActivity and blocks all input through the
		/// canvas group. It then fires the "Shot" trigger with a shutter sound.
		/// </summary>
		public void SwitchToPolaroidMode()
		{
			UserActivity.Instance.image = Util.GetChild<Image>(UIManager.Instance.LevelEndPopup.gameObject, "Image");
			_canvasGroup.interactable = false;
			PolaroidFrame.gameObject.SetActive(true);
			_animator.SetTrigger("Shot");
			AudioPlayer.Instance.PlaySound(GameSound.CameraShutter);
			GemUI.Instance.Hide();
		}

		public void ResetWatchAd()
		{
			_watchAd.transform.localScale = new Vector3(1, 0, 1);
		}

		public void DisableSharing()
		{
			_btnShare.interactable = false;
		}

		public void EnableSharing()
		{
			_btnShare.interactable = true;
		}

		/// <summary>
		/// Taps arriving before the popup has fully opened are dropped. Otherwise input is locked
		/// and FreeSpaceClickEvent fires 0.2 s later.
		/// </summary>
		public void Replay()
		{
			if (_isOpened)
			{
				EnableButtons(false);
				StartCoroutine(FreeSpaceClickEventCo());
			}
		}

		IEnumerator FreeSpaceClickEventCo()
		{
			yield return new WaitForSeconds(0.2f);
			FreeSpaceClickEvent();
		}

		public void ShowIncentivizedAd()
		{
			// Removing the handler before adding it keeps a single subscription, however many
			// times this method is called.
			AdsManager.Instance.IncentivizedAdCloseEvent -= IncentivizedAdClosed;
			AdsManager.Instance.IncentivizedAdCloseEvent += IncentivizedAdClosed;
			AdsManager.Instance.ShowIncentivizedAd(0f);
		}

		private void InitListeners()
		{
			_btnLeaderboard.onClick.AddListener(() => { BtnLeaderboardClickEvent(); });
			_btnSkins.onClick.AddListener(() =>
			{
				// Opening skins also disables the watch-ad and free-space buttons, and this method
				// does not re-enable them.
				EnableWatchAd(false);
				BtnSkinsClickEvent();
			});
			_btnHome.onClick.AddListener(Restart);
			_btnRate.onClick.AddListener(() => { BtnRateClickEvent(); });
			_btnShare.onClick.AddListener(OnBtnShareClick);
			_freeSpace.onClick.AddListener(Replay);
			_btnPlay.onClick.AddListener(Replay);
		}

		private void OnBtnShareClick()
		{
			UIManager.Instance.GemAddedUI.Idle();
			SwitchToPolaroidMode();
		}

		public void DisableAllPopup()
		{
			EnableButtons(false);
			EnableWatchAd(false);
		}

		/// <summary>
		/// The front images use the sprite facing toward the opponent and the back images the
		/// opposite one. The versus text comes from the pair's name.
		/// </summary>
		private void InitCharacters(SkinPairID skinPairId)
		{
			var skinPair = SkinPairs.Instance.GetSkinPairById(skinPairId);
			var heroSkin = SkinItems.Instance.GetSkinItemById(skinPair.heroSkinId);
			var enemySkin = SkinItems.Instance.GetSkinItemById(skinPair.enemySkinId);
			_enemyImage.sprite = enemySkin.faceLeftSprite;
			_heroImage.sprite = heroSkin.faceRightSprite;
			_enemyBack.sprite = enemySkin.faceRightSprite;
			_heroBack.sprite = heroSkin.faceLeftSprite;
			_versusText.text = skinPair.SkinPairName(130);
		}

		/// <summary>
		/// Hides the ad bar through the animator and locks all input. The ad is not shown from this
		/// method.
		/// </summary>
		private void OnWatchAdClick()
		{
			EnableWatchAd(false);
			EnableButtons(false);
			_animator.SetTrigger("HideAdBar");
		}

		/// <summary>
		/// Input is restored for every close state, but the reward path runs only for
		/// "incentivized_result_complete". The handler detaches itself, so each subscription
		/// handles exactly one close.
		/// </summary>
		private void IncentivizedAdClosed(string adState)
		{
			EnableButtons(true);
			AdsManager.Instance.IncentivizedAdCloseEvent -= IncentivizedAdClosed;
			if (adState == "incentivized_result_complete")
			{
				RewardVideoWatchedEvent(adState);
				_gemHeap.Init(GameSettings.RewardedVideoGemCount);
				_gemHeap.gameObject.SetActive(true);
				StartCoroutine(_gemHeap.StartAnimation());
				AudioPlayer.Instance.PlaySound(GameSound.ThanksForWatching);
				
				// A one-shot subscription: the handler removes itself on the first balance change
				// and refreshes the skins badge, since the new gems may make a skin affordable.
				StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
				StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
			}
		}

		/// <summary>
		/// On resume the buttons are unlocked unconditionally, including while _isOpened is still
		/// false.
		/// </summary>
		public void OnApplicationPause(bool pause)
		{
			if (!pause)
			{
				EnableButtons(true);
			}
		}

		private void OnCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
		{
			StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
			EnableExclamation(GameManager.Instance.CheckNewAvailableSkin());
		}
		
		/// <summary>
		/// _freeSpace and _btnWatchAd are also set by EnableButtons, so whichever of the two
		/// methods runs last decides their state.
		/// </summary>
		private void EnableWatchAd(bool enable)
		{
			_btnWatchAd.interactable = enable;
			_freeSpace.interactable = enable;
		}

		private void EnableButtons(bool enable)
		{
			_btnHome.interactable = enable;
			_btnSkins.interactable = enable;
			_btnShare.interactable = enable;
			_btnRate.interactable = enable;
			_btnLeaderboard.interactable = enable;
			_btnPlay.interactable = enable;
			_freeSpace.interactable = enable;
			_btnWatchAd.interactable = enable;
		}
		/// <summary>
		/// Only deactivates the popup; fields, listeners and flags keep their values.
		/// </summary>
		internal void Reset()
		{
			gameObject.SetActive(false);
		}
	}
	

}
