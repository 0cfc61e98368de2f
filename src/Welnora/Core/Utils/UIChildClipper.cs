/*
 * Every _interval seconds, the Clip coroutine checks each direct child's world corners against a
 * screen rectangle widened by _screenMargin on every side. A child stays active only if at least
 * one of its four corners lies inside that rectangle. The rectangle is rebuilt whenever
 * ScreenObserver reports an orientation change.
 */
using UnityEngine;
using System.Collections;

namespace Welnora.Core.Utils {

    /// <summary>
    /// UI child clipper, disables off-screen UI children
    /// </summary>
    public class UIChildClipper : MonoBehaviour {
        [SerializeField] Vector2 _screenMargin;
        [SerializeField] float _interval = 0.1f;
        
        Rect _screenRect;
        
        void Awake() {
            SetScreenRect();
            
            // The matching unsubscribe in OnDestroy keeps the static event from calling into a
            // destroyed component.
            ScreenObserver.OrientationChanged += OnOrientationChanged;
            
            StartCoroutine(Clip());
        }

        void OnDestroy() {
            ScreenObserver.OrientationChanged -= OnOrientationChanged;
        }

        void OnOrientationChanged(Orientation orientation)
        {
            SetScreenRect();
        }

        void SetScreenRect() {
            // With margin (50, 20) on a 1080x1920 screen, the rectangle spans x -50 to 1130 and y
            // -20 to 1940.
            this._screenRect = new Rect(
                x: -_screenMargin.x,
                y: -_screenMargin.y,
                width: Screen.width + (_screenMargin.x * 2),
                height: Screen.height + (_screenMargin.y * 2)
            );
        }

        IEnumerator Clip() {
            // The corner buffer is reused for every child and every pass, so checks do not
            // allocate.
            var corners = new Vector3[4];

            while (true) {
                yield return new WaitForSeconds(_interval);

                // Transform enumeration includes inactive children, so a child deactivated earlier
                // is re-enabled when it comes back into range. Each child must have a
                // RectTransform.
                foreach (Transform child in transform) {
                    var rect = child.GetComponent<RectTransform>();
                    rect.GetWorldCorners(corners);
                    
                    var onScreen = false;
                    foreach (var corner in corners) {
                        onScreen |= _screenRect.Contains(corner);
                    }

                    child.gameObject.SetActive(onScreen);
                }
            }
        }
    }
}
