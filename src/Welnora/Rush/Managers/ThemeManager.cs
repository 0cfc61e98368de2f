/*
 * Picks a random theme index among those that GameSettings.ThemesVisibility doesn't hide, then
 * recolours the camera background and the themed UI for it. ThemeId then also names the theme's
 * prefabs and selects the tutorial fade limit. ConvertedCustomColors turns
 * GameSettings.CustomColors into int-keyed colours once, in Awake.
 */
using System.Collections.Generic;
using System.Linq;
using Welnora.Rush.Utils;
using Welnora.UI;
using UnityEngine;

namespace Welnora.Rush.Managers
{
    /// <summary>
    /// Picks the colour theme of a run among the visible ones. Pool prefabs of a theme are named after the
    /// theme index: "TileLight" in theme 3 is "TileLight3".
    /// </summary>
    public class ThemeManager : MonoBehaviour
    {
        public static ThemeManager Instance { get; private set; }

        [SerializeField]
        private List<ThemeSettings> _themes = new List<ThemeSettings>();

        public int ThemeId { get; private set; }

        public Dictionary<int, Color> ConvertedCustomColors { get; private set; }

        private void Awake()
        {
            Instance = this;
            // Keys are strings parsed with int.Parse, so a key that isn't an integer throws here;
            // each value is passed through ToString to Tools.MakeColor.
            ConvertedCustomColors = GameSettings.CustomColors.ToDictionary(pair => int.Parse(pair.Key), pair => Tools.MakeColor(pair.Value.ToString()));
        }

        public void ChangeTheme()
        {
            // A theme absent from the visibility table counts as visible, and one listed as false
            // is left out: with three themes and {"1": false} the choices are 0 and 2.
            var visibleThemes = Enumerable.Range(0, _themes.Count)
                .Where(id => !GameSettings.ThemesVisibility.ContainsKey(id.ToString()) || (bool)GameSettings.ThemesVisibility[id.ToString()])
                .ToList();
            // When every theme is hidden, ThemeId keeps its previous value (0 at first), and that
            // theme is still applied.
            if (visibleThemes.Count > 0)
            {
                // The int overload of Random.Range excludes its upper bound, so any listed index
                // can come out and none past the end.
                ThemeId = visibleThemes[Random.Range(0, visibleThemes.Count)];
            }
            ApplyTheme();
        }

        /// <summary>
        /// The camera's background and every theme-following part of the UI, shown or not, take the theme.
        /// </summary>
        private void ApplyTheme()
        {
            Camera.main.backgroundColor = _themes[ThemeId].backgroundColor;
            var ui = UIManager.Instance;
            foreach (var logo in ui.GetComponentsInChildren<UILogo>(true))
            {
                logo.ChangeColor();
            }
            foreach (var text in ui.GetComponentsInChildren<UIText>(true))
            {
                text.ChangeColor();
            }
            foreach (var image in ui.GetComponentsInChildren<UIImageChangerByTheme>(true))
            {
                image.SetButtonColor();
            }
            foreach (var text in ui.GetComponentsInChildren<UITextCustomColor>(true))
            {
                // SendMessage calls ChangeColor on every component of the object that has one;
                // DontRequireReceiver keeps it quiet when none does.
                text.gameObject.SendMessage("ChangeColor", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        public string GetNameByTheme(string name)
        {
            return name + ThemeId;
        }

        public float GetTutorialFadeLimit()
        {
            // ThemeId indexes the serialized list, so the list must hold at least ThemeId + 1
            // themes.
            return _themes[ThemeId].tutorialFadeLimit;
        }
    }
}
