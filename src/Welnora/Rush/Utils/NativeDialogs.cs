using System;
using UnityEngine;

namespace Welnora.Rush.Utils
{
    /// <summary>
    /// The device's message box, an Android alert dialog built on the UI thread. The host answers
    /// it with Answer(buttonText); the callback gets the text of the pressed button.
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
            var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                var builder = new AndroidJavaObject("android.app.AlertDialog$Builder", activity);
                builder.Call<AndroidJavaObject>("setTitle", title);
                builder.Call<AndroidJavaObject>("setMessage", message);
                builder.Call<AndroidJavaObject>("setCancelable", cancelable);
                string[] setters = { "setPositiveButton", "setNegativeButton", "setNeutralButton" };
                for (int i = 0; i < buttons.Length; i++)
                {
                    builder.Call<AndroidJavaObject>(setters[i], buttons[i], null);
                }
                builder.Call<AndroidJavaObject>("show");
            }));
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
