using System;
using System.Globalization;

namespace NgProg.Core
{
    /// <summary>
    /// NgProg localization class
    /// </summary>
    public static class NgProgLocalizer
    {
        /// <summary>
        /// Current Culture
        /// </summary>
        public static CultureInfo CurrentCulture
        {
            get;
            private set;
        }

        /// <summary>
        /// Load the current culture
        /// </summary>
        public static void Inizialize()
        {
            // Cloning gives a private copy, so later changes to the thread's UI culture do not
            // alter CurrentCulture.
            CurrentCulture = (CultureInfo)CultureInfo.CurrentUICulture.Clone();
            // Must run before Translate, or every lookup misses and the key comes back as is. The
            // language is chosen by three-letter ISO name, e.g. "ita".
            _language.LoadTranslation(CurrentCulture.ThreeLetterISOLanguageName);
        }

        /// <summary>
        /// Translate the string
        /// </summary>
        /// <param name="str">string to translate</param>
        /// <returns>translated string</returns>
        public static string Translate(string str)
        {
            // Removes every "@_", not only a leading one. A null str throws here.
            string key = str.Replace("@_", "");

            if (!_language.ContainsKey(key))
                return key;

            return _language[key];
        }

        /// <summary>
        /// Language Map
        /// </summary>
        private static TranslationDictionary _language = new TranslationDictionary();
    }
}
