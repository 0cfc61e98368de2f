/*
 * Connects a child Toggle named "DevMode" to a dev-mode flag kept in PlayerPrefs. Awake finds the
 * toggle, shows the stored value and then saves every change the user makes.
 */
namespace Welnora.Utils
{
    using UnityEngine;
    using UnityEngine.UI;

    public class DevButtonsScript : MonoBehaviour
    {
        public const string DevButtonsDevMode = "DevButtonsDevMode"; 
        public Toggle _btnDevMode;

        private void Awake()
        {
            this._btnDevMode = this.transform.FindChild("DevMode").GetComponent<Toggle>();
            // The stored value is set before the listener is added, so setting it does not trigger
            // a write.
            this._btnDevMode.isOn = GetDevButtonsDevMode();
            this._btnDevMode.onValueChanged.AddListener(SetDevMode);
        }

        public static void SetDevMode(bool isDevButtonsDevMode)
        {
            PlayerPrefs.SetString(DevButtonsDevMode, isDevButtonsDevMode.ToString());
        }

        public static bool GetDevButtonsDevMode()
        {
            bool res = false;
            // The "False" default and a failed parse both give false.
            bool.TryParse(PlayerPrefs.GetString(DevButtonsDevMode, "False"), out res);
            return res;
        }
    }
}
