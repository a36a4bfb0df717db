using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Velrazo.Core.Globalization
{
    /// <summary>
    /// Translation service. Texts are keyed by their default (Italian) text with the "@_" prefix.
    /// Each language has a file named after it ("eng.lang") in the directories given to
    /// AddDirectory: String elements whose Text attribute is the key and whose inner text is the
    /// translation. A key with no translation returns its text without the "@_" prefix.
    /// </summary>
    public class Locale
    {
        public const string KeyPrefix = "@_";
        public const string DefaultCultureName = "ita";
        public const string LanguageFileExtension = ".lang";

        private static readonly Locale _instance = new Locale();

        private readonly List<string> _directories = new List<string>();
        private readonly Dictionary<string, string> _strings = new Dictionary<string, string>();
        private string _currentCultureName = DefaultCultureName;

        public event CultureChanged CultureChanged;

        public static Locale Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Three-letter name of the current language ("ita", "eng" ...). Setting it loads the
        /// translations of that language and raises CultureChanged.
        /// </summary>
        public string CurrentCultureName
        {
            get { return _currentCultureName; }
            set
            {
                _currentCultureName = string.IsNullOrEmpty(value) ? DefaultCultureName : value;
                UpdateLanguage();
            }
        }

        /// <summary>
        /// Translation of a key in the current language.
        /// </summary>
        public string this[string key]
        {
            get
            {
                if (string.IsNullOrEmpty(key))
                    return key;
                string text = key.StartsWith(KeyPrefix) ? key.Substring(KeyPrefix.Length) : key;
                string translation;
                if (_strings.TryGetValue(text, out translation))
                    return translation;
                return text;
            }
        }

        /// <summary>
        /// Adds a directory of language files; the current language is loaded again.
        /// </summary>
        public void AddDirectory(string path)
        {
            if (string.IsNullOrEmpty(path) || _directories.Contains(path))
                return;
            _directories.Add(path);
            LoadStrings();
        }

        /// <summary>
        /// Reloads the current language and raises CultureChanged, so that every listener
        /// translates its texts again.
        /// </summary>
        public void UpdateLanguage()
        {
            LoadStrings();
            CultureChanged?.Invoke(this, new LocaleEventArgs());
        }

        private void LoadStrings()
        {
            _strings.Clear();
            foreach (string dir in _directories)
            {
                string file = Path.Combine(dir, _currentCultureName + LanguageFileExtension);
                if (!File.Exists(file))
                    continue;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(file);
                foreach (XmlNode node in doc.GetElementsByTagName("String"))
                {
                    XmlAttribute text = node.Attributes["Text"];
                    if (text == null || string.IsNullOrEmpty(text.Value))
                        continue;
                    string key = text.Value.StartsWith(KeyPrefix) ? text.Value.Substring(KeyPrefix.Length) : text.Value;
                    _strings[key] = node.InnerText;
                }
            }
        }
    }
}
