// Stands in for the SmartLocalization plug-in: LanguageManager reads the texts of a language from the
// resources, "Localization/<code>", one JSON object of key to text.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager : MonoBehaviour
    {
        static LanguageManager _instance;
        Dictionary<string, string> _texts;

        public string defaultLanguage = "en";

        /// <summary>Made on first use, on an object kept across scene loads.</summary>
        public static LanguageManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject("LanguageManager");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<LanguageManager>();
                }
                return _instance;
            }
        }

        /// <summary>A code without a file keeps the current texts (English when there are none yet).</summary>
        public void ChangeLanguage(string languageCode)
        {
            var file = Resources.Load<TextAsset>("Localization/" + languageCode);
            if (file == null)
            {
                Debug.LogWarning("LanguageManager: no texts for language " + languageCode);
                if (_texts == null && languageCode != "en") ChangeLanguage("en");
                return;
            }
            _texts = JsonSerializer.Deserialize<Dictionary<string, string>>(file.text);
        }

        public string GetTextValue(string key) => _texts != null && _texts.TryGetValue(key, out var text) ? text : null;
    }
}
