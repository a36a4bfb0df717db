/*
 * Edits the master configuration (ELSAVIAEthercatMasterCfgData). The constructor lays out check
 * boxes, number fields and a read-only TAU row. UpdateDataToPageControls copies the data into
 * them, and UpdatePageControlsToData copies every control but TAU back. Data of any other type is
 * neither shown nor changed, and writing it back then reports true.
 */
namespace PxEtCatConfig.Editors
{
    using System;
    using System.Windows.Forms;
    using EldeTro.Ethercat;

    /// <summary>
    /// Shows and edits the master's own settings (repetitions and DC synchronisation).
    /// </summary>
    public class MasterPage : PxPage
    {
        private CheckBox chkUseDefaultRepetitionsData;
        private NumericUpDown numNumRepetitions;
        private NumericUpDown numRepetitionTime;
        private CheckBox chkPDBeforeSafeOp;
        private CheckBox chkAutoDCSync;
        private CheckBox chkDCSyncEnabled;
        private CheckBox chkAutosetDCTime;
        private NumericUpDown numShiftTime;
        private TextBox txtTAU;

        public MasterPage()
        {
            this.Name = "MasterPage";
            var table = PxPageLayout.Create(this, "Master");
            chkUseDefaultRepetitionsData = PxPageLayout.AddCheck(table, "Default repetitions");
            numNumRepetitions = PxPageLayout.AddNumber(table, "Repetitions");
            numRepetitionTime = PxPageLayout.AddNumber(table, "Repetition time");
            chkPDBeforeSafeOp = PxPageLayout.AddCheck(table, "PD before SafeOp");
            chkAutoDCSync = PxPageLayout.AddCheck(table, "Automatic DC sync");
            chkDCSyncEnabled = PxPageLayout.AddCheck(table, "DC sync enabled");
            chkAutosetDCTime = PxPageLayout.AddCheck(table, "Autoset DC time");
            numShiftTime = PxPageLayout.AddNumber(table, "Shift time");
            txtTAU = PxPageLayout.AddText(table, "TAU", true);
        }

        protected override void UpdateDataToPageControls()
        {
            var cfg = _data as ELSAVIAEthercatMasterCfgData;
            if (cfg == null)
                return;
            chkUseDefaultRepetitionsData.Checked = cfg.UseDefaultRepetitionsData;
            // NumericUpDown throws when Value falls below Minimum, which AddNumber leaves at 0, so
            // a negative count is shown as 0; for example -1 shows as 0 and is saved back as 0.
            numNumRepetitions.Value = Math.Max(0, cfg.NumRepetitions);
            numRepetitionTime.Value = Math.Max(0, cfg.RepetitionTime);
            chkPDBeforeSafeOp.Checked = cfg.PDBeforeSafeOp;
            chkAutoDCSync.Checked = cfg.AutoDCSync;
            chkDCSyncEnabled.Checked = cfg.DCSyncEnabled;
            chkAutosetDCTime.Checked = cfg.AutosetDCTime;
            numShiftTime.Value = Math.Max(0, cfg.ShiftTime);
            // TAU is shown as text only and is not written back below.
            txtTAU.Text = cfg.TAU.ToString();
        }

        protected override bool UpdatePageControlsToData()
        {
            var cfg = _data as ELSAVIAEthercatMasterCfgData;
            if (cfg == null)
                return true;
            cfg.UseDefaultRepetitionsData = chkUseDefaultRepetitionsData.Checked;
            // Number reads the typed text, not just Value, so a number typed without Return still
            // reaches the data.
            cfg.NumRepetitions = PxPageLayout.Number(numNumRepetitions);
            cfg.RepetitionTime = PxPageLayout.Number(numRepetitionTime);
            cfg.PDBeforeSafeOp = chkPDBeforeSafeOp.Checked;
            cfg.AutoDCSync = chkAutoDCSync.Checked;
            cfg.DCSyncEnabled = chkDCSyncEnabled.Checked;
            cfg.AutosetDCTime = chkAutosetDCTime.Checked;
            cfg.ShiftTime = PxPageLayout.Number(numShiftTime);
            // Both paths return true, so this page accepts its values whenever it writes them.
            return true;
        }
    }
}
