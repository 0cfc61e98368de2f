/*
 * A language choice in a selectable list: Init finds the child Button and its SelectedBorder, then
 * wires the click to raise ClickEvent with this item as sender. Select and Unselect only toggle
 * the border, so the listener decides which item is highlighted.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Welnora.Core.Utils;


public class LanguageItemUI : MonoBehaviour
{
    #region Events
    
    public event Action<LanguageItemUI> ClickEvent = (LanguageItemUI sender) => { };

    #endregion

    #region Members

    public string englishName;
    public string nativeName;
    public Language language;

    private Text _name;
    private Button _button;
    private GameObject _selectedBorder;

    #endregion

    public void Init()
    {
        _button = gameObject.GetChild<Button>("Button");
        _selectedBorder = _button.gameObject.GetChild("SelectedBorder"); 

        InitListeners();
    }

    private void InitListeners()
    {
        // Clearing first keeps repeated Init calls from stacking click handlers.
        _button.onClick.RemoveAllListeners();

        _button.onClick.AddListener(() =>
        {
            ClickEvent(this);
        });
    }

    public void Select()
    {
        _selectedBorder.SetActive(true);
    }

    public void Unselect()
    {
        _selectedBorder.SetActive(false);
    }
}
