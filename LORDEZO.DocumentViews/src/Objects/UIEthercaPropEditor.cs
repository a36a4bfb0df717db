/*
 * Opens an EtherCAT configuration dialog for the global project. The editor is also the
 * IPxEtCatProvider that the MainForm path receives in its constructor. InternalEditValue stops
 * with a warning when EtherCAT is disabled in the hardware configuration. Otherwise the
 * ExtensionsFlags bit with value 8 chooses between MainForm and ELSAVIAEthercatForm. The provider
 * members fall back to false or an empty string when no project or target is loaded.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using LORDEZO.Forms;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Forms.Ethercat;
using PxEtCatConfig;
using System.IO;
using System.Runtime;
using LORDEZO.Core;
using LORDEZO.Core.Project;
using Velrazo.Core.Globalization;
using LORDEZO.Core.Services;

namespace LORDEZO.DocumentViews.Objects
{
    public class UIEthercaPropEditor : LORDEZO.DocumentViews.Objects.UIDialogEditor, IPxEtCatProvider
    {
        #region IPxEtCatProvider Members

        /// <summary>
        /// True only when a project with a current target exists and that target sets
        /// InvertVCBList.
        /// </summary>
        public bool InvertVariableList
        {
            get
            {
                LORDEZO.Core.Project.ELSAVIAProjectManager pm = LORDEZO.Core.ELSAVIAGlobalProject.GlobalProject;
                if (pm != null)
                {
                    if (pm.CurrentTarget != null)
                        return pm.CurrentTarget.InvertVCBList;
                }
                return false;


            }
        }
        public string ProjectName
        {
            get
            {                
                LORDEZO.Core.Project.ELSAVIAProjectManager pm = LORDEZO.Core.ELSAVIAGlobalProject.GlobalProject;
                if (pm != null)
                {
                    return pm.Name;
                }
                return "";
            }
        }
        public void ShowErrorMessage(string message, Exception ex)
        {
            MessageBox.Show(message, Locale.Instance["@_Errore"], MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion

        protected override object InternalEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            LORDEZO.Core.Project.ELSAVIAProjectManager prj = LORDEZO.Core.ELSAVIAGlobalProject.GlobalProject;

            if (!prj.HWManager.EthercatManager.Enable)
            {
                MessageBox.Show(Locale.Instance["@_Abilitare il protocollo Ethercat nella configurazione hardware"], Locale.Instance["@_Attenzione!"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return value;
            }

            // The MainForm path runs when the bit with value 8 is clear; for example, flags 12
            // include it and take the ELSAVIAEthercatForm path.
            if ((ELSAVIAServiceManager.SettingsService.ExtensionsFlags & 8) != 8)
            {
                // old code
                LORDEZO.Core.HWConfig.Ethercat.VTBHWEthercatFileInfo fi = prj.HWManager.EthercatFilesInfo.FindFromBuildCondition("");
                // MainForm receives the source file as a full path under the project folder, the
                // project's Tau setting, and this editor as its provider.
                MainForm frm = new MainForm(Path.Combine(prj.ProjectPath, fi.SourceFile), prj.ProjectSettings.Tau, this);
                frm.PxeFile = fi.Filename;
                frm.SourceFile = fi.SourceFile;
                // Cancelling returns before any file info changes, so the project stays untouched.
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return value;
                }
                // Only bare file names are stored; for example "out\net.pxe" becomes "net.pxe".
                // The full path is rebuilt from the project path for EthercatManager.Filename.
                fi.Filename = Path.GetFileName(frm.PxeFile);
                fi.SourceFile = Path.GetFileName(frm.SourceFile);
                prj.HWManager.EthercatManager.Filename = Path.Combine(prj.ProjectPath, fi.Filename);
                prj.Modified = true;
            }
            else
            {
                ELSAVIAEthercatForm frm = new ELSAVIAEthercatForm();
                frm.Project = prj;
                frm.ShowDialog();
            }
            
            // After either dialog the method returns true rather than the incoming value.
            return true;
        }
    }
}
