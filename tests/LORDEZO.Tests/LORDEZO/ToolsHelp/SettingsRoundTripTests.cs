/*
 * Checks that toggling seven checkboxes on SettingsForm and pressing OK writes the inverted values
 * to the settings XML file. The file is read back two ways: as raw Setting elements, and through
 * fresh ELSAVIACodeGeneratorSettings and ELSAVIADebugSettings loaders. The ELSAVIASettings
 * singleton outlives the test, so its private _appPath is pointed at a temporary folder by
 * reflection. The finally block puts back the original values, the path and this user's editor
 * settings file, because OK writes that file too.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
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
        /// (here in the test's temporary folder) and read back from it.
        /// </summary>
        [Fact]
        public void SavedSettingsAreReadBackAtTheNextStart()
        {
            CoreTestHost.Start();
            ELSAVIASettings settings = ELSAVIASettings.Instance;
            // The field is reached by name; if it were renamed, GetField would return null and
            // SetValue would throw.
            FieldInfo appPath = typeof(ELSAVIASettings).GetField("_appPath", BindingFlags.Instance | BindingFlags.NonPublic);
            string previousAppPath = settings.AppPath;
            appPath.SetValue(settings, TempFolder.New(Path.GetTempPath(), "settings_"));
            // IniFile is read after the redirect, so the later Load calls read the file inside the
            // temporary folder.
            string file = settings.IniFile;
            // OK also saves the editors page to this user's editor settings.
            string editorsFile = ValmeTixEditorSettings.SettingsFile;
            // A null snapshot means no file existed, and the finally block then deletes the one
            // the save creates instead of restoring it.
            byte[] previousEditorsFile = File.Exists(editorsFile) ? File.ReadAllBytes(editorsFile) : null;
            // The starting values are kept so that each assertion can expect the inverse whatever
            // the start state was, and so that finally can restore them.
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
                    // Show makes the form visible and raises its Load event before any box is
                    // toggled.
                    form.Show();
                    foreach (string name in new[] { "cbSavePrjBeforeCompile", "cbExecBackupOnSave", "cbExecMultipleBackup", "cbSendProjectSourceToControl",
                        "cbUseFastLDInstructions", "cbVerboseData", "cbAdvancedDebug" })
                    {
                        // Find with true also searches nested containers; a missing name yields an
                        // empty array, and [0] then throws.
                        CheckBox box = (CheckBox)form.Controls.Find(name, true)[0];
                        // Inverting every box guarantees each saved value differs from its start,
                        // so a save that wrote nothing would fail the checks below.
                        box.Checked = !box.Checked;
                    }
                    ((Button)form.Controls.Find("btnOk", true)[0]).PerformClick();
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }

                // The next start reads the settings' own lines, then each manager loads its part.
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                // For "SavePrjBeforeComp" the XPath is //Setting[@Nome='SavePrjBeforeComp'] and
                // the result is the Valore attribute as a bool; a missing element makes the cast
                // yield null and GetAttribute then throws.
                Func<string, bool> setting = name => Convert.ToBoolean(((XmlElement)doc.SelectSingleNode("//Setting[@Nome='" + name + "']")).GetAttribute("Valore"));
                Assert.Equal(!savePrj, setting("SavePrjBeforeComp"));
                Assert.Equal(!backup, setting("BackupProjectOnSave"));
                Assert.Equal(!multiple, setting("ExecMultipleProjectBackup"));
                // The XML name spells "ProjectSource" with a capital S, unlike the property, and
                // XPath matching is case-sensitive.
                Assert.Equal(!sendSource, setting("SendProjectSourceToControlOnDownload"));
                // New instances read only the file, as they would at the next start, rather than
                // the values held in memory.
                ELSAVIACodeGeneratorSettings compiler = new ELSAVIACodeGeneratorSettings();
                Assert.True(compiler.Load(file));
                Assert.Equal(!fastLD, compiler.UseFastLDInstruction);
                Assert.Equal(!verbose, compiler.Verbose);
                ELSAVIADebugSettings debug = new ELSAVIADebugSettings();
                Assert.True(debug.Load(file));
                Assert.Equal(!develop, debug.EnableDevelopDebug);
            }
            finally
            {
                // These assignments restore the in-memory singleton for later tests. The
                // redirected file is deleted with its folder below.
                settings.SavePrjBeforeComp = savePrj;
                settings.BackupProjectOnSave = backup;
                settings.ExecMultipleProjectBackup = multiple;
                settings.SendProjectsourceToControlOnDownload = sendSource;
                settings.CompilerSettings.UseFastLDInstruction = fastLD;
                settings.CompilerSettings.Verbose = verbose;
                settings.DebugSettings.EnableDevelopDebug = develop;
                appPath.SetValue(settings, previousAppPath);
                TempFolder.DeleteAll();
                if (previousEditorsFile != null)
                    File.WriteAllBytes(editorsFile, previousEditorsFile);
                else
                    File.Delete(editorsFile);
            }
        }
    }
}
