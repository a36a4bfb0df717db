/*
 * Shows search results in a docked list and passes a double-clicked result to an external
 * provider. AddReference and Clear can be called from any thread: off the UI thread each one posts
 * itself back with BeginInvoke and returns at once. A double-click resolves the selected item's
 * reference and hands it to the provider's SelectFindData. It does nothing when no provider is
 * set, nothing is selected, or the item holds no reference.
 */
using System.ComponentModel;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Finder;
using LORDEZO.Core.Panels;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services.Help;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Forms.Controls;
using WeifenLuo.WinFormsUI.Docking;

namespace LORDEZO.Forms.Panels
{
    /// <summary>
    /// Pannello cerca
    /// </summary>
    public class ELSAVIAFindPanel : ELSAVIAToolPanel, IVTBFindProvider
    {
        /// <summary>
        /// Set from outside through Provider; while it is null, double-clicks are ignored.
        /// </summary>
        IVTBFindListProvider _provider;
        private IContainer components;
        private ELSAVIAFindList elsaviaFindList;

        /// <summary>
        /// Costruttore
        /// </summary>
        public ELSAVIAFindPanel()
        {
            InitializeComponent();

            //Titolo del pannello
            this.TabText = "@_Cerca";
        }

        /// <summary>
        /// Provider esterno
        /// </summary>
        public IVTBFindListProvider Provider
        {
            get { return _provider; }
            set { _provider = value; }
        }

        /// <summary>
        /// Aggiunge una referenza alla lista dei risultati
        /// </summary>
        /// <param name="re">Referenza</param>
        public void AddReference(ELSAVIAReference re)
        {
            //Gestione cross-threading
            if (!InvokeRequired)
                elsaviaFindList.AddReference(re);
            else
                BeginInvoke(new AddReferenceDelegate(AddReference), re);
        }

        /// <summary>
        /// Lets AddReference post itself, with the same reference, onto the UI thread; the caller
        /// does not wait for the item to appear.
        /// </summary>
        protected delegate void AddReferenceDelegate(ELSAVIAReference re2);

        /// <summary>
        /// Cancella tutti i risultati
        /// </summary>
        public void Clear()
        {
            //Gestione cross-threading
            if (!InvokeRequired)
                elsaviaFindList.Items.Clear();
            else
                BeginInvoke(new MethodInvoker(Clear));
        }

        /// <summary>
        /// Aggiorna il titolo
        /// </summary>
        protected override void UpdateTitle()
        {
            // The design-time "@_Cerca" text is only the lookup key and is replaced here by the
            // localized string.
            this.Text = _locale["@_Cerca"];
            this.TabText = _locale["@_Cerca"];
        }

        /// <summary>
        /// Richiede l'help specifico
        /// </summary>
        public override ELSAVIAHelpReference GetRequestedHelpText()
        {
            return new ELSAVIAHelpReference("find_panel");
        }

        private void elsaviaFindList_DoubleClick(object sender, System.EventArgs e)
        {
            if (Provider == null)
                return;

            ListViewItem item = elsaviaFindList.SelectedItem;
            if (item == null) return;
            // The as-cast turns a null or non-reference Tag into null, so such rows are skipped.
            ELSAVIAReference reference = item.Tag as ELSAVIAReference;
            if (reference == null)
                return;

            // Resolved without a project, unlike the error panel, so the path must be resolvable
            // from the reference alone.
            ELSAVIAReference re = ELSAVIAPathObjectSplitter.SplitPath(reference, (ELSAVIAProjectManager)null);
            if (re == null)
                return;

            Provider.SelectFindData(re);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// ShowHint docks the panel at the bottom in auto-hide by default; the titles stay as
        /// untranslated keys until UpdateTitle runs.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ELSAVIAFindPanel));
            this.elsaviaFindList = new ELSAVIAFindList();
            this.SuspendLayout();
            // 
            // elsaviaFindList
            // 
            this.elsaviaFindList.Dock = DockStyle.Fill;
            this.elsaviaFindList.FullRowSelect = true;
            this.elsaviaFindList.GridLines = true;
            this.elsaviaFindList.HideSelection = false;
            this.elsaviaFindList.Location = new System.Drawing.Point(0, 0);
            this.elsaviaFindList.MultiSelect = false;
            this.elsaviaFindList.Name = "elsaviaFindList";
            this.elsaviaFindList.Size = new System.Drawing.Size(284, 264);
            this.elsaviaFindList.TabIndex = 0;
            this.elsaviaFindList.UseCompatibleStateImageBehavior = false;
            this.elsaviaFindList.View = View.Details;
            this.elsaviaFindList.DoubleClick += new System.EventHandler(this.elsaviaFindList_DoubleClick);
            // 
            // ELSAVIAFindPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.Controls.Add(this.elsaviaFindList);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "ELSAVIAFindPanel";
            this.ShowHint = DockState.DockBottomAutoHide;
            this.TabText = "@_Cerca";
            this.Text = "@_Cerca";
            this.ResumeLayout(false);
        }
    }
}
