/*
 * Help button popup: Init hides the object, finds BtnHelp and forwards its clicks as
 * BtnHelpClickEvent, while Show fades the button in and blocks taps briefly.
 */
using System;
using System.Collections;
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

namespace Welnora.UI
{
    public class HelpUI : Popup
    {
        #region Members

        private Button _btnHelp;

        #endregion

        #region Events

        public event Action BtnHelpClickEvent = () => { };

        #endregion


        #region Private Methods

        private void InitListeners()
        {
            _btnHelp.onClick.AddListener(() =>
            {
                this.BtnHelpClickEvent();
            });
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Declared without override, so a call through a Popup reference runs only the base Show.
        /// </summary>
        public void Show(Action showEndCallback = null)
        {
            base.Show(showEndCallback);

            var image = _btnHelp.GetComponent<Image>();
            // Image alpha drops to 0 and fades back to 1 over 0.5 s; the button accepts taps after
            // 0.3 s, before the fade finishes.
            image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
            image.DOFade(1, 0.5f);

            _btnHelp.interactable = false;
            StartCoroutine(EnableHelpButtonWithDelay());
        }

        IEnumerator EnableHelpButtonWithDelay()
        {
            yield return new WaitForSeconds(0.3f);
            _btnHelp.interactable = true;
        }

        public void Init()
        {
            gameObject.SetActive(false);
            _btnHelp = transform.FindChild("BtnHelp").GetComponent<Button>();

            InitListeners();
        }

        #endregion
    }
}
