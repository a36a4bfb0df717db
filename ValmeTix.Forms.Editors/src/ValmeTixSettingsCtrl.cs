/*
 * Edits copies of the Ladder and ELSAVIA editor settings in one property grid, with the radio
 * buttons choosing which copy is shown. Save writes both copies back into the shared settings and
 * persists them; without Save, edits are dropped.
 */
using System;
using System.Windows.Forms;

namespace ValmeTix.Forms.Editors
{
    public partial class ValmeTixSettingsCtrl : UserControl
    {
        private ValmeTixLDSettings _ldSett;
        private ValmeTixELSAVIASettings _elsaviaSett;

        #region Constructor/Destructor

        public ValmeTixSettingsCtrl()
        {
            InitializeComponent();
            // Clones keep grid edits away from the live settings until Save.
            _ldSett = ValmeTixEditorSettings.Instance.IECSettings.Ladder.Clone();
            _elsaviaSett = ValmeTixEditorSettings.Instance.IECSettings.ELSAVIA.Clone();

            rbELSAVIAEditor.Checked = true;
            // Makes sure the grid shows the ELSAVIA settings as soon as the control opens.
            rbELSAVIAEditor_CheckedChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Interface

        public void Save()
        {
            // After this the live settings are these same objects, so further grid edits change
            // them directly.
            ValmeTixEditorSettings.Instance.IECSettings.Ladder = _ldSett;
            ValmeTixEditorSettings.Instance.IECSettings.ELSAVIA = _elsaviaSett;
            ValmeTixEditorSettings.Instance.Save();
        }

        #endregion

        #region Events

        private void rbELSAVIAEditor_CheckedChanged(object sender, EventArgs e)
        {
            pgSettings.SelectedObject = _elsaviaSett;
        }

        private void rbLadderEditor_CheckedChanged(object sender, EventArgs e)
        {
            pgSettings.SelectedObject = _ldSett;
        }

        #endregion
    }
}
