using System;
using System.Windows.Forms;
using System.Globalization;

namespace LORDEZO {
    /// <summary>
    /// InputLanguageManager objesi, sistemde yüklü Input Language'leri
    /// cycle edip değiştirebilmek için kullanılır.
    /// </summary>
    public class InputLanguageManager {
        /// <summary>
        /// Gets the current input language.
        /// </summary>
        public InputLanguage Current{
            get{
                return InputLanguage.CurrentInputLanguage;
            }
        }
        /// <summary>
        /// Change to the next input language in the installed input languages list.
        /// </summary>
        public void ChangeInputLanguage () {

            if (InputLanguage.InstalledInputLanguages.Count == 1)
                return;//installed tek bir dil var,ne yapayım?
            // If the current language is missing from the installed list, IndexOf gives -1, so the
            // next index becomes 0 and the first installed language is chosen.
            int ilangIndexInstalledMCs = InputLanguage.InstalledInputLanguages.IndexOf(InputLanguage.CurrentInputLanguage);
            int ilangIndexInstalledNext=  ilangIndexInstalledMCs + 1;
            // Wraps around at the end of the list. With three installed languages and the current
            // at index 2, the next index is 3, which equals Count, so it becomes 0.
            ilangIndexInstalledMCs= ilangIndexInstalledNext == InputLanguage.InstalledInputLanguages.Count ? 0  : ilangIndexInstalledNext;
            InputLanguage nextInstalledInputLanguage = ilangIndexInstalledMCs == InputLanguage.InstalledInputLanguages.Count ? InputLanguage.InstalledInputLanguages[0] : InputLanguage.InstalledInputLanguages[ilangIndexInstalledMCs];
            ChangeInputLanguage(nextInstalledInputLanguage);
        }
        /// <summary>
        /// Change the input language by specifying its ISO code (like "en", "en-US", "tr-TR" etc.)
        /// </summary>
        /// <param name="ISOLang">the specified ISO language string</param>
        public void ChangeInputLanguage(string ISOLang) {
            // An unknown culture name throws while the CultureInfo is being built. A culture with
            // no installed layout is rejected by the installed-list check in the overload that
            // takes an InputLanguage.
            InputLanguage ilang = InputLanguage.FromCulture(new CultureInfo(ISOLang));
            ChangeInputLanguage(ilang);
        }
        /// <summary>
        /// Change the input language given its culture identifier.
        /// </summary>
        /// <param name="LangID">the culture identifier</param>
        public void ChangeInputLanguage(int LangID) {
            InputLanguage ilang = InputLanguage.FromCulture(new CultureInfo(LangID));
            ChangeInputLanguage(ilang);
        }
        /// <summary>
        /// Change the input language by specifying the InputLanguage.
        /// </summary>
        /// <param name="InputLang">an installed input language</param>
        public void ChangeInputLanguage(InputLanguage InputLang) {
            // Only installed languages are assigned. Anything else, including a language from a
            // culture with no installed layout, throws before the current language changes.
            if (InputLanguage.InstalledInputLanguages.IndexOf(InputLang) == -1) throw new ArgumentOutOfRangeException();
            InputLanguage.CurrentInputLanguage = InputLang;
        }
    }
}
