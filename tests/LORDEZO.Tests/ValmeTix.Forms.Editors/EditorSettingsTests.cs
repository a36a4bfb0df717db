/*
 * Checks that ValmeTixSettingsCtrl shows a copy of the live ELSAVIA editor settings in its
 * PropertyGrid. Edits leave the live object alone until Save, and Save then swaps the copy in,
 * updates an open PxELSAVIATextEditor and writes the settings file. A fresh ValmeTixEditorSettings
 * reads that file back. The finally block restores the live object and this user's settings file.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValmeTix.Forms.Editors;
using ValmeTix.Forms.Editors.Text.ELSAVIA;
using Xunit;

namespace LORDEZO.Tests.ValmeTixFormsEditors
{
    public class EditorSettingsTests
    {
        [Fact]
        public void SettingsControlEditsAClone_SaveMakesItLiveWritesItAndUpdatesOpenEditors()
        {
            string file = ValmeTixEditorSettings.SettingsFile;
            byte[] previousFile = File.Exists(file) ? File.ReadAllBytes(file) : null;
            // The live IECSettings object is kept so that finally can put the previous ELSAVIA
            // settings back on it.
            ValmeTixIECSettings live = ValmeTixEditorSettings.Instance.IECSettings;
            ValmeTixELSAVIASettings previous = live.ELSAVIA;
            try
            {
                using (PxELSAVIATextEditor editor = new PxELSAVIATextEditor())
                using (ValmeTixSettingsCtrl ctrl = new ValmeTixSettingsCtrl())
                {
                    Assert.True(editor.ShowLineNumbers);
                    // Single throws unless the control holds exactly one PropertyGrid.
                    ValmeTixELSAVIASettings edited = (ValmeTixELSAVIASettings)ctrl.Controls.OfType<PropertyGrid>().Single().SelectedObject;
                    Assert.NotSame(previous, edited);

                    edited.ShowLinesNumbers = false;
                    edited.CharNumForIntellisense = 5;
                    // The previous object still shows line numbers, so the edit went to the copy
                    // only.
                    Assert.True(previous.ShowLinesNumbers);

                    ctrl.Save();

                    Assert.Same(edited, live.ELSAVIA);
                    // The editor was open before Save, yet it now follows the new setting.
                    Assert.False(editor.ShowLineNumbers);
                    // A new instance reads the file rather than the live object, so this proves
                    // the write.
                    ValmeTixELSAVIASettings reread = new ValmeTixEditorSettings().IECSettings.ELSAVIA;
                    Assert.False(reread.ShowLinesNumbers);
                    Assert.Equal(5, reread.CharNumForIntellisense);
                    Assert.Equal(edited.Font, reread.Font);
                }
            }
            finally
            {
                live.ELSAVIA = previous;
                if (previousFile != null)
                    File.WriteAllBytes(file, previousFile);
                else
                    File.Delete(file);
            }
        }
    }
}
