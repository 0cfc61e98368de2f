/*
 * Drives the settings popup. Init caches child controls by their hierarchy paths, wires the button
 * and toggle listeners and restores the saved like flag. After that, OnEnable resyncs the toggles
 * and the no-ads button each time the popup is shown. The sound and music toggles write straight
 * to AudioPlayer, while the no-ads purchase goes through SoomlaScript with a one-shot subscription
 * to its purchase result. Language and like actions are reported outward through events, and
 * UpdateTexts refreshes the title from LanguageTexts.
 */
using Welnora.Core.Utils;
using Welnora.Rush.Managers;
using Welnora.Rush.Skin;
using Welnora.Rush.Utils;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Welnora.UI {
  public class SettingsPopup: Popup {
    public event Action PlexFbPageLikedEvent = () => {};
    public event Action BtnLanguageClickEvent = () => {};
    public event Action BtnCloseClickEvent = () => {};
    public event Action FreeSpaceClickEvent = () => {};

    public event Action <bool> ToggleSoundValueChangeEvent = (isOn) => {};

    private Button _btnLike;
    private Button _freeSpace;

    private Toggle _tglSound;
    private Toggle _tglMusic;

    private Button _noAds;
    private Button _iapRestore;

    private Button _btnLanguage;

    private Text _txtSettings;
    public Text LabelSettings { get { return _txtSettings; } }

    private GameObject _infoPanel;
    private GameObject _infoTextLike;
    private GameObject _infoTextLiked;

    private bool _isWelnoraFbLiked;

    [HideInInspector]
    public GameObject buttons;

    [HideInInspector]
    public GameObject logo;

    /// <summary>
    /// Must run before the popup is first enabled, because OnEnable and the listeners use the
    /// references cached here. Every lookup uses a fixed child path, so renaming a child in the
    /// hierarchy breaks it.
    /// </summary>
    public void Init() {
      buttons = transform.FindChild ("Buttons").gameObject;

      _iapRestore = Util.GetChild<Button>(gameObject, "Buttons/BtnIAP/Button");
      _btnLanguage = Util.GetChild<Button>(gameObject, "Buttons/BtnLanguage/Button");

      _iapRestore.onClick.AddListener (OnIapRestoreClick);

      _tglMusic = Util.GetChild<Toggle>(gameObject, "Buttons/BtnMusic/Button");
      _tglSound = Util.GetChild<Toggle>(gameObject, "Buttons/BtnSounds/Button");
      // A toggle that is on means muted: it mirrors MusicMute or SoundMute, and the handlers pass
      // the toggle state straight to the mute calls.
      _tglMusic.isOn = AudioPlayer.MusicMute;
      _tglSound.isOn = AudioPlayer.SoundMute;

      _noAds = Util.GetChild<Button>(gameObject, "Buttons/BtnNoAds/Button");
      _noAds.onClick.AddListener (OnNoAdsClick);

      _btnLike = Util.GetChild<Button>(gameObject, "BtnLike");
      _btnLike.onClick.AddListener(OnLikeClick);

      _infoPanel = _btnLike.gameObject.GetChild("InfoPanel");
      _infoTextLike = _infoPanel.GetChild ("TextLike");
      _infoTextLiked = _infoPanel.GetChild ("TextLiked");

      // Restores the like flag from PlayerPrefs, so the info panel keeps showing the liked text
      // across sessions.
      _isWelnoraFbLiked = PlayerPrefsUtils.GetWelnoraLiked ();
      if (_isWelnoraFbLiked) {
        HideLikeText ();
      }

      _txtSettings = transform.FindChild ("Label").GetComponent<Text>();

      InitListeners ();
    }

    public void OnEnable() {
      _tglMusic.isOn = AudioPlayer.MusicMute;
      _tglSound.isOn = AudioPlayer.SoundMute;

			// The upgrade counts as owned if the local NoAds string parses as true or the store
			// reports a noAds balance above zero. In that case the button stays visible but cannot
			// be clicked.
			if (bool.Parse(PlayerPrefs.GetString ("NoAds", "false")) || Soomla.Store.StoreInventory.GetItemBalance ("noAds") > 0) {
          _noAds.interactable = false;
					_noAds.gameObject.SetActive (true);
      }
    }

		private void OnIapRestoreClick() {
Assets.Scripts.Soomla.SoomlaScript.Instance.RefreshInventory ();
		}

    public void SetSoundToggleState(bool isOn){
      _tglSound.isOn = isOn;
    }

    public void OnNoAdsClick() {
      // Disabled before subscribing, so a second tap cannot add a second handler while a purchase
      // is pending.
      _noAds.interactable = false;

      Assets.Scripts.Soomla.SoomlaScript.Instance.PurchaseFinishedEvent += PurchaseFinishedEvent;
      Assets.Scripts.Soomla.SoomlaScript.Instance.BuyNoAds ();
    }

    void PurchaseFinishedEvent (Soomla.Store.PurchasableVirtualItem item, bool succeed)
    {
      // Unsubscribes on the first result of any purchase, so each click handles exactly one
      // callback. Only a successful noAds purchase hides the button; any other result makes it
      // clickable again.
      Assets.Scripts.Soomla.SoomlaScript.Instance.PurchaseFinishedEvent -= PurchaseFinishedEvent;

      if (item != null && item.ItemId == "noAds" && succeed) {
        _noAds.gameObject.SetActive (false);
      } else {
        _noAds.interactable = true;
      }
    }

    public void InitCharacters() {
      SkinPair selected = SkinManager.Instance.CurrentSkinPair;
      SkinItem hero = SkinItems.Instance.GetSkinItemById(selected.heroSkinId);
      SkinItem enemy = SkinItems.Instance.GetSkinItemById(selected.enemySkinId);
    }
    private void OnLikeClick() {
      FBPage.Open ("FB_PAGE_ID");
      // The page opens on every tap, but setting the flag, saving it, raising PlexFbPageLikedEvent
      // and swapping the text happen only once.
      if (!_isWelnoraFbLiked) {
        _isWelnoraFbLiked = true;
        PlayerPrefsUtils.SetWelnoraLiked (true);
        PlexFbPageLikedEvent ();
        HideLikeText ();
      }
    }
    private void HideLikeText() {
      _infoTextLike.SetActive (false);
      _infoTextLiked.SetActive (true);
    }

    private void InitListeners() {
      _tglSound.onValueChanged.AddListener(OnSoundToggled);
      _tglMusic.onValueChanged.AddListener(OnMusicToggled);
      _btnLanguage.onClick.AddListener(() => { BtnLanguageClickEvent(); });
    }

    void OnSoundToggled (bool state) {
      AudioPlayer.Instance.MuteSounds (state);
    }

    void OnMusicToggled (bool state) {
      AudioPlayer.Instance.MuteMusic (state);
    }

    internal void UpdateTexts()
    {
      _txtSettings.text = LanguageTexts.PopupTexts.SettingsTitle;
    }
  }
}
