using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI
{
    /// <summary>
    /// Pages laid side by side in the content of the ScrollRect beside it. Init scrolls to
    /// startingPage.
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollSnapRect : MonoBehaviour
    {
        public int startingPage;

        public void Init()
        {
            int pageCount = transform.FindChild(UINames.Content).childCount;
            int page = Mathf.Clamp(startingPage, 0, Mathf.Max(pageCount - 1, 0));

            GetComponent<ScrollRect>().horizontalNormalizedPosition = pageCount > 1 ? (float)page / (pageCount - 1) : 0;
        }
    }
}
