using System;
using System.IO;
using System.Windows.Forms;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Tests.Core;
using ValmeTix.Forms.Editors;
using Xunit;

namespace LORDEZO.Tests.ToolsHelp
{
    public class SettingsRoundTripTests
    {
        /// <summary>
        /// What the Options dialog's project page writes, with OK, is saved to ELSAVIASettings.xml
        /// and read back by the settings of the next start.
        /// </summary>
        [Fact]
        public void SavedSettingsAreReadBackAtTheNextStart()
        {
            CoreTestHost.Start();
            ELSAVIASettings settings = ELSAVIASettings.Instance;
            string file = settings.IniFile;
            byte[] previousFile = File.ReadAllBytes(file);
            // The next start reads the file beside the running program, which here is the test host.
            string nextStartFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ELSAVIASettings.xml");
            byte[] previousNextStartFile = File.Exists(nextStartFile) ? File.ReadAllBytes(nextStartFile) : null;
            // OK also saves the editors page to this user's editor settings.
            string editorsFile = ValmeTixEditorSettings.SettingsFile;
            byte[] previousEditorsFile = File.Exists(editorsFile) ? File.ReadAllBytes(editorsFile) : null;
            bool savePrj = settings.SavePrjBeforeComp;
            bool backup = settings.BackupProjectOnSave;
            bool multiple = settings.ExecMultipleProjectBackup;
            bool sendSource = settings.SendProjectsourceToControlOnDownload;
            bool fastLD = settings.CompilerSettings.UseFastLDInstruction;
            bool verbose = settings.CompilerSettings.Verbose;
            bool develop = settings.DebugSettings.EnableDevelopDebug;
            try
            {
                using (SettingsForm form = new SettingsForm())
                {
                    form.Show();
                    foreach (string name in new[] { "cbSavePrjBeforeCompile", "cbExecBackupOnSave", "cbExecMultipleBackup", "cbSendProjectSourceToControl",
                        "cbUseFastLDInstructions", "cbVerboseData", "cbAdvancedDebug" })
                    {
                        CheckBox box = (CheckBox)form.Controls.Find(name, true)[0];
                        box.Checked = !box.Checked;
                    }
                    ((Button)form.Controls.Find("btnOk", true)[0]).PerformClick();
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }
                File.Copy(file, nextStartFile, true);

                ELSAVIASettings next = (ELSAVIASettings)Activator.CreateInstance(typeof(ELSAVIASettings), true);

                Assert.Equal(!savePrj, next.SavePrjBeforeComp);
                Assert.Equal(!backup, next.BackupProjectOnSave);
                Assert.Equal(!multiple, next.ExecMultipleProjectBackup);
                Assert.Equal(!sendSource, next.SendProjectsourceToControlOnDownload);
                Assert.Equal(!fastLD, next.CompilerSettings.UseFastLDInstruction);
                Assert.Equal(!verbose, next.CompilerSettings.Verbose);
                Assert.Equal(!develop, next.DebugSettings.EnableDevelopDebug);
            }
            finally
            {
                settings.SavePrjBeforeComp = savePrj;
                settings.BackupProjectOnSave = backup;
                settings.ExecMultipleProjectBackup = multiple;
                settings.SendProjectsourceToControlOnDownload = sendSource;
                settings.CompilerSettings.UseFastLDInstruction = fastLD;
                settings.CompilerSettings.Verbose = verbose;
                settings.DebugSettings.EnableDevelopDebug = develop;
                File.WriteAllBytes(file, previousFile);
                if (previousNextStartFile != null)
                    File.WriteAllBytes(nextStartFile, previousNextStartFile);
                else
                    File.Delete(nextStartFile);
                if (previousEditorsFile != null)
                    File.WriteAllBytes(editorsFile, previousEditorsFile);
                else
                    File.Delete(editorsFile);
            }
        }
    }
}
