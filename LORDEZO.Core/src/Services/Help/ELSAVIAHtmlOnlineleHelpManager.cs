/*
 * Opens the online manual's index page for the current language through ELSAVIAProcessLauncher.
 * Every show method opens that same page, whatever reference or tag it receives.
 */
using System;
using LORDEZO.Core.Services.Utils;


namespace LORDEZO.Core.Services.Help
{
    public class ELSAVIAHtmlOnlineleHelpManager : ELSAVIAHelpManagerBase
    {
        // Fields...
        private String _manualsPath=String.Empty;

        public ELSAVIAHtmlOnlineleHelpManager(bool init)
            : base(init)
        {
            
        }

        public ELSAVIAHtmlOnlineleHelpManager()
            : this(true)
        {

        }

        #region Metodi pubblici
        public override void Initialize()
        {
            // The path has no scheme, so how it opens depends on ELSAVIAProcessLauncher.
            _manualsPath = "www.vendor.example/help/lordezo/" + ELSAVIAServiceManager.SettingsService.LangProvider.CurrentLanguage.Name;
        }

        public override void ShowApplicationHelp(ELSAVIAHelpReference helpRef)
        {
            ShowHelp("");
        }

        public override void ShowObjectHelp(String objTypeName)
        {
            ShowHelp("");
        }

        /// <summary>
        /// tagName is not used.
        /// </summary>
        public override void ShowHelp(String tagName)
        {
            // If Initialize never ran because init was false, _manualsPath is empty and the url is
            // just "/index.html". With a language Name of "en", the path ends in "/en/index.html".
            String url = _manualsPath+ "/index.html";

            ELSAVIAProcessLauncher processLauncher = new ELSAVIAProcessLauncher();
            processLauncher.Start(url);
        }
        #endregion
    }

}
