/*
 * A WinForms control that shows a toolbar, one row of timing labels and a list of debug variables
 * fed by the project's debugger. A 200 ms timer, created on the first invalidation, refreshes the
 * list values and the four timing labels on each tick while the read flag is set. The flag is
 * shared by ToggleRead, StartRead, StopRead and the tick handler, which also copies it to the
 * suspend button. The Project property passes straight through to the list view, so the control
 * keeps no project reference of its own. Toolbar handlers change the variable list, open the log
 * and target dialogs, and flip the shared hexadecimal display flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LORDEZO.Core.Project;
using LORDEZO.Debugger;
using LORDEZO.Forms;

namespace LORDEZO.DebuggerView.Controls
{
    /// <summary>Controllo che visualizza le variabili in debug.</summary>
    public class DebuggerCtrl : UserControl
    {
        /// <summary>
        /// Null until the first OnInvalidated, so StartRead and StopRead depend on that call having
        /// happened.
        /// </summary>
        private Timer _tmrUpd;
        /// <summary>
        /// Read flag: StartRead sets it, StopRead clears it and ToggleRead flips it; only the tick
        /// handler reads it.
        /// </summary>
        private bool _fEnableRead;
        /// <summary>
        /// Also owns the update timer, so disposing this container releases the timer with the
        /// designer components.
        /// </summary>
        private IContainer components = null;
        private ToolStrip tsDebug;
        private ToolStripButton tsbtnAddVariable;
        private ToolStripButton tsbtnDelVariable;
        private ToolStripButton tsbtnClearVariables;
        private ToolStripButton tsbtnSuspendReadData;
        private ToolStripSeparator toolStripSeparator2;
        private TableLayoutPanel pnData;
        private Label lbTmPerc;
        private Label label7;
        private Label lbTm;
        private Label label5;
        private Label lbTpPerc;
        private Label label3;
        private Label lbTp;
        private Label label1;
        private DebuggerListView dbgListView;
        private ToolStripButton tsbtnLoadLastData;
        private ToolStripButton tsbtnLogData;
        private ToolStripButton tsbtnHwVersion;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsbtnShowHex;

        /// <summary>Gestore del progetto corrente.</summary>
        public ELSAVIAProjectManager Project
        {
            // There is no backing field; the designer sets the list view's project to null, so the
            // handlers that reach the debugger check it for null first.
            get => dbgListView.Project;
            set => dbgListView.Project = value;
        }

        /// <summary>Costruttore standard.</summary>
        public DebuggerCtrl() => InitializeComponent();

        /// <summary>Evento secondario.</summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            // Column refresh runs on every invalidation, before the timer is set up.
            dbgListView.UpdateColumns();
            // The timer is created only on the first invalidation, so StartRead and StopRead throw
            // if they are called before the control has been invalidated once.
            if (_tmrUpd == null)
            {
                // Passing components ties the timer's lifetime to this control's Dispose.
                _tmrUpd = new Timer(components)
                {
                    Interval = 200
                 };
                // The handler is attached inside the null check, so repeated invalidations never
                // add a second Tick handler.
                _tmrUpd.Tick += _tmrUpd_Tick;
            }
            // Every invalidation turns reading back on, so a pause set from the toolbar lasts only
            // until the next Invalidate.
            StartRead();
        }

        /// <summary>Attiva/Sospende la lettura dei dati.</summary>
        public void ToggleRead()
        {
            // Only the flag changes; the timer keeps ticking, and the button shows the new state
            // on the next tick.
            if (!_fEnableRead) _fEnableRead = true;
            else _fEnableRead = false;
        }

        /// <summary>Riattiva la lettura dei dati.</summary>
        public void StartRead()
        {
            _tmrUpd.Start();
            _fEnableRead = true;
        }

        /// <summary>Sospende la lettura dei dati.</summary>
        public void StopRead()
        {
            // With the timer stopped no ticks run, so the suspend button stops following the flag,
            // and ToggleRead alone cannot resume reading until StartRead starts the timer again.
            _tmrUpd.Stop();
            _fEnableRead = false;
        }

        /// <summary>Evento di temporizzazione.</summary>
        private void _tmrUpd_Tick(object sender, EventArgs e)
        {
            // Stopping first and starting last makes the 200 ms interval count from the end of
            // each update. If an update throws, the timer stays stopped.
            _tmrUpd.Stop();
            // Checked means reading is active. The button is updated here on every tick, even
            // while paused, so it follows ToggleRead, StartRead and StopRead.
            tsbtnSuspendReadData.Checked = _fEnableRead;
            if (_fEnableRead)
            {
                // List values are refreshed before the timing labels, both on the UI thread that
                // runs the tick.
                dbgListView.UpdateItemValues();
                UpdateTimes();
            }
            // Restarting here resets the countdown, so the next tick comes 200 ms after this
            // update ends.
            _tmrUpd.Start();
        }

        /// <summary>Aggiorna il tempi di esecuzione del ciclo e 
        ///   del tempo di microciclo.</summary>
        private void UpdateTimes()
        {
            // Without a project or debugger the labels keep their last text, which starts as "0".
            if (Project == null) return;
            if (Project.Debugger == null) return;
            // Values are shown exactly as the debugger returns them; no formatting or percentage
            // sign is added here.
            string strTm = Project.Debugger.GetVariableValue(ELSAVIADebuggerSysVariable.TpMax);
            // Tp takes the TpMax and TpUtil values and Tm takes the TmMax and TmUtil values, four
            // debugger reads per active tick; the "%" next to each Util value is a fixed label.
            lbTp.Text = strTm;            

            strTm = Project.Debugger.GetVariableValue(ELSAVIADebuggerSysVariable.TpUtil);
            lbTpPerc.Text = strTm;

            strTm = Project.Debugger.GetVariableValue(ELSAVIADebuggerSysVariable.TmMax);
            lbTm.Text = strTm;

            strTm = Project.Debugger.GetVariableValue(ELSAVIADebuggerSysVariable.TmUtil);
            lbTmPerc.Text = strTm;
        }

        //------------------------------------------------------------------
        // 
        //              Gestori eventi dei pulsanti utenti.
        // 
        //------------------------------------------------------------------
        /// <summary>Aggiunge una variabile da debuggare nella lista.</summary>
        private void tsbtnAddVariable_Click(object sender, EventArgs e)
        {
            ELSAVIAPrjObjectsBrowserForm dlgForm = new ELSAVIAPrjObjectsBrowserForm(Project);
            // Set before ShowDialog so the browser already has this option when it opens.
            dlgForm.GetAllVariables = true;
            if (dlgForm.ShowDialog() != DialogResult.OK) return;
            object objPrj = dlgForm.Value;
            // A confirmed dialog with no selection adds nothing.
            if (objPrj == null) return;
            // The list receives the selected object's ToString text, not the object itself.
            string strVariable = objPrj.ToString();
            // Aggiunge l'item alla lista.
            dbgListView.AddDebugItem(strVariable);
        }

        /// <summary>Elimina le variabili selezionate dalla lista di debug.
        /// </summary>
        private void tsbtnDelVariable_Click(object sender, EventArgs e)
        {
            if (Project == null) return;
            if (Project.Debugger == null) return;
            // The guards require a debugger even though the removal is done by the list view.
            dbgListView.RemoveSelectedItems();
        }

        /// <summary>Svuota la lista di debug.</summary>
        private void tsbtnClearVariables_Click(object sender, EventArgs e)
        {
            if (Project == null) return;
            if (Project.Debugger == null) return;
            // The guards block clearing when no debugger is present, even if the list holds items.
            dbgListView.ClearItems();
        }

        /// <summary>Sospende la lettura dei dati dal target.</summary>
        private void tsbtnSuspendReadData_Click(object sender, EventArgs e) => ToggleRead();

        /// <summary>Avvia la finestra di log dati.</summary>
        private void tsbtnLogData_Click(object sender, EventArgs e)
        {
            if (Project == null) return;
            if (Project.Debugger == null) return;
            LogDataForm dlgLog = new LogDataForm();
            // The dialog receives the debugger before it is shown modally.
            dlgLog.Debugger = Project.Debugger;
            dlgLog.ShowDialog();
        }

        /// <summary>Avvia la finestra di informazioni sul target.</summary>
        private void tsbtnHwVersion_Click(object sender, EventArgs e)
        {
            TargetDataForm dlgTargetData = new TargetDataForm();
            // No null check here: the form gets the project even when it is null.
            dlgTargetData.Project = Project;
            dlgTargetData.ShowDialog();
        }

        /// <summary>Carica nella lista l'ultima lista di variabili caricata.
        /// </summary>
        private void tsbtnLoadLastData_Click(object sender, EventArgs e)
        {
            if (Project == null) return;
            if (Project.Debugger == null) return;
            // The list is rebuilt only when the debugger reports that loading succeeded.
            if (!Project.Debugger.LoadLastData()) return;
            // The list view rebuilds its items from what the debugger has just loaded.
            dbgListView.UpdateItems();
        }

        /// <summary>Attiva/Disattiva la visualizzazione esadecimale dei valori.</summary>
        private void tsbtnShowHex_Click(object sender, EventArgs e)
        {
            // The flag is static on the service, so it applies to every view that reads it. The
            // list is refreshed at once, even while reading is paused.
            ELSAVIADebuggerService.ShowHexadecimalValue = !ELSAVIADebuggerService.ShowHexadecimalValue;
            // The designer never sets Checked, so the button shows the flag's value only after it
            // has been set here.
            tsbtnShowHex.Checked=ELSAVIADebuggerService.ShowHexadecimalValue;
            dbgListView.UpdateItemValues();
        }

        /// <summary>Gestore evento standard.</summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call, not when
            // disposing is false.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// In pnData, columns 0–3 hold the Tp value and its percentage, column 4 is a 20 px gap,
        /// columns 5–8 hold Tm, and the last column takes the remaining width.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DebuggerCtrl));
            tsDebug = new ToolStrip();
            tsbtnAddVariable = new ToolStripButton();
            tsbtnDelVariable = new ToolStripButton();
            tsbtnClearVariables = new ToolStripButton();
            tsbtnLoadLastData = new ToolStripButton();
            tsbtnSuspendReadData = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            tsbtnLogData = new ToolStripButton();
            tsbtnHwVersion = new ToolStripButton();
            toolStripSeparator3 = new ToolStripSeparator();
            tsbtnShowHex = new ToolStripButton();
            pnData = new TableLayoutPanel();
            lbTpPerc = new Label();
            label3 = new Label();
            lbTp = new Label();
            label1 = new Label();
            label5 = new Label();
            lbTm = new Label();
            label7 = new Label();
            lbTmPerc = new Label();
            dbgListView = new DebuggerListView();
            tsDebug.SuspendLayout();
            pnData.SuspendLayout();
            SuspendLayout();
            // 
            // tsDebug
            // 
            tsDebug.Dock = DockStyle.None;
            tsDebug.Items.AddRange(new ToolStripItem[] {
            tsbtnAddVariable,
            tsbtnDelVariable,
            tsbtnClearVariables,
            tsbtnLoadLastData,
            toolStripSeparator2,
            tsbtnLogData,
            tsbtnHwVersion,
            toolStripSeparator3,
            tsbtnSuspendReadData,
            tsbtnShowHex});
            tsDebug.Location = new Point(0, 1);
            tsDebug.Name = "tsDebug";
            tsDebug.Size = new Size(239, 25);
            tsDebug.TabIndex = 0;
            tsDebug.Text = "toolStrip1";
            // 
            // tsbtnAddVariable
            // 
            tsbtnAddVariable.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbtnAddVariable.Image = (Image)resources.GetObject("tsbtnAddVariable.Image");
            tsbtnAddVariable.ImageTransparentColor = Color.Magenta;
            tsbtnAddVariable.Name = "tsbtnAddVariable";
            tsbtnAddVariable.Size = new Size(23, 22);
            tsbtnAddVariable.Text = "@_Aggiungi variabile";
            tsbtnAddVariable.Click += tsbtnAddVariable_Click;
            // 
            // tsbtnDelVariable
            // 
            tsbtnDelVariable.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbtnDelVariable.Image = (Image)resources.GetObject("tsbtnDelVariable.Image");
            tsbtnDelVariable.ImageTransparentColor = Color.Magenta;
            tsbtnDelVariable.Name = "tsbtnDelVariable";
            tsbtnDelVariable.Size = new Size(23, 22);
            tsbtnDelVariable.Text = "@_Elimina variabile selezionata";
            tsbtnDelVariable.Click += tsbtnDelVariable_Click;
            // 
            // tsbtnClearVariables
            // 
            tsbtnClearVariables.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbtnClearVariables.Image = (Image)resources.GetObject("tsbtnClearVariables.Image");
            tsbtnClearVariables.ImageTransparentColor = Color.Magenta;
            tsbtnClearVariables.Name = "tsbtnClearVariables";
            tsbtnClearVariables.Size = new Size(23, 22);
            tsbtnClearVariables.Text = "@_Svuota lista variabili";
            tsbtnClearVariables.Click += tsbtnClearVariables_Click;
            // 
            // tsbtnLoadLastData
            // 
            tsbtnLoadLastData.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbtnLoadLastData.Image = (Image)resources.GetObject("tsbtnLoadLastData.Image");
            tsbtnLoadLastData.ImageTransparentColor = Color.Magenta;
            tsbtnLoadLastData.Name = "tsbtnLoadLastData";
            tsbtnLoadLastData.Size = new Size(23, 22);
            tsbtnLoadLastData.Text = "@_Ultima lista";
            tsbtnLoadLastData.Click += tsbtnLoadLastData_Click;
            // 
            // tsbtnSuspendReadData
            // 
            tsbtnSuspendReadData.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbtnSuspendReadData.Image = (Image)resources.GetObject("tsbtnSuspendReadData.Image");
            tsbtnSuspendReadData.ImageTransparentColor = Color.Magenta;
            tsbtnSuspendReadData.Name = "tsbtnSuspendReadData";
            tsbtnSuspendReadData.Size = new Size(23, 22);
            tsbtnSuspendReadData.Text = "@_Sospendi-Riprendi lettura dati";
            tsbtnSuspendReadData.Click += tsbtnSuspendReadData_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(6, 25);
            // 
            // tsbtnLogData
            // 
            tsbtnLogData.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbtnLogData.Image = (Image)resources.GetObject("tsbtnLogData.Image");
            tsbtnLogData.ImageTransparentColor = Color.Magenta;
            tsbtnLogData.Name = "tsbtnLogData";
            tsbtnLogData.Size = new Size(23, 22);
            tsbtnLogData.Text = "@_Log dati";
            tsbtnLogData.Click += tsbtnLogData_Click;
            // 
            // tsbtnHwVersion
            // 
            tsbtnHwVersion.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbtnHwVersion.Image = (Image)resources.GetObject("tsbtnHwVersion.Image");
            tsbtnHwVersion.ImageTransparentColor = Color.Magenta;
            tsbtnHwVersion.Name = "tsbtnHwVersion";
            tsbtnHwVersion.Size = new Size(23, 22);
            tsbtnHwVersion.Text = "@_Versione hardware";
            tsbtnHwVersion.Click += tsbtnHwVersion_Click;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(6, 25);
            // 
            // tsbtnShowHex
            // 
            tsbtnShowHex.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbtnShowHex.Image = (Image)resources.GetObject("tsbtnShowHex.Image");
            tsbtnShowHex.ImageTransparentColor = Color.Magenta;
            tsbtnShowHex.Name = "tsbtnShowHex";
            tsbtnShowHex.Size = new Size(23, 22);
            tsbtnShowHex.Text = "@_Visualizza esadecimale";
            tsbtnShowHex.Click += tsbtnShowHex_Click;
            // 
            // pnData
            // 
            pnData.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            pnData.ColumnCount = 10;
            pnData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            pnData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
            pnData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            pnData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
            pnData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            pnData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            pnData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
            pnData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            pnData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
            pnData.ColumnStyles.Add(new ColumnStyle());
            pnData.Controls.Add(lbTpPerc, 3, 0);
            pnData.Controls.Add(label3, 2, 0);
            pnData.Controls.Add(lbTp, 1, 0);
            pnData.Controls.Add(label1, 0, 0);
            pnData.Controls.Add(label5, 5, 0);
            pnData.Controls.Add(lbTm, 6, 0);
            pnData.Controls.Add(label7, 7, 0);
            pnData.Controls.Add(lbTmPerc, 8, 0);
            pnData.Location = new Point(0, 29);
            pnData.Name = "pnData";
            pnData.RowCount = 1;
            pnData.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            pnData.Size = new Size(551, 26);
            pnData.TabIndex = 3;
            // 
            // lbTpPerc
            // 
            lbTpPerc.BorderStyle = BorderStyle.FixedSingle;
            lbTpPerc.Dock = DockStyle.Fill;
            lbTpPerc.Location = new Point(113, 3);
            lbTpPerc.Margin = new Padding(3);
            lbTpPerc.Name = "lbTpPerc";
            lbTpPerc.Size = new Size(44, 20);
            lbTpPerc.TabIndex = 3;
            lbTpPerc.Text = "0";
            lbTpPerc.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            label3.Dock = DockStyle.Fill;
            label3.Location = new Point(83, 0);
            label3.Name = "label3";
            label3.Size = new Size(24, 26);
            label3.TabIndex = 2;
            label3.Text = "%";
            label3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbTp
            // 
            lbTp.BorderStyle = BorderStyle.FixedSingle;
            lbTp.Dock = DockStyle.Fill;
            lbTp.Location = new Point(33, 3);
            lbTp.Margin = new Padding(3);
            lbTp.Name = "lbTp";
            lbTp.Size = new Size(44, 20);
            lbTp.TabIndex = 1;
            lbTp.Text = "0";
            lbTp.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            label1.Dock = DockStyle.Fill;
            label1.Location = new Point(3, 0);
            label1.Name = "label1";
            label1.Size = new Size(24, 26);
            label1.TabIndex = 0;
            label1.Text = "Tp";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            label5.Location = new Point(183, 0);
            label5.Name = "label5";
            label5.Size = new Size(24, 26);
            label5.TabIndex = 4;
            label5.Text = "Tm";
            label5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbTm
            // 
            lbTm.BorderStyle = BorderStyle.FixedSingle;
            lbTm.Dock = DockStyle.Fill;
            lbTm.Location = new Point(213, 3);
            lbTm.Margin = new Padding(3);
            lbTm.Name = "lbTm";
            lbTm.Size = new Size(44, 20);
            lbTm.TabIndex = 5;
            lbTm.Text = "0";
            lbTm.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            label7.Location = new Point(263, 0);
            label7.Name = "label7";
            label7.Size = new Size(24, 26);
            label7.TabIndex = 6;
            label7.Text = "%";
            label7.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbTmPerc
            // 
            lbTmPerc.BorderStyle = BorderStyle.FixedSingle;
            lbTmPerc.Dock = DockStyle.Fill;
            lbTmPerc.Location = new Point(293, 3);
            lbTmPerc.Margin = new Padding(3);
            lbTmPerc.Name = "lbTmPerc";
            lbTmPerc.Size = new Size(44, 20);
            lbTmPerc.TabIndex = 7;
            lbTmPerc.Text = "0";
            lbTmPerc.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // dbgListView
            // 
            dbgListView.AllowColumnRisize = true;
            dbgListView.AllowDrop = true;
            dbgListView.AllowSubitemEdit = true;
            dbgListView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            dbgListView.AutoScroll = true;
            dbgListView.AutoScrollMinSize = new Size(0, 22);
            dbgListView.BackColor = Color.White;
            dbgListView.BorderStyle = BorderStyle.FixedSingle;
            dbgListView.CurrEditor = null;
            dbgListView.EditorProvider = null;
            dbgListView.HeaderHeight = 20;
            dbgListView.ImageList = null;
            dbgListView.IsReadOnly = false;
            dbgListView.ItemHeight = 20;
            dbgListView.LinesColor = SystemColors.Control;
            dbgListView.Location = new Point(0, 63);
            dbgListView.Margin = new Padding(1);
            dbgListView.MultipleSelection = false;
            dbgListView.Name = "dbgListView";
            dbgListView.OwnerDraw = true;
            dbgListView.Project = null;
            dbgListView.SendEvents = true;
            dbgListView.ShowLines = true;
            dbgListView.Size = new Size(551, 374);
            dbgListView.TabIndex = 4;
            // 
            // DebuggerCtrl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tsDebug);
            Controls.Add(dbgListView);
            Controls.Add(pnData);
            Name = "DebuggerCtrl";
            Size = new Size(554, 440);
            tsDebug.ResumeLayout(false);
            tsDebug.PerformLayout();
            pnData.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
