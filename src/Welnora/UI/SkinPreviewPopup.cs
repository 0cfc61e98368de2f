/*
 * Show rebuilds every item from SkinPairs' ordered list, then focuses the one for the given pair.
 * Focusing slides the content so that item sits at the origin and tells SkinPopup. The back button
 * turns off the canvas group's interaction. A failed buy turns it back on at once; a successful
 * buy or an unlock does so when the icon animation ends. Init must run before Show, because it
 * finds the parts and loads the item prefab.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Soomla;
using Welnora.Rush.Managers;
using Welnora.Rush.Skin;
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI
{
    /// <summary>
    /// A row of SkinViewItems, one per enabled pair in order, with one item in focus: only that
    /// one takes taps and talks through the two shared bubbles, and tapping another one focuses
    /// it. Buying with gems happens here; playing, going back and a lack of gems are reported
    /// through the events.
    /// </summary>
    public class SkinPreviewPopup : Popup
    {
        /// <summary>
        /// Passed to SkinPairName to size each item's title.
        /// </summary>
        public const int TitleFontSize = 101;

        public event Action<SkinPair> BtnPlayClickEvent = (skinPair) => { };
        public event Action<SkinPair> NotEnoughGemsEvent = (skinPair) => { };
        public event Action BtnBackClickEvent = () => { };

        private UnityEngine.Object _skinViewItemPrefab;
        private RectTransform _content;
        private BubbleScript _heroBubble;
        private BubbleScript _enemyBubble;
        private Button _btnBack;
        private CanvasGroup _canvasGroup;

        private List<SkinViewItem> _items = new List<SkinViewItem>();
        private SkinViewItem _focusedItem;

        public void Init()
        {
            _canvasGroup = GetComponent<CanvasGroup>();
            _content = (RectTransform)transform.FindChild(UINames.Content);
            _heroBubble = transform.FindChild("HeroBubble").GetComponent<BubbleScript>();
            _enemyBubble = transform.FindChild("EnemyBubble").GetComponent<BubbleScript>();
            _btnBack = transform.FindChild(UINames.BtnBack).GetComponent<Button>();
            _skinViewItemPrefab = Resources.Load("UI/SkinViewItem");

            _btnBack.onClick.RemoveAllListeners();
            _btnBack.onClick.AddListener(() =>
            {
                EnableInteractability(false);
                BtnBackClickEvent();
            });
        }

        public void Show(SkinPair skinPair, Action showEndCallback = null)
        {
            base.Show(showEndCallback);
            EnableInteractability(true);
            CreateItems();
            // The pair must be one SkinPairs lists, since FocusToItem needs a non-null item.
            FocusToItem(_items.Find(item => item.SkinPair == skinPair));
        }

        public void FocusToItem(SkinViewItem item)
        {
            // The old focus loses its bubble listeners and its taps first, so only one item drives
            // the shared bubbles.
            if (_focusedItem != null)
            {
                _focusedItem.RemoveBubbleListeners();
                _focusedItem.SetInteractable(false);
            }
            _focusedItem = item;
            item.InitBubbles(_heroBubble, _enemyBubble);
            item.SetInteractable(true);
            // Items sit at x = index × width, so moving the content by minus the item's x puts
            // that item at the origin: the third item of width 400 is at 800 and the content goes
            // to -800.
            _content.anchoredPosition = new Vector2(-((RectTransform)item.transform).anchoredPosition.x, _content.anchoredPosition.y);
            UIManager.Instance.SkinPopup.ChangeFocusedItem(item.SkinPair);
        }

        public void EnableInteractability(bool isInteractable)
        {
            _canvasGroup.interactable = isInteractable;
        }

        public void ProcessSkinUnlockAfterLiking(SkinViewItem item)
        {
            // No gems are spent here: the item's purchase success and the return of interaction
            // wait for the icon animation, while the unlock is tracked at once.
            item.AnimateIcons(() =>
            {
                item.PerformPurchaseSuccess();
                EnableInteractability(true);
            });
            RushAnalytics.Instance.TrackSkinPairUnlock(item.SkinPair);
        }

        private void CreateItems()
        {
            // The old focus drops its bubble listeners and is cleared before its item is
            // destroyed, so FocusToItem never touches a destroyed item.
            if (_focusedItem != null)
            {
                _focusedItem.RemoveBubbleListeners();
                _focusedItem = null;
            }
            foreach (SkinViewItem item in _items)
            {
                Destroy(item.gameObject);
            }
            _items.Clear();

            foreach (SkinPair skinPair in SkinPairs.Instance.GetOrderedSkinPairs())
            {
                SkinViewItem item = ((GameObject)Instantiate(_skinViewItemPrefab)).GetComponent<SkinViewItem>();
                RectTransform itemTransform = (RectTransform)item.transform;
                itemTransform.SetParent(_content, false);
                // x = items already placed × item width, so items line up left to right from 0 in
                // SkinPairs' order.
                itemTransform.anchoredPosition = new Vector2(_items.Count * itemTransform.sizeDelta.x, 0);

                item.Popup = this;
                item.Init(skinPair.Id,
                    SkinItems.Instance.GetSkinItemById(skinPair.heroSkinId),
                    SkinItems.Instance.GetSkinItemById(skinPair.enemySkinId),
                    SkinManager.Instance.IsLocked(skinPair.Id),
                    SkinManager.Instance.CurrentSkinPairId == skinPair.Id,
                    skinPair.SkinPairName(TitleFontSize),
                    skinPair.price,
                    skinPair);
                // Every item starts untappable; FocusToItem enables only the focused one.
                item.SetInteractable(false);

                // Handlers go on freshly made items, so rebuilding never stacks them.
                item.PlayEvent += (sender) => { BtnPlayClickEvent(sender.SkinPair); };
                item.ReverseEvent += (sender) => { GameManager.Instance.ReversePair(sender.SkinPair); };
                item.BuyEvent += OnBuy;
                _items.Add(item);
            }
        }

        /// <summary>
        /// The gems are taken at once when there are enough; otherwise the item gets its buy
        /// button back and the listener is told.
        /// </summary>
        private void OnBuy(SkinViewItem item)
        {
            // BuyCharacter tells whether the price was paid; on success the unlock is saved and
            // tracked before the item shows it.
            if (SoomlaScript.Instance.BuyCharacter(item.Price))
            {
                SkinManager.Instance.UnlockSkin(item.SkinPair.Id);
                RushAnalytics.Instance.TrackSkinPairUnlock(item.SkinPair);
                item.PerformPurchaseSuccess();
                item.AnimateIcons(() => { EnableInteractability(true); });
            }
            else
            {
                // On failure interaction returns at once, before the listener hears about the lack
                // of gems.
                item.PerformPurchaseFailed();
                EnableInteractability(true);
                NotEnoughGemsEvent(item.SkinPair);
            }
        }
    }
}
