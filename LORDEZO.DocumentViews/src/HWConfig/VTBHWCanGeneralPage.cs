/*
 * Links the page's controls to a CAN configuration object in both directions, and shows read-only
 * details of one PDO. Assigning CanOpenManager copies its Enable, baud rate, Sync, CanErrManage
 * and SlowPx values into the combo box, text box and radio buttons. Each control's change handler
 * then writes its own value back and sets the project's Modified flag. Every handler returns at
 * once while no manager is assigned, so edits made before assignment are dropped. Assigning Pdo
 * separately clears the PDO labels and the mapped-object list, then refills them.
 */
using System;
using LORDEZO.Core.HWConfig.CAN;
using LORDEZO.Forms.Controls;
using LORDEZO.Core.Controls;
using LORDEZO.Forms;

namespace LORDEZO.DocumentViews.HWConfig
{
    public partial class VTBHWCanGeneralPage : ELSAVIAPageBase
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="VTBHWCanGeneralPage"/> class.
        /// </summary>
        public VTBHWCanGeneralPage()
        {
            InitializeComponent();

            // Item order matters: index 0 means disabled and index 1 means enabled, both in
            // UpdateCanControls and in cbCANProtocoll_SelectedIndexChanged.
            this.cbCANProtocoll.Items.Add("-Null-");
            this.cbCANProtocoll.Items.Add("CANOpen");
        }

        #endregion

        #region Properties

        private VTBHWCanOpenManager _canOpenManager;
        /// <summary>
        /// Gets or sets the CanOpenManager property value.
        /// </summary>
        public VTBHWCanOpenManager CanOpenManager
        {
            get { return _canOpenManager; }
            set
            {
                _canOpenManager = value;
                // The field is set before the refresh, so control changes made by
                // UpdateCanControls reach the change handlers. Those handlers then write values
                // into the new manager and may set Project.Modified.
                UpdateCanControls();
            }
        }

        #endregion

        #region Private methodsi

        private void UpdateCanControls()
        {
            // With no manager the controls keep whatever they showed before; nothing is reset.
            if (this.CanOpenManager == null)
                return;

            if (!this.CanOpenManager.Enable)
                this.cbCANProtocoll.SelectedIndex = 0;
            else
                this.cbCANProtocoll.SelectedIndex = 1;

            this.tbBaudRate.Text = this.CanOpenManager.CanBaudRate.ToString();
            if (!this.CanOpenManager.Sync)
                this.rbSyncOff.Checked = true;
            else
                this.rbSyncOn.Checked = true;

            // Codes 1 and 2 select Standard and Custom. Code 0 and any other value select No
            // control. The radio handlers only ever write 0, 1 or 2.
            int type = this.CanOpenManager.CanErrManage;
            switch (type)
            {
                case 1:
                    this.rbCANErrStandard.Checked = true;
                    break;
                case 2:
                    this.rbCANErrCustom.Checked = true;
                    break;
                default:
                    this.rbCANErrNoControl.Checked = true;
                    break;
            }

            // SlowPx uses the same mapping: 1 and 2 have their own buttons, and any other value
            // selects button 0.
            int type_slow_data = this.CanOpenManager.SlowPx;
            switch (type_slow_data)
            {
                case 1:
                    this.rbSlowPx1.Checked = true;
                    break;
                case 2:
                    this.rbSlowPx2.Checked = true;
                    break;
                default:
                    this.rbSlowPx0.Checked = true;
                    break;
            }


        }

        #endregion

        #region Private events

        private void rbSyncOff_CheckedChanged(object sender, EventArgs e)
        {
            if (this.CanOpenManager == null)
                return;

            // Each radio handler stores its button's constant in the manager and flags the project
            // as modified.
            this.CanOpenManager.Sync = false;
            this.CanOpenManager.Project.Modified = true;
        }

        private void rbSyncOn_CheckedChanged(object sender, EventArgs e)
        {
            if (this.CanOpenManager == null)
                return;

            this.CanOpenManager.Sync = true;
            this.CanOpenManager.Project.Modified = true;
        }

