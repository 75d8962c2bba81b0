// Stand-in for the Smart Localization library (outside code, not rebuilt): texts by key from Resources/Localization/Language.<code>.
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager instance;
        public static LanguageManager Instance => instance ??= new LanguageManager();

        Dictionary<string, string> texts = new Dictionary<string, string>();

        LanguageManager()
        {
            ChangeLanguage("en");
        }

        // A language with no file keeps the one already loaded.
        public void ChangeLanguage(string languageCode)
        {
            var asset = Resources.Load<TextAsset>("Localization/Language." + languageCode);
            if (asset == null)
            {
                Debug.LogWarning("LanguageManager: no texts for language '" + languageCode + "'");
                return;
            }
            var loaded = new Dictionary<string, string>();
            foreach (var data in XDocument.Parse(asset.text).Root.Elements("data"))
                loaded[(string)data.Attribute("name")] = (string)data.Element("value") ?? "";
            texts = loaded;
        }

        public string GetTextValue(string key)
        {
            if (texts.TryGetValue(key, out var value)) return value;
            Debug.LogError("LanguageManager: no text for key '" + key + "'");
            return null;
        }

        // The system's UI language, without its country (e.g. "Portuguese"); no culture set means English.
        public string GetSystemLanguageEnglishName()
        {
            var culture = CultureInfo.CurrentUICulture;
            if (!culture.IsNeutralCulture && culture.Parent != null) culture = culture.Parent;
            return culture.Name == "" ? "English" : culture.EnglishName;
        }
    }
}
