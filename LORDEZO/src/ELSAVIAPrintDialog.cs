/*
 * Shows a modal dialog where the user picks a printer, adjusts page settings and chooses which
 * parts of a project to print from a checkbox tree. The constructor fills the printer list and
 * builds the tree. Each tagged node's object is queued in one shared ELSAVIAPrinterManager, which
 * also holds the page settings used for every print. Checking or unchecking a node cascades to its
 * children and adds or removes their tags from that manager. OK prints everything still queued,
 * while the selection buttons preview or print only the highlighted node's object.
 */
using ValmeTix.Data;
using Velrazo.Globalization;
using LORDEZO.Core.Project;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.ComponentModel;
using LORDEZO.Core.Services;
using LORDEZO.Forms.Printing;

namespace LORDEZO
{
  public class ELSAVIAPrintDialog : Form
  {
    private IContainer components;
    private LocaleMng localeMng;
    private Button btnOk;
    private Button btnCancel;
    private Label label1;
    private ComboBox cbPrinters;
    private Button btnPrinterSettings;
    private Label label2;
    private TreeView tvPrintingDoc;
    private Button btnPreviewSelection;
    private Button btnPrintSelection;
    private ELSAVIAProjectManager _prj;
    private PrinterSettings _prnSettings;
    /// <summary>
    /// Holds both the queue of objects to print and the PageSettings, including the printer name,
    /// that the combo box and page setup dialog write into.
    /// </summary>
    private ELSAVIAPrinterManager _objectsToPrint = new ELSAVIAPrinterManager();
    private TreeNode _rootNode;
    /// <summary>
    /// True while the tree is being built, so AfterCheck events raised by setting Checked on new
    /// nodes do not run the cascade; those objects are queued directly instead.
    /// </summary>
    private bool _initTree;

    public ELSAVIAPrintDialog(ELSAVIAProjectManager prj)
    {
      this.InitializeComponent();
      this._prj = prj;
      this.PopulatePrintersList();
      this.PopulateDocumentsTree();
      // Replaces the service-wide printing provider each time the dialog is constructed, with no
      // POU attached.
      ELSAVIAServiceManager.PrintingProvider = (Core.Services.Printing.IVTBDocumentPrinting) new VTBPOUDocumentPrint((ValmeTixPOU) null);
    }

    private void PopulatePrintersList()
    {
      foreach (string installedPrinter in PrinterSettings.InstalledPrinters)
        this.cbPrinters.Items.Add((object) installedPrinter);
      // A fresh PrinterSettings carries the system default printer's name, so the combo starts on
      // that printer and the manager's page settings target it.
      this._prnSettings = new PrinterSettings();
      this.cbPrinters.SelectedItem = (object) this._prnSettings.PrinterName;
      this._objectsToPrint.PageSettings.PrinterSettings.PrinterName = this._prnSettings.PrinterName;
    }

