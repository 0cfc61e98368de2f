/*
 * Init finds the title, the close button and the items under Content, and sorts the items by their
 * rank in GameSettings.LanguageOrderDictionary. It stacks the items in that order and wires each
 * one's click to a handler that marks it and raises LanguageSelectedEvent. The close button raises
 * BtnCloseClickEvent. UpdateTexts uses the title and the items Init found, so Init must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnora.Rush.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI
{
    /// <summary>
    /// Lists the LanguageItemUI children of "Content" in GameSettings.LanguageOrderDictionary
    /// order, hiding the languages it leaves out, and reports the one tapped. Changing the
    /// language is left to the listener.
    /// </summary>
    public class LanguagePopup : Popup
    {
        public event Action<Language> LanguageSelectedEvent = (language) => { };
        public event Action BtnCloseClickEvent = () => { };

        private List<LanguageItemUI> _items;
        private Button _btnClose;
        private Text _title;

        public void Init()
        {
            Transform content = transform.FindChild(UINames.Content);
            _title = transform.FindChild(UINames.Title).GetComponent<Text>();
            _btnClose = transform.FindChild(UINames.BtnClose).GetComponent<Button>();

            Dictionary<string, object> order = GameSettings.LanguageOrderDictionary;
            // Ranks are read with Convert.ToInt32 because the dictionary holds objects; unranked
            // languages get int.MaxValue and sort last, and OrderBy keeps items of equal rank in
            // scene order.
            _items = content.GetComponentsInChildren<LanguageItemUI>(true)
                .OrderBy(item => order.ContainsKey(item.language.ToString()) ? Convert.ToInt32(order[item.language.ToString()]) : int.MaxValue)
                .ToList();
            foreach (LanguageItemUI item in _items)
            {
                // Moving each item to the end, in sorted order, leaves the children of Content in
                // that same order.
                item.transform.SetAsLastSibling();
                item.gameObject.SetActive(order.ContainsKey(item.language.ToString()));

                item.Init();
                // Removing the handler before adding it keeps one handler per item when Init runs
                // again.
                item.ClickEvent -= OnItemClick;
                item.ClickEvent += OnItemClick;
            }

            // Clearing the listeners first keeps one close handler however often Init runs.
            _btnClose.onClick.RemoveAllListeners();
            _btnClose.onClick.AddListener(() => { BtnCloseClickEvent(); });
        }

        /// <summary>
        /// Runs after every language change, so the title and the marked item follow it.
        /// </summary>
        public void UpdateTexts()
        {
            _title.text = LanguageTexts.PopupTexts.LanguageTitle;
            foreach (LanguageItemUI item in _items)
            {
                if (item.language == RushLangManager.CurrentLanguage)
                {
                    item.Select();
                }
                else
                {
                    item.Unselect();
                }
            }
        }

        /// <summary>
        /// The tapped item is marked at once, before the listener changes the language; UpdateTexts
        /// later marks the item again from RushLangManager.CurrentLanguage.
        /// </summary>
        private void OnItemClick(LanguageItemUI sender)
        {
            foreach (LanguageItemUI item in _items)
            {
                item.Unselect();
            }
            sender.Select();
            LanguageSelectedEvent(sender.language);
        }
    }
}
