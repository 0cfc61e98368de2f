/*
 * Fades a Text's alpha between its original value and zero with DOTween, and plays a short blink
 * when the text is not marked as a blocker. The original alpha is captured lazily on the first
 * call, so the alpha at that moment becomes the fade-in target for good. The message constants
 * hold the public method names.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI
{
    [RequireComponent(typeof(Text))]
    public class UITextFader : MonoBehaviour
    {
        // Exposed variables
        public const string FadeInMessage = "FadeIn";
        public const string FadeOutMessage = "FadeOut";
        public const string BlinkMessage = "Blink";
        /// <summary>
        /// While true, Blink does nothing.
        /// </summary>
        public bool isBlocker = true;

        // Private variables
        private Text _text;
        private float _defaultAlphaValue;
        private float _duration = 0.5f;

        // Methods

        public void FadeIn(bool isForce = false)
        {
            // Init has to run first so that _text and the default alpha exist.
            Init();
            if (isForce)
            {
                _text.color = new Color(_text.color.r, _text.color.g, _text.color.b, _defaultAlphaValue);
            }
            else
            {
                // A non-forced fade starts a tween only when alpha differs from the target; a
                // forced fade sets alpha at once without tweening.
                if (_text.color.a != _defaultAlphaValue)
                {
                    _text.DOFade(_defaultAlphaValue, _duration);
                }
            }
        }

        public void FadeOut(bool isForce = false)
        {
            Init();
            if (isForce)
            {
                _text.color = new Color(_text.color.r, _text.color.g, _text.color.b, 0f);
            }
            else
            {
                if (_text.color.a != 0f)
                {
                    _text.DOFade(0f, _duration);
                }
            }
        }

        public void Blink()
        {
            if (!isBlocker)
            {
                Init();
                // Each loop fades to 0 and then to 0.4, at 0.12 s per step. Two loops take about
                // 0.48 s and leave alpha at 0.4 rather than the default.
                Sequence mySequence = DOTween.Sequence();
                mySequence.Append(_text.DOFade(0f, 0.12f).SetEase(Ease.InOutSine));
                mySequence.Append(_text.DOFade(0.4f, 0.12f).SetEase(Ease.InOutSine));
                mySequence.SetLoops(2);
            }
        }

        private void Init()
        {
            // Only the first call reads the component and its alpha, so later alpha changes never
            // update the fade-in target.
            if (_text == null)
            {
                _text = GetComponent<Text>();
                _defaultAlphaValue = _text.color.a;
            }
        }
    }
}
