using System.IO;
using Velrazo.Core.Globalization;

namespace Velrazo.Core.Tools
{
    /// <summary>
    /// Chooses the language of the user interface and hands it to Locale. The language files
    /// are read from the Languages folder of the application.
    /// </summary>
    public class LanguageProvider
    {
        public const string LanguagesFolder = "Languages";

        public LanguageInfo CurrentLanguage { get; private set; }

        /// <summary>
        /// Registers the application's Languages folder and selects the language; with no name
        /// the default language is selected.
        /// </summary>
        public void Update(string appPath, string languageName)
        {
            Locale.Instance.AddDirectory(Path.Combine(appPath, LanguagesFolder));
            CurrentLanguage = new LanguageInfo(string.IsNullOrEmpty(languageName) ? Locale.DefaultCultureName : languageName);
        }

        /// <summary>
        /// Makes the selected language the current culture of Locale, which raises CultureChanged.
        /// </summary>
        public void UpdateCurrentLanguage()
        {
            Locale.Instance.CurrentCultureName = CurrentLanguage.Name;
        }
    }
}
