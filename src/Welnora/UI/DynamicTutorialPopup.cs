/*
 * Two-sided tap tutorial: Init caches the left and right parts, their finger Animators and their
 * hint texts, and UpdateTexts fills the hints from the current language. ShowPartes fades one side
 * in and the other out by broadcasting to every component under each part, and ResetParts fades
 * both out.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI
{
    public class DynamicTutorialPopup : Popup
    {
        #region Members

        private Text _tapLeftHint;
        private Text _tapRightHint;

        private GameObject _leftPart;
        private GameObject _rightPart;

        private Animator _leftAnimator;
        private Animator _rightAnimator;

        #endregion
        #region Public Peoperties

        /// <summary>
        /// Exposes the part objects cached by Init; they are null before Init runs.
        /// </summary>
        public GameObject LeftPart
        {
            get { return _leftPart; }
        }

        public GameObject RightPart
        {
            get { return _rightPart; }
        }

        #endregion

        protected override void Awake()
        {
            base.Awake();
        }

        #region Public Methods

        public void Init()
        {
            _leftPart = transform.FindChild("LeftPart").gameObject;
            _rightPart = transform.FindChild("RightPart").gameObject;

            // Finger animatos
            _leftAnimator = _leftPart.transform.FindChild("Hint/TapCircle/Finger").GetComponent<Animator>();
            _rightAnimator = _rightPart.transform.FindChild("Hint/TapCircle/Finger").GetComponent<Animator>();

            _tapLeftHint = _leftPart.transform.FindChild("Hint/HintText").GetComponent<Text>();
            _tapRightHint = _rightPart.transform.FindChild("Hint/HintText").GetComponent<Text>();
        }

        public void ResetParts()
        {
            // DontRequireReceiver lets objects without a FadeOut method be skipped silently;
            // ResetParts passes true where ShowPartes passes false.
            _rightPart.BroadcastMessage("FadeOut", true, SendMessageOptions.DontRequireReceiver);
            _leftPart.BroadcastMessage("FadeOut", true, SendMessageOptions.DontRequireReceiver);
        }

        public void UpdateTexts () {
            _tapLeftHint.text = LanguageTexts.TutorialTexts.TapLeftSide;
            _tapRightHint.text = LanguageTexts.TutorialTexts.TapRightSide;
        }

        public void ShowPartes(bool isLeft)
        {
            if (isLeft)
            {
                _leftPart.BroadcastMessage("FadeIn", false, SendMessageOptions.DontRequireReceiver);
                _rightPart.BroadcastMessage("FadeOut", false, SendMessageOptions.DontRequireReceiver);

                // Only the active side's finger animator runs, so the hidden side stays still.
                _leftAnimator.enabled = true;
                _rightAnimator.enabled = false;

                // Deactivating and reactivating the finger object restarts its animation from the
                // start state each time the side is shown.
                _leftAnimator.gameObject.SetActive(false);
                _leftAnimator.gameObject.SetActive(true);
            }
            else
            {
                _leftPart.BroadcastMessage("FadeOut", false, SendMessageOptions.DontRequireReceiver);
                _rightPart.BroadcastMessage("FadeIn", false, SendMessageOptions.DontRequireReceiver);

                _leftAnimator.enabled = false;
                _rightAnimator.enabled = true;

                _rightAnimator.gameObject.SetActive(false);
                _rightAnimator.gameObject.SetActive(true);
            }
        }
        #endregion
    }
}
