using UnityEngine;

namespace Welnora.UI
{
    /// <summary>
    /// The full-screen fade layer of the UI canvas, which UIManager looks up as "ScreenFader".
    /// </summary>
    public class ScreenFader : MonoBehaviour
    {
    }
}
