/*
 * Singleton that reparents popups under the PopupCanvas object and turns its Blocker child on for
 * modal popups. It turns the Blocker off again when a shown popup's HideEnd fires.
 */
using UnityEngine;
using Welnora.Core.Utils;

public class PopupManager : MonoBehaviour
{
    private GameObject _uiCanvas;

    private GameObject _blockerPanel;

    public static PopupManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;

        _uiCanvas = GameObject.Find("PopupCanvas");

        _blockerPanel = Util.GetChild(_uiCanvas, "Blocker");
    }

    public void Show(Popup popup)
    {
        popup.gameObject.transform.SetParent(_uiCanvas.transform, false);

        _blockerPanel.SetActive(popup.IsModal);

        popup.HideEnd += OnHideEnd;

        popup.Show();
    }

    public void Swap(Popup oldPopup, Popup newPopup)
    {
        System.Action<Popup> onOldPopupHideEnd = null;
        
        // The handler unsubscribes itself before showing the new popup, so it runs once. It is
        // declared as null first so the lambda can refer to itself.
        onOldPopupHideEnd = (popup) =>
        {
            popup.HideEnd -= onOldPopupHideEnd;

            Show(newPopup);
        };

        oldPopup.HideEnd += onOldPopupHideEnd;

        oldPopup.Hide(ExitCode.Close);
    }

    private void OnHideEnd(Popup popup)
    {
        popup.HideEnd -= OnHideEnd;

        _blockerPanel.SetActive(false);
    }
}
