/*
 * Shows the fields of an init command in text rows that are all read-only. The rows are filled
 * from the page's data only when that data is an ELSAVIAEthercatInitCmd; any other data leaves
 * them as they were. The page has no code that writes back to the command.
 */
namespace PxEtCatConfig.Editors
{
    using System.Windows.Forms;
    using EldeTro.Ethercat;

    /// <summary>
    /// Shows an init command of the master or of a slave.
    /// </summary>
    public class InitCmdPage : PxPage
    {
        private TextBox txtTransition;
        private TextBox txtBeforeSlave;
        private TextBox txtComment;
        private TextBox txtRequires;
        private TextBox txtCmd;
        private TextBox txtAdp;
        private TextBox txtAdo;
        private TextBox txtAddr;
        private TextBox txtData;
        private TextBox txtDataLength;
        private TextBox txtCnt;
        private TextBox txtRetries;
        private TextBox txtValidate;

        public InitCmdPage()
        {
            this.Name = "InitCmdPage";
            // The caption row comes first, so each AddText below lands in the next row, in the
            // order written here.
            var table = PxPageLayout.Create(this, "InitCmd");
            txtTransition = PxPageLayout.AddText(table, "Transition", true);
            txtBeforeSlave = PxPageLayout.AddText(table, "BeforeSlave", true);
            txtComment = PxPageLayout.AddText(table, "Comment", true);
            txtRequires = PxPageLayout.AddText(table, "Requires", true);
            txtCmd = PxPageLayout.AddText(table, "Cmd", true);
            txtAdp = PxPageLayout.AddText(table, "Adp", true);
            txtAdo = PxPageLayout.AddText(table, "Ado", true);
            txtAddr = PxPageLayout.AddText(table, "Addr", true);
            txtData = PxPageLayout.AddText(table, "Data", true);
            txtDataLength = PxPageLayout.AddText(table, "DataLength", true);
            txtCnt = PxPageLayout.AddText(table, "Cnt", true);
            txtRetries = PxPageLayout.AddText(table, "Retries", true);
            txtValidate = PxPageLayout.AddText(table, "Validate", true);
        }

        protected override void UpdateDataToPageControls()
        {
            var cmd = _data as ELSAVIAEthercatInitCmd;
            if (cmd == null)
                return;
            // A command with no Transition shows an empty row instead of reading TransitionsText.
            txtTransition.Text = cmd.Transition != null ? cmd.TransitionsText : "";
            txtBeforeSlave.Text = cmd.BeforeSlave;
            txtComment.Text = cmd.Comment;
            txtRequires.Text = cmd.Requires;
            txtCmd.Text = cmd.Cmd;
            txtAdp.Text = cmd.Adp;
            txtAdo.Text = cmd.Ado;
            txtAddr.Text = cmd.Addr;
            txtData.Text = cmd.Data;
            txtDataLength.Text = cmd.DataLength;
            txtCnt.Text = cmd.Cnt;
            txtRetries.Text = cmd.Retries;
            // Three values share one row, joined by " / " in the order data, mask, time-out; a
            // null part just leaves its slot empty.
            txtValidate.Text = cmd.ValidateData + " / " + cmd.ValidateDataMask + " / " + cmd.ValidateTimeOut;
        }
    }
}
