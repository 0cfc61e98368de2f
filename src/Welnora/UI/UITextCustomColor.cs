/*
 * Tints a Text with the current theme's custom color, or white when the theme has none, while
 * keeping the text's existing alpha. It also sets any attached Shadow to white for themed text and
 * black for the white fallback. The color is reapplied on Start and on every enable, with the
 * theme id and color table read from ThemeManager's singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using Welnora.Rush.Managers;

namespace Welnora.UI
{
    public class UITextCustomColor : MonoBehaviour
    {
        // Private variables
        private Text _text;
        private Shadow _shadow;

        // Methods

		void Start()
		{
			_text = GetComponent<Text>();
            _shadow = GetComponent<Shadow>();
            ChangeColor();
        }

        /// <summary>
        /// On the first activation OnEnable runs before Start, so _text is still null and nothing
        /// happens; Start covers that first pass.
        /// </summary>
        void OnEnable()
        {
            ChangeColor();
        }

        private void ChangeColor()
        {
            if (_text)
            {
                int themeId = ThemeManager.Instance.ThemeId;
                // Alpha is captured before the color is overwritten so it survives; a theme color
                // with alpha 1 over a current alpha of 0.4 gives a final alpha of 0.4.
                float opacity = _text.color.a;
                // Every key is scanned for the current theme id; the first match applies its color
                // and returns early, skipping the white fallback.
                foreach (int id in ThemeManager.Instance.ConvertedCustomColors.Keys)
                {
                    if (id == themeId)
                    {
                        _text.color = ThemeManager.Instance.ConvertedCustomColors[id];
                        _text.color *= new Vector4(1f, 1f, 1f, opacity);
                        ChangeShadowColor(true);
                        return;
                    }
                }
                ChangeShadowColor(false);
                _text.color = Color.white;
                _text.color *= new Vector4(1f, 1f, 1f, opacity);
            }
        }

        private void ChangeShadowColor(bool isWhite)
        {
            if (_shadow)
            {
                if (isWhite)
                {
                    _shadow.effectColor = Color.white;
                }
                else
                {
                    _shadow.effectColor = Color.black;
                }
            }
        }
	}
}
