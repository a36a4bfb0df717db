using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.CodeGenerator;

using Velrazo.Core.Globalization;
using System.IO.Ports;

namespace LORDEZO.DocumentViews.PrjSettings
{
    public partial class ELSAVIAProjectSettingsCtrl : UserControl
    {
        private ELSAVIAProjectManager _project;
        private System.Globalization.NumberFormatInfo _ni;
        private bool _onLoad;

        public ELSAVIAProjectSettingsCtrl()
        {
            InitializeComponent();

            _onLoad = true;
            if (!this.ntbDynamicDim.ShowExadecimal)
                this.rbShowDecimal.Checked = true;
            else
                this.rbShowExadecimal.Checked = true;

            EnumerateSerialPorts();
           
            _ni = new System.Globalization.NumberFormatInfo();
            _ni.NumberDecimalSeparator = ".";

            _onLoad = false;
        }

        public ELSAVIAProjectManager Project
        {
            get { return _project; }
            set
            {
                _onLoad = true;
                _project = value;

                UpdateTargetsList();
                UpdatePrjData(); 
                _onLoad = false;
            }
        }

        public void EnumerateSerialPorts()
        {
            cbSerialPorts.Items.Add("");

            // Array contenente i nomi delle porte
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();

            // Aggiunge le porte alla ComboBox
            cbSerialPorts.Items.AddRange(ports);
            if (cbSerialPorts.Items.Count > 0)
                cbSerialPorts.SelectedIndex = 0;
        }

        public void Save()
        {
            double tau;
            double taskTime;
            int startPage;
            
            try
            {
                _project.Description = tbDescription.Text;
                if (double.TryParse(tbTAUTime.Text, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, _ni, out tau))
                    _project.ProjectSettings.Tau = tau;
                if (double.TryParse(tbTaskTime.Text, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, _ni, out taskTime))
                    _project.ProjectSettings.TaskTime = taskTime;
                
                if (int.TryParse(tbStartPage.Text, out startPage))
                    _project.ProjectSettings.PaginaStart = startPage;

                if (rbXPFramework.Checked)
                {
                    _project.ProjectSettings.FrameworkType = FrameworkType.CSharpPC; // .Net
                    object target = cbNETTargets.SelectedItem;
                    if (target != null)
                    {
                        FrameworkDefs defs = target as FrameworkDefs;
                        _project.ProjectSettings.FrameworkTarget = defs.Name;
                    }
                }
                else if (rbCEFramework.Checked)
                {
                    _project.ProjectSettings.FrameworkType = FrameworkType.CSharpCE; // CF
                    object target = cbCFTargets.SelectedItem;
                    if (target != null)
                    {
                        FrameworkDefs defs = target as FrameworkDefs;
                        _project.ProjectSettings.FrameworkTarget = defs.Name;
                    }
                }
                else if (rbXamarinFramework.Checked)
                {
                    _project.ProjectSettings.FrameworkType = FrameworkType.Xamarin; // Xamarin
                }
                else
                {
                    _project.ProjectSettings.FrameworkType = (FrameworkType)(-1); // null
                    _project.ProjectSettings.FrameworkTarget = string.Empty;
                }
                
                _project.ProjectSettings.FrameworkName = tbComponentName.Text;
                _project.ProjectSettings.FrameworkNameToUpper = cbExportClassNameToUpper.Checked;
            }
            catch
            {
                _project.Description = string.Empty;
                _project.ProjectSettings.Tau = 2;
                _project.ProjectSettings.TaskTime = 5;
                _project.ProjectSettings.PaginaStart = 1;
                _project.ProjectSettings.ScreenSaverTime = 30;
                _project.ProjectSettings.ScreenSaverOn = false;
                _project.ProjectSettings.FrameworkType = (FrameworkType)(-1);
                _project.ProjectSettings.FrameworkTarget = "v3.5";
                _project.ProjectSettings.FrameworkName = string.Empty;
                _project.ProjectSettings.FrameworkNameToUpper = false;
            }

            try
            {
                _project.ProjectSettings.NumBlockMem = 0;
                _project.ProjectSettings.NumProgMem = 0;
                rbShowDecimal.Checked = true;
                _project.ProjectSettings.DynamicMemSize = ntbDynamicDim.Value;
            }
            catch
            {
                _project.ProjectSettings.NumBlockMem = 1;
                _project.ProjectSettings.NumProgMem = 1;
                _project.ProjectSettings.DynamicMemSize = 0;
            }

            UpdateCommunicationSettings();

            try
            {
                _project.ProjectSettings.UploadCodeOnBuild = cbUploadCode.Checked;
                _project.ProjectSettings.UploadCodePassword = tbUploadPassword.Text;
            }
            catch
            {
                _project.ProjectSettings.UploadCodeOnBuild = false;
                _project.ProjectSettings.UploadCodePassword = "";
            }
        }