        private void rbCANErrNoControl_CheckedChanged(object sender, EventArgs e)
        {
            if (this.CanOpenManager == null)
                return;

            this.CanOpenManager.CanErrManage = 0;
            this.CanOpenManager.Project.Modified = true;
        }

        private void rbCANErrStandard_CheckedChanged(object sender, EventArgs e)
        {
            if (this.CanOpenManager == null)
                return;

            this.CanOpenManager.CanErrManage = 1;
            this.CanOpenManager.Project.Modified = true;
        }

        private void rbCANErrCustom_CheckedChanged(object sender, EventArgs e)
        {
            if (this.CanOpenManager == null)
                return;

            this.CanOpenManager.CanErrManage = 2;
            this.CanOpenManager.Project.Modified = true;
        }

        private void rbSlowPx0_CheckedChanged(object sender, EventArgs e)
        {
            if (this.CanOpenManager == null)
                return;

            this.CanOpenManager.SlowPx = 0;
            this.CanOpenManager.Project.Modified = true;
        }

        private void rbSlowPx1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.CanOpenManager == null)
                return;

            this.CanOpenManager.SlowPx = 1;
            this.CanOpenManager.Project.Modified = true;
        }

        private void rbSlowPx2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.CanOpenManager == null)
                return;

            this.CanOpenManager.SlowPx = 2;
            this.CanOpenManager.Project.Modified = true;
        }
        #endregion
        
        private void cbCANProtocoll_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.CanOpenManager == null)
                return;

            // Any index other than 0 enables the manager; with the two items added in the
            // constructor, only index 1 (CANOpen) does.
            this.CanOpenManager.Enable = this.cbCANProtocoll.SelectedIndex != 0;
            this.CanOpenManager.Project.Modified = true;
        }

        private void tbBaudRate_TextChanged(object sender, EventArgs e)
        {
            if (this.CanOpenManager == null)
                return;

            // Convert.ToInt32 throws on text that is empty, non-numeric or outside the Int32
            // range. The empty catch then leaves the manager's baud rate and the Modified flag
            // unchanged. For example, "500" stores 500, while "50k" is ignored until the text
            // parses again.
            try
            {
                this.CanOpenManager.CanBaudRate = Convert.ToInt32(tbBaudRate.Text);
                this.CanOpenManager.Project.Modified = true;
            }
            catch
            {

            }
        }

        #region Pdo
        protected ELSAVIACopSpdo _pdo;
        /// <summary>
        /// Gets or sets the Pdo property value.
        /// </summary>
        public ELSAVIACopSpdo Pdo
        {
            get { return _pdo; }
            set
            {
                _pdo = value;
                // Every assignment refreshes the display, including assigning null, which blanks
                // it.
                UpdatePdoControls();
            }
        }

        protected void UpdatePdoControls()
        {
            //Reset labels
            this.lbPDO_Modo.Text = string.Empty;
            this.lbPDO_Byte.Text = string.Empty;
            this.lbPDO_CobId.Text = string.Empty;
            this.lbPDO_Comm.Text = string.Empty;
            this.lbPDO_InhibitTime.Text = string.Empty;
            this.lbPDO_EventTime.Text = string.Empty;
            this.lbMappedObject.Items.Clear();

            // The reset runs before this check, so a null Pdo leaves every field blank and the
            // list empty rather than showing the previous PDO.
            if (this.Pdo == null)
                return;

            this.lbPDO_Modo.Text = this.Pdo.MODO;
            this.lbPDO_Byte.Text = this.Pdo.BYTE.ToString();
            this.lbPDO_CobId.Text = this.Pdo.COB_ID.ToString();
            this.lbPDO_Comm.Text = this.Pdo.COMM.ToString();
            this.lbPDO_InhibitTime.Text = this.Pdo.INH.ToString();
            this.lbPDO_EventTime.Text = this.Pdo.EVENT.ToString();

            foreach (ELSAVIACopMap obj in this.Pdo.Mappa)
            {
                // Each mapping entry is shown as its name followed by its index and subindex in
                // brackets, in the form Name [Idx.SubIdx].
                string s = obj.Name + " [" + obj.Idx + "." + obj.SubIdx + "]";
                this.lbMappedObject.Items.Add(s);
            }
        }

        #endregion
    }
}
