using System;
using UnityEngine;

namespace Welnora.Rush.Utils
{
    /// <summary>
    /// The device's message box. The stand-in device prints it; the host answers it with
    /// Answer(buttonText). The callback gets the text of the pressed button.
    /// </summary>
    public class NativeDialogs : MonoBehaviour
    {
        private string[] _buttons;
        private Action<string> _callback;

        public static NativeDialogs Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        public void ShowMessageBox(string message, string title, string[] buttons, bool cancelable, Action<string> callback)
        {
            this._buttons = buttons;
            this._callback = callback;
            EngineHost.Print("[Dialog] " + title + ": " + message + " [" + string.Join("] [", buttons) + "]");
        }

        /// <summary>
        /// Returns false when no dialog is open or it has no such button.
        /// </summary>
        public bool Answer(string buttonText)
        {
            if (this._callback == null || Array.IndexOf(this._buttons, buttonText) < 0)
            {
                return false;
            }
            var callback = this._callback;
            this._callback = null;
            callback(buttonText);
            return true;
        }
    }
}
