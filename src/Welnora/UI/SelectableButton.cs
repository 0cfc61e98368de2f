using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Welnora.UI
{
    /// <summary>
    /// Sits beside a Button and reports when the finger leaves it, whether or not it clicked.
    /// </summary>
    public class SelectableButton : MonoBehaviour, IPointerUpHandler
    {
        public event Action Relesed = () => { };

        public void OnPointerUp(PointerEventData eventData)
        {
            Relesed();
        }
    }
}
