/*
 * Hosts an editor for a DataExporterDB. A tab control lists the records and a PropertyGrid edits
 * the selected one, and each edit is passed back to the tab control. The toolbar record buttons
 * and the Project property gate all editing. Each export menu item carries its ExporterType in
 * Tag, and ExportAll writes everything into a folder next to the project file. An Application.Idle
 * handler enables the export drop-down only while a project is assigned, so Project must be set
 * before loading or exporting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Velrazo.Core.Globalization;
using LORDEZO.Core.Project;
using LORDEZO.DataExporter.Exporters;
using LORDEZO.DataExporter.UI;

namespace LORDEZO.DataExporter
{
    public class DataExporterCtrl : System.Windows.Forms.UserControl
    {
		/// <summary>
		/// The single store for the control's lifetime, shared by reference with tcMain; LoadFile
		/// reloads into this same instance.
		/// </summary>
		private DataExporterDB _db;
		#region ------------ Proprietà
		protected ELSAVIAProjectManager _project;

		#endregion


		#region ------------ Designer code
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip mainToolStrip;
		private System.Windows.Forms.ToolStripButton tsbtnAddRecord;
		private System.Windows.Forms.ToolStripButton tsbtnRemoveRecord;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton tsbtnImportRecords;
		private LORDEZO.DataExporter.UI.DataExporterTabControl tcMain;
		private System.Windows.Forms.PropertyGrid pgData;
		private ToolStripDropDownButton tsbtnExportType;
		private ToolStripMenuItem tsmiExportTarget;
		private ToolStripMenuItem tsmiExportHTML;
		private ToolStripMenuItem tsmiExportText;
		private ToolStripMenuItem tsmiExportExcel;
		#endregion

		public DataExporterCtrl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

			// This must come after InitializeComponent, because the designer code sets tcMain.DB
			// to null.
			_db = new DataExporterDB();
			tcMain.DB = _db;
            Application.Idle += new EventHandler(Application_Idle);

            // The click handlers unbox these Tags back to ExporterType, so a menu item left
            // without a Tag would throw on click.
            tsmiExportHTML.Tag = ExporterType.HTML;
            tsmiExportTarget.Tag = ExporterType.TargetFile;
            tsmiExportText.Tag = ExporterType.TextFile;
            tsmiExportExcel.Tag = ExporterType.SpreadsheetFile;
        }

		/// <summary>
		/// Runs each time the message queue empties. The first exception unsubscribes the handler,
		/// which works because delegates with the same target and method compare equal, and stops
		/// further enable updates.
		/// </summary>
		private void Application_Idle(object sender, System.EventArgs e)
		{
			try
			{
                bool anyP = _project != null;
                tsbtnExportType.Enabled = anyP;
			}
			catch
			{
				Application.Idle -= new System.EventHandler(Application_Idle);
			}
		}

		#region ------------ Funzioni pubbliche

        public ELSAVIAProjectManager Project
        {
            get { return _project; }
            set { _project = value; }
        }

		public void ExecCommand(int id, object par0)
		{
			switch (id)
			{
				case 10://Save
					SaveFile(_db.Filename);
					break;
			}
		}

		/// <summary>
		/// Only the file name is kept and re-rooted in the project folder. For example,
		/// "D:\Old\data.xml" with ProjectPath "C:\Work" reads "C:\Work\data.xml". Without a
		/// project, it returns false and leaves _db untouched.
		/// </summary>
		public bool LoadFile(string filename)
		{
            if (_project == null)
                return false;

            string newPath= Path.Combine(_project.ProjectPath, Path.GetFileName(filename));
            bool bRes= _db.LoadFromFile(newPath);
			// Assigning DB again makes the tab control rebind to the reloaded content.
			tcMain.DB = _db;

            return bRes;
        }

		public bool SaveFile(string filename)
		{
			// Aggiorna il file settaggi
            return _db.SaveToFile(_db.Filename);
        }

		#endregion


		#region ------------ Handlers dei comandi
		/// <summary>
		/// Like the add and remove handlers, this does nothing when no project is assigned, even
		/// though these buttons stay enabled.
		/// </summary>
		private void tsbtnImportRecords_Click(object sender, System.EventArgs e)
		{
            if (Project == null) return;
			tcMain.ImportRecords();
		}

		private void tsbtnAddRecord_Click(object sender, System.EventArgs e)
		{
            if (Project == null) return;
			tcMain.AddRecord();
		}

		private void tsbtnRemoveRecord_Click(object sender, System.EventArgs e)
		{
            if (Project == null) return;
			tcMain.DelRecord();
		}
		#endregion

		#region ------------ Handlers dei controlli
		/// <summary>
		/// Whatever the tab control reports is shown in the grid, and grid edits come back through
		/// pgData_PropertyValueChanged.
		/// </summary>
		private void tcMain_ItemSelected(object sender, object data)
		{
			pgData.SelectedObject= data;
		}

		/// <summary>
		/// After each property change, the whole selected object, not just the changed property, is
		/// handed to UpdateRecord.
		/// </summary>
		private void pgData_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
            if (Project == null) return;
			tcMain.UpdateRecord(pgData.SelectedObject);
		}
		#endregion

        #region ------------ Handlers di exportazione

        private void tsmiExportTarget_Click(object sender, System.EventArgs e)
        {
            ExporterType typ = (ExporterType)tsmiExportTarget.Tag;
            ExportAll(typ);
        }

        private void tsmiExportHTML_Click(object sender, System.EventArgs e)
        {
            ExporterType typ = (ExporterType)tsmiExportHTML.Tag;
            ExportAll(typ);
        }

        private void tsmiExportText_Click(object sender, System.EventArgs e)
        {
            ExporterType typ = (ExporterType)tsmiExportText.Tag;
            ExportAll(typ);
        }

        private void tsmiExportExcel_Click(object sender, System.EventArgs e)
        {
            ExporterType typ = (ExporterType)tsmiExportExcel.Tag;
            ExportAll(typ);
        }

        /// <summary>
        /// An exporter type the factory doesn't support returns null, and the export is skipped
        /// with no message. Otherwise, the exporter's bool result chooses between the localized
        /// error and success boxes.
        /// </summary>
        private void ExportAll(ExporterType typ)
        {
            var exporter = DataExporterFactory.CreateExporter(typ);
            if (exporter == null) return;

            string fname = Project.ProjectFile;
            // Exports go to a folder named after the project file, beside it, e.g.
            // "C:\Work\Plant.elsavia" gives "C:\Work\Plant".
            string dirname = Path.Combine(Path.GetDirectoryName(fname),
                                          Path.GetFileNameWithoutExtension(fname));

            if (!exporter.ExportAll(dirname, _db))
            {
				MessageBox.Show(Locale.Instance["@_Errore nell'esportazione dei dati"], Locale.Instance["@_Esportazione dati"],
								MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
			else
			{
				MessageBox.Show(Locale.Instance["@_Esportazione dei dati eseguita con successo"], Locale.Instance["@_Esportazione dati"],
								MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
        }


        #endregion
        #region ------------ Metodi di utilità
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion


		#region ------------ Initialize designer
		/// <summary>
		/// Lays out the toolbar on top, the tab control on the left at 216 pixels wide, and the
		/// grid to its right, anchored so it grows with the control.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(DataExporterCtrl));
			this.mainToolStrip = new ToolStrip();
			this.tsbtnImportRecords = new System.Windows.Forms.ToolStripButton();
			this.tsbtnAddRecord = new System.Windows.Forms.ToolStripButton();
			this.tsbtnRemoveRecord = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbtnExportType = new System.Windows.Forms.ToolStripDropDownButton();
			this.tsmiExportTarget = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiExportHTML = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiExportText = new System.Windows.Forms.ToolStripMenuItem();
			this.pgData = new System.Windows.Forms.PropertyGrid();
			this.tcMain = new LORDEZO.DataExporter.UI.DataExporterTabControl();
			this.tsmiExportExcel = new System.Windows.Forms.ToolStripMenuItem();
			this.mainToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainToolStrip
			// 
			this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnImportRecords,
            this.tsbtnAddRecord,
            this.tsbtnRemoveRecord,
            this.toolStripSeparator2,
            this.tsbtnExportType});
			this.mainToolStrip.Location = new System.Drawing.Point(0, 0);
			this.mainToolStrip.Name = "mainToolStrip";
			this.mainToolStrip.Size = new System.Drawing.Size(548, 25);
			this.mainToolStrip.TabIndex = 0;
			this.mainToolStrip.Text = "toolStrip1";
			// 
			// tsbtnImportRecords
			// 
			this.tsbtnImportRecords.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbtnImportRecords.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnImportRecords.Image")));
			this.tsbtnImportRecords.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnImportRecords.Name = "tsbtnImportRecords";
			this.tsbtnImportRecords.Size = new System.Drawing.Size(23, 22);
			this.tsbtnImportRecords.Text = "@_Importa records";
			this.tsbtnImportRecords.Click += new System.EventHandler(this.tsbtnImportRecords_Click);
			// 
			// tsbtnAddRecord
			// 
			this.tsbtnAddRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbtnAddRecord.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnAddRecord.Image")));
			this.tsbtnAddRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnAddRecord.Name = "tsbtnAddRecord";
			this.tsbtnAddRecord.Size = new System.Drawing.Size(23, 22);
			this.tsbtnAddRecord.Text = "@_Aggiungi record";
			this.tsbtnAddRecord.Click += new System.EventHandler(this.tsbtnAddRecord_Click);
			// 
			// tsbtnRemoveRecord
			// 
			this.tsbtnRemoveRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbtnRemoveRecord.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnRemoveRecord.Image")));
			this.tsbtnRemoveRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnRemoveRecord.Name = "tsbtnRemoveRecord";
			this.tsbtnRemoveRecord.Size = new System.Drawing.Size(23, 22);
			this.tsbtnRemoveRecord.Text = "@_Rimuovi record";
			this.tsbtnRemoveRecord.Click += new System.EventHandler(this.tsbtnRemoveRecord_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbtnExportType
			// 
			this.tsbtnExportType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiExportTarget,
            this.tsmiExportHTML,
            this.tsmiExportText,
            this.tsmiExportExcel});
			this.tsbtnExportType.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnExportType.Image")));
			this.tsbtnExportType.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnExportType.Name = "tsbtnExportType";
			this.tsbtnExportType.Size = new System.Drawing.Size(146, 22);
			this.tsbtnExportType.Text = "@_Tipo esportazione";
			this.tsbtnExportType.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			// 
			// tsmiExportTarget
			// 
			this.tsmiExportTarget.Name = "tsmiExportTarget";
			this.tsmiExportTarget.Size = new System.Drawing.Size(152, 22);
			this.tsmiExportTarget.Text = "Target file";
			this.tsmiExportTarget.Click += new System.EventHandler(this.tsmiExportTarget_Click);
			// 
			// tsmiExportHTML
			// 
			this.tsmiExportHTML.Name = "tsmiExportHTML";
			this.tsmiExportHTML.Size = new System.Drawing.Size(152, 22);
			this.tsmiExportHTML.Text = "HTML";
			this.tsmiExportHTML.Click += new System.EventHandler(this.tsmiExportHTML_Click);
			// 
			// tsmiExportText
			// 
			this.tsmiExportText.Name = "tsmiExportText";
			this.tsmiExportText.Size = new System.Drawing.Size(152, 22);
			this.tsmiExportText.Text = "Text fle";
			this.tsmiExportText.Click += new System.EventHandler(this.tsmiExportText_Click);
			// 
			// tcMain
			// 
			this.tcMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tcMain.DB = null;
			this.tcMain.Location = new System.Drawing.Point(3, 28);
			this.tcMain.Name = "tcMain";
			this.tcMain.SelectedIndex = 0;
			this.tcMain.Size = new System.Drawing.Size(216, 358);
			this.tcMain.TabIndex = 1;
			this.tcMain.ItemSelected += new LORDEZO.DataExporter.ItemSelected(this.tcMain_ItemSelected);
			// 
			// pgData
			// 
			this.pgData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pgData.Location = new System.Drawing.Point(225, 28);
			this.pgData.Name = "pgData";
			this.pgData.Size = new System.Drawing.Size(323, 358);
			this.pgData.TabIndex = 2;
			this.pgData.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgData_PropertyValueChanged);
			// 
			// tsmiExportExcel
			// 
			this.tsmiExportExcel.Name = "tsmiExportExcel";
			this.tsmiExportExcel.Size = new System.Drawing.Size(152, 22);
			this.tsmiExportExcel.Text = "Excel file";
			this.tsmiExportExcel.Click += new System.EventHandler(this.tsmiExportExcel_Click);
			// 
			// DataExporterCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.pgData);
			this.Controls.Add(this.tcMain);
			this.Controls.Add(this.mainToolStrip);
			this.Name = "DataExporterCtrl";
			this.Size = new System.Drawing.Size(548, 389);
			this.mainToolStrip.ResumeLayout(false);
			this.mainToolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}        
		#endregion        
    }
}
