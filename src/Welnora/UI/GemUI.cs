/*
 * Gem counter label with a static Instance set by Init, so other code reaches the last-initialised
 * counter. It shows, hides, fades in through its CanvasGroup and displays counts as text.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI
{
    public class GemUI : MonoBehaviour
    {
        private Text _textGemCount;
        private Animator _animator;

        private CanvasGroup _group;

        #region Public Properties

        public static GemUI Instance { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes gem count UI
        /// </summary>
        public void Init()
        {
            Instance = this;
            _group = GetComponent<CanvasGroup>();
            _textGemCount = transform.FindChild("TxtGemCount").GetComponent<Text>();
        }

        /// <summary>
        /// Shows gem count UI
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Fades gem count UI in
        /// </summary>
        public void FadeIn()
        {
            // Alpha goes to 0 before activation so the label never appears at full opacity, then
            // tweens to 1 over 0.7 s.
            _group.alpha = 0;
            Show();
            DG.Tweening.DOTween.To(() => 0, (newAlpha) =>
            {
                _group.alpha = newAlpha;
            }, 1, 0.7f);
        }

        /// <summary>
        /// Hides gem count UI
        /// </summary>
        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Updates gem count text
        /// </summary>
        public void UpdateGemCountText(int score)
        {
            _textGemCount.text = score.ToString();
        }

        public void AddGemCountText(int gemCount)
        {
            // The count is read back from the label, so it must hold a plain integer: showing 40
            // and adding 15 displays 55, and non-numeric text makes int.Parse throw.
            int currentAmount = int.Parse(_textGemCount.text);
            currentAmount += gemCount;

            UpdateGemCountText(currentAmount);
        }

        #endregion
    }
}