    private void PopulateDocumentsTree()
    {
      // Without a project the tree stays empty and nothing is queued.
      if (this._prj == null)
        return;
      this._initTree = true;
      this._objectsToPrint.Clear();
      this.tvPrintingDoc.Nodes.Clear();
      this._rootNode = this.tvPrintingDoc.Nodes.Add(ELSAVIAServiceManager.LocaleService["@_Progetto"]);
      this._rootNode.Checked = true;
      TreeNode node = (TreeNode) null;
      TreeNode treeNode1 = this._rootNode.Nodes.Add("Codice");
      treeNode1.Checked = true;
      // One child per POU document, tagged with the document itself and queued as it is created.
      foreach (ValmeTixPOU pouDocument in this._prj.POUDocuments)
      {
        node = treeNode1.Nodes.Add(pouDocument.Name);
        node.Checked = true;
        node.Tag = (object) pouDocument;
        this._objectsToPrint.Add(node.Tag);
      }
      TreeNode treeNode2 = this._rootNode.Nodes.Add(ELSAVIAServiceManager.LocaleService["@_Oggetti"]);
      treeNode2.Checked = true;
      // The Variables group is tagged with the VariablesManager, and each of its five children
      // with one variable collection, so the manager and every collection are queued as separate
      // entries.
      treeNode2.Tag = (object) this._prj.TargetObjectsManager;
      this._objectsToPrint.Add(treeNode2.Tag);
      TreeNode treeNode3 = this._rootNode.Nodes.Add(ELSAVIAServiceManager.LocaleService["@_Variabili"]);
      treeNode3.Checked = true;
      treeNode3.Tag = (object) this._prj.VariablesManager;
      this._objectsToPrint.Add(treeNode3.Tag);
      node = treeNode3.Nodes.Add(ELSAVIAServiceManager.LocaleService["@_Globali"]);
      node.Checked = true;
      node.Tag = (object) this._prj.VariablesManager.Variables;
      this._objectsToPrint.Add(node.Tag);
      node = treeNode3.Nodes.Add(ELSAVIAServiceManager.LocaleService["@_Bits"]);
      node.Checked = true;
      node.Tag = (object) this._prj.VariablesManager.BitVariables;
      this._objectsToPrint.Add(node.Tag);
      node = treeNode3.Nodes.Add(ELSAVIAServiceManager.LocaleService["@_Define"]);
      node.Checked = true;
      node.Tag = (object) this._prj.VariablesManager.DefineVariables;
      this._objectsToPrint.Add(node.Tag);
      node = treeNode3.Nodes.Add(ELSAVIAServiceManager.LocaleService["@_Static"]);
      node.Checked = true;
      node.Tag = (object) this._prj.VariablesManager.StaticVariables;
      this._objectsToPrint.Add(node.Tag);
      node = treeNode3.Nodes.Add(ELSAVIAServiceManager.LocaleService["@_Fixed"]);
      node.Checked = true;
      node.Tag = (object) this._prj.VariablesManager.FixedVariables;
      this._objectsToPrint.Add(node.Tag);
      TreeNode treeNode4 = this._rootNode.Nodes.Add(ELSAVIAServiceManager.LocaleService["@_Strutture"]);
      treeNode4.Checked = true;
      treeNode4.Tag = (object) this._prj.StructuresManager;
      this._objectsToPrint.Add(treeNode4.Tag);
      TreeNode treeNode5 = this._rootNode.Nodes.Add(ELSAVIAServiceManager.LocaleService["@_Configurazione HW"]);
      treeNode5.Checked = true;
      treeNode5.Tag = (object) this._prj.HWManager;
      this._objectsToPrint.Add(treeNode5.Tag);
      TreeNode treeNode6 = this._rootNode.Nodes.Add(ELSAVIAServiceManager.LocaleService["@_Impostazioni"]);
      treeNode6.Checked = true;
      treeNode6.Tag = (object) this._prj.ProjectSettings;
      this._objectsToPrint.Add(treeNode6.Tag);
      // Cleared before ExpandAll, so later check changes made by the user go through the cascade.
      this._initTree = false;
      this.tvPrintingDoc.ExpandAll();
    }

    private void btnPrinterSettings_Click(object sender, EventArgs e)
    {
      PageSetupDialog pageSetupDialog = new PageSetupDialog();
      pageSetupDialog.PageSettings = this._objectsToPrint.PageSettings;
      if (pageSetupDialog.ShowDialog() != DialogResult.OK)
        return;
      this._objectsToPrint.PageSettings = pageSetupDialog.PageSettings;
    }

    private void tvPrintingDoc_AfterCheck(object sender, TreeViewEventArgs e)
    {
      if (this._initTree)
        return;
      this.SelectDocumentsToPrint(e.Node);
    }

    /// <summary>
    /// The recursion copies a node's checked state down to every descendant. Setting a child's
    /// Checked also raises AfterCheck for that child, so it may be visited twice; the Contains
    /// guards make the repeat a no-op. For example, unchecking Variables unchecks Globali through
    /// Fixed and removes the manager plus five collections.
    /// </summary>
    protected void SelectDocumentsToPrint(TreeNode node)
    {
      TreeNodeCollection nodes = node.Nodes;
      if (nodes.Count > 0)
      {
        foreach (TreeNode node1 in nodes)
        {
          node1.Checked = node.Checked;
          this.SelectDocumentsToPrint(node1);
        }
      }
      if (!node.Checked)
      {
        if (!this._objectsToPrint.Contains(node.Tag))
          return;
        this._objectsToPrint.Remove(node.Tag);
      }
      else
      {
        if (this._objectsToPrint.Contains(node.Tag))
          return;
        this._objectsToPrint.Add(node.Tag);
      }
    }

    /// <summary>
    /// Previews the highlighted node's object whether or not its box is checked. Group nodes
    /// without a Tag, such as the root, are ignored.
    /// </summary>
    private void btnPreviewSelection_Click(object sender, EventArgs e)
    {
      TreeNode selectedNode = this.tvPrintingDoc.SelectedNode;
      if (selectedNode == null)
        return;
      if (selectedNode.Tag == null)
        return;
      this._objectsToPrint.PrintPreviewObject(selectedNode.Tag);
    }

    private void btnPrintSelection_Click(object sender, EventArgs e)
    {
      TreeNode selectedNode = this.tvPrintingDoc.SelectedNode;
      if (selectedNode == null)
        return;
      if (selectedNode.Tag == null)
        return;
      this._objectsToPrint.PrintObject(selectedNode.Tag);
    }

    /// <summary>
    /// Prints every object still queued. The Cancel button closes the form through its DialogResult
    /// without printing.
    /// </summary>
    private void btnOk_Click(object sender, EventArgs e)
    {
      this._objectsToPrint.PrintAllObjects();
      this.Close();
    }

