namespace PxEtCatConfig.Editors
{
    using System.Windows.Forms;
    using EldeTro.Ethercat;

    /// <summary>
    /// Shows the distributed clock data of a slave; its shift time can be changed.
    /// </summary>
    public class DCPage : PxPage
    {
        private TextBox txtReferenceClock;
        private TextBox txtCycleTime0;
        private TextBox txtCycleTime1;
        private TextBox txtShiftTime;

        public DCPage()
        {
            this.Name = "DCPage";
            var table = PxPageLayout.Create(this, "DC");
            txtReferenceClock = PxPageLayout.AddText(table, "ReferenceClock", true);
            txtCycleTime0 = PxPageLayout.AddText(table, "CycleTime0", true);
            txtCycleTime1 = PxPageLayout.AddText(table, "CycleTime1", true);
            txtShiftTime = PxPageLayout.AddText(table, "ShiftTime", false);
        }

        protected override void UpdateDataToPageControls()
        {
            var dc = _data as ELSAVIAEthercatDCSlave;
            if (dc == null)
                return;
            txtReferenceClock.Text = dc.ReferenceClock;
            txtCycleTime0.Text = dc.CycleTime0;
            txtCycleTime1.Text = dc.CycleTime1;
            txtShiftTime.Text = dc.ShiftTime;
        }

        /// <summary>
        /// A shift time that is not a whole number of nanoseconds is not applied.
        /// </summary>
        protected override bool UpdatePageControlsToData()
        {
            var dc = _data as ELSAVIAEthercatDCSlave;
            if (dc == null)
                return true;
            uint shift;
            if (!uint.TryParse(txtShiftTime.Text.Trim(), out shift))
                return false;
            dc.ShiftTime = shift.ToString();
            return true;
        }
    }
}
