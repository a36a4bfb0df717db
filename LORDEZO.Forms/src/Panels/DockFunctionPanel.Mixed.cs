/*
 * Shows the functions of the current project in a single list view that fills a dockable tool
 * panel. Assigning Project detaches this panel's handlers from the previous project manager, hands
 * the new one to the list view, refreshes the list, and then attaches the handlers to the new
 * manager. The list is rebuilt when a project is loaded or closed and when its functions are
 * updated. The other project event handlers have empty bodies. Double-clicking an entry raises
 * ProjectFunctionDoubleClick with the selected reference.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Velrazo.Core.Globalization;
using LORDEZO.Core.Panels;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Forms.Functions;
using WeifenLuo.WinFormsUI.Docking;

namespace LORDEZO.Forms.Panels
{
    /// <summary>
    /// Pannello lista funzioni
    /// </summary>
    public class ELSAVIAFunctionPanel : ELSAVIAToolPanel
    {
        private ELSAVIASettings _settings;   
        private ELSAVIAProjectManager _project;
        private IContainer components;
        private ELSAVIAFunctionListView elsaviaFunctions;

        /// <summary>
        /// Costruttore di default
        /// </summary>
        public ELSAVIAFunctionPanel()
        {
            // The designer code has to run first because every later step, including the Project
            // setter, uses elsaviaFunctions.
            InitializeComponent();

            _settings = ELSAVIASettings.Instance;
        }

        /// <summary>
        /// Progetto
        /// </summary>
        public ELSAVIAProjectManager Project
        {
            get { return _project; }
            set 
            {
                // Assigning the same manager again returns here. Otherwise the handlers would be
                // removed and added back, and the list would be refreshed for no reason.
                if (_project == value)
                    return;

                //Disiscrizione eventi
                if (_project != null)
                {
                    // Removing a handler through a new delegate instance works because delegates
                    // compare equal when they share target and method.
                    _project.ProjectLoading -= new ProjectLoading(ProjectManager_ProjectLoading);
                    _project.ProjectLoaded -= new ProjectLoading(ProjectManager_ProjectLoaded);
                    _project.ProjectSaving -= new ProjectSaving(ProjectManager_ProjectSaving);
                    _project.ProjectSaved -= new ProjectSaved(ProjectManager_ProjectSaved);
                    _project.ProjectClosing -= new ProjectClosing(ProjectManager_ProjectClosing);
                    _project.ProjectClosed -= new ProjectClosed(ProjectManager_ProjectClosed);
                    _project.DocumentModified -= new DocumentModified(ProjectManager_DocumentModified);
                    _project.PagesManagerChanged -= new PagesManagerChanged(ProjectManager_PagesManagerChanged);
                    _project.ProjectPOUAdded -= new ProjectPOUAdded(ProjectManager_ProjectPOUAdded);
                    _project.ProjectFunctionsUpdated -= new ProjectFunctionsUpdated(ProjectManager_ProjectFunctionsUpdated);
                }
                
                _project = value;

                // The list view gets the new value and is refreshed even when that value is null,
                // so it never keeps showing functions from the previous project.
                elsaviaFunctions.Project = _project;
                elsaviaFunctions.UpdateFunctions();
                
                //Controlla se c'è un progetto
                if (_project == null) return;

                //Iscrizione eventi
                _project.ProjectLoading += new ProjectLoading(ProjectManager_ProjectLoading);
                // Handlers are added only after the list view holds the new project, so any
                // refresh they trigger reads the right manager.
                _project.ProjectLoaded += new ProjectLoading(ProjectManager_ProjectLoaded);
                _project.ProjectSaving += new ProjectSaving(ProjectManager_ProjectSaving);
                _project.ProjectSaved += new ProjectSaved(ProjectManager_ProjectSaved);
                _project.ProjectClosing += new ProjectClosing(ProjectManager_ProjectClosing);
                _project.ProjectClosed += new ProjectClosed(ProjectManager_ProjectClosed);
                _project.DocumentModified += new DocumentModified(ProjectManager_DocumentModified);
                _project.PagesManagerChanged += new PagesManagerChanged(ProjectManager_PagesManagerChanged);
                _project.ProjectPOUAdded += new ProjectPOUAdded(ProjectManager_ProjectPOUAdded);
                _project.ProjectFunctionsUpdated += new ProjectFunctionsUpdated(ProjectManager_ProjectFunctionsUpdated);
            }
        }

        private void ProjectManager_ProjectLoading(object sender, ELSAVIAProjectManagerEventArgs e)
        {
        }

        /// <summary>
        /// Once a project finishes loading, its function set is complete, so the list is rebuilt
        /// here.
        /// </summary>
        private void ProjectManager_ProjectLoaded(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            Locale locale = Locale.Instance;

            elsaviaFunctions.UpdateFunctions();
        }

        private void ProjectManager_ProjectSaving(object sender, ELSAVIAProjectManagerEventArgs e)
        {
        }

        private void ProjectManager_ProjectSaved(object sender, ELSAVIAProjectManagerEventArgs e)
        {
        }

        private void ProjectManager_ProjectClosing(object sender, ELSAVIAProjectManagerEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the list after a close so that entries from the closed project are dropped.
        /// </summary>
        private void ProjectManager_ProjectClosed(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            elsaviaFunctions.UpdateFunctions();
        }

        private void ProjectManager_DocumentModified(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            
        }

        private void ProjectManager_PagesManagerChanged(object sender, PagesManagerEventArgs e)
        {
           
        }

        private void ProjectManager_ProjectPOUAdded(object sender, ELSAVIAProjectManagerEventArgs e)
        {
        }

        /// <summary>
        /// Keeps the list in step whenever the manager reports that its functions changed.
        /// </summary>
        private void ProjectManager_ProjectFunctionsUpdated(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            elsaviaFunctions.UpdateFunctions();
        }

        /// <summary>
        /// Aggiorna il titolo
        /// </summary>
        protected override void UpdateTitle()
        {
            // Caption and tab text are both looked up through the inherited _locale. Column
            // headers are refreshed as well, so a language change also reaches them.
            this.Text = _locale["@_Funzioni"];
            this.TabText = _locale["@_Funzioni"];


            elsaviaFunctions.UpdateColumnsText();
        }

        private void elsaviaFunctions_DoubleClick(object sender, EventArgs e)
        {
            // With an empty list there can be no selection, so the method returns before reading
            // SelectedReference.
            if (elsaviaFunctions.Items.Count <= 0)
                return;

            //Seleziona
            var re = elsaviaFunctions.SelectedReference;
            if (re == null) return;

            // The selected reference is wrapped in panel event arguments so that subscribers can
            // find the function that was double-clicked.
            ELSAVIAProjectPanelEventArgs pe = new ELSAVIAProjectPanelEventArgs();
            pe.Reference = re;
            InvokeProjectFunctionDoubleClick(this, pe);
        }

        /// <summary>
        /// Evento Project function double click
        /// </summary>
        public event ProjectFunctionDoubleClick ProjectFunctionDoubleClick;
        /// <summary>
        /// With no subscribers the double-click is ignored.
        /// </summary>
        private void InvokeProjectFunctionDoubleClick(object sender, ELSAVIAProjectPanelEventArgs e)
        {
            if (ProjectFunctionDoubleClick != null)
                ProjectFunctionDoubleClick(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list is single-select, sorted ascending, shown in Details view with gridlines, and
        /// wired to the double-click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.elsaviaFunctions = new ELSAVIAFunctionListView();
            this.SuspendLayout();
            // 
            // elsaviaFunctions
            // 
            this.elsaviaFunctions.Dock = DockStyle.Fill;
            this.elsaviaFunctions.FullRowSelect = true;
            this.elsaviaFunctions.GridLines = true;
            this.elsaviaFunctions.Location = new System.Drawing.Point(0, 0);
            this.elsaviaFunctions.MultiSelect = false;
            this.elsaviaFunctions.Name = "elsaviaFunctions";
            this.elsaviaFunctions.Project = null;
            this.elsaviaFunctions.Size = new System.Drawing.Size(284, 143);
            this.elsaviaFunctions.Sorting = SortOrder.Ascending;
            this.elsaviaFunctions.TabIndex = 0;
            this.elsaviaFunctions.UseCompatibleStateImageBehavior = false;
            this.elsaviaFunctions.View = View.Details;
            this.elsaviaFunctions.DoubleClick += new EventHandler(this.elsaviaFunctions_DoubleClick);
            // 
            // ELSAVIAFunctionPanel
            // 
            this.Controls.Add(this.elsaviaFunctions);
            this.AutoScaleMode = AutoScaleMode.None;
            this.Text = "ELSAVIAFunctionPanel";
            this.ResumeLayout(false);
        }
    }
}