        public void UpdatePrjData()
        {
            tbDescription.Text = _project.Description;
            tbTAUTime.Text = _project.ProjectSettings.Tau.ToString(_ni);
            tbTaskTime.Text = _project.ProjectSettings.TaskTime.ToString(_ni);
            tbStartPage.Text = _project.ProjectSettings.PaginaStart.ToString();

            if(_project.CurrentTarget != null)
            {
                foreach (ListViewItem item in lvTargets.Items)
                {
                    ELSAVIATargetData itemData = item.Tag as ELSAVIATargetData;
                    if (itemData != null && itemData.Name == this.Project.CurrentTarget.Name)
                    {
                        item.Selected = true;
                        item.Focused = true;
                        break;
                    }
                }
            }

            ntbDynamicDim.Value = _project.ProjectSettings.DynamicMemSize;
            tbComponentName.Text = _project.ProjectSettings.FrameworkName;
            FrameworkType frameworkType = _project.ProjectSettings.FrameworkType;

            switch (frameworkType)
            {
                case FrameworkType.CSharpPC:
                    rbXPFramework.Checked = true;
                    break;
                case FrameworkType.CSharpCE:
                    rbCEFramework.Checked = true;
                    break;
                case FrameworkType.Xamarin:
                    rbXamarinFramework.Checked = true;
                    break;
                default:
                    rbNoFramework.Checked = true;
                    break;
            }

            FrameworksCollection defs = _project.ProjectSettings.GetFrameworksDefs(FrameworkType.CSharpPC);

            FrameworkDefs actual = null;
            cbNETTargets.Items.Clear();
            foreach (FrameworkDefs item in defs)
            {
                cbNETTargets.Items.Add(item);
                if (item.Name == _project.ProjectSettings.FrameworkTarget)
                    actual = item;
            }

            if (actual != null)
            {
                cbNETTargets.SelectedItem = actual;
            }
            else
            {
                if (cbNETTargets.Items.Count > 0)
                    cbNETTargets.SelectedIndex = 0;
            }

#if !VELRAZO_SOFTWARE

            cbExportClassNameToUpper.Checked = _project.ProjectSettings.FrameworkNameToUpper;

            if (_project.ProjectSettings.CommType == CommunicationType.CommSer)
                rbSeriale.Checked = true;
            else
                rbEthernet.Checked = true;
            cbSerialPorts.SelectedItem = _project.ProjectSettings.CommPort;
            this.ipAddress.Text = _project.ProjectSettings.IpAddress;

            if (_project.ProjectSettings.DebugCommType == CommunicationType.CommSer)
                rbDebugSeriale.Checked = true;
            else
                rbDebugEthernet.Checked = true;

            try
            {
                gbUploadCode.Visible = _project.CurrentTarget.EnableCodeUpload;
                cbUploadCode.Checked = _project.ProjectSettings.UploadCodeOnBuild;
                tbUploadPassword.Text = _project.ProjectSettings.UploadCodePassword;
            }
            catch
            {
                this.gbUploadCode.Visible = false;
                cbUploadCode.Checked = false;
                tbUploadPassword.Text = "";
            }
#endif
        }

        private void UpdateTargetsList()
        {
            lvTargets.LargeImageList = Project.TargetManager.TargetsImages;
            lvTargets.SmallImageList = Project.TargetManager.TargetsImages;

            foreach (ELSAVIATargetData data in Project.TargetManager.TargetsDefinitions.Values)
            {
                ListViewItem item = lvTargets.Items.Add(data.Name);
                item.ImageKey = data.Name;
                item.Tag = data;
            }
        }

        private void tbTaskTime_TextChanged(object sender, EventArgs e)
        {
            UpdateTimeValues();
        }

        private void tbTAUTime_TextChanged(object sender, EventArgs e)
        {
            UpdateTimeValues();
        }

        private void UpdateTimeValues()
        {
            double tau;
            double taskTime;

            try
            {
                tau = Convert.ToDouble(tbTAUTime.Text, _ni);
                if (tau < 0.1)
                {
                    tau = 0.1;
                    tbTAUTime.Text = tau.ToString(_ni);
                }


                taskTime = Convert.ToDouble(tbTaskTime.Text, _ni);

                if (taskTime < 1.0)
                {
                    taskTime = 1.0;
                    tbTaskTime.Text = taskTime.ToString(_ni);
                }

                lbMulTAU.Text = "x " + tau.ToString(_ni) + " =";
                lbTaskTime.Text = (tau * taskTime).ToString(_ni);

                _project.ProjectSettings.Tau = tau;                
            }
            catch
            {
                lbMulTAU.Text = "Err";
                lbTaskTime.Text = "Err";
            }

            if (!this._onLoad)
                _project.Modified = true;
        }

        private void rbNoFramework_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;
        }

        private void rbXPFramework_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;

