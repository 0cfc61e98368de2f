/*
 * Base behaviour for animated popups. Awake finds the Animator, and Show, Hide, ShowFastWithAnim
 * and HideFast set the matching trigger on it. When there is no Animator, each method acts at once
 * instead. Show-end and hide-end callbacks are stored in fields; without an Animator, Show runs
 * its callback immediately and Hide runs its callback but leaves the object active.
 */
using UnityEngine;
using System;

namespace Welnora.UI {
    public class Popup : MonoBehaviour {
        const string HideTrigger = "Hide";
        const string ShowTrigger = "Show";
        const string ShowFastTrigger = "ShowFast";
        const string HideFastTrigger = "HideFast";

        Action _showEndCallback;
        Action _hideEndCallback;

        internal Animator _animator;

        /// <summary>
        /// Subclasses that override Awake must call base.Awake; otherwise _animator stays null and
        /// every method takes the no-animator path.
        /// </summary>
        protected virtual void Awake() {
            this._animator = GetComponent<Animator>();
        }

        /// <summary>
        /// The object is activated before either branch, so a subclass's OnEnable runs before the
        /// trigger is set or the callback runs.
        /// </summary>
        public void Show(Action showEndCallback = null) {
            gameObject.SetActive(true);
            _showEndCallback = showEndCallback;
            if (_animator != null) {
                _animator.SetTrigger(ShowTrigger);
            }
            else {
                gameObject.SetActive(true);
                CallShowEndCallback();
            }
        }

        public void Hide(Action hideEndCallback = null) {
            _hideEndCallback = hideEndCallback;
            if (_animator != null) {
                _animator.SetTrigger(HideTrigger);
            }
            else {
                CallHideEndCallback();
            }
        }

        /// <summary>
        /// Without an Animator this deactivates at once, unlike Hide, which only runs its callback
        /// and leaves the object active.
        /// </summary>
        public void HideFast() {
            if (_animator != null) {
                _animator.SetTrigger(HideFastTrigger);
            }
            else {
                Deactivate();
            }
        }

        public void ShowFast() {
            gameObject.SetActive(true);
        }

        public void Deactivate() {
            gameObject.SetActive(false);
        }

        public void ShowFastWithAnim(Action showEndCallback = null) {
            gameObject.SetActive(true);
            _showEndCallback = showEndCallback;
            if (_animator != null) {
                _animator.SetTrigger(ShowFastTrigger);
            } else {
                gameObject.SetActive(true);
                CallShowEndCallback();
            }
        }

        public void SetShowEndCallback(Action callback) {
            _showEndCallback = callback;
        }

        public void Activate() {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Clears the callback after running it, so a stored show callback fires only once. The
        /// hide callback below is kept until the next Hide replaces it.
        /// </summary>
        void CallShowEndCallback() {
            if (_showEndCallback != null) {
                _showEndCallback();
                _showEndCallback = null;
            }
        }

        void CallHideEndCallback() {
            if (_hideEndCallback != null) {
                _hideEndCallback();
            }
        }
    }
}
