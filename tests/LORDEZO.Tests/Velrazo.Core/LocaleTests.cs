/*
 * Loads language data from the Velrazo.Core/Data folder in the test output through
 * LanguageProvider. It checks that Locale.Instance translates "@_" keys for the chosen culture,
 * that the switch raises CultureChanged once, and that a key with no translation comes back
 * without its "@_" prefix. Locale.Instance is shared, so the handler is removed in finally.
 */
using System;
using System.IO;
using Velrazo.Core.Globalization;
using Velrazo.Core.Tools;
using Xunit;

namespace LORDEZO.Tests.VelrazoCore
{
    public class LocaleTests
    {
        [Fact]
        public void SelectedLanguageTranslatesItsKeysAndUntranslatedKeysLoseThePrefix()
        {
            string appPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Velrazo.Core", "Data");
            int changes = 0;
            CultureChanged handler = delegate { changes++; };
            Locale.Instance.CultureChanged += handler;
            try
            {
                LanguageProvider provider = new LanguageProvider();
                provider.Update(appPath, "eng");
                provider.UpdateCurrentLanguage();

                // One Update plus UpdateCurrentLanguage pair raises exactly one CultureChanged.
                Assert.Equal(1, changes);
                Assert.Equal("eng", Locale.Instance.CurrentCultureName);
                Assert.Equal("Project", Locale.Instance["@_Progetto"]);
                // "@_Oggetti" has no English text, so the key comes back without its prefix.
                Assert.Equal("Oggetti", Locale.Instance["@_Oggetti"]);

                provider.Update(appPath, "ita");
                provider.UpdateCurrentLanguage();
                Assert.Equal("Progetto", Locale.Instance["@_Progetto"]);
            }
            finally
            {
                Locale.Instance.CultureChanged -= handler;
            }
        }
    }
}