            cbNETTargets.Enabled = rbXPFramework.Checked;
        }

        private void cbNETTargets_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;
        }

        private void rbCEFramework_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;

            cbCFTargets.Enabled = rbCEFramework.Checked;
        }

        private void cbCFTargets_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;
        }

        private void rbXamarinFramework_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;
        }

        #region Unused

        private void rbCPPFramework_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;
        }

        private void rbUWPFramework_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;
        }

        #endregion

        private void cbExportClassNameToUpper_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;
        }

        private void cbUploadCode_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;
        }

        private void tbComponentName_TextChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;
        }

        private void tbUploadPassword_TextChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;
        }

        private void tbStartPage_TextChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;
        }

        private void tbScreenSaverTime_TextChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;
        }

        private void cbScreenSaver_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;
        }

        private void rbShowDecimal_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                this.ntbDynamicDim.ShowExadecimal = false;
        }

        private void rbShowExadecimal_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                this.ntbDynamicDim.ShowExadecimal = true;
        }

        private void ntbDynamicDim_ValueChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
                _project.Modified = true;
        }

        private void rbSeriale_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
            {
                _project.Modified = true;
                this.UpdateCommunicationSettings();
            }
        }

        private void rbEthernet_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
            {
                _project.Modified = true;
                this.UpdateCommunicationSettings();
            }
        }

        private void rbDebugSeriale_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
            {
                _project.Modified = true;
                this.UpdateCommunicationSettings();
            }
        }

        private void rbDebugEthernet_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
            {
                _project.Modified = true;
                this.UpdateCommunicationSettings();
            }
        }

        private void btnShowPassword_MouseDown(object sender, MouseEventArgs e)
        {
            tbUploadPassword.UseSystemPasswordChar = false;
        }

        private void btnShowPassword_MouseUp(object sender, MouseEventArgs e)
        {
            tbUploadPassword.UseSystemPasswordChar = true;
        }

        private void cbDebugSerialPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
            {
                _project.Modified = true;
                this.UpdateCommunicationSettings();
            }
        }

        private void cbSerialPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
            {
                _project.Modified = true;
                this.UpdateCommunicationSettings();
            }
        }

        private void ipAddressDebug_FieldChangedEvent(object sender, LORDEZO.Forms.Controls.FieldChangedEventArgs e)
        {
            if (!this._onLoad)
            {
                _project.Modified = true;
                this.UpdateCommunicationSettings();
            }
        }

        private void ipAddress_FieldChangedEvent(object sender, LORDEZO.Forms.Controls.FieldChangedEventArgs e)
        {
            if (!this._onLoad)
            {
                _project.Modified = true;
                this.UpdateCommunicationSettings();
            }
        }

        private void btnSelectTarget_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection selctedItems = lvTargets.SelectedItems;
            if (selctedItems.Count != 1)
                return;
            ELSAVIATargetData data = selctedItems[0].Tag as ELSAVIATargetData;
            if (data == null)
                return;

            if (MessageBox.Show(Locale.Instance["@_Impostare il target selezionato ?"], Locale.Instance["Selezione target"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return; //nessuna sostituzione

            IVTBTarget target = ELSAVIATargetManager.Instance.LoadTarget(data);
            Project.ChangeTarget(target);
        }

        protected void UpdateCommunicationSettings()
        {
            try
            {
                if (rbSeriale.Checked)
                    _project.ProjectSettings.CommType = CommunicationType.CommSer;
                else
                    _project.ProjectSettings.CommType = CommunicationType.CommEternet;
                _project.ProjectSettings.CommPort = cbSerialPorts.Text;
                _project.ProjectSettings.DebugCommPort = cbSerialPorts.Text;
                _project.ProjectSettings.IpAddress = ipAddress.Text;
                _project.ProjectSettings.DebugIpAddress = ipAddress.Text;

                if (rbDebugSeriale.Checked)
                    _project.ProjectSettings.DebugCommType = CommunicationType.CommSer;
                else
                    _project.ProjectSettings.DebugCommType = CommunicationType.CommEternet;
            }
            catch
            {
                _project.ProjectSettings.CommType = CommunicationType.CommSer;
                _project.ProjectSettings.CommPort = "COM1";
                _project.ProjectSettings.IpAddress = "10.0.0.80";
                _project.ProjectSettings.DebugCommType = CommunicationType.CommSer;
                _project.ProjectSettings.DebugCommPort = "COM1";
                _project.ProjectSettings.DebugIpAddress = "10.0.0.80";
            }
        }

        private void tbTAUTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
                return;

            if(e.KeyChar > '9')
                e.Handled = true;
        }

        private void tbUploadPassword_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ' ')
                e.Handled = true;

            // Accetto la modofica solo se il nuovo carattere non superano gli 8 caratteri
            if (tbUploadPassword.Text.Length >= 8 && Char.IsLetterOrDigit(e.KeyChar))
                e.Handled = true;
        }
    }
}
