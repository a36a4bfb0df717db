using Velrazo.TreeListView.Editors;
using LORDEZO.Debugger;

namespace LORDEZO.DocumentViews.Variables
{
    partial class ELSAVIAVariablesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ELSAVIAVariablesForm));
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.tpVarFixed = new System.Windows.Forms.TabPage();
            this.elsaviaFixedListView = new ELSAVIAFixedVariablesListView();
            this.toolStripFixedVars = new System.Windows.Forms.ToolStrip();
            this.tsbtnAddFixedVar = new System.Windows.Forms.ToolStripButton();
            this.tsbtnRemoveFixedVar = new System.Windows.Forms.ToolStripButton();
            this.cbFixedVarType = new System.Windows.Forms.ToolStripComboBox();
            this.tpVarStatic = new System.Windows.Forms.TabPage();
            this.toolStripStaticVars = new System.Windows.Forms.ToolStrip();
            this.tsbtnAddStaticVariable = new System.Windows.Forms.ToolStripButton();
            this.tsbtnRemoveStaticVariable = new System.Windows.Forms.ToolStripButton();
            this.elsaviaStaticListView = new ELSAVIAStaticVariablesListView();
            this.tpDefine = new System.Windows.Forms.TabPage();
            this.toolStripDefineVars = new System.Windows.Forms.ToolStrip();
            this.tsbtnAddDefineVariable = new System.Windows.Forms.ToolStripButton();
            this.tsbtnRemoveDefineVariable = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tstbMultipleValuesName = new System.Windows.Forms.ToolStripTextBox();
            this.elsaviaDefineListView = new ELSAVIADefineVariablesListView();
            this.tpVarBit = new System.Windows.Forms.TabPage();
            this.toolStripBitVars = new System.Windows.Forms.ToolStrip();
            this.tsbtnAddBitsVariable = new System.Windows.Forms.ToolStripButton();
            this.tsbtnRemoveBitsVariable = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsslVariable = new System.Windows.Forms.ToolStripLabel();
            this.cbBitVariables = new System.Windows.Forms.ToolStripComboBox();
            this.tsslIndex = new System.Windows.Forms.ToolStripLabel();
            this.cbVectorIndex = new System.Windows.Forms.ToolStripComboBox();
            this.elsaviaBitListView = new ELSAVIABitVariablesListView();
            this.tpVarInterne = new System.Windows.Forms.TabPage();
            this.elsaviaVariablesListView = new ELSAVIAVariablesListView();
            this.toolStripInternalVars = new System.Windows.Forms.ToolStrip();
            this.tsbtnAddVariable = new System.Windows.Forms.ToolStripButton();
            this.tsbtnRemoveVariables = new System.Windows.Forms.ToolStripButton();
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpVarsCode = new System.Windows.Forms.TabPage();
            this.elsaviaVariablesTextEditor = new ELSAVIAVariablesTextEditor();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.tstbMultipleValuesDefine = new System.Windows.Forms.ToolStripTextBox();
            this.tpVarFixed.SuspendLayout();
            this.toolStripFixedVars.SuspendLayout();
            this.tpVarStatic.SuspendLayout();
            this.toolStripStaticVars.SuspendLayout();
            this.tpDefine.SuspendLayout();
            this.toolStripDefineVars.SuspendLayout();
            this.tpVarBit.SuspendLayout();
            this.toolStripBitVars.SuspendLayout();
            this.tpVarInterne.SuspendLayout();
            this.toolStripInternalVars.SuspendLayout();
            this.tcMain.SuspendLayout();
            this.tpVarsCode.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "variable.png");
            this.imgList.Images.SetKeyName(1, "bit.png");
            // 
            // tpVarFixed
            // 
            this.tpVarFixed.Controls.Add(this.elsaviaFixedListView);
            this.tpVarFixed.Controls.Add(this.toolStripFixedVars);
            this.tpVarFixed.Location = new System.Drawing.Point(4, 25);
            this.tpVarFixed.Name = "tpVarFixed";
            this.tpVarFixed.Size = new System.Drawing.Size(619, 272);
            this.tpVarFixed.TabIndex = 5;
            this.tpVarFixed.Text = "@_Var Fixed";
            this.tpVarFixed.UseVisualStyleBackColor = true;
            // 
            // elsaviaFixedListView
            // 
            this.elsaviaFixedListView.AllowColumnRisize = true;
            this.elsaviaFixedListView.AllowSubitemEdit = true;
            this.elsaviaFixedListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.elsaviaFixedListView.AutoScroll = true;
            this.elsaviaFixedListView.AutoScrollMinSize = new System.Drawing.Size(0, 22);
            this.elsaviaFixedListView.BackColor = System.Drawing.SystemColors.Window;
            this.elsaviaFixedListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.elsaviaFixedListView.CurrEditor = ((IPxTreeListViewSubitemEditor)(null));
            this.elsaviaFixedListView.EditorProvider = this.elsaviaFixedListView;
            this.elsaviaFixedListView.HeaderHeight = 20;
            this.elsaviaFixedListView.ImageList = ((System.Windows.Forms.ImageList)(null));
            this.elsaviaFixedListView.ItemHeight = 20;
            this.elsaviaFixedListView.LinesColor = System.Drawing.SystemColors.Control;
            this.elsaviaFixedListView.Location = new System.Drawing.Point(0, 28);
            this.elsaviaFixedListView.Name = "elsaviaFixedListView";
            this.elsaviaFixedListView.OwnerDraw = false;
            this.elsaviaFixedListView.SelectedVariable = null;
            this.elsaviaFixedListView.SendEvents = true;
            this.elsaviaFixedListView.ShowLines = true;
            this.elsaviaFixedListView.Size = new System.Drawing.Size(619, 244);
            this.elsaviaFixedListView.TabIndex = 5;
            this.elsaviaFixedListView.VarsManager = null;
            // 
            // toolStripFixedVars
            // 
            this.toolStripFixedVars.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnAddFixedVar,
            this.tsbtnRemoveFixedVar,
            this.cbFixedVarType});
            this.toolStripFixedVars.Location = new System.Drawing.Point(0, 0);
            this.toolStripFixedVars.Name = "toolStripFixedVars";
            this.toolStripFixedVars.Size = new System.Drawing.Size(619, 25);
            this.toolStripFixedVars.TabIndex = 4;
            this.toolStripFixedVars.Text = "toolStripFixedVars";
            // 
            // tsbtnAddFixedVar
            // 
            this.tsbtnAddFixedVar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnAddFixedVar.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnAddFixedVar.Image")));
            this.tsbtnAddFixedVar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnAddFixedVar.Name = "tsbtnAddFixedVar";
            this.tsbtnAddFixedVar.Size = new System.Drawing.Size(23, 22);
            this.tsbtnAddFixedVar.Text = "@_Aggiungi";
            this.tsbtnAddFixedVar.Click += new System.EventHandler(this.tsbtnAddFixedVar_Click);
            // 
            // tsbtnRemoveFixedVar
            // 
            this.tsbtnRemoveFixedVar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnRemoveFixedVar.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnRemoveFixedVar.Image")));
            this.tsbtnRemoveFixedVar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnRemoveFixedVar.Name = "tsbtnRemoveFixedVar";
            this.tsbtnRemoveFixedVar.Size = new System.Drawing.Size(23, 22);
            this.tsbtnRemoveFixedVar.Text = "@_Rimuovi";
            this.tsbtnRemoveFixedVar.Click += new System.EventHandler(this.tsbtnRemoveFixedVar_Click);
            // 
            // cbFixedVarType
            // 
            this.cbFixedVarType.AutoSize = false;
            this.cbFixedVarType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFixedVarType.Name = "cbFixedVarType";
            this.cbFixedVarType.Size = new System.Drawing.Size(121, 23);
            // 
            // tpVarStatic
            // 
            this.tpVarStatic.Controls.Add(this.toolStripStaticVars);
            this.tpVarStatic.Controls.Add(this.elsaviaStaticListView);
            this.tpVarStatic.Location = new System.Drawing.Point(4, 25);
            this.tpVarStatic.Name = "tpVarStatic";
            this.tpVarStatic.Size = new System.Drawing.Size(619, 272);
            this.tpVarStatic.TabIndex = 3;
            this.tpVarStatic.Text = "@_Var Static";
            this.tpVarStatic.UseVisualStyleBackColor = true;
            // 
            // toolStripStaticVars
            // 
            this.toolStripStaticVars.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnAddStaticVariable,
            this.tsbtnRemoveStaticVariable});
            this.toolStripStaticVars.Location = new System.Drawing.Point(0, 0);
            this.toolStripStaticVars.Name = "toolStripStaticVars";
            this.toolStripStaticVars.Size = new System.Drawing.Size(619, 25);
            this.toolStripStaticVars.TabIndex = 3;
            this.toolStripStaticVars.Text = "toolStripStaticVars";
            // 
            // tsbtnAddStaticVariable
            // 
            this.tsbtnAddStaticVariable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnAddStaticVariable.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnAddStaticVariable.Image")));
            this.tsbtnAddStaticVariable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnAddStaticVariable.Name = "tsbtnAddStaticVariable";
            this.tsbtnAddStaticVariable.Size = new System.Drawing.Size(23, 22);
            this.tsbtnAddStaticVariable.Text = "@_Aggiungi";
            this.tsbtnAddStaticVariable.Click += new System.EventHandler(this.tsbtnAddStaticVariable_Click);
            // 
            // tsbtnRemoveStaticVariable
            // 
            this.tsbtnRemoveStaticVariable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnRemoveStaticVariable.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnRemoveStaticVariable.Image")));
            this.tsbtnRemoveStaticVariable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnRemoveStaticVariable.Name = "tsbtnRemoveStaticVariable";
            this.tsbtnRemoveStaticVariable.Size = new System.Drawing.Size(23, 22);
            this.tsbtnRemoveStaticVariable.Text = "@_Rimuovi";
            this.tsbtnRemoveStaticVariable.Click += new System.EventHandler(this.tsbtnRemoveStaticVariable_Click);
            // 
            // elsaviaStaticListView
            // 
            this.elsaviaStaticListView.AllowColumnRisize = true;
            this.elsaviaStaticListView.AllowSubitemEdit = true;
            this.elsaviaStaticListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.elsaviaStaticListView.AutoScroll = true;
            this.elsaviaStaticListView.AutoScrollMinSize = new System.Drawing.Size(0, 22);
            this.elsaviaStaticListView.BackColor = System.Drawing.SystemColors.Window;
            this.elsaviaStaticListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.elsaviaStaticListView.CurrEditor = ((IPxTreeListViewSubitemEditor)(null));
            this.elsaviaStaticListView.EditorProvider = this.elsaviaStaticListView;
            this.elsaviaStaticListView.HeaderHeight = 20;
            this.elsaviaStaticListView.ImageList = ((System.Windows.Forms.ImageList)(null));
            this.elsaviaStaticListView.ItemHeight = 20;
            this.elsaviaStaticListView.LinesColor = System.Drawing.SystemColors.Control;
            this.elsaviaStaticListView.Location = new System.Drawing.Point(0, 28);
            this.elsaviaStaticListView.Name = "elsaviaStaticListView";
            this.elsaviaStaticListView.OwnerDraw = false;
            this.elsaviaStaticListView.SendEvents = true;
            this.elsaviaStaticListView.ShowLines = true;
            this.elsaviaStaticListView.Size = new System.Drawing.Size(619, 245);
            this.elsaviaStaticListView.TabIndex = 0;
            this.elsaviaStaticListView.VarsManager = null;
            // 
            // tpDefine
            // 
            this.tpDefine.Controls.Add(this.toolStripDefineVars);
            this.tpDefine.Controls.Add(this.elsaviaDefineListView);
            this.tpDefine.Location = new System.Drawing.Point(4, 25);
            this.tpDefine.Name = "tpDefine";
            this.tpDefine.Size = new System.Drawing.Size(692, 272);
            this.tpDefine.TabIndex = 2;
            this.tpDefine.Text = "@_Define";
            this.tpDefine.UseVisualStyleBackColor = true;
            // 
            // toolStripDefineVars
            // 
            this.toolStripDefineVars.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnAddDefineVariable,
            this.tsbtnRemoveDefineVariable,
            this.toolStripSeparator2,
            this.toolStripLabel1,
            this.tstbMultipleValuesName,       
            this.toolStripLabel2,
            this.tstbMultipleValuesDefine});     
            this.toolStripDefineVars.Location = new System.Drawing.Point(0, 0);
            this.toolStripDefineVars.Name = "toolStripDefineVars";
            this.toolStripDefineVars.Size = new System.Drawing.Size(692, 25);
            this.toolStripDefineVars.TabIndex = 2;
            this.toolStripDefineVars.Text = "toolStripDefineVars";
            // 
            // tsbtnAddDefineVariable
            // 
            this.tsbtnAddDefineVariable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnAddDefineVariable.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnAddDefineVariable.Image")));
            this.tsbtnAddDefineVariable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnAddDefineVariable.Name = "tsbtnAddDefineVariable";
            this.tsbtnAddDefineVariable.Size = new System.Drawing.Size(23, 22);
            this.tsbtnAddDefineVariable.Text = "@_Aggiungi";
            this.tsbtnAddDefineVariable.Click += new System.EventHandler(this.tsbtnAddDefineVariable_Click);
            // 
            // tsbtnRemoveDefineVariable
            // 
            this.tsbtnRemoveDefineVariable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnRemoveDefineVariable.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnRemoveDefineVariable.Image")));
            this.tsbtnRemoveDefineVariable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnRemoveDefineVariable.Name = "tsbtnRemoveDefineVariable";
            this.tsbtnRemoveDefineVariable.Size = new System.Drawing.Size(23, 22);
            this.tsbtnRemoveDefineVariable.Text = "@_Rimuovi";
            this.tsbtnRemoveDefineVariable.Click += new System.EventHandler(this.tsbtnRemoveDefineVariable_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(132, 22);
            this.toolStripLabel1.Text = "@_Nome valori multipli";
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(158, 22);
            this.toolStripLabel2.Text = "@_Definizione valori multipli";
            this.tstbMultipleValuesName.AutoSize = false;
            this.tstbMultipleValuesName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tstbMultipleValuesName.Name = "tstbMultipleValuesName";
            this.tstbMultipleValuesName.Size = new System.Drawing.Size(150, 23);
            this.tstbMultipleValuesDefine.AutoSize = false;
            this.tstbMultipleValuesDefine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tstbMultipleValuesDefine.Name = "tstbMultipleValuesDefine";
            this.tstbMultipleValuesDefine.Size = new System.Drawing.Size(150, 23);
            // 
            // elsaviaDefineListView
            // 
            this.elsaviaDefineListView.AllowColumnRisize = true;
            this.elsaviaDefineListView.AllowSubitemEdit = true;
            this.elsaviaDefineListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.elsaviaDefineListView.AutoScroll = true;
            this.elsaviaDefineListView.AutoScrollMinSize = new System.Drawing.Size(0, 22);
            this.elsaviaDefineListView.BackColor = System.Drawing.SystemColors.Window;
            this.elsaviaDefineListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.elsaviaDefineListView.CurrEditor = ((IPxTreeListViewSubitemEditor)(null));
            this.elsaviaDefineListView.EditorProvider = this.elsaviaDefineListView;
            this.elsaviaDefineListView.HeaderHeight = 20;
            this.elsaviaDefineListView.ImageList = ((System.Windows.Forms.ImageList)(null));
            this.elsaviaDefineListView.ItemHeight = 20;
            this.elsaviaDefineListView.LinesColor = System.Drawing.SystemColors.Control;
            this.elsaviaDefineListView.Location = new System.Drawing.Point(0, 28);
            this.elsaviaDefineListView.Name = "elsaviaDefineListView";
            this.elsaviaDefineListView.OwnerDraw = false;
            this.elsaviaDefineListView.SendEvents = true;
            this.elsaviaDefineListView.ShowLines = true;
            this.elsaviaDefineListView.Size = new System.Drawing.Size(693, 245);
            this.elsaviaDefineListView.TabIndex = 0;
            this.elsaviaDefineListView.VarsManager = null;
            // 
            // tpVarBit
            // 
            this.tpVarBit.Controls.Add(this.toolStripBitVars);
            this.tpVarBit.Controls.Add(this.elsaviaBitListView);
            this.tpVarBit.Location = new System.Drawing.Point(4, 25);
            this.tpVarBit.Name = "tpVarBit";
            this.tpVarBit.Size = new System.Drawing.Size(619, 272);
            this.tpVarBit.TabIndex = 1;
            this.tpVarBit.Text = "@_Var Bits";
            this.tpVarBit.UseVisualStyleBackColor = true;
            // 
            // toolStripBitVars
            // 
            this.toolStripBitVars.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnAddBitsVariable,
            this.tsbtnRemoveBitsVariable,
            this.toolStripSeparator1,
            this.tsslVariable,
            this.cbBitVariables,
            this.tsslIndex,
            this.cbVectorIndex});
            this.toolStripBitVars.Location = new System.Drawing.Point(0, 0);
            this.toolStripBitVars.Name = "toolStripBitVars";
            this.toolStripBitVars.Size = new System.Drawing.Size(619, 25);
            this.toolStripBitVars.TabIndex = 3;
            this.toolStripBitVars.Text = "toolStripBitVars";
            // 
            // tsbtnAddBitsVariable
            // 
            this.tsbtnAddBitsVariable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnAddBitsVariable.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnAddBitsVariable.Image")));
            this.tsbtnAddBitsVariable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnAddBitsVariable.Name = "tsbtnAddBitsVariable";
            this.tsbtnAddBitsVariable.Size = new System.Drawing.Size(23, 22);
            this.tsbtnAddBitsVariable.Text = "@_Aggiungi";
            this.tsbtnAddBitsVariable.Click += new System.EventHandler(this.tsbtnAddBitsVariable_Click);
            // 
            // tsbtnRemoveBitsVariable
            // 
            this.tsbtnRemoveBitsVariable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnRemoveBitsVariable.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnRemoveBitsVariable.Image")));
            this.tsbtnRemoveBitsVariable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnRemoveBitsVariable.Name = "tsbtnRemoveBitsVariable";
            this.tsbtnRemoveBitsVariable.Size = new System.Drawing.Size(23, 22);
            this.tsbtnRemoveBitsVariable.Text = "@_Rimuovi";
            this.tsbtnRemoveBitsVariable.Click += new System.EventHandler(this.tsbtnRemoveBitsVariable_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsslVariable
            // 
            this.tsslVariable.Name = "tsslVariable";
            this.tsslVariable.Size = new System.Drawing.Size(67, 22);
            this.tsslVariable.Text = "@_Variabile";
            // 
            // cbBitVariables
            // 
            this.cbBitVariables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBitVariables.Name = "cbBitVariables";
            this.cbBitVariables.Size = new System.Drawing.Size(160, 25);
            this.cbBitVariables.Sorted = true;
            this.cbBitVariables.SelectedIndexChanged += new System.EventHandler(this.cbVariables_SelectedIndexChanged);
            // 
            // tsslIndex
            // 
            this.tsslIndex.Name = "tsslIndex";
            this.tsslIndex.Size = new System.Drawing.Size(55, 22);
            this.tsslIndex.Text = "@_Indice";
            // 
            // cbVectorIndex
            // 
            this.cbVectorIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVectorIndex.Name = "cbVectorIndex";
            this.cbVectorIndex.Size = new System.Drawing.Size(121, 25);
            // 
            // elsaviaBitListView
            // 
            this.elsaviaBitListView.AllowColumnRisize = true;
            this.elsaviaBitListView.AllowSubitemEdit = true;
            this.elsaviaBitListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.elsaviaBitListView.AutoScroll = true;
            this.elsaviaBitListView.AutoScrollMinSize = new System.Drawing.Size(0, 22);
            this.elsaviaBitListView.BackColor = System.Drawing.SystemColors.Window;
            this.elsaviaBitListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.elsaviaBitListView.CurrEditor = ((IPxTreeListViewSubitemEditor)(null));
            this.elsaviaBitListView.EditorProvider = this.elsaviaBitListView;
            this.elsaviaBitListView.HeaderHeight = 20;
            this.elsaviaBitListView.ImageList = this.imgList;
            this.elsaviaBitListView.ItemHeight = 20;
            this.elsaviaBitListView.LinesColor = System.Drawing.SystemColors.Control;
            this.elsaviaBitListView.Location = new System.Drawing.Point(0, 28);
            this.elsaviaBitListView.Name = "elsaviaBitListView";
            this.elsaviaBitListView.OwnerDraw = true;
            this.elsaviaBitListView.SendEvents = true;
            this.elsaviaBitListView.ShowLines = true;
            this.elsaviaBitListView.Size = new System.Drawing.Size(619, 244);
            this.elsaviaBitListView.TabIndex = 0;
            this.elsaviaBitListView.VarsManager = null;
            // 
            // tpVarInterne
            // 
            this.tpVarInterne.Controls.Add(this.elsaviaVariablesListView);
            this.tpVarInterne.Controls.Add(this.toolStripInternalVars);
            this.tpVarInterne.Location = new System.Drawing.Point(4, 25);
            this.tpVarInterne.Name = "tpVarInterne";
            this.tpVarInterne.Size = new System.Drawing.Size(619, 272);
            this.tpVarInterne.TabIndex = 0;
            this.tpVarInterne.Text = "@_Var Interne";
            this.tpVarInterne.UseVisualStyleBackColor = true;
            // 
            // elsaviaVariablesListView
            // 
            this.elsaviaVariablesListView.AllowColumnRisize = true;
            this.elsaviaVariablesListView.AllowSubitemEdit = true;
            this.elsaviaVariablesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.elsaviaVariablesListView.AutoScroll = true;
            this.elsaviaVariablesListView.AutoScrollMinSize = new System.Drawing.Size(0, 22);
            this.elsaviaVariablesListView.BackColor = System.Drawing.SystemColors.Window;
            this.elsaviaVariablesListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.elsaviaVariablesListView.CurrEditor = ((IPxTreeListViewSubitemEditor)(null));
            this.elsaviaVariablesListView.EditorProvider = this.elsaviaVariablesListView;
            this.elsaviaVariablesListView.HeaderHeight = 20;
            this.elsaviaVariablesListView.ImageList = ((System.Windows.Forms.ImageList)(null));
            this.elsaviaVariablesListView.ItemHeight = 20;
            this.elsaviaVariablesListView.LinesColor = System.Drawing.SystemColors.Control;
            this.elsaviaVariablesListView.Location = new System.Drawing.Point(0, 28);
            this.elsaviaVariablesListView.Name = "elsaviaVariablesListView";
            this.elsaviaVariablesListView.OwnerDraw = false;
            this.elsaviaVariablesListView.SendEvents = true;
            this.elsaviaVariablesListView.ShowLines = true;
            this.elsaviaVariablesListView.Size = new System.Drawing.Size(619, 244);
            this.elsaviaVariablesListView.TabIndex = 2;
            this.elsaviaVariablesListView.VarsManager = null;
            // 
            // toolStripInternalVars
            // 
            this.toolStripInternalVars.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnAddVariable,
            this.tsbtnRemoveVariables});
            this.toolStripInternalVars.Location = new System.Drawing.Point(0, 0);
            this.toolStripInternalVars.Name = "toolStripInternalVars";
            this.toolStripInternalVars.Size = new System.Drawing.Size(619, 25);
            this.toolStripInternalVars.TabIndex = 1;
            this.toolStripInternalVars.Text = "toolStripInternalVars";
            // 
            // tsbtnAddVariable
            // 
            this.tsbtnAddVariable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnAddVariable.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnAddVariable.Image")));
            this.tsbtnAddVariable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnAddVariable.Name = "tsbtnAddVariable";
            this.tsbtnAddVariable.Size = new System.Drawing.Size(23, 22);
            this.tsbtnAddVariable.Text = "@_Aggiungi";
            this.tsbtnAddVariable.Click += new System.EventHandler(this.tsbtnAddVariable_Click);
            // 
            // tsbtnRemoveVariables
            // 
            this.tsbtnRemoveVariables.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnRemoveVariables.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnRemoveVariables.Image")));
            this.tsbtnRemoveVariables.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnRemoveVariables.Name = "tsbtnRemoveVariables";
            this.tsbtnRemoveVariables.Size = new System.Drawing.Size(23, 22);
            this.tsbtnRemoveVariables.Text = "@_Rimuovi";
            this.tsbtnRemoveVariables.Click += new System.EventHandler(this.tsbtnRemoveVariables_Click);
            // 
            // tcMain
            // 
            this.tcMain.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tcMain.Controls.Add(this.tpVarInterne);
            this.tcMain.Controls.Add(this.tpVarBit);
            this.tcMain.Controls.Add(this.tpDefine);
            this.tcMain.Controls.Add(this.tpVarStatic);
            this.tcMain.Controls.Add(this.tpVarFixed);
            this.tcMain.Controls.Add(this.tpVarsCode);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMain.Location = new System.Drawing.Point(0, 0);
            this.tcMain.Multiline = true;
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(700, 301);
            this.tcMain.TabIndex = 0;
            // 
            // tpVarsCode
            // 
            this.tpVarsCode.Controls.Add(this.elsaviaVariablesTextEditor);
            this.tpVarsCode.Location = new System.Drawing.Point(4, 25);
            this.tpVarsCode.Name = "tpVarsCode";
            this.tpVarsCode.Size = new System.Drawing.Size(619, 272);
            this.tpVarsCode.TabIndex = 6;
            this.tpVarsCode.Text = "@_Code";
            this.tpVarsCode.UseVisualStyleBackColor = true;
            // 
            // elsaviaVariablesTextEditor
            // 
            this.elsaviaVariablesTextEditor.AutocompleteProvider = null;
            this.elsaviaVariablesTextEditor.Code = "";
            this.elsaviaVariablesTextEditor.Debugger = null;
            this.elsaviaVariablesTextEditor.DebugMode = false;
            this.elsaviaVariablesTextEditor.DescriptionFile = null;
            this.elsaviaVariablesTextEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elsaviaVariablesTextEditor.Location = new System.Drawing.Point(0, 0);
            this.elsaviaVariablesTextEditor.Name = "elsaviaVariablesTextEditor";
            this.elsaviaVariablesTextEditor.Provider = null;
            this.elsaviaVariablesTextEditor.ReadOnly = false;
            this.elsaviaVariablesTextEditor.Size = new System.Drawing.Size(619, 272);
            this.elsaviaVariablesTextEditor.TabIndex = 0;
            // 
            // ELSAVIAVariablesForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tcMain);
            this.Name = "ELSAVIAVariablesForm";
            this.Size = new System.Drawing.Size(700, 301);
            this.tpVarFixed.ResumeLayout(false);
            this.tpVarFixed.PerformLayout();
            this.toolStripFixedVars.ResumeLayout(false);
            this.toolStripFixedVars.PerformLayout();
            this.tpVarStatic.ResumeLayout(false);
            this.tpVarStatic.PerformLayout();
            this.toolStripStaticVars.ResumeLayout(false);
            this.toolStripStaticVars.PerformLayout();
            this.tpDefine.ResumeLayout(false);
            this.tpDefine.PerformLayout();
            this.toolStripDefineVars.ResumeLayout(false);
            this.toolStripDefineVars.PerformLayout();
            this.tpVarBit.ResumeLayout(false);
            this.tpVarBit.PerformLayout();
            this.toolStripBitVars.ResumeLayout(false);
            this.toolStripBitVars.PerformLayout();
            this.tpVarInterne.ResumeLayout(false);
            this.tpVarInterne.PerformLayout();
            this.toolStripInternalVars.ResumeLayout(false);
            this.toolStripInternalVars.PerformLayout();
            this.tcMain.ResumeLayout(false);
            this.tpVarsCode.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private LORDEZO.Core.Project.Variables.ELSAVIAVariable _copyVar;
        private bool prevModifiedState = false;
        private LORDEZO.Core.Project.Variables.ELSAVIAVariablesManager _varsManager = null;
        private System.Windows.Forms.ImageList imgList;
        private System.Collections.Generic.Dictionary<System.Windows.Forms.ToolStripButton, string> _buttons = new System.Collections.Generic.Dictionary<System.Windows.Forms.ToolStripButton, string>();
        private System.Collections.Generic.Dictionary<System.Windows.Forms.TabPage, string> _pages = new System.Collections.Generic.Dictionary<System.Windows.Forms.TabPage, string>();
        private System.Windows.Forms.TabPage tpVarFixed;
        private System.Windows.Forms.TabPage tpVarStatic;
        private System.Windows.Forms.TabPage tpDefine;
        private System.Windows.Forms.TabPage tpVarBit;
        private ELSAVIABitVariablesListView elsaviaBitListView;
        private System.Windows.Forms.TabPage tpVarInterne;
        private ELSAVIAVariablesListView elsaviaVariablesListView;
        private System.Windows.Forms.ToolStrip toolStripInternalVars;
        private System.Windows.Forms.ToolStripButton tsbtnAddVariable;
        private System.Windows.Forms.ToolStripButton tsbtnRemoveVariables;
        private System.Windows.Forms.TabControl tcMain;
        private ELSAVIAStaticVariablesListView elsaviaStaticListView;
        private ELSAVIADefineVariablesListView elsaviaDefineListView;
        private System.Windows.Forms.ToolStrip toolStripBitVars;
        private System.Windows.Forms.ToolStripButton tsbtnAddBitsVariable;
        private System.Windows.Forms.ToolStripButton tsbtnRemoveBitsVariable;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel tsslVariable;
        private System.Windows.Forms.ToolStripComboBox cbBitVariables;
        private System.Windows.Forms.ToolStrip toolStripDefineVars;
        private System.Windows.Forms.ToolStripButton tsbtnAddDefineVariable;
        private System.Windows.Forms.ToolStripButton tsbtnRemoveDefineVariable;
        private System.Windows.Forms.ToolStrip toolStripStaticVars;
        private System.Windows.Forms.ToolStripButton tsbtnAddStaticVariable;
        private System.Windows.Forms.ToolStripButton tsbtnRemoveStaticVariable;
        private System.Windows.Forms.ToolStrip toolStripFixedVars;
        private System.Windows.Forms.ToolStripButton tsbtnAddFixedVar;
        private System.Windows.Forms.ToolStripButton tsbtnRemoveFixedVar;
        private ELSAVIAFixedVariablesListView elsaviaFixedListView;
        private System.Windows.Forms.ToolStripComboBox cbFixedVarType;
        private System.Windows.Forms.TabPage tpVarsCode;
        public ELSAVIAVariablesTextEditor elsaviaVariablesTextEditor;
        private System.Windows.Forms.ToolStripLabel tsslIndex;
        private System.Windows.Forms.ToolStripComboBox cbVectorIndex;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox tstbMultipleValuesName;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox tstbMultipleValuesDefine;
    }
}
