/*
 * Shows the game's skin pairs as a paged, snapping scroll view with 12 pairs per page, together
 * with a gem counter and close and plus-gems buttons. Init must run first because it resolves
 * every child reference and prefab that the other methods use. Show resets the click state, writes
 * the gem count and has InitData build empty pages; the chosen show animation then finishes by
 * running CreateItems, which fills those pages with one SkinPairUI per ordered pair and starts
 * Reparent to lift item texts into each page's text layer. Clicking a pair raises
 * LockedSkinPairSelectedEvent, and Hide animates out and destroys the pages and icons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Welnora.Core.Utils;
using Welnora.Rush.Managers;
using Welnora.Rush.Skin;
using Assets.Scripts.Soomla;
using Soomla.Store;

using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI
{
    public class SkinPopup : Popup
    {
        /// <summary>
        /// Passed to SkinPairAlterName when each item's label is built in CreateItems.
        /// </summary>
        public const int VSFontSize = 71;
        /// <summary>
        /// An item at ordered index i goes to page i / 12, so index 25 lands on page 2, the third
        /// page.
        /// </summary>
        private const int PairsCountPerPage = 12;
        private const float AnimationDuration = 0.1f;
        public static Popup lastOpenedPopup;

        private UnityEngine.Object _skinPairUIPrefab;

        private SkinPairs _skinPairs;

        private SkinItems _skinItems;

        private RectTransform _body;

        private List<string> _unlockedSkinPairIds;

        private ScrollRect _skinsPairScroll;

        private ScrollSnapRect _scrollSnapRect;

        private Transform _content;

        private Transform _pageSelectionIcons;

        private Transform _animatablePart;

        private CanvasGroup _mainCanvasGroup;

        private CanvasGroup _animatablePartCanvasGroup;

        private UnityEngine.Object _pagePrefab;

        private UnityEngine.Object _pageSelectionIconPrefab;

        private Dictionary<SkinPairID, SkinPairUI> _skinPairUIs;

        /// <summary>
        /// Filled by CreatePages and indexed by CreateItems as i / PairsCountPerPage, so both must
        /// walk the same ordered pair list, and CreatePages must run first.
        /// </summary>
        private List<Transform> Pages = new List<Transform>();

        private SkinPairUI _selectedSkinPairUI;

        private Button _btnBack;

        private Button _btnFreespace;
        
        private Button _btnPlusGems;

        private Text _txtGemCount;

        private Text _txtGoodOld;

        private Text _txtTopLeague;

        /// <summary>
        /// Gates the back, free-space, plus-gems and item-click handlers; Show and CreateItems set
        /// it to true.
        /// </summary>
        private bool _allowClosing;

        private SkinPairID _selectedSkinPairId;

        private bool _isInitialized;

        /// <summary>
        /// Allows only one item click per Show; Show resets it to false.
        /// </summary>
        private bool _isItemAlreadyClicked;

        /// <summary>
        /// Ordered-list index of the last clicked pair, used to reopen the scroll on that pair's
        /// page; 0 means no override.
        /// </summary>
        private int _currentFocusedItemIndex;


        /// <summary>
        /// The empty default delegates let these events be raised when nothing is subscribed.
        /// </summary>
        public event Action BtnBackClickEvent = () => { };

        public event Action BtnPlusClickEvent = () => { };


        public event Action<SkinPair> LockedSkinPairSelectedEvent;


        private void Start()
        {
            SkinItems.Instance.Init();
        }


        public void Init()
        {
            // Each lookup is by a fixed child path; a renamed child makes FindChild return null
            // and the chained GetComponent throws.
            _mainCanvasGroup = GetComponent<CanvasGroup>();
            _animatablePart = Util.GetChild<Transform>(gameObject, "AnimatablePart");
            _animatablePartCanvasGroup = _animatablePart.GetComponent<CanvasGroup>();
            _body = (RectTransform)_animatablePart.FindChild("Body");

            _btnPlusGems = transform.FindChild("TopButtons/BtnPlusGems").GetComponent<Button>();
            _btnBack = _animatablePart.FindChild("BtnBack").GetComponent<Button>();
            _btnFreespace = transform.FindChild("FreeSpace").GetComponent<Button>();
            _txtGemCount = _btnPlusGems.transform.FindChild("Content/TextGemCount").GetComponent<Text>();

            _skinsPairScroll = _body.FindChild("SkinsPairScroll").GetComponent<ScrollRect>();
            _scrollSnapRect = _skinsPairScroll.GetComponent<ScrollSnapRect>();
            _content = _skinsPairScroll.transform.FindChild("Content");
            _pageSelectionIcons = _skinsPairScroll.transform.FindChild("PageSelectionIcons");

            _pagePrefab = Resources.Load("UI/Page");
            _pageSelectionIconPrefab = Resources.Load("UI/PageSelectionIcon");

            _skinPairUIPrefab = Resources.Load("UI/SkinPairUI");

            // Starts hidden; AnimateShow sets the alpha to 1 directly or by a tween.
            _animatablePartCanvasGroup.alpha = 0f;

            InitListeners();
        }


        private void InitListeners()
        {
            // Each handler turns interactivity off before raising its event, so further taps are
            // ignored until AnimateShow turns it back on.
            _btnBack.onClick.AddListener(() =>
            {
                if (_allowClosing)
                {
                    EnableInteractivity(false);
                    BtnBackClickEvent();
                }
            });

            _btnFreespace.onClick.AddListener(() =>
            {
                if (_allowClosing)
                {
                    EnableInteractivity(false);
                    BtnBackClickEvent();
                }
            });

            _btnPlusGems.onClick.AddListener(() =>
            {
                if (_allowClosing)
                {
                    EnableInteractivity(false);
                    BtnPlusClickEvent();
                }
            });

            // Removing before adding keeps a repeated Init from subscribing the handler twice to
            // this static event.
            StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
            StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
        }

        private void OnDestroy()
        {
            // Detaches from the static store event so a destroyed popup is no longer called back.
            StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
        }

        private void DispatchBtnBackClickEvent()
        {
            if (_allowClosing)
            {
                EnableInteractivity(false); 
                BtnBackClickEvent();
            }
        }


        private void EnableInteractivity(bool enable)
        {
            _mainCanvasGroup.interactable = enable;
            _animatablePartCanvasGroup.interactable = enable;
        }

        public void Show(int gemCount, PopupAnimationType animType = PopupAnimationType.None, Action showEndCallback = null, bool isFromPreview = false)
        {
            _allowClosing = true;

            // A scale-in that does not come from a preview resets the focus, so CreateItems opens
            // on the page of the currently selected pair. Returning from a preview keeps the last
            // clicked pair's page.
            if (animType == PopupAnimationType.Scale && !isFromPreview)
            {
                _currentFocusedItemIndex = 0;
            }

            _isItemAlreadyClicked = false;
            UpdateGemCountText(gemCount);
            // Only the empty pages are built here; the items are created after the show animation
            // completes.
            InitData(SkinManager.Instance.UnlockedSkinPairIds, SkinManager.Instance.CurrentSkinPairId);

            AnimateShow(animType, showEndCallback);
        }

        /// <summary>
        /// Waits 0.02 s, then moves each item's texts under its page's TextsLayer and makes that
        /// layer the last sibling, so the texts render above all item graphics on the page.
        /// </summary>
        private IEnumerator Reparent()
        {
            yield return new WaitForSeconds(0.02f);
            
            foreach (var page in Pages)
            {
                RectTransform texts = (RectTransform)page.FindChild("TextsLayer");
                foreach (var childTransform in page)
                {
                    SkinPairUI skinPairUI = ((Transform)childTransform).GetComponent<SkinPairUI>();
                    if (skinPairUI != null)
                    {
                        foreach (var transToReposition in skinPairUI.textsToReparent)
                        {
                            // Copies the effective visibility into activeSelf, so a text hidden
                            // through an inactive parent stays hidden after it moves to the new
                            // parent.
                            bool isActive = transToReposition.gameObject.activeInHierarchy;
                            transToReposition.gameObject.SetActive(isActive);
                            transToReposition.SetParent(texts);
                        }
                    }
                }
               texts.SetAsLastSibling();
            }
        }

        private void OnPurchaseFinishedEvent(bool isPurchased, string itemId)
        {
            if (gameObject.activeSelf)
            {
                if (isPurchased)
                {
                    // Parses the item id as a SkinPairID name, ignoring case; an id with no
                    // matching name makes Enum.Parse throw.
                    SkinPairID id = (SkinPairID)Enum.Parse(typeof (SkinPairID), itemId, true);

                    if (_skinPairs.SkinPairExists(id))
                    {
                        UnlockSkinPairs(id);
                    }

                }
            }
        }

        public void Hide(PopupAnimationType animType, Action hideEndCallback = null)
        {
            AnimateHide(animType, hideEndCallback);
        }

        /// <summary>
        /// Fade, Scale and None each end by calling the base Show, CreateItems and re-enabling
        /// interactivity. The default case does none of this, so the popup stays non-interactive.
        /// </summary>
        private void AnimateShow(PopupAnimationType animType, Action showEndCallback)
        {
            switch (animType)
            {
                case PopupAnimationType.Fade:

                    gameObject.SetActive(true);
                    _animatablePart.localScale = new Vector3(1, 1, 1);
                    
                    // Tweens the alpha from 0 to 1 over 0.15 s while the scale is held at 1.
                    DOTween.To(() =>
                    {
                        return 0;
                    }, (float newAlpha) =>
                    {
                        _animatablePartCanvasGroup.alpha = newAlpha;
                    }, 1, 0.15f).OnComplete(() =>
                    {
                        Show(showEndCallback);
                        CreateItems();

                        EnableInteractivity(true);
                    });
                    break;

                case PopupAnimationType.Scale:

                    gameObject.SetActive(true);
                    _animatablePartCanvasGroup.alpha = 1;
                    // Collapses the height to 0 so DOScaleY can grow it back to full size over
                    // 0.15 s.
                    _animatablePart.localScale = new Vector3(1, 0, 1);

                    _animatablePart.DOScaleY(1f, 0.15f).OnComplete(() =>
                    {
                        Show(showEndCallback);
                        CreateItems();

                        EnableInteractivity(true);
                    });

                    break;

                case PopupAnimationType.None:

                    _animatablePartCanvasGroup.alpha = 1;
                    _animatablePart.localScale = new Vector3(1, 1, 1);
                    Show(showEndCallback);
                    CreateItems();

                    EnableInteractivity(true);
                    break;

                default:
                    break;

            }
        }

        /// <summary>
        /// Every handled branch destroys the items and pages before calling the base Hide.
        /// </summary>
        private void AnimateHide(PopupAnimationType animType, Action hideEndCallback)
        {
            switch (animType)
            {
                case PopupAnimationType.None:
                    RemoveContent();
                    Hide(hideEndCallback);
                    break;

                case PopupAnimationType.Fade:

                    gameObject.SetActive(true);
                    _animatablePart.localScale = new Vector3(1, 1, 1);
                    
                    DOTween.To(() =>
                    {
                        return 1;
                    }, (float newAlpha) =>
                    {
                        _animatablePartCanvasGroup.alpha = newAlpha;
                    }, 0, 0.15f).OnComplete(() =>
                    {
                        RemoveContent();
                        Hide(hideEndCallback);
                    });

                    break;

                case PopupAnimationType.Scale:

                    // When we stop this animation on displaying we should set alpha to one;
                    _animatablePartCanvasGroup.alpha = 1;
                    _animatablePart.localScale = new Vector3(1, 1, 1);

                    // The fade starts 0.05 s in and lasts 0.05 s. It ends at 0.10 s, before the
                    // 0.15 s scale-down completes.
                    StartCoroutine(DelayedFade());

                    _animatablePart.DOScaleY(0f, 0.15f).OnComplete(() => 
                    {
                        RemoveContent();
                        Hide(hideEndCallback);
                    });

                    break;

                default:
                    break;
                
            }
        }

        private IEnumerator DelayedFade()
        {
            yield return new WaitForSeconds(0.05f);
            _animatablePartCanvasGroup.DOFade(0, 0.05f);
        }

        /// <summary>
        /// Destroy takes effect at the end of the frame, so destroying children inside these loops
        /// does not disturb the iteration. Pages keeps the old references until CreatePages clears
        /// it.
        /// </summary>
        public void RemoveContent()
        {
            foreach (Transform child in _content)
            {
                Destroy(child.gameObject);
            }

            foreach (Transform child in _pageSelectionIcons)
            {
                Destroy(child.gameObject);
            }
        }


        public void InitData(List<string> unlockedSkinPairIds, SkinPairID selectedSkinPairId)
        {
            // Stores the unlocked ids as strings; CreateItems compares them to each pair id's enum
            // name.
            _isInitialized = true;
            _unlockedSkinPairIds = unlockedSkinPairIds;
            _selectedSkinPairId = selectedSkinPairId;

            _skinPairs = SkinPairs.Instance;
            _skinItems = SkinItems.Instance;

            // Needs _skinPairs, which is assigned just above.
            CreatePages();
        }


        /// <summary>
        /// Throws KeyNotFoundException if the id has no entry. The dictionary is emptied by
        /// CreatePages and filled only by CreateItems.
        /// </summary>
        public void SelectSkinPair(SkinPairID skinPairId)
        {
            SelectSkin(_skinPairUIs[skinPairId]);
        }


        /// <summary>
        /// Marks the item unlocked, then refreshes its sprites from the pair data.
        /// </summary>
        public void UnlockSkinPairs(SkinPairID skinPairId)
        {
            SkinPairUI skinPairUI = _skinPairUIs[skinPairId];
            skinPairUI.ChangeState(SkinPairUIState.Unlocked);
            UpdateSkinPairs(skinPairId);
        }


        public void UpdateSkinPairs(SkinPairID skinPairId)
        {
            UpdateSkinPairs(_skinPairs.GetSkinPairById(skinPairId));
        }


        public void UpdateSkinPairs(SkinPair skinPair)
        {
            _skinPairUIs[skinPair.Id].UpdateSprites(skinPair);
        }

        /// <summary>
        /// Reads the gem balance once, and every pair's purchase availability is judged against
        /// that single value.
        /// </summary>
        private void CreateItems()
        {
            int gemCount = SoomlaScript.Instance.GetGemBalance();

            _skinPairUIs = new Dictionary<SkinPairID, SkinPairUI>();
            List<SkinPair> skinPairs = _skinPairs.GetOrderedSkinPairs();
            for (int i = 0; i < skinPairs.Count; i++)
            {
                SkinPair skinPair = skinPairs[i];

                // Each new item is added to the dictionary under its pair id; a repeated id in the
                // ordered list would make Add throw.
                SkinPairUI skinPairUI = ((GameObject)Instantiate(_skinPairUIPrefab)).GetComponent<SkinPairUI>();
                _skinPairUIs.Add(skinPair.Id, skinPairUI);

                SkinItem heroSkin = _skinItems.GetSkinItemById(skinPair.heroSkinId);
                SkinItem enemySkin = _skinItems.GetSkinItemById(skinPair.enemySkinId);
                // Locked unless the pair id's enum name appears in the unlocked string list.
                bool locked = !_unlockedSkinPairIds.Contains(skinPair.Id.ToString());
                bool isSelected = SkinManager.Instance.CurrentSkinPairId == skinPair.Id;
                
                string skinName = skinPair.SkinPairAlterName(VSFontSize);

                bool isAvailable = GameManager.Instance.IsSkinAvailableForPurchase(skinPair, gemCount);

                skinPairUI.Init(skinPair.Id, heroSkin, enemySkin, locked, isSelected, isAvailable, skinName, skinPair);

                int pageOrder = i/PairsCountPerPage;
                skinPairUI.transform.SetParent(Pages[pageOrder]);
                skinPairUI.transform.localScale = Vector3.one;

                skinPairUI.ClickEvent += OnSkinPairUIClick;

                // Locked takes precedence over Selected, so a selected pair that is not unlocked
                // still shows as locked.
                SkinPairUIState skinPairState = locked ? SkinPairUIState.Locked : isSelected ? SkinPairUIState.Selected : SkinPairUIState.Unlocked;
                skinPairUI.ChangeState(skinPairState);

                if (isSelected)
                {
                    _selectedSkinPairUI = skinPairUI;
                    // Opens on the selected pair's page unless a focused index is set. For
                    // example, a focus of 13 overrides this with page 13 / 12 = 1. A focus of 0
                    // cannot override, so the first pair always falls back to the selected page.
                    _scrollSnapRect.startingPage = pageOrder;

                    if (_currentFocusedItemIndex != 0)
                    {
                        _scrollSnapRect.startingPage = _currentFocusedItemIndex /PairsCountPerPage;
                    }

                }


            }


            _allowClosing = true;
            // Re-initialised after items are placed so the snap setup sees filled pages and the
            // starting page chosen above.
            _scrollSnapRect.Init();

            // Reparent is delayed so the items can be laid out before their texts are moved.
            StartCoroutine(Reparent());
        }
        
        /// <summary>
        /// Creates one page and one selection icon for every 12 pairs, rounded up. With 25 pairs,
        /// new pages start at i = 0, 12 and 24, giving 3 pages; with no pairs, none are made.
        /// </summary>
        private void CreatePages()
        {
            Pages.Clear();
            // Clears the item lookup, so SelectSkinPair and UnlockSkinPairs fail until CreateItems
            // runs again.
            _skinPairUIs = new Dictionary<SkinPairID, SkinPairUI>();
            List<SkinPair> skinPairs = _skinPairs.GetOrderedSkinPairs();

            Transform page = null;

            for (int i = 0; i < skinPairs.Count; i++)
            {
                if (i % PairsCountPerPage == 0)
                {
                    page = ((GameObject)Instantiate(_pagePrefab)).transform;
                    Pages.Add(page);
                    page.SetParent(_content, worldPositionStays: false);
                    page.localScale = Vector3.one;

                    Transform pageSelectionIcon = ((GameObject)Instantiate(_pageSelectionIconPrefab)).transform;
                    pageSelectionIcon.SetParent(_pageSelectionIcons, worldPositionStays: false);
                    pageSelectionIcon.localScale = Vector3.one;
                }
            }

            _scrollSnapRect.Init();
        }

        /// <summary>
        /// Every clicked pair, locked or not, is forwarded as a purchase request. Its index is
        /// remembered so reopening the popup returns to its page.
        /// </summary>
        private void OnSkinPairUIClick(SkinPairUI skinPairUI)
        {
            if (_isItemAlreadyClicked == false)
            {
                if (_allowClosing)
                {
                    EnableInteractivity(false);
                    _isItemAlreadyClicked = true;
                    SkinPair skinPair = _skinPairs.GetSkinPairById(skinPairUI.SkinPairId);
                    ChangeFocusedItem(skinPair);

                    RequestForPurchase(skinPair, skinPairUI);

                }
            }
        }

        public void ChangeFocusedItem(SkinPair skinPair)
        {
            // Yields -1 if the pair is not in the ordered list; the -1 is nonzero, so CreateItems
            // would divide it by 12.
            _currentFocusedItemIndex = _skinPairs.GetOrderedSkinPairs().IndexOf(skinPair);
        }

        private void RequestForPurchase(SkinPair skinPair, SkinPairUI skinPairUI)
        {
            LockedSkinPairSelectedEvent(skinPair);
        }

        /// <summary>
        /// Demotes the previously selected item to Unlocked, which needs CreateItems to have found
        /// a selected pair to start from.
        /// </summary>
        private void SelectSkin(SkinPairUI skinPairUI)
        {
            _selectedSkinPairUI.ChangeState(SkinPairUIState.Unlocked);
            skinPairUI.ChangeState(SkinPairUIState.Selected);
            _selectedSkinPairUI = skinPairUI;
        }

        /// <summary>
        /// Keeps the counter in step with store balance changes while the popup exists.
        /// </summary>
        private void OnCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
        {
            UpdateGemCountText(balance);
        }

        private void UpdateGemCountText(int gemCount)
        {
            _txtGemCount.text = gemCount.ToString();
        }

        

        
    }
}
