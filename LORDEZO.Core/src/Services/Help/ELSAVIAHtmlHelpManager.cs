/*
 * Handles help for HTML manuals. Initialize sets the manuals folder under the application path and
 * creates it if needed. The show methods build a document string from a help reference or type
 * name and pass it on through OnShowHelpRequest from the base class.
 */
using System.Windows.Forms;
using LORDEZO.Core.Properties;
using System.Diagnostics;
using System.IO;
using LORDEZO.Core.Services;

namespace LORDEZO.Core.Services.Help
{
    public class ELSAVIAHtmlHelpManager : ELSAVIAHelpManagerBase
    {
        #region "ELSAVIAHtmlHelpManager.cs - [Dependencies]..."

        /// <summary>
        /// Full path of the HTML manuals folder, empty until Initialize runs.
        /// </summary>
        private string _manualsPath = string.Empty;

        #endregion


        #region Construction...

        public ELSAVIAHtmlHelpManager(bool init)
            : base(init)
        {

        }

        /// <summary>
        /// Same as passing true to the base constructor.
        /// </summary>
        public ELSAVIAHtmlHelpManager()
            :base(true)
        { 

        }

        #endregion



        #region "ELSAVIAHtmlHelpManager.cs - [General Functions]..."

        public override void Initialize()
        {
            string language = string.Empty;

            // e.g. "\App\Manuals\HTML"
            this._manualsPath = ELSAVIAServiceManager.SettingsService.AppPath + Path.DirectorySeparatorChar +
                "Manuals" + Path.DirectorySeparatorChar + "HTML";

            // Check the directory exists!
            if (!Directory.Exists(this._manualsPath))
                Directory.CreateDirectory(this._manualsPath);
        }

        /// <summary>
        /// Process call to application help.
        /// </summary>
        public override void ShowApplicationHelp(ELSAVIAHelpReference helpRef)
        {
            string lang = ELSAVIAServiceManager.SettingsService.LangProvider.CurrentLanguage.Name;
            // ObjectName wins over Text when set. Example: ObjectName "Timer", Text "Start" and
            // type htOBJECT give "Timer?tag=Start"; with an empty ObjectName the result is
            // "Start?tag=Start".
            string objName = helpRef.Text;
            if(!string.IsNullOrEmpty(helpRef.ObjectName))
                objName = helpRef.ObjectName;

            this.HelpDocument = objName;

            // The reference to the topic...
            if (helpRef.HelpType == ELSAVIAHelpType.htOBJECT && !string.IsNullOrEmpty(helpRef.Text))
                this.HelpDocument += "?tag=" + helpRef.Text;

            this.ShowHelp(this.HelpDocument);
        }

        /// <summary>
        /// Shows the help for the specified object type.
        /// </summary>
        /// <param name="objTypeName"></param>
        public override void ShowObjectHelp(string objTypeName)
        {
            // The type name is passed unchanged as the tag.
            ShowHelp(objTypeName);
        }

        /// <summary>
        /// Raises the help request for the specified tag.
        /// </summary>
        public override void ShowHelp(string tagName)
        {
            OnShowHelpRequest(tagName);
        }

        #endregion

    }
}
