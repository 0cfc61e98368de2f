/*
 * A card in the skin preview popup that shows one hero/enemy skin pair and routes taps on it. Init
 * fills sprites and title, then builds either a locked look (dimmed images with like/follow or a
 * priced buy button) or an unlocked one (play and reverse). Button handlers close both speech
 * bubbles first, waiting 0.3 s when one was open, before raising PlayEvent or BuyEvent or
 * unlocking through SkinManager. Animator triggers ("Reverse", "Idle") drive the flip, and
 * OnIdleStart reapplies sprites and hands interactability back to Popup unless a buy or play is
 * pending. InitBubbles reads HeroItem and EnemyItem, so Init must run before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Welnora.Core.Utils;
using Welnora.Rush;
using Welnora.Rush.Managers;
using Welnora.Rush.Skin;
using Welnora.Rush.Utils;
using Welnora.UI;
using SmartLocalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SkinViewItem : MonoBehaviour {
	/// <summary>
	/// RGB level for locked-skin images; MakeImageDark applies it to all three channels and keeps
	/// alpha.
	/// </summary>
	private const float DarkColorValue = 0.16470589f;
	private const float JumpPower = 46f;
	private const float JumpDuration = 0.2f;
	private const float FadeDuration = 0.4f;

	#region EVENTS

	/// <summary>
	/// Each event starts with an empty handler, so raising it with no subscribers never hits a null
	/// delegate.
	/// </summary>
	public event Action<SkinViewItem> PlayEvent = a => {};

	public event Action<SkinViewItem> ReverseEvent = a => {};

	public event Action<SkinViewItem> BuyEvent = a => {};

	#endregion

	#region INSPECTOR_VARIABLES

	public GameObject processing;
	public Button btnPlay;
	public Button btnReverse;
	public Button btnBuy;
	public Button btnLike;
	public Button btnFollow;
	public Text btnLikeText;
	public Text btnFollowText;
	public Text likeText;
	public Image hero;
	public Image enemy;
	public Image heroBack;
	public Image enemyBack;
	public Image baseLocked;
	public Image baseSelected;
	public Image baseUnlocked;
	public Text title;
	public Text priceText;
	public int Price;
	public CanvasGroup canvasGroupButtons;

	public Button btnHero;
	public Button btnEnemy;

	#endregion

	#region PRIVATE_VARIABLES

	private BubbleScript _heroBubble;
	private BubbleScript _enemyBubble;

	private Animator _animator;
	private GameObject _gemIcon;
	private Button _btnMain;
	private Text _txtProcessing;

	/// <summary>
	/// When true, OnIdleStart leaves the popup non-interactive; OnBuyClick and OnPlayClick set it,
	/// and OnReverseClick clears it.
	/// </summary>
	private bool _dontEnableSliding;
	/// <summary>
	/// Set when a like or follow has unlocked the pair; OnApplicationPause consumes it on resume.
	/// </summary>
	private bool _doUnlockAnimation;

	private bool _reversed;
	/// <summary>
	/// Set by OnReverseAnimationEnded so the next OnIdleStart reloads both items and resets the
	/// back images.
	/// </summary>
	private bool _playIdle;
	#endregion

	#region PROPERTIES

	public SkinPair SkinPair { get; set; }
	public SkinItem HeroItem { get; set; }
	public SkinItem EnemyItem { get; set; }
	public SkinPreviewPopup Popup { get; set; }
	#endregion

	#region INITIALIZATION
	/// <summary>
	/// The Button and Animator are looked up on this same GameObject, and the buy button's GemIcon
	/// and the processing object's Text child must exist.
	/// </summary>
	private void Awake() {
		_dontEnableSliding = false;
		_btnMain = GetComponent<Button>();
		_btnMain.onClick.AddListener(OnFocusItemClick);
		_animator = GetComponent<Animator>();

		btnBuy.onClick.AddListener(OnBuyClick);
		_gemIcon = Util.GetChild(btnBuy.gameObject, "GemIcon");
		_txtProcessing = Util.GetChild<Text>(processing, "Text");
		_txtProcessing.text = LanguageTexts.PopupTexts.SkinPreviewProcessing;

		InitListeners();
	}

	/// <summary>
	/// Each bubble is initialised with its own skin id as a string and starts hidden.
	/// </summary>
	public void InitBubbles(BubbleScript heroBubble, BubbleScript enemyBubble) {
		_heroBubble = heroBubble;
		_enemyBubble = enemyBubble;
		_enemyBubble.Init(EnemyItem.skinId.ToString());
		_heroBubble.Init(HeroItem.skinId.ToString());
		// Removing before adding means a repeated call with the same bubbles still leaves one
		// handler on each.
		RemoveBubbleListeners();
		AddBubbleListeners();
		_enemyBubble.Hide();
		_heroBubble.Hide();
	}

	public void AddBubbleListeners() {
		_enemyBubble.CycleAreEndedEvent += OnBubbleCycleEnded;
		_heroBubble.CycleAreEndedEvent += OnBubbleCycleEnded;
	}

	public void RemoveBubbleListeners() {
		// Guards calls made before InitBubbles, such as from OnDespawned, when both bubble fields
		// are still null.
		if (_enemyBubble != null && _heroBubble != null) {
			_enemyBubble.CycleAreEndedEvent -= OnBubbleCycleEnded;
			_heroBubble.CycleAreEndedEvent -= OnBubbleCycleEnded;
		}
	}

	private void InitListeners() {
		btnLike.onClick.AddListener(OnLikeClick);
		btnFollow.onClick.AddListener(OnFollowClick);
		btnPlay.onClick.AddListener(OnPlayClick);
		btnReverse.onClick.AddListener(OnReverseClick);

		btnHero.onClick.AddListener(HeroBtnClick);
		btnEnemy.onClick.AddListener(EnemyBtnClick);
	}

	private void HeroBtnClick() {
		AudioPlayer.Instance.PlaySound(GameSound.CharackterJump);
		_enemyBubble.Hide();
		// The tap animation fires only when Show returns true.
		if (_heroBubble.Show()) {
			_animator.SetTrigger("HeroTap");
		}
	}

	private void EnemyBtnClick() {
		AudioPlayer.Instance.PlaySound(GameSound.CharackterJump);
		_heroBubble.Hide();
		if (_enemyBubble.Show()) {
			_animator.SetTrigger("EnemyTap");
		}
	}

	#endregion

	#region NON_EDIT_METHODS
	private void AnimateCharacter(bool isHero) {
		Transform selectedTransform;
		if (isHero) {
			selectedTransform = hero.color.a != 0 ? hero.transform : hero.transform;
		} else {
			selectedTransform = enemy.color.a != 0 ? enemy.transform : enemy.transform;
		}
		if (selectedTransform) {
			// Start height is captured first so the 0.1 s rise of 20 units and the 0.1 s fall end
			// at the same y.
			float y = selectedTransform.localPosition.y;
			var sequence = DOTween.Sequence();
			sequence.Append(selectedTransform.DOLocalMoveY(y + 20, 0.1f));
			sequence.Append(selectedTransform.DOLocalMoveY(y, 0.1f));
		}
	}

	private void MakeImageDark(Image image) { 
		// Alpha is kept, so an image faded to 0 stays invisible after dimming.
		image.color = new Color(DarkColorValue, DarkColorValue, DarkColorValue, image.color.a);
	}

	private void MakeImageBright(Image image) {
		image.color = new Color(1, 1, 1, image.color.a);
	}
	#endregion
	
	#region CLICK_LISTNERS
	private void OnFocusItemClick() {
		// While the button group is not interactable the tap asks Popup to focus this card;
		// otherwise it just closes both bubbles.
		if (!(canvasGroupButtons.interactable)) {
			Popup.FocusToItem(this);
		} else {
			_enemyBubble.Hide();
			_heroBubble.Hide();
		}
	}

	/// <summary>
	/// Used only when a bubble was open; acts 0.3 s after the bubbles are hidden.
	/// </summary>
	private IEnumerator DelayedLikeClick() {
		yield return new WaitForSeconds(0.3f);
		PerformLikeClick();
	}

	private void PerformLikeClick() {
		// The pair is unlocked at once, before the page opens; only the two page names tested
		// below act, and any other value does nothing.
		if (SkinPair.PageToLike != null) {
			if (SkinPair.PageToLike == "Welnora") {
				SkinManager.Instance.UnlockSkin(SkinPair.Id);
				_doUnlockAnimation = true;
				FBPage.Open("YOUR_FACEBOOK_PAGE_ID");
			}
			if (SkinPair.PageToLike == "Telbetor") {
				SkinManager.Instance.UnlockSkin(SkinPair.Id);
				_doUnlockAnimation = true;
				FBPage.Open("YOUR_PARTNER_FACEBOOK_PAGE_ID");
			}
		}
	}

	private void OnLikeClick() {
		// Same open-bubble delay rule as OnBuyClick.
		if (_heroBubble.isShown || _enemyBubble.isShown) {
			_heroBubble.Hide();
			_enemyBubble.Hide();
			StartCoroutine(DelayedLikeClick());
		} else {
			PerformLikeClick();
		}
	}

	private IEnumerator DelayedFollowClick() {
		yield return new WaitForSeconds(0.3f);
		PerformFollowClick();
	}

	private void PerformFollowClick() {
		if (SkinPair.PageToFollow != null && SkinPair.PageToFollow != string.Empty) {
			if (SkinPair.PageToFollow == "Welnora") {
				SkinManager.Instance.UnlockSkin(SkinPair.Id);
				_doUnlockAnimation = true;
				TwitterPage.Open("welnora");
			}
			if (SkinPair.PageToFollow == "Telbetor") {
				SkinManager.Instance.UnlockSkin(SkinPair.Id);
				_doUnlockAnimation = true;
				TwitterPage.Open("telbetorgames");
			}
		}
	}

	private void OnFollowClick() {
		if (_heroBubble.isShown || _enemyBubble.isShown) {
			_heroBubble.Hide();
			_enemyBubble.Hide();
			StartCoroutine(DelayedFollowClick());
		} else {
			PerformFollowClick();
		}
	}

	public void OnApplicationPause(bool pause) {
		// Runs when the app resumes (pause false) and only after a like or follow unlock; clearing
		// the flag means the unlock is passed to Popup once.
		if (!pause && gameObject != null && this != null && _doUnlockAnimation) {
			SetButtonParentActive(btnLike, false);
			SetButtonParentActive(btnFollow, false);
			likeText.gameObject.SetActive(false);
			Popup.ProcessSkinUnlockAfterLiking(this);
			_doUnlockAnimation = false;
		}
	}
	#endregion
	
	#region BASE_STATES
	public void SetBaseAsSelected() {
		baseUnlocked.gameObject.SetActive(false);
		baseSelected.gameObject.SetActive(true);
	}

	public void SetBaseAsUnselected() {
		baseUnlocked.gameObject.SetActive(true);
		baseSelected.gameObject.SetActive(false);
	}

	public void SetBaseAsUnlocked() {
		baseUnlocked.gameObject.SetActive(true);
		baseLocked.gameObject.SetActive(false);
	}

	private void ChangeSpritesAndText() {
		_reversed = !_reversed;
		enemy.sprite = EnemyItem.faceRightSprite;
		hero.sprite = HeroItem.faceLeftSprite;
		title.text = SkinPair.SkinPairName(119);
	}

	private void SendReversedEvent() {
		ReverseEvent(this);
	}
	/// <summary>
	/// OnFocusItemClick reads canvasGroupButtons.interactable, so this toggle also decides whether
	/// a card tap focuses or closes bubbles.
	/// </summary>
	public void SetInteractable(bool isInteractable) {
		if (isInteractable) {
			btnHero.interactable = true;
			btnEnemy.interactable = true;	
			canvasGroupButtons.interactable = true;
		} else {
			canvasGroupButtons.interactable = false;
			btnHero.interactable = false;
			btnEnemy.interactable = false;	
		}
	}
	#endregion

	#region ANIMATION_METHODS
	private void OnReverseAnimationEnded() {
		// Reloads both items from the pair's hero and enemy ids and re-inits the bubbles to match,
		// then sets _playIdle for OnIdleStart.
		HeroItem = SkinItems.Instance.GetSkinItemById(SkinPair.heroSkinId);
		EnemyItem = SkinItems.Instance.GetSkinItemById(SkinPair.enemySkinId);
		_heroBubble.Init(HeroItem.skinId.ToString());
		_enemyBubble.Init(EnemyItem.skinId.ToString());
		_animator.SetTrigger("Idle");
		_playIdle = true;
	}

	private void OnIdleStart() {
		// After a reverse, front and back sprites are rebuilt from fresh items and both back
		// images are made fully transparent.
		if (_playIdle) {
			HeroItem = SkinItems.Instance.GetSkinItemById(SkinPair.heroSkinId);
			EnemyItem = SkinItems.Instance.GetSkinItemById(SkinPair.enemySkinId);
			hero.sprite = HeroItem.faceRightSprite;
			enemy.sprite = EnemyItem.faceLeftSprite;
			enemyBack.sprite = EnemyItem.faceRightSprite;			
			heroBack.sprite = HeroItem.faceLeftSprite;

			enemyBack.color = new Color(enemyBack.color.r, enemyBack.color.g, enemyBack.color.b, 0);
			heroBack.color = new Color(heroBack.color.r, heroBack.color.g, heroBack.color.b, 0);
		}
		// For a locked pair the front and back sprites are reapplied from the current items.
		if (SkinManager.Instance.IsLocked(SkinPair.Id)) {
			hero.sprite = HeroItem.faceRightSprite;
			enemy.sprite = EnemyItem.faceLeftSprite;
			enemyBack.sprite = EnemyItem.faceRightSprite;			
			heroBack.sprite = HeroItem.faceLeftSprite;
		}
		_playIdle = false;
		SetAllImagesNativeSizes();
		// Reverse stays disabled from OnReverseClick until this point.
		btnReverse.interactable = true;
		if (!_dontEnableSliding) {
			Popup.EnableInteractability(true);
		}
	}

	public void ReversSprites() {
		title.text = SkinPair.SkinPairName(SkinPreviewPopup.TitleFontSize);
	}

	/// <summary>
	/// Resolves the processing state that OnBuyClick showed; on success play and reverse replace
	/// buy.
	/// </summary>
	public void PerformPurchaseSuccess() {
		processing.SetActive(false);
		SetButtonParentActive(btnPlay, true);
		SetButtonParentActive(btnReverse, true);
		SetButtonParentActive(btnBuy, false);
	}

	public void PerformPurchaseFailed() {
		processing.SetActive(false);
		SetButtonParentActive(btnBuy, true);
	}

	private void FlipHeroImage() {
		title.text = SkinPair.SkinPairName(SkinPreviewPopup.TitleFontSize);
		hero.sprite = HeroItem.faceLeftSprite;
	}

	private void FlipEnemyImage() {
		enemy.sprite = EnemyItem.faceRightSprite;
	}

	public void SetAllImagesNativeSizes() {
		hero.SetNativeSize();
		heroBack.SetNativeSize();
		enemy.SetNativeSize();
		enemyBack.SetNativeSize();
		// SetNativeSize runs first on every call, so the 1.7 scale never compounds; e.g. a 100×80
		// sprite becomes 170×136 each time, not 289×231 on a second call.
		if (MainLevelProvider.IsSDDevice()) {
			var scale = 1.7f;
			hero.rectTransform.sizeDelta = new Vector2(hero.rectTransform.sizeDelta.x * scale, hero.rectTransform.sizeDelta.y * scale);
			heroBack.rectTransform.sizeDelta = new Vector2(heroBack.rectTransform.sizeDelta.x * scale, heroBack.rectTransform.sizeDelta.y * scale);
			
			enemy.rectTransform.sizeDelta = new Vector2(enemy.rectTransform.sizeDelta.x * scale, enemy.rectTransform.sizeDelta.y * scale);
			enemyBack.rectTransform.sizeDelta = new Vector2(enemyBack.rectTransform.sizeDelta.x * scale, enemyBack.rectTransform.sizeDelta.y * scale);
		}
	}

	/// <summary>
	/// The end of either bubble's cycle acts like a tap on reverse.
	/// </summary>
	private void OnBubbleCycleEnded(BubbleScript sender) {
		OnReverseClick();
	}

	#endregion
	
	#region INIT_METHODS

	public void Init(SkinPairID skinPairId, SkinItem heroItem, SkinItem enemyItem, bool isLocked,
					 bool isSelected, string skinNames, int price, SkinPair skinPair) {
		_reversed = false;
		EnemyItem = enemyItem;
		HeroItem = heroItem;
		enemyBack.sprite = enemyItem.faceRightSprite;
		enemy.sprite = enemyItem.faceLeftSprite;
		
		hero.sprite = heroItem.faceRightSprite;
		heroBack.sprite = heroItem.faceLeftSprite;

		title.text = skinNames;

		Util.GetChild<Text>(btnPlay.gameObject, "Text").text = LanguageTexts.PopupTexts.SkinPreviewPlay;

		Price = price;
		// InitAsLocked reads both Price and the SkinPair property, so these must be set before it
		// runs.
		SkinPair = skinPair;
		if (isLocked) {
			InitAsLocked(skinPair);
		} else {
			InitAsUnlocked(isSelected);
		}
		SetAllImagesNativeSizes();
	}

	/// <summary>
	/// Initializes item as locked
	/// </summary>
	/// <param name="skinPair">skin pair.</param>
	private void InitAsLocked(SkinPair skinPair) {
		baseLocked.gameObject.SetActive(true);
		MakeImageDark(hero);
		MakeImageDark(enemy);
		MakeImageDark(heroBack);
		MakeImageDark(enemyBack);
		// Likeable pairs show like and/or follow; likeText is shared, so when both pages are set
		// the follow text replaces the like text. Other locked pairs show the buy button with the
		// gem icon and Price.
		if (skinPair.IsLikeable) {
			if (skinPair.PageToLike != null && skinPair.PageToLike != string.Empty) {
				btnLikeText.text = LanguageTexts.PopupTexts.SkinPreviewLikeButton;
				if (SkinPair.PageToLike == "Welnora") {
					likeText.text = LanguageTexts.PopupTexts.SkinPreviewLikeWelnora;
				} else if (SkinPair.PageToLike == "Telbetor") {
					likeText.text = LanguageTexts.PopupTexts.SkinPreviewLikeTelbetor;
				}
				SetButtonParentActive(btnLike, true);
			}
			if (skinPair.PageToFollow != null && skinPair.PageToFollow != string.Empty) {
				btnFollowText.text = LanguageTexts.PopupTexts.SkinPreviewFollowButton;
				if (SkinPair.PageToFollow == "Welnora") {
					likeText.text = LanguageTexts.PopupTexts.SkinPreviewFollowWelnora;
				} else if (SkinPair.PageToFollow == "Telbetor") {
					likeText.text = LanguageTexts.PopupTexts.SkinPreviewFollowTelbetor;
				}
				SetButtonParentActive(btnFollow, true);
			}
			likeText.gameObject.SetActive(true);
		} else {
			_gemIcon.SetActive(true);
			priceText.text = Price.ToString();
			priceText.gameObject.SetActive(true);
			SetButtonParentActive(btnBuy, true);
		}
	}

	/// <summary>
	/// Initializes item as unlocked
	/// </summary>
	/// <param name="isSelected">Is selected.</param>
	private void InitAsUnlocked(bool isSelected) {
		MakeImageBright(hero);
		MakeImageBright(enemy);
		MakeImageBright(heroBack);
		MakeImageBright(enemyBack);
		SetButtonParentActive(btnPlay, true);
		SetButtonParentActive(btnReverse, true);
		// Selected pairs show the selected base, others the unlocked base.
		if (isSelected) {
			baseSelected.gameObject.SetActive(true);
		} else {
			baseUnlocked.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Sets the button parent active.
	/// </summary>
	/// <param name="button">button</param>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	private void SetButtonParentActive(Button button, bool isActive) {
		// Toggles the button's parent, so each button needs a parent and everything under that
		// parent shows or hides with it.
		button.transform.parent.gameObject.SetActive(isActive);
	}
	#endregion

	#region BUTTON_AREA

	private void OnBuyClick() {
		// Blocks OnIdleStart from re-enabling the popup while the purchase is processing; the
		// result arrives through PerformPurchaseSuccess or PerformPurchaseFailed.
		_dontEnableSliding = true;
		SetButtonParentActive(btnBuy, false);
		processing.SetActive(true);
		Popup.EnableInteractability(false);
		if (_heroBubble.isShown || _enemyBubble.isShown) {	
			_heroBubble.Hide();
			_enemyBubble.Hide();
			StartCoroutine(DispatchBuyEventCo());
		} else {
			BuyEvent(this);
		}
	}

	private IEnumerator DispatchBuyEventCo() {
		yield return new WaitForSeconds(0.3f);
		BuyEvent(this);
	}

	private void TapAnimationEnded() {
	}

	/// <summary>
	/// Base fades in and both characters tint to white over 0.4 s; when the enemy tint ends the
	/// Animator is switched off during the jumps. The enemy jump starts 0.04 s after the hero's, so
	/// both finish at 0.24 s; then images are brightened, idle is restored, and callback runs 0.4 s
	/// later.
	/// </summary>
	public void AnimateIcons(Action callback) {
		AudioPlayer.Instance.PlaySound(GameSound.Unlock);
		SetBaseAsUnlocked();
		baseUnlocked.color = new Color(baseUnlocked.color.r, baseUnlocked.color.g, baseUnlocked.color.b, 0);
		baseUnlocked.DOFade(1, FadeDuration);
		hero.DOColor(new Color(1, 1, 1, 1), FadeDuration);
		hero.DOFade(1, FadeDuration);
		enemy.DOColor(new Color(1, 1, 1, 1), FadeDuration).OnComplete(() => {
			_animator.enabled = false;
			var sequence = DOTween.Sequence();
			sequence.Append(hero.transform.DOLocalJump(hero.transform.localPosition, JumpPower, 1, JumpDuration));
			sequence.Insert( 0.04f, enemy.transform.DOLocalJump(enemy.transform.localPosition, JumpPower, 1, JumpDuration));
			sequence.OnComplete(() => {
				MakeImageBright(enemy);
				MakeImageBright(enemyBack);
				MakeImageBright(hero);
				MakeImageBright(heroBack);
				OnIdleStart();
				_animator.enabled = true;
				_animator.SetTrigger("Idle");
				StartCoroutine(CallAfterJumpingCallback(callback));
			});
		});
	}

	private IEnumerator CallAfterJumpingCallback(Action callback) {
		yield return new WaitForSeconds(FadeDuration);
		callback();
	}

	private void OnReverseClick() {
		// Clearing this lets the next OnIdleStart make the popup interactive again.
		_dontEnableSliding = false;
		_heroBubble.Hide();
		_enemyBubble.Hide();
		Popup.EnableInteractability(false);	
		_animator.enabled = true;	
		btnReverse.interactable = false;
		_animator.SetTrigger("Reverse");
	}

	/// <summary>
	/// Play and reverse stay disabled until OnDespawned resets them.
	/// </summary>
	private void OnPlayClick() {
		_dontEnableSliding = true;
		Popup.EnableInteractability(false);
		btnPlay.interactable = false;
		btnReverse.interactable = false;
		_heroBubble.Hide();
		_enemyBubble.Hide();
		SetBaseAsSelected();
		PlayEvent(this);
	}

	/// <summary>
	/// Returns the card to a blank state: every base, text and button group is hidden, play and
	/// reverse are interactable again, and bubble handlers are removed so the next Init and
	/// InitBubbles start clean.
	/// </summary>
	private void OnDespawned() {
		baseLocked.gameObject.SetActive(false);
		baseUnlocked.gameObject.SetActive(false);
		baseSelected.gameObject.SetActive(false);
		likeText.gameObject.SetActive(false);
		processing.SetActive(false);
		SetButtonParentActive(btnPlay, false);		
		SetButtonParentActive(btnReverse, false);		
		SetButtonParentActive(btnBuy, false);
		SetButtonParentActive(btnLike, false);
		SetButtonParentActive(btnFollow, false);
		btnPlay.interactable = true;
		btnReverse.interactable = true;
		RemoveBubbleListeners();
	}

	#endregion

}