    private void cbPrinters_SelectedIndexChanged(object sender, EventArgs e)
    {
      this._objectsToPrint.PageSettings.PrinterSettings.PrinterName = this.cbPrinters.SelectedItem.ToString();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.localeMng = new LocaleMng();
      this.btnCancel = new Button();
      this.btnOk = new Button();
      this.cbPrinters = new ComboBox();
      this.label1 = new Label();
      this.btnPrinterSettings = new Button();
      this.tvPrintingDoc = new TreeView();
      this.label2 = new Label();
      this.btnPreviewSelection = new Button();
      this.btnPrintSelection = new Button();
      this.SuspendLayout();
      this.localeMng.Form = (Control) this;
      this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnCancel.DialogResult = DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(279, 342);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 6;
      this.btnCancel.Text = "@_Annulla";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnOk.Location = new System.Drawing.Point(198, 342);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 23);
      this.btnOk.TabIndex = 5;
      this.btnOk.Text = "@_Ok";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new EventHandler(this.btnOk_Click);
      this.cbPrinters.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.cbPrinters.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cbPrinters.FormattingEnabled = true;
      this.cbPrinters.Location = new System.Drawing.Point(12, 27);
      this.cbPrinters.Name = "cbPrinters";
      this.cbPrinters.Size = new System.Drawing.Size(342, 21);
      this.cbPrinters.TabIndex = 0;
      this.cbPrinters.SelectedIndexChanged += new EventHandler(this.cbPrinters_SelectedIndexChanged);
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 11);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(131, 13);
      this.label1.TabIndex = 3;
      this.label1.Text = "@_Selezionare stampante";
      this.btnPrinterSettings.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnPrinterSettings.Location = new System.Drawing.Point(258, 84);
      this.btnPrinterSettings.Name = "btnPrinterSettings";
      this.btnPrinterSettings.Size = new System.Drawing.Size(96, 43);
      this.btnPrinterSettings.TabIndex = 2;
      this.btnPrinterSettings.Text = "@_Impostazioni di pagina";
      this.btnPrinterSettings.UseVisualStyleBackColor = true;
      this.btnPrinterSettings.Click += new EventHandler(this.btnPrinterSettings_Click);
      this.tvPrintingDoc.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.tvPrintingDoc.CheckBoxes = true;
      this.tvPrintingDoc.Location = new System.Drawing.Point(12, 84);
      this.tvPrintingDoc.Name = "tvPrintingDoc";
      this.tvPrintingDoc.Size = new System.Drawing.Size(240, 240);
      this.tvPrintingDoc.TabIndex = 1;
      this.tvPrintingDoc.AfterCheck += new TreeViewEventHandler(this.tvPrintingDoc_AfterCheck);
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(12, 68);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(136, 13);
      this.label2.TabIndex = 6;
      this.label2.Text = "@_Documenti da stampare";
      this.btnPreviewSelection.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnPreviewSelection.Location = new System.Drawing.Point(258, 144);
      this.btnPreviewSelection.Name = "btnPreviewSelection";
      this.btnPreviewSelection.Size = new System.Drawing.Size(96, 35);
      this.btnPreviewSelection.TabIndex = 3;
      this.btnPreviewSelection.Text = "@_Anteprima selezione";
      this.btnPreviewSelection.UseVisualStyleBackColor = true;
      this.btnPreviewSelection.Click += new EventHandler(this.btnPreviewSelection_Click);
      this.btnPrintSelection.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnPrintSelection.Location = new System.Drawing.Point(259, 185);
      this.btnPrintSelection.Name = "btnPrintSelection";
      this.btnPrintSelection.Size = new System.Drawing.Size(96, 35);
      this.btnPrintSelection.TabIndex = 4;
      this.btnPrintSelection.Text = "@_Stampa selezione";
      this.btnPrintSelection.UseVisualStyleBackColor = true;
      this.btnPrintSelection.Click += new EventHandler(this.btnPrintSelection_Click);
      this.AcceptButton = (IButtonControl) this.btnOk;
      this.AutoScaleMode = AutoScaleMode.None;
      this.CancelButton = (IButtonControl) this.btnCancel;
      this.ClientSize = new System.Drawing.Size(366, 377);
      this.Controls.Add((Control) this.btnPrintSelection);
      this.Controls.Add((Control) this.btnPreviewSelection);
      this.Controls.Add((Control) this.label2);
      this.Controls.Add((Control) this.tvPrintingDoc);
      this.Controls.Add((Control) this.btnPrinterSettings);
      this.Controls.Add((Control) this.label1);
      this.Controls.Add((Control) this.cbPrinters);
      this.Controls.Add((Control) this.btnOk);
      this.Controls.Add((Control) this.btnCancel);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ELSAVIAPrintDialog";
      this.ShowIcon = false;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "@_Stampa progetto";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
