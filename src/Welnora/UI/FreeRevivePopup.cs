/*
 * Revive offer with two buttons: Init finds BtnNoThanks and BtnWatchVideo under the Buttons child
 * and forwards each click as its own event, leaving the response to subscribers.
 */
using System;

using UnityEngine;
using UnityEngine.UI;


namespace Welnora.UI
{
    public class FreeRevivePopup : Popup
    {
        #region Members

        private Button _btnNoThanks;
        private Button _btnWatchVideo;

        #endregion

        #region Events

        /// <summary>
        /// Empty default handlers allow raising the events with no subscriber and no null check.
        /// </summary>
        public event Action BtnNotThanksClickEvent = () => { };
        public event Action BtnWatchVideoClickEvent = () => { };

        #endregion

        #region Public Methods
        public void Init()
        {
            Transform buttonsTransform = transform.FindChild("Buttons");

            _btnNoThanks = buttonsTransform.FindChild("BtnNoThanks").GetComponent<Button>();
            _btnWatchVideo = buttonsTransform.FindChild("BtnWatchVideo").GetComponent<Button>();

            // Init adds listeners without clearing, so calling it twice makes each click raise its
            // event twice.
            InitListeners();
        }
        #endregion

        #region Private methods
        private void InitListeners()
        {
            _btnNoThanks.onClick.AddListener(() =>
            {
                BtnNotThanksClickEvent();
            });

            _btnWatchVideo.onClick.AddListener(() =>
            {
                BtnWatchVideoClickEvent();
            });
        }
        #endregion
    }
}
