/*
 * Loading overlay whose background Image takes the color stored by SetBackground. The color is
 * applied only when Show runs on an inactive object, or on Hide. Init caches the Image and the
 * TxtLoading text, and UpdateTexts fills that text from LanguageTexts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI {
    public class LoadingPopup : Popup {

        Color _background;
        Image _image;
        Text _txtLoading;

        public void Init() {
            this._image = GetComponent<Image>();
            _txtLoading = transform.FindChild("TxtLoading").GetComponent<Text>();
        }

        public void UpdateTexts() {
            _txtLoading.text = LanguageTexts.Common.LoadingTitle;
        }

        public new void Show() {
            if (!gameObject.active) {
                ChangeColor();
            }
            base.Show();
        }

        /// <summary>
        /// Deactivates right after base.Hide, which cuts short any hide animation, then applies the
        /// stored color for the next showing.
        /// </summary>
        new public void Hide() {
            base.Hide();
            gameObject.SetActive(false);
            ChangeColor();
        }

        public void SetBackground(Color color) {
            _background = color;
        }

        void ChangeColor() {
            _image.color = _background;
        }
    }
}
