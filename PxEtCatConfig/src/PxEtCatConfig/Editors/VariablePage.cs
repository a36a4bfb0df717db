/*
 * Shows a process image variable in four text rows. Only the name row is editable; the other three
 * are copied out but never back.
 */
namespace PxEtCatConfig.Editors
{
    using System.Windows.Forms;
    using EldeTro.Ethercat;

    /// <summary>
    /// Shows a process image variable; its name can be changed.
    /// </summary>
    public class VariablePage : PxPage
    {
        private TextBox txtName;
        private TextBox txtDataType;
        private TextBox txtBitSize;
        private TextBox txtBitOffs;

        public VariablePage()
        {
            this.Name = "VariablePage";
            var table = PxPageLayout.Create(this, "Variable");
            txtName = PxPageLayout.AddText(table, "Name", false);
            txtDataType = PxPageLayout.AddText(table, "DataType", true);
            txtBitSize = PxPageLayout.AddText(table, "BitSize", true);
            txtBitOffs = PxPageLayout.AddText(table, "BitOffs", true);
        }

        protected override void UpdateDataToPageControls()
        {
            var v = _data as ELSAVIAEthercatVariable;
            if (v == null)
                return;
            txtName.Text = v.Name;
            txtDataType.Text = v.DataType;
            txtBitSize.Text = v.BitSize;
            txtBitOffs.Text = v.BitOffs;
        }

        protected override bool UpdatePageControlsToData()
        {
            var v = _data as ELSAVIAEthercatVariable;
            if (v == null)
                return true;
            // Only the name is written back, trimmed: "  Motor " becomes "Motor", and a blank
            // entry sets an empty name. Data of another type is left alone and still reports true.
            v.Name = txtName.Text.Trim();
            return true;
        }
    }
}
