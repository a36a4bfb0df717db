/*
 * Opens PDF manuals kept in a Manuals/PDF folder under the application path. Initialize creates
 * that folder if needed and looks up the registered PDF handler in the Windows registry, keeping
 * the reader's quoted executable path. The two Show methods pick the manual for the current
 * language, falling back to the English one, store its quoted path in HelpDocument and call
 * ShowHelp. ShowHelp launches that document through ELSAVIAProcessLauncher.
 */
using System;
using System.Windows.Forms;
using LORDEZO.Core.Services.Utils;

namespace LORDEZO.Core.Services.Help
{
    class ELSAVIAPdfHelpManager : ELSAVIAHelpManagerBase
    {
        private static string _pdfRegKey = ".pdf";
        private string _pdfReaderPath = string.Empty;
        private string _manualsPath = string.Empty;
public ELSAVIAPdfHelpManager(bool init):base(init)
{

}
/// <summary>
/// Same as passing true to the other constructor.
/// </summary>
public ELSAVIAPdfHelpManager():base(true)
{

}
        #region ELSAVIAHelpManagerBase Overrides
        public override void Initialize()
        {
            _manualsPath = ELSAVIAServiceManager.SettingsService.AppPath + System.IO.Path.DirectorySeparatorChar + "Manuals" + System.IO.Path.DirectorySeparatorChar + "PDF";
            if (!System.IO.Directory.Exists(_manualsPath))
                System.IO.Directory.CreateDirectory(_manualsPath);

            string strData = string.Empty;

            // The default value of the .pdf key under HKEY_CLASSES_ROOT names a file type; any
            // missing key or value ends Initialize with the reader path still empty.
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(_pdfRegKey);
            if (regKey == null)
                return;

            object objData = regKey.GetValue(string.Empty);
            if (objData == null)
                return;
            
            strData = objData.ToString();

            regKey.Close();

            // cerco il path del pdf reader
            regKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(strData);
            if (regKey == null)
                return;

            // The default value of shell\open\command holds the command line used to open that
            // file type.
            Microsoft.Win32.RegistryKey regOpen = regKey.OpenSubKey(@"shell\open\command");
            if (regOpen == null)
            {
                regKey.Close();
                return;
            }

            strData = Convert.ToString(regOpen.GetValue(string.Empty));

            regKey.Close();
            regOpen.Close();

            // Keeps the text up to and including the second double quote, so
            // "C:\Reader\reader.exe" "%1" gives "C:\Reader\reader.exe" with its quotes. Without a
            // quoted part the path stays empty.
            int nPos = strData.IndexOf('\"');
            if (nPos >= 0)
            {
                nPos = strData.IndexOf('\"', nPos + 1);
                if (nPos > 0)
                {
                    _pdfReaderPath = strData.Substring(0, nPos + 1);
                }
            }
        }
        public override void ShowApplicationHelp(ELSAVIAHelpReference helpRef)
        {
            string strDefaultLang = "eng";

            string strLang = ELSAVIAServiceManager.SettingsService.LangProvider.CurrentLanguage.Name;
            // The file name is LORDEZO plus the language name, for example ELSAVIA2eng.pdf. When that
            // file is missing, the English manual is used.
            string strHelpPdfPath = _manualsPath + System.IO.Path.DirectorySeparatorChar + "LORDEZO" + strLang + ".pdf";
            if (!System.IO.File.Exists(strHelpPdfPath))
                strHelpPdfPath = _manualsPath + System.IO.Path.DirectorySeparatorChar + "LORDEZO" + strDefaultLang + ".pdf";

            // HelpDocument holds the manual path wrapped in double quotes, and ShowHelp starts
            // that value.
            HelpDocument = "\"" + strHelpPdfPath + "\"";
            ShowHelp(helpRef.Text);
        }
        public override void ShowObjectHelp(string objTypeName)
        {
            string strDefaultLang = "eng";

            string strLang = ELSAVIAServiceManager.SettingsService.LangProvider.CurrentLanguage.Name;
            // Same lookup as in ShowApplicationHelp; only the text passed to ShowHelp differs.
            string strHelpPdfPath = _manualsPath + System.IO.Path.DirectorySeparatorChar + "LORDEZO" + strLang + ".pdf";
            if (!System.IO.File.Exists(strHelpPdfPath))
                strHelpPdfPath = _manualsPath + System.IO.Path.DirectorySeparatorChar + "LORDEZO" + strDefaultLang + ".pdf";

            HelpDocument = "\"" + strHelpPdfPath + "\"";
            ShowHelp(objTypeName);

        }
        public override void ShowHelp(string tagName)
        {
            ELSAVIAProcessLauncher proc = new ELSAVIAProcessLauncher();
            proc.Start(HelpDocument);
        }
        #endregion
    }
}
