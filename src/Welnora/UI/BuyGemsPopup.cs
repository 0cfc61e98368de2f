/*
 * Gem purchase popup with three pack buttons, a close button, a free-space backdrop and a gem
 * balance label. Init must run first: it caches the child objects under Body and Buttons and
 * subscribes the listeners. Show fills the texts, re-enables the pack buttons and either
 * scale-animates the body open or shows it at once, and Hide mirrors that. A pack click starts a
 * store purchase and waits for the purchase-finished callback, which re-enables the buttons; after
 * a successful buy while the popup is active, it raises PopupHiddenEvent one second later.
 * Meanwhile, balance changes from the store update the label.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Soomla;
using Welnora.Core.Utils;
using Welnora.Rush.Skin;
using Soomla.Store;
using Welnora.Rush.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI
{
    /// <summary>
    /// Represents buy gems popup.
    /// </summary>
    public class BuyGemsPopup : Popup
    {
        #region Constants

        /// <summary>
        /// Duration in seconds of the fade tweens; the scale tweens use their own fixed timings.
        /// </summary>
        private const float AnimationDuration = 0.2f;

        #endregion

        #region Events

        /// <summary>
        /// Empty default handlers let these events be raised without a null check;
        /// LockedSkinPairSelectedEvent has none, so it needs a subscriber before it is raised.
        /// </summary>
        public event Action BtnBackClickEvent = () => { };
        public event Action<SkinPair> LockedSkinPairSelectedEvent;
        public event Action PopupHiddenEvent = () => { };

        #endregion

        #region Members

        public Popup lastOpenedPopup = null;

        private Text _txtGemCount;

        private Text _title;
        private Text _message;
        private Text _txtBuyGem_1;
        private Text _txtBuyGem_2;
        private Text _txtBuyGem_3;
        private Text _txtSave_2;
        private Text _txtSave_3;

        private Button _btnClose;
        private Button _btnBuyGems_1;
        private Button _btnBuyGems_2;
        private Button _btnBuyGems_3;

        private Button _btnFreeSpace;

        private RectTransform _body;

        private CanvasGroup _animatablePartFader;

        #endregion

        public void Init()
        {
            // Body is both the layout target and the animated part: the CanvasGroup fetched next
            // sits on the same object, so alpha and scale tweens cover everything inside it.
            _body = (RectTransform) transform.FindChild("Body");

            _animatablePartFader = transform.FindChild("Body").GetComponent<CanvasGroup>();

            Transform content = _body.FindChild("Content");

            _btnBuyGems_1 = content.gameObject.GetChild<Button>("BtnBuyGems_1/Button");
            _btnBuyGems_2 = content.gameObject.GetChild<Button>("BtnBuyGems_2/Button");
            _btnBuyGems_3 = content.gameObject.GetChild<Button>("BtnBuyGems_3/Button");

            Transform buttonsTransform = transform.FindChild("Buttons");

            _btnClose = content.FindChild("BtnClose").GetComponent<Button>();

            // The balance label lives under the Buttons child, outside Body, so it is not scaled
            // or faded with the body.
            _txtGemCount = buttonsTransform.FindChild("PlusGems/Content/TextGemCount").GetComponent<Text>();
            _title = content.FindChild("Title").GetComponent<Text>();
            _message = content.FindChild("Message").GetComponent<Text>();
            _txtBuyGem_1 = content.FindChild("BtnBuyGems_1/Button/TxtGemCount1").GetComponent<Text>();
            _txtBuyGem_2 = content.FindChild("BtnBuyGems_2/Button/TxtGemCount2").GetComponent<Text>();
            _txtBuyGem_3 = content.FindChild("BtnBuyGems_3/Button/TxtGemCount3").GetComponent<Text>();
            _txtSave_2 = content.FindChild("BtnBuyGems_2/Button/TextSave2").GetComponent<Text>();
            _txtSave_3 = content.FindChild("BtnBuyGems_3/Button/TextSave3").GetComponent<Text>();

            _btnFreeSpace = transform.FindChild("FreeSpace").GetComponent<Button>();

            InitListeners();
        }

        /// <summary>
        /// gemCount is shown immediately; later changes arrive through OnCurrencyBalanceChanged.
        /// </summary>
        public void Show(int gemCount, bool isAnimated, Action showEndCallback = null)
        {
            EnableButtons();
            UpdateGemCountText(gemCount);

            UpdateTexts();
            
            if (isAnimated)
            {
                gameObject.SetActive(true);
                AnimateShow(PopupAnimationType.Scale, showEndCallback);
            }
            else
            {
                // Without animation, restore full alpha and scale, since a previous scale hide
                // leaves the body at alpha 0 and Y scale 0.
                _animatablePartFader.alpha = 1;
                _animatablePartFader.transform.localScale = new Vector3(1, 1, 1);
                Show(showEndCallback);
                _body.anchoredPosition3D = new Vector3(_body.anchoredPosition3D.x, 0, _body.anchoredPosition3D.z);
            }
        }

        public void UpdateTexts () {
            _message.text = LanguageTexts.PopupTexts.BuyGemsNoAdsText;
            _title.text = LanguageTexts.PopupTexts.BuyGemsTitle;
            // For example, a save label of "Save" with a percent setting of 20 reads "Save 20%".
            _txtSave_2.text = LanguageTexts.PopupTexts.BuyGemsSave + " " + GameSettings.BuyGemsSaveSecondItemsPercent + "%";
            _txtSave_3.text = LanguageTexts.PopupTexts.BuyGemsSave + " " + GameSettings.BuyGemsSaveThirdItemsPercent + "%";
            _txtBuyGem_1.text = GameSettings.GemPack1Ammount.ToString () + " " + LanguageTexts.PopupTexts.BuyGemsTxtGems;
            _txtBuyGem_2.text = GameSettings.GemPack2Ammount.ToString () + " " + LanguageTexts.PopupTexts.BuyGemsTxtGems;
            _txtBuyGem_3.text = GameSettings.GemPack3Ammount.ToString () + " " + LanguageTexts.PopupTexts.BuyGemsTxtGems;
        }
        
        /// <summary>
        /// Animated hiding passes its own step (deactivate, then call hideEndCallback) to
        /// AnimateHide, which hands it to the inherited Hide once the scale tween completes.
        /// </summary>
        public void Hide(bool isAnimated = false, Action hideEndCallback = null)
        {
            if (isAnimated)
            {
                AnimateHide(PopupAnimationType.Scale, () =>
                {
                    gameObject.SetActive(false);
                    if (hideEndCallback != null)
                    {
                        hideEndCallback();
                    }
                });
            }
            else
            {
                // The non-animated path resets the body's Y position, keeping X and Z, then uses
                // the inherited Hide that takes only a callback.
                _body.anchoredPosition3D = new Vector3(_body.anchoredPosition3D.x, 0, _body.anchoredPosition3D.z);
                Hide(hideEndCallback);
            }
        }

        #region Animations
        /// <summary>
        /// Each case ends in the inherited Show, so showEndCallback runs only after the animation
        /// completes.
        /// </summary>
        private void AnimateShow(PopupAnimationType animType, Action showEndCallback)
        {
            switch (animType)
            {
                case PopupAnimationType.None:
                    Show(showEndCallback);
                    break;
                case PopupAnimationType.Scale:
                    gameObject.SetActive(true);
                    _animatablePartFader.alpha = 1;
                    // Start collapsed vertically at full alpha; the tween grows the Y scale from 0
                    // to 1 in 0.15 s.
                    _animatablePartFader.transform.localScale = new Vector3(1, 0, 1);

                    _animatablePartFader.transform
                        .DOScaleY(1, 0.15f)
                        .OnComplete(() =>
                        {
                            Show(showEndCallback);
                        });
                    break;
                case PopupAnimationType.Fade:
                    gameObject.SetActive(true);
                    _animatablePartFader.alpha = 0;

                    // The getter always returns 0, so the tween runs alpha from 0 to 1 over
                    // AnimationDuration.
                    DOTween.To(() => 0, (newAlpha) =>
                    {
                        _animatablePartFader.alpha = newAlpha;
                    }, 1, AnimationDuration)
                        .OnComplete(() =>
                        {
                            Show(showEndCallback);
                        });
                    break;
            }
        }

        private void AnimateHide(PopupAnimationType animType, Action hideEndCallback)
        {
            switch (animType)
            {
                case PopupAnimationType.None:
                    Hide(hideEndCallback);
                    break;
                case PopupAnimationType.Fade:
                    // The object must stay active for the fade to be visible; it runs alpha from 1
                    // down to 0.
                    gameObject.SetActive(true);

                    DOTween.To(() => 1, (newAlpha) =>
                    {
                        _animatablePartFader.alpha = newAlpha;
                    }, 0, AnimationDuration)
                        .OnComplete(() =>
                        {
                            Hide(hideEndCallback);
                        });
                    break;
                case PopupAnimationType.Scale:
                    // Start from full size so the collapse is visible even after a non-animated
                    // show.
                    _animatablePartFader.alpha = 1;
                    _animatablePartFader.transform.localScale = new Vector3(1, 1, 1);

                    // The fade waits 0.05 s and lasts 0.05 s, so the body is invisible at 0.1 s,
                    // before the 0.15 s collapse ends and Hide is called.
                    _animatablePartFader
                        .DOFade(0, 0.05f)
                        .SetDelay(0.05f);

                    _animatablePartFader.transform
                        .DOScaleY(0, 0.15f)
                        .OnComplete(() =>
                        {
                            Hide(hideEndCallback);
                        });
                    break;
            }
        }
        #endregion

        #region Private Methods
        private void InitListeners()
        {
            // Removing before adding keeps a single subscription to the static store event if Init
            // runs again.
            StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
            StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;

            // The backdrop and the close button both raise BtnBackClickEvent; the popup does not
            // hide itself.
            _btnFreeSpace.onClick.AddListener(() =>
            {
                BtnBackClickEvent();
            });

            _btnClose.onClick.AddListener(() =>
            {
                BtnBackClickEvent();
            });

            _btnBuyGems_1.onClick.AddListener(() =>
            {
                SoomlaScript.Instance.BuyGemPack (GemPackTypes.Small);
                // Disabling the pressed button blocks a second purchase until the
                // purchase-finished callback re-enables it, and the remove-then-add keeps exactly
                // one subscription across repeated clicks.
                _btnBuyGems_1.interactable = false;      
                SoomlaScript.Instance.PurchaseFinishedEvent -= PurchaseFinishedEvent;
                SoomlaScript.Instance.PurchaseFinishedEvent += PurchaseFinishedEvent;
            });

            _btnBuyGems_2.onClick.AddListener(() =>
            {
                SoomlaScript.Instance.BuyGemPack (GemPackTypes.Medium);
                _btnBuyGems_2.interactable = false;
                SoomlaScript.Instance.PurchaseFinishedEvent -= PurchaseFinishedEvent;
                SoomlaScript.Instance.PurchaseFinishedEvent += PurchaseFinishedEvent;
            });

            _btnBuyGems_3.onClick.AddListener(() =>
            {
                SoomlaScript.Instance.BuyGemPack (GemPackTypes.Large);
                _btnBuyGems_3.interactable = false;
                SoomlaScript.Instance.PurchaseFinishedEvent -= PurchaseFinishedEvent;
                SoomlaScript.Instance.PurchaseFinishedEvent += PurchaseFinishedEvent;
            });
        }

        private void OnDestroy()
        {
            // Without this, the static store event would keep calling into this destroyed popup.
            StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
        }

        private void EnableButtons()
        {
            _btnBuyGems_1.interactable = true;
            _btnBuyGems_2.interactable = true;
            _btnBuyGems_3.interactable = true;
        }

        private void PurchaseFinishedEvent (Soomla.Store.PurchasableVirtualItem item, bool success)
        {
            // One-shot subscription: drop it first, then re-enable all three buttons whether or
            // not the purchase succeeded.
            SoomlaScript.Instance.PurchaseFinishedEvent -= PurchaseFinishedEvent;
            EnableButtons ();

            // Only a successful purchase while the popup is showing schedules PopupHiddenEvent;
            // the listener does the actual hiding.
            if (gameObject.activeSelf && success) {
                StartCoroutine(HidePopupCo());
            }
        }

        /// <summary>
        /// Displays the new balance as reported by the store, not the amount added.
        /// </summary>
        public void OnCurrencyBalanceChanged (VirtualCurrency virtualCurrency, int balance, int amountAdded) {
            UpdateGemCountText(balance);
        }

        private IEnumerator HidePopupCo()
        {
            yield return new WaitForSeconds(1f);
            PopupHiddenEvent.Invoke();
        }

        private void RequestForPurchase(SkinPair skinPair, SkinPairUI skinPairUI)
        {
            LockedSkinPairSelectedEvent.Invoke(skinPair);
        }

        private void UpdateGemCountText(int gemCount)
        {
            _txtGemCount.text = gemCount.ToString();
        }

        private void ShowAnimation(int pailIndex, int gemCount)
        {
            
        }
        #endregion
    }
}
