/*
 * Presents one hero and enemy skin pair as a selectable tile. Init caches the tile's child
 * objects, shows either a gem price or like/follow labels, and starts the tile in the Locked
 * state. ChangeState later switches which state overlay is visible, tints the icons and swaps
 * between the names label and the price. A click plays a tap sound and raises ClickEvent with this
 * tile after a short delay, leaving the reaction to the listener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Welnora.Core.Utils;
using Welnora.Rush.Managers;
using Welnora.Rush.Skin;
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI {
  public class SkinPairUI: MonoBehaviour {
    public event Action <SkinPairUI> ClickEvent = (SkinPairUI sender) => {};

    private const float DelayAfterJumpAnim = 0.6f;

    private const float JumpPower = 46;
    private const float JumpDuration = 0.2f;

    private Action _stateChangedCallback;

    private Button _btnSelect;

    private GameObject _borderGO;

    private GameObject _lockedGO;
    private GameObject _unlockedGO;
    private GameObject _selectedGO;
    private GameObject _price;
    public Text skinNamesText;

    private SkinItem _heroItem;
    private SkinItem _enemyItem;

    private Image _heroIcon;
    private Image _enemyIcon;


    public SkinPair _skinpair;
    private GameObject _gemIcon;
    private Text _likeTxt;
    private Text _followTxt;
    public List <Transform> textsToReparent;

    private Color _selectedTextColor = new Color(9f/255, 131f/255, 55f/255);
    private Color _unselectedTextColor = new Color(34f/255, 34f/255, 34f/255);

    private SkinPairID _skinPairId;
    public SkinPairID SkinPairId { get {return _skinPairId;} }
    public SkinPairUIState State { get; private set; }
    public List <Transform> Texts { get{return textsToReparent;} }
    private GameObject _borderForSelected;

    /// <summary>
    /// Order matters here: _skinpair, _price, _gemIcon and _likeTxt must be assigned before
    /// SetItemPrice, which returns early or uses them. State is set to Locked without touching any
    /// overlay, so the caller's first ChangeState treats Locked as the previous state.
    /// </summary>
    public void Init(SkinPairID skinPairId, SkinItem heroItem, SkinItem enemyItem, bool isLocked, bool isSelected, bool isAvailableForPurchase, string skinNames,SkinPair SkinPairItem) {
      _selectedTextColor = new Color(9f/255, 131f/255, 55f/255);
      _unselectedTextColor = new Color(34f/255, 34f/255, 34f/255);
      _skinpair = SkinPairItem;
      _skinPairId = skinPairId;

      Transform btnTransform = gameObject.GetChild("Button").transform;

      _btnSelect = btnTransform.GetComponent <Button>();
      _btnSelect.onClick.AddListener(OnBtnClick);

      _borderGO = btnTransform.gameObject.GetChild("Border");

      _borderForSelected = btnTransform.gameObject.GetChild ("BorderSelected");

      _borderGO.SetActive(false);
      _borderForSelected.SetActive (false);

      State = SkinPairUIState.Locked;

      _heroItem = heroItem;
      _enemyItem = enemyItem;

      Transform skinPair = btnTransform.FindChild("SkinPair");
      _heroIcon = skinPair.FindChild("HeroIcon").GetComponent <Image>();
      _enemyIcon = skinPair.FindChild("EnemyIcon").GetComponent <Image>();

      Transform statesTransform = btnTransform.gameObject.GetChild("States").transform;

      _lockedGO = statesTransform.gameObject.GetChild("Locked");
      _unlockedGO = statesTransform.gameObject.GetChild("Unlocked");
      _selectedGO = statesTransform.gameObject.GetChild("Selected");
      _price = btnTransform.gameObject.GetChild("Price");

      _gemIcon = _price.GetChild("GemIcon");
      _likeTxt = _price.GetChild <Text>("Like/Text");
      _followTxt = _price.GetChild<Text> ("Follow/Text");

      SetItemPrice (isAvailableForPurchase);

      if (isAvailableForPurchase)
        EnableExclamationIcon();

      skinNamesText.color = isSelected ? _selectedTextColor : _unselectedTextColor;
      EnableEitherNamesOrPrice(isLocked);

      skinNamesText.text = skinNames;

      // Runs after SetItemPrice, so a non-empty PageToLike shows the Like label even where
      // SetItemPrice hid it for a gem-priced pair.
      if (SkinPairItem.PageToLike != null && SkinPairItem.PageToLike != String.Empty)
      {
        _likeTxt.transform.parent.gameObject.SetActive (true);
        _likeTxt.text = "LIKE";
      }

      if (SkinPairItem.PageToFollow != null && SkinPairItem.PageToFollow != String.Empty)
      {
        _followTxt.transform.parent.gameObject.SetActive (true);
        _followTxt.text = "FOLLOW";
      }

    }

    private void EnableExclamationIcon() {
      gameObject.GetChild("ExclamationIcon").SetActive(true);
    }

    public Text GetPriceText()
    {
      return _price.GetChild<Text>("TxtPrice");
    }

    public void SetItemPrice (bool isAvailableForPurchase)
    {
      // Returns without doing anything if the tile has been destroyed or Init has not yet cached
      // the price object and the pair.
      if (this == null || gameObject == null) return;
      if (_price == null) return;
      if (_skinpair == null) return;
      Text priceTxt = _price.GetChild<Text>("TxtPrice");
      // A gem-priced pair shows its numeric price with the gem icon and hides the Like label. A
      // likeable pair hides both the price and the gem, leaving the like and follow labels that
      // Init sets up.
      if (!_skinpair.IsLikeable)
      {
        priceTxt.gameObject.SetActive(true);
        priceTxt.text = _skinpair.price.ToString();
        _gemIcon.SetActive (true);

        _likeTxt.transform.parent.gameObject.SetActive (false);
      }
      else
      {
        priceTxt.gameObject.SetActive(false);
        _gemIcon.SetActive (false);
      }

      // Pairs available for purchase get the same green as selected names. Nothing here resets the
      // color, so a later call with false keeps it green.
      if (isAvailableForPurchase) {
        priceTxt.color = new Color (9f/255, 131f/255, 55f/255);
      }
    }

    /// <summary>
    /// Calls the private overload twice, first hiding the current overlay and then showing the new
    /// one. Each call also sets the icon tint and sprites, so the second call's state decides how
    /// the icons look. For example, going from Locked to Selected first darkens the icons for
    /// Locked, then restores white and the unlocked sprites.
    /// </summary>
    public void ChangeState(SkinPairUIState stateToActivate) {
      _borderForSelected.SetActive (false);
      ChangeState(State, false);
      ChangeState(stateToActivate, true);

      if (stateToActivate == SkinPairUIState.Selected) {
        skinNamesText.color = _selectedTextColor;
        EnableEitherNamesOrPrice(false);
        _borderForSelected.SetActive (true);
      }
      else {
        // A Locked tile shows the price instead of the names; an Unlocked tile shows the names in
        // the unselected color.
        bool isLocked = stateToActivate == SkinPairUIState.Locked;
        EnableEitherNamesOrPrice(isLocked);
        skinNamesText.color = _unselectedTextColor;
      }

      State = stateToActivate;
    }


    public void EnableEitherNamesOrPrice(bool isLocked) {
      _price.SetActive(isLocked);
      skinNamesText.gameObject.SetActive(!isLocked);
    }

    private void ChangeState(SkinPairUIState state, bool isActive) {
      GameObject stateToActivate = null;
      switch (state) {
        case SkinPairUIState.Locked:
          stateToActivate = _lockedGO;
          break;
        case SkinPairUIState.Unlocked:
          stateToActivate = _unlockedGO;
          break;
        case SkinPairUIState.Selected:
          stateToActivate = _selectedGO;
          break;
      }

      if (state == SkinPairUIState.Locked) {
        _heroIcon.sprite = _heroItem.faceRightSprite;
        _enemyIcon.sprite = _enemyItem.faceLeftSprite;

        // Turns both icons into a dark grey silhouette: each channel is 42/255, about 0.16, with
        // full alpha.
        float blackTone = 2 * 21f / 255;
        _heroIcon.color = new Color(blackTone, blackTone, blackTone, 1);
        _enemyIcon.color = new Color(blackTone, blackTone, blackTone, 1);
      }
      else {
        _heroIcon.color = new Color(1, 1, 1, 1);
        _enemyIcon.color = new Color(1, 1, 1, 1);

        SetPairsUnlockedSprites();
      }

      stateToActivate.SetActive(isActive);
    }

    /// <summary>
    /// The sound plays at once, while a coroutine raises ClickEvent 0.1 seconds later; the
    /// coroutine only runs while this GameObject is active.
    /// </summary>
    private void OnBtnClick() {
      StartCoroutine(CoEventDispatcher());

      AudioPlayer.Instance.PlaySound(GameSound.ButtonTap);
    }

    private IEnumerator CoEventDispatcher() {
      yield return new WaitForSeconds(0.1f);
      ClickEvent(this);
    }

    /// <summary>
    /// Looks up the new hero and enemy items and shows their unlocked sprites and combined name. It
    /// does not change State or the icon tint.
    /// </summary>
    public void UpdateSprites(SkinPair skinPair)
    {
      _heroItem = SkinItems.Instance.GetSkinItemById(skinPair.heroSkinId);
      _enemyItem = SkinItems.Instance.GetSkinItemById(skinPair.enemySkinId);
      skinNamesText.text = skinPair.SkinPairName(SkinPopup.VSFontSize);
      SetPairsUnlockedSprites();
    }

    private void SetPairsUnlockedSprites()
    {
      _heroIcon.sprite = _heroItem.faceRightSprite;
      _enemyIcon.sprite = _enemyItem.faceLeftSprite;
    }

  }
}
