/*
 * Builds an update checker for the update server, asks it for the latest release of "LORDEZO"
 * compared with the running ProductVersion, and shows one of three message boxes depending on the
 * code it returns.
 */
using System;
using System.Windows.Forms;

using Velrazo.UpdateChecker;

namespace LORDEZO.Core.Services.Updater
{
    /// <summary>
    /// Tools > Updates > Check: asks the update server, through PxUpdaterChecker, for the
    /// version last released and tells the user the result.
    /// </summary>
    public class ELSAVIAUpdaterManager
    {
        public void CheckUpdateData()
        {
            // The locale turns each message key into the text shown in the boxes below.
            Velrazo.Core.Globalization.Locale locale = ELSAVIAServiceManager.LocaleService;
            PxUpdaterChecker checker = new PxUpdaterChecker("ftp://updates.example/web/file_download",
                                                            "<FTP_USERNAME>",
                                                            "<FTP_PASSWORD>");
            int res = checker.CheckUpdateInfo("LORDEZO", new Version(Application.ProductVersion));

            // LastVersion is read only in this branch, the one where the check reported a newer
            // release. Any code other than NEW_VERSION or NO_ERROR falls through to the warning
            // box.
            if (res == PxUpdaterCheckerError.NEW_VERSION)
                MessageBox.Show(locale["@_E' stata rilasciata una nuova versione"] + "\n" + locale["@_Versione corrente : "] + Application.ProductVersion + "\n" + locale["@_Versione rilasciata : "] + checker.LastVersion.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else if (res == PxUpdaterCheckerError.NO_ERROR)
                MessageBox.Show(locale["@_Nessun aggiornamento disponibile"] + "\n" + locale["@_Versione corrente : "] + Application.ProductVersion, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(locale["@_Impossibile leggere i dati di aggiornamento"], Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
