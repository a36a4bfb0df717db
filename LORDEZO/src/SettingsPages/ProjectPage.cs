/*
 * Loads project, compiler and debug options from the shared settings service into checkboxes, and
 * copies them back on demand. Init must run before SaveData, because only Init assigns the
 * settings object that SaveData writes to. Edits stay on the controls until SaveData is called.
 */
using System;
using System.Windows.Forms;

using LORDEZO.Forms.Controls;
using LORDEZO.Core.Controls;

using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.SettingsPages
{
    public partial class ProjectPage : ELSAVIAPageBase
    {
        /// <summary>
        /// Assigned in Init and null until then.
        /// </summary>
        private ELSAVIASettings _settings;

        public ProjectPage()
        {
            InitializeComponent();
        }

        public override void Init()
        {
            base.Init();
            // The header label shows the page Title as it is after base.Init.
            lbTitle.Text = Title;

            _settings = ELSAVIAServiceManager.SettingsService;
            cbSavePrjBeforeCompile.Checked = _settings.SavePrjBeforeComp;
            cbExecBackupOnSave.Checked = _settings.BackupProjectOnSave;
            cbExecMultipleBackup.Checked = _settings.ExecMultipleProjectBackup;
            cbSendProjectSourceToControl.Checked = _settings.SendProjectsourceToControlOnDownload;
            // A checkbox starts unchecked, so setting it to false raises no CheckedChanged. This
            // line applies the disabled state that the handler would otherwise set.
            if (!_settings.BackupProjectOnSave) cbExecMultipleBackup.Enabled = false;
            cbUseFastLDInstructions.Checked = _settings.CompilerSettings.UseFastLDInstruction;
            cbVerboseData.Checked = _settings.CompilerSettings.Verbose;
            cbAdvancedDebug.Checked = _settings.DebugSettings.EnableDevelopDebug;
        }

        internal void SaveData()
        {
            _settings.SavePrjBeforeComp = cbSavePrjBeforeCompile.Checked;
            _settings.BackupProjectOnSave = cbExecBackupOnSave.Checked;
            // Stored even while the box is disabled, so an earlier choice is kept when backup on
            // save is off.
            _settings.ExecMultipleProjectBackup = cbExecMultipleBackup.Checked;
            _settings.SendProjectsourceToControlOnDownload= cbSendProjectSourceToControl.Checked;
            _settings.CompilerSettings.UseFastLDInstruction= cbUseFastLDInstructions.Checked;
            _settings.CompilerSettings.Verbose = cbVerboseData.Checked;
            _settings.DebugSettings.EnableDevelopDebug = cbAdvancedDebug.Checked;
        }

        #region Events handler
        /// <summary>
        /// Only enables the multiple-backup option; it is not cleared when disabled.
        /// </summary>
        private void cbExecBackupOnSave_CheckedChanged(object sender, EventArgs e)
        {
            cbExecMultipleBackup.Enabled = cbExecBackupOnSave.Checked;
        }
        #endregion

        private void cbAdvancedDebug_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
