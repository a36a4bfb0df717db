/*
 * The list holds clones of the manager's tools, and the property grid edits whichever clone is
 * selected, so edits change only the copies. OK clears the manager and adds every listed tool in
 * list order. With a null ToolsManager the list stays empty and OK just closes. Cancel closes
 * through its DialogResult without touching the manager.
 */
using System;
using System.Windows.Forms;

using LORDEZO.Core.Services.ExtTools;

namespace LORDEZO.Forms.Dialogs
{
    /// <summary>
    /// Tools > External tools > Manage: edits copies of the tools; OK hands them back to the
    /// tools manager, Cancel leaves it as it was.
    /// </summary>
    public class ELSAVIAExtToolsForm : DialogForm
    {
        private Velrazo.Globalization.LocaleMng localeMng;
        private ListBox lbTools;
        private PropertyGrid pgTool;
        private Button btnAdd;
        private Button btnRemove;
        private Button btnOk;
        private Button btnCancel;

        private ELSAVIAExtToolsManager _toolsManager;

        public ELSAVIAExtToolsForm()
        {
            InitializeComponent();
            // Each row shows the tool's Name property instead of its ToString.
            lbTools.DisplayMember = "Name";
        }

        public ELSAVIAExtToolsManager ToolsManager
        {
            get { return _toolsManager; }
            set
            {
                _toolsManager = value;
                lbTools.Items.Clear();
                if (_toolsManager != null)
                    lbTools.Items.AddRange(_toolsManager.CloneTools().ToArray());
            }
        }

        private void lbTools_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With nothing selected, null empties the grid.
            pgTool.SelectedObject = lbTools.SelectedItem;
        }

        private void pgTool_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The list shows the name, so a new name is drawn again.
            int index = lbTools.SelectedIndex;
            if (index >= 0)
                lbTools.Items[index] = lbTools.Items[index];
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            ELSAVIAExtTool tool = new ELSAVIAExtTool();
            tool.Name = Velrazo.Core.Globalization.Locale.Instance["@_Nuovo strumento"];
            tool.Path = string.Empty;
            tool.Args = string.Empty;
            // Items.Add returns the new row's index, and selecting it shows the new tool in the
            // grid.
            lbTools.SelectedIndex = lbTools.Items.Add(tool);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Does nothing when no row is selected.
            if (lbTools.SelectedIndex >= 0)
                lbTools.Items.RemoveAt(lbTools.SelectedIndex);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (_toolsManager != null)
            {
                // Cleared first, so afterwards the manager holds exactly the listed tools and
                // removed ones are gone.
                _toolsManager.Clear();
                foreach (ELSAVIAExtTool tool in lbTools.Items)
                    _toolsManager.Add(tool);
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.localeMng = new Velrazo.Globalization.LocaleMng();
            this.lbTools = new System.Windows.Forms.ListBox();
            this.pgTool = new System.Windows.Forms.PropertyGrid();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbTools
            // 
            this.lbTools.IntegralHeight = false;
            this.lbTools.Location = new System.Drawing.Point(12, 12);
            this.lbTools.Name = "lbTools";
            this.lbTools.Size = new System.Drawing.Size(180, 250);
            this.lbTools.TabIndex = 0;
            this.lbTools.SelectedIndexChanged += new System.EventHandler(this.lbTools_SelectedIndexChanged);
            // 
            // pgTool
            // 
            this.pgTool.Location = new System.Drawing.Point(198, 12);
            this.pgTool.Name = "pgTool";
            this.pgTool.Size = new System.Drawing.Size(330, 250);
            this.pgTool.TabIndex = 1;
            this.pgTool.ToolbarVisible = false;
            this.pgTool.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgTool_PropertyValueChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(12, 268);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(87, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "@_Aggiungi";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(105, 268);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(87, 23);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "@_Rimuovi";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(372, 268);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "@_OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(453, 268);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "@_Annulla";
            // 
            // localeMng
            // 
            this.localeMng.Form = this;
            // 
            // ELSAVIAExtToolsForm
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(540, 303);
            this.Controls.Add(this.lbTools);
            this.Controls.Add(this.pgTool);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Name = "ELSAVIAExtToolsForm";
            this.ShowIcon = false;
            this.Text = "@_Strumenti esterni";
            this.ResumeLayout(false);
        }
    }
}
