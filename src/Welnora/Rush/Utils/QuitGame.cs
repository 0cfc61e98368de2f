/*
 * Asks for a second press of Escape, which is how Unity reports the Android back button, before
 * quitting. Start gets the current Android activity and builds a short toast on the UI thread.
 * Update shows that toast on a first press and cancels it and quits on a second press within one
 * second.
 */
using UnityEngine;

namespace Welnora.Rush.Utils
{
    public class QuitGame : MonoBehaviour
    {
        private const int DeltaPressDuration = 1;

        private AndroidJavaObject _currentActivity;
        private AndroidJavaObject _toast;

        private void Start()
        {
            var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            this._currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            var context = this._currentActivity.Call<AndroidJavaObject>("getApplicationContext");

            // Android only lets toasts be created and shown on the UI thread, so every toast call
            // goes through runOnUiThread. The context is captured outside the runnable.
            this._currentActivity.Call(
                "runOnUiThread",
                new AndroidJavaRunnable(
                () =>
                    {
                        var toastClass = new AndroidJavaClass("android.widget.Toast");
                        this._toast =
                            toastClass.CallStatic<AndroidJavaObject>(
                                "makeText",
                                context,
                                "Press again to quit",
                                toastClass.GetStatic<int>("LENGTH_SHORT"));
                    }));
        }

        private float _lastPressedTime = -1f;

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // For example, presses at 10.0 s and 10.8 s are 0.8 apart, which is within 1, so
                // the app quits. Presses at 10.0 s and 11.5 s only show the toast again.
                if ((Time.time - this._lastPressedTime) <= DeltaPressDuration)
                {
                    this._currentActivity.Call(
                        "runOnUiThread",
                        new AndroidJavaRunnable(
                        () =>
                        {
                            this._toast.Call("cancel");
                        }));

                    Application.Quit();
                }
                else
                {
                    this._currentActivity.Call(
                        "runOnUiThread",
                        new AndroidJavaRunnable(
                        () =>
                        {
                            this._toast.Call("show");
                        }));
                }

                // Updated on every press, so the one-second window always counts from the most
                // recent press.
                this._lastPressedTime = Time.time;
            }
        }
    }
}
