/*
 * Runs the start screen shown before a level. Init finds the play, language, skins, rate, settings
 * and leaderboard buttons, two tap areas and the hero and enemy images by fixed child paths, then
 * InitListeners connects each control to one of the public events. Init must run before any other
 * member, because every handler, EnableButtons and DisableButtons use the fields it fills. A click
 * on a main button first locks all eight controls and then raises its event; OnEnable unlocks them
 * again each time the object becomes active. InitCharacters shows the current skin pair on the two
 * images and places them using GetSkinItemPosition.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using DG.Tweening;
using Welnora.Core.Utils;
using Welnora.Rush.Managers;
using Welnora.Rush.Skin;

namespace Welnora.UI {
    /// <summary>
    /// Derives from Popup, so the animator-driven Show and Hide are inherited;
    /// ShowWithScaleAnimation is a separate DOTween entry point that uses neither of them.
    /// </summary>
    public class LevelStartPopup : Popup {
        /// <summary>
        /// Hidden from the Inspector because Init always assigns it from the Buttons child; most of
        /// the other lookups in Init go through it.
        /// </summary>
        [HideInInspector]
        public GameObject buttons;

        private Button _btnPlay;

        private Button _btnLanguage;
        private Button _btnSkins;
        private GameObject _exclamation;
        private GameObject _icon;
        private Button _btnRate;
        /// <summary>
        /// Public, unlike the other buttons, but Init reassigns it, so any value set in the
        /// Inspector is overwritten.
        /// </summary>
        public Button btnSettings;
        private Button _btnLeaderboard;
        private Button _freeSpace;
        private Toggle _tglSound;
        [HideInInspector]
        public GameObject logo;


        private Transform _vShape;
        private Image _heroSprite;
        private Image _enemySprite;
        /// <summary>
        /// Starts false and flips on each settings click in PerformSettingClick. Neither OnEnable
        /// nor EnableButtons resets it, so it carries over between showings of the popup.
        /// </summary>
        private bool _isBtnSettingSelected;
        private Image _settingsMask;
        private Image _settingsBlocker;
        private Button _settingsFreespace;
        /// <summary>
        /// Each event starts with an empty delegate, so the handlers can raise it with a plain call
        /// such as BtnPlayClickEvent() and need no null check when nobody has subscribed.
        /// </summary>
        public event Action BtnPlayClickEvent = delegate { };
        public event Action BtnLanguageClickEvent = delegate { };
        public event Action BtnSkinsClickEvent = delegate { };
        public event Action BtnRateClickEvent = delegate { };
        /// <summary>
        /// The bool is the value of _isBtnSettingSelected before the click flips it, not after.
        /// </summary>
        public event Action<bool> BtnSettingsClickEvent = delegate { };
        public event Action BtnLeaderboardClickEvent = delegate { };
        public event Action FreeSpaceClickEvent = delegate { };
        public event Action SettingsFreeSpaceClickEvent = delegate { };
        public event Action<bool> ToggleSoundValueChangeEvent = delegate { };

        public Transform VShape {
            get { return _vShape; }
        }

        public Image SettingsMask {
            get {
                return _settingsMask;
            }
        }

        public Image SettingsBlocker {
            get {
                return _settingsBlocker;
            }
        }

        /// <summary>
        /// Returns the GameObject rather than the Button so callers can activate or deactivate it.
        /// Reading this before Init throws, because _settingsFreespace is still null.
        /// </summary>
        public GameObject SettingsFreespace {
            get {
                return _settingsFreespace.gameObject;
            }
        }

        /// <summary>
        /// Must run once before the popup is used. Every Find call expects the child to exist, so a
        /// renamed child in the prefab fails here with a null reference.
        /// </summary>
        public void Init() {

            // Buttons and Logo are direct children. Each named entry under Buttons is a wrapper
            // whose first child holds the Button component, which is why every lookup goes through
            // GetChild(0).
            buttons = transform.FindChild("Buttons").gameObject;
            logo = transform.FindChild("Logo").gameObject;
            _btnPlay = buttons.transform.FindChild("BtnPlay").GetChild(0).GetComponent<Button>();
            _btnLanguage = buttons.transform.FindChild("BtnSelectLanguage").GetChild(0).GetComponent<Button>();
            _btnSkins = buttons.transform.FindChild("BtnSkins").GetChild(0).GetComponent<Button>();
            // The badge and the default icon both sit under the Skins button at the paths shown;
            // EnableExclamationBadge always shows exactly one of the two.
            _exclamation = Util.GetChild(_btnSkins.gameObject, "Image/Exclamation");
            _icon = Util.GetChild(_btnSkins.gameObject, "Image/SkinIcon");
            _btnRate = buttons.transform.FindChild("BtnRate").GetChild(0).GetComponent<Button>();
            btnSettings = buttons.transform.FindChild("BtnSettings").GetChild(0).GetComponent<Button>();
            _btnLeaderboard = buttons.transform.FindChild("BtnLeaderboard").GetChild(0).GetComponent<Button>();
            // FreeSpace is a child of the popup itself, not of Buttons. It raises
            // FreeSpaceClickEvent and is locked and unlocked together with the main buttons.
            _freeSpace = transform.FindChild("FreeSpace").GetComponent<Button>();
            _vShape = transform.FindChild("VShape");
            // Hero and Enemy are the containers that InitCharacters moves. Their View child holds
            // the Image and also the CharacterTapJumping component subscribed to below.
            _heroSprite = _vShape.FindChild("Hero").FindChild("View").GetComponent<Image>();
            _enemySprite = _vShape.FindChild("Enemy").FindChild("View").GetComponent<Image>();
            // These three are found through UIManager.Instance.LevelStartPopup rather than this
            // transform. That instance's buttons field must already be set, which the assignment
            // above does whenever that popup is this one.
            _settingsMask = UIManager.Instance.LevelStartPopup.transform.FindChild("Mask").GetComponent<Image>();
            _settingsBlocker = UIManager.Instance.LevelStartPopup.buttons.transform.FindChild("ButtonsBlocker").GetComponent<Image>();
            _settingsFreespace = UIManager.Instance.LevelStartPopup.buttons.transform.FindChild("SettingsFreeSpace").GetComponent<Button>();
            // The sound toggle is the one on the settings popup that the settings button opens.
            _tglSound = UIManager.Instance.SettingsPopup.gameObject.GetChild<Toggle>("Buttons/BtnSounds/Button");


            // Each handler is removed before it is added, so calling Init more than once still
            // leaves exactly one subscription per event instead of stacking duplicates.
            _heroSprite.GetComponent<CharacterTapJumping>().JumpingAnimStarted -= OnCharacterTapAnimStarted;
            _enemySprite.GetComponent<CharacterTapJumping>().JumpingAnimStarted -= OnCharacterTapAnimStarted;
            _heroSprite.GetComponent<CharacterTapJumping>().JumpingAnimStarted += OnCharacterTapAnimStarted;
            _enemySprite.GetComponent<CharacterTapJumping>().JumpingAnimStarted += OnCharacterTapAnimStarted;

            _heroSprite.GetComponent<CharacterTapJumping>().JumpingAnimEnded -= OnCharacterTapAnimEnded;
            _enemySprite.GetComponent<CharacterTapJumping>().JumpingAnimEnded -= OnCharacterTapAnimEnded;
            _heroSprite.GetComponent<CharacterTapJumping>().JumpingAnimEnded += OnCharacterTapAnimEnded;
            _enemySprite.GetComponent<CharacterTapJumping>().JumpingAnimEnded += OnCharacterTapAnimEnded;

            // Called last because every listener lambda and DisableButtons use the fields assigned
            // above.
            InitListeners();
        }

        /// <summary>
        /// A tap on either character locks all controls while its jump animation plays, so no
        /// button can start another action during the jump.
        /// </summary>
        void OnCharacterTapAnimStarted() {
            DisableButtons();
        }

        /// <summary>
        /// When the jump ends, the popup acts as if Play had been pressed. Controls stay locked and
        /// BtnPlayClickEvent fires, just as in the Play button's click listener.
        /// </summary>
        void OnCharacterTapAnimEnded() {
            DisableButtons();
            BtnPlayClickEvent();
        }

        public void HideHintText() {
        }

        /// <summary>
        /// Sets isOn directly on the settings popup's toggle. Unity's Toggle raises onValueChanged
        /// for this change too, so any listener attached to it runs.
        /// </summary>
        public void SetSoundToggleState(bool isOn) {
            _tglSound.isOn = isOn;
        }

        /// <summary>
        /// The guard skips the refresh while GameManager does not exist yet. Otherwise each
        /// activation, including those from Show and ShowWithScaleAnimation, refreshes the skins
        /// badge and unlocks every control. Init must already have run by then.
        /// </summary>
        public void OnEnable() {
            if (GameManager.Instance == null) {
                return;
            }
            EnableExclamationBadge(GameManager.Instance.CheckNewAvailableSkin());
            EnableButtons();
        }

        /// <summary>
        /// Requires Init first. The ids in the current pair are looked up in SkinItems, and the
        /// results are used without a null check.
        /// </summary>
        public void InitCharacters() {
            SkinPair currentSkin = SkinManager.Instance.CurrentSkinPair;

            SkinItem heroSkin = SkinItems.Instance.GetSkinItemById(currentSkin.heroSkinId);
            SkinItem enemySkin = SkinItems.Instance.GetSkinItemById(currentSkin.enemySkinId);

            // The hero uses the right-facing sprite and the enemy the left-facing one. The
            // position is set on the parent container (Hero or Enemy), not on the View image.
            _heroSprite.sprite = heroSkin.faceRightSprite;
            _heroSprite.rectTransform.parent.GetComponent<RectTransform>().anchoredPosition = GetSkinItemPosition(heroSkin);

            _enemySprite.sprite = enemySkin.faceLeftSprite;
            // Passing true mirrors the x offset, so the enemy stands on the opposite side from the
            // hero at the same height.
            _enemySprite.rectTransform.parent.GetComponent<RectTransform>().anchoredPosition = GetSkinItemPosition(enemySkin, true);
        }

        /// <summary>
        /// Does not go through Popup.Show, so no animator trigger fires and no show-end callback
        /// runs. Alpha fades from 0 to 1 over 0.3 s while Y scale grows from 0 to 1 over 0.2 s. The
        /// object needs a CanvasGroup component. Because SetActive comes after the fade starts,
        /// OnEnable runs partway through and unlocks the buttons.
        /// </summary>
        public void ShowWithScaleAnimation() {
            CanvasGroup cg = GetComponent<CanvasGroup>();
            cg.alpha = 0;
            cg.DOFade(1, 0.3f);
            gameObject.SetActive(true);
            transform.localScale = new Vector3(1, 0, 1);
            transform.DOScaleY(1, 0.2f);
        }

        /// <summary>
        /// The event receives the flag before it flips. The first click sends false and sets the
        /// flag to true; the second sends true and sets it back to false.
        /// </summary>
        public void PerformSettingClick() {
            BtnSettingsClickEvent(_isBtnSettingSelected);
            _isBtnSettingSelected = !_isBtnSettingSelected;
        }

        /// <summary>
        /// Every main button locks all controls before raising its event, so a quick second tap
        /// cannot trigger another action. Only Play, Rate and Leaderboard subscribe to Relesed
        /// here, so only those three unlock themselves on release. Skins and Settings stay locked
        /// until EnableButtons runs again, for example from OnEnable.
        /// </summary>
        void InitListeners() {
            _btnPlay.onClick.AddListener(() => {
                DisableButtons();
                BtnPlayClickEvent();
            });
            _btnPlay.GetComponent<SelectableButton>().Relesed += OnRelesedHandler;
            // After locking everything, the language button alone is made interactable again, so
            // it can still be pressed while the others stay locked.
            _btnLanguage.onClick.AddListener(() => {
                DisableButtons();
                _btnLanguage.interactable = true;
                BtnLanguageClickEvent();
            });

            _btnSkins.onClick.AddListener(() => {
                DisableButtons();
                BtnSkinsClickEvent();
            });

            _btnRate.onClick.AddListener(() => {
                DisableButtons();
                BtnRateClickEvent();
            });
            _btnRate.GetComponent<SelectableButton>().Relesed += OnRelesedHandler;

            // Locks the controls before toggling, so the flag changes once per accepted click.
            btnSettings.onClick.AddListener(() => {
                DisableButtons();
                PerformSettingClick();
            });

            _btnLeaderboard.onClick.AddListener(() => {
                DisableButtons();
                BtnLeaderboardClickEvent();
            });
            _btnLeaderboard.GetComponent<SelectableButton>().Relesed += OnRelesedHandler;

            // The two tap areas raise their events without locking anything. They are still locked
            // whenever DisableButtons has run.
            _freeSpace.onClick.AddListener(()=> {
                FreeSpaceClickEvent();
            });

            _settingsFreespace.onClick.AddListener(()=>{
                SettingsFreeSpaceClickEvent();
            });
        }

        /// <summary>
        /// Shared release handler for the SelectableButton components on Play, Rate and
        /// Leaderboard. It unlocks all eight controls, not only the one that was released.
        /// </summary>
        void OnRelesedHandler() {
            EnableButtons();
        }

        IEnumerator DelayedSendBtnLanguageClickEvent() {
            yield return new WaitForSeconds(0.3f);
            EnableButtons();
            BtnLanguageClickEvent();
        }
        /// <summary>
        /// DisableButtons and EnableButtons must list the same eight controls; a control added to
        /// only one of them would stay locked or unlocked by mistake.
        /// </summary>
        public void DisableButtons() {
            _btnSkins.interactable = false;
            _btnLanguage.interactable = false;
            _btnLeaderboard.interactable = false;
            btnSettings.interactable = false;
            _btnPlay.interactable = false;
            _btnRate.interactable = false;
            _freeSpace.interactable = false;
            _settingsFreespace.interactable = false;
        }

        public void EnableButtons() {
            _btnSkins.interactable = true;
            _btnLanguage.interactable = true;
            _btnLeaderboard.interactable = true;
            btnSettings.interactable = true;
            _btnPlay.interactable = true;
            _btnRate.interactable = true;
            _freeSpace.interactable = true;
            _settingsFreespace.interactable = true;
        }

        /// <summary>
        /// The exclamation badge and the skin icon are mutually exclusive: true shows the badge and
        /// hides the icon, false does the reverse.
        /// </summary>
        public void EnableExclamationBadge(bool isActive) {
            _exclamation.SetActive(isActive);
            _icon.SetActive(!isActive);
        }

        /// <summary>
        /// Returns the anchored position for a character container. The base value places the
        /// character on the left, and isRight mirrors it to the right.
        /// </summary>
        Vector2 GetSkinItemPosition(SkinItem item, bool isRight = false) {

            Vector2 pos = Vector2.zero;
            // Each case picks a per-skin offset, mostly an x near -153.5 and a y that varies. The
            // literals are Vector3 values converted implicitly to Vector2, so their zero z is
            // dropped.
            switch (item.skinId) {
                case SkinId.Droid:
                    pos = new Vector3(-153.5f, 382);
                    break;
                case SkinId.Apple:
                    pos = new Vector3(-153.5f, 382);
                    break;
                case SkinId.Bottle:
                    pos = new Vector3(-153.5f, 390);
                    break;
                case SkinId.Cactus:
                    pos = new Vector3(-153.5f, 390);
                    break;
                case SkinId.MagicHat:
                    pos = new Vector3(-153.5f, 375);
                    break;
                case SkinId.Rabbit:
                    pos = new Vector3(-153.5f, 386);
                    break;
                case SkinId.Obama:
                    pos = new Vector3(-153.5f, 395);
                    break;
                case SkinId.Putin:
                    pos = new Vector3(-153.5f, 395);
                    break;
                case SkinId.Leo:
                    pos = new Vector3(-153.5f, 395);
                    break;
                case SkinId.Oscar:
                    pos = new Vector3(-153.5f, 395);
                    break;
                case SkinId.Devil:
                    pos = new Vector3(-153.5f, 388);
                    break;
                case SkinId.Pope:
                    pos = new Vector3(-153.5f, 396);
                    break;
                case SkinId.Chimney:
                    pos = new Vector3(-153.5f, 390);
                    break;
                case SkinId.Santa:
                    pos = new Vector3(-153.5f, 393);
                    break;
                case SkinId.Octopus:
                    pos = new Vector3(-153.5f, 396);
                    break;
                case SkinId.Pirate:
                    pos = new Vector3(-153.5f, 396);
                    break;
                case SkinId.Musician:
                    pos = new Vector3(-155.2f, 396);
                    break;
                case SkinId.Piano:
                    pos = new Vector3(-136.2f, 392);
                    break;
                case SkinId.Clinton:
                    pos = new Vector3(-151.6f, 392.6f);
                    break;
                case SkinId.Trump:
                    pos = new Vector3(-151.6f, 392.6f);
                    break;
                case SkinId.Chest:
                    pos = new Vector3(-160, 388);
                    break;
                case SkinId.Angel:
                    pos = new Vector3(-155, 393);
                    break;
                case SkinId.Alien:
                    pos = new Vector3(-154, 404);
                    break;
                case SkinId.Astronaut:
                    pos = new Vector3(-155, 393);
                    break;
                case SkinId.Queen:
                    pos = new Vector3(-150, 395);
                    break;
                case SkinId.Throne:
                    pos = new Vector3(-151, 388);
                    break;
                case SkinId.Snowman:
                    pos = new Vector3(-153, 393);
                    break;
                case SkinId.XmasTree:
                    pos = new Vector3(-153, 385);
                    break;
                case SkinId.CIA:
                    pos = new Vector3(-153, 393);
                    break;
                case SkinId.Coffin:
                    pos = new Vector3(-153, 398);
                    break;
                case SkinId.Castro:
                    pos = new Vector3(-150, 393);
                    break;
                case SkinId.Iceberg:
                    pos = new Vector3(-150, 391);
                    break;
                case SkinId.DalaiLama:
                    pos = new Vector3(-151, 391);
                    break;
                case SkinId.Mermaid:
                    pos = new Vector3(-162, 388);
                    break;
                case SkinId.Snorkeler:
                    pos = new Vector3(-150, 396);
                    break;
                case SkinId.Titanic:
                    pos = new Vector3(-147, 386);
                    break;
                case SkinId.Vampire:
                    pos = new Vector3(-152, 390);
                    break;
                case SkinId.Chicken:
                    pos = new Vector3(-152, 383);
                    break;
                case SkinId.Egg:
                    pos = new Vector3(-152, 390);
                    break;
                case SkinId.Death:
                    pos = new Vector3(-152, 390);
                    break;
                case SkinId.Doctor:
                    pos = new Vector3(-150, 395);
                    break;
                case SkinId.Bride:
                    pos = new Vector3(-152, 390);
                    break;
                case SkinId.Groom:
                    pos = new Vector3(-152, 390);
                    break;
                case SkinId.Nurse:
                    pos = new Vector3(-155, 390.7f);
                    break;
                case SkinId.Patient:
                    pos = new Vector3(-152, 390);
                    break;
                case SkinId.Ninja:
                    pos = new Vector3(-150, 394);
                    break;
                case SkinId.Samurai:
                    pos = new Vector3(-152, 392);
                    break;
                case SkinId.Armchair:
                    pos = new Vector3(-153, 385);
                    break;
                case SkinId.TV:
                    pos = new Vector3(-155, 386);
                    break;
                case SkinId.Ballerina:
                    pos = new Vector3(-150, 410);
                    break;
                case SkinId.Sumo:
                    pos = new Vector3(-150, 383);
                    break;
                case SkinId.Chef:
                    pos = new Vector3(-150, 395);
                    break;
                case SkinId.Piggy:
                    pos = new Vector3(-155, 390);
                    break;
                case SkinId.Referee:
                    pos = new Vector3(-152, 392);
                    break;
                case SkinId.SoccerPlayer:
                    pos = new Vector3(-152, 392);
                    break;
                case SkinId.Bull:
                    pos = new Vector3(-152, 385);
                    break;
                case SkinId.Matador:
                    pos = new Vector3(-150, 392);
                    break;
                case SkinId.Shark:
                    pos = new Vector3(-164, 392);
                    break;
                case SkinId.KimJongUn:
                    pos = new Vector3(-153, 393);
                    break;
                case SkinId.Missile:
                    pos = new Vector3(-153, 410);
                    break;
                case SkinId.Burglar:
                    pos = new Vector3(-152, 394);
                    break;
                case SkinId.Policeman:
                    pos = new Vector3(-152, 394);
                    break;
                case SkinId.Erdogan:
                    pos = new Vector3(-154, 394);
                    break;
                case SkinId.Stalin:
                    pos = new Vector3(-152, 394);
                    break;
                case SkinId.Hitler:
                    pos = new Vector3(-152, 394);
                    break;
                case SkinId.PopStar:
                    pos = new Vector3(-152, 394);
                    break;
                case SkinId.RockStar:
                    pos = new Vector3(-152, 394);
                    break;
                case SkinId.Napoleon:
                    pos = new Vector3(-152, 394);
                    break;
                case SkinId.RussianDoll:
                    pos = new Vector3(-152, 388);
                    break;
                case SkinId.Dan:
                    pos = new Vector3(-148, 393);
                    break;
                case SkinId.Goat:
                    pos = new Vector3(-145, 394);
                    break;
                case SkinId.Judge:
                    pos = new Vector3(-148, 396);
                    break;
                case SkinId.Lawyer:
                    pos = new Vector3(-155, 391.5f);
                    break;
                case SkinId.Soldier:
                    pos = new Vector3(-153, 393);
                    break;
                case SkinId.UncleSam:
                    pos = new Vector3(-153, 393);
                    break;
                case SkinId.FrontCow:
                    pos = new Vector3(-140, 388);
                    break;
                case SkinId.RearCow:
                    pos = new Vector3(-152, 404);
                    break;
                case SkinId.Pushkin:
                    pos = new Vector3(-123.5f, 390);
                    break;
                case SkinId.Dantes:
                    pos = new Vector3(-129.7f, 394);
                    break;
                case SkinId.MonkeyKing:
                    pos = new Vector3(-141, 398);
                    break;
                case SkinId.Nezha:
                    pos = new Vector3(-158, 390);
                    break;
                case SkinId.Panda:
                    pos = new Vector3(-150, 386);
                    break;
                // Any skin id not listed here, including ones added later, gets (-153.5, 395),
                // which mirrors to (153.5, 395) for the enemy.
                default:
                    pos = new Vector3(-153.5f, 395);
                    break;
            }

            // Mirroring flips only x. For example, an item at (-150, 392) ends up at (150, 392)
            // when isRight is true.
            if(isRight) {
                pos = new Vector2(pos.x * -1, pos.y);

                // Two ids replace the mirrored value with their own right-side position. The first
                // case would mirror to (123.5, 390) but returns (134, 391.6). An id needing its
                // own right-side spot must be added here, after the mirroring.
                switch (item.skinId) {
                    case SkinId.Pushkin:
                        pos = new Vector3(134, 391.6f);
                        break;
                    case SkinId.Dantes:
                        pos = new Vector3(130.4f, 393);
                        break;
                }
            }

            return pos;
        }
    }
}
