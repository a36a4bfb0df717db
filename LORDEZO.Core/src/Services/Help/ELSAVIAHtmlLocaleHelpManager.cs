/*
 * Makes sure a local HTML manuals folder exists under the application path. It turns each help
 * request into a document string and passes it to ShowHelpRequest subscribers, which do the actual
 * display.
 */
using System;
using System.IO;
using LORDEZO.Core.Services.Utils;

namespace LORDEZO.Core.Services.Help
{
    public class ELSAVIAHtmlLocaleHelpManager : ELSAVIAHelpManagerBase
    {
        // Fields...
        private String _manualsPath = String.Empty;

        public ELSAVIAHtmlLocaleHelpManager(bool init)
            : base(init)
        {
            
        }

        public ELSAVIAHtmlLocaleHelpManager()
            : this(true)
        {

        }

        #region Metodi pubblici
        public override void Initialize()
        {
            // Example: an AppPath of App gives App, Manuals and HTML joined by the platform
            // separator.
            _manualsPath = ELSAVIAServiceManager.SettingsService.AppPath + Path.DirectorySeparatorChar + "Manuals" + Path.DirectorySeparatorChar + "HTML";

            if (!Directory.Exists(_manualsPath))
            {
                Directory.CreateDirectory(_manualsPath);
            }
        }

        public override void ShowApplicationHelp(ELSAVIAHelpReference helpRef)
        {
            // Example: ObjectName "Axis", Text "Speed" and type htOBJECT give "Axis?tag=Speed".
            // With ObjectName empty and another type, the document is just the Text.
            String helpDocument = helpRef.Text;
            if (!String.IsNullOrEmpty(helpRef.ObjectName))
            {
                helpDocument = helpRef.ObjectName;
            }
            HelpDocument = helpDocument;

            if ((helpRef.HelpType == ELSAVIAHelpType.htOBJECT) && (!String.IsNullOrEmpty(helpRef.Text)))
            {
                HelpDocument = HelpDocument + "?tag=" + helpRef.Text;
            }

            ShowHelp(HelpDocument);
        }

        public override void ShowObjectHelp(String objTypeName)
        {
            // Passes the type name straight through and leaves HelpDocument unchanged.
            ShowHelp(objTypeName);
        }

        public override void ShowHelp(String tagName)
        {
            OnShowHelpRequest(tagName);
        }
        #endregion
    }

}
