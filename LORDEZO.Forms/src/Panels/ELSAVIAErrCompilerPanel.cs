/*
 * Lists the references that the project's code generator collects, which are errors, warnings and
 * any other kind, inside a dockable panel. Two toggle buttons filter errors and warnings and show
 * how many of each exist. Setting Project subscribes to generation events: when generation starts
 * the list is cleared, and when it fails the list is rebuilt from CodeGenerator.References. Both
 * list operations switch to the UI thread with BeginInvoke when they are called from another
 * thread. Double-clicking an item resolves its reference against the project and passes the result
 * to Provider.SelectErrorData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.CodeGenerator;
using LORDEZO.Core.Controls;
using LORDEZO.Core.Panels;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Help;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Forms.Controls;

namespace LORDEZO.Forms.Panels
{
    /// <summary>
    /// Pannello lista errori
    /// </summary>
    public class ELSAVIAErrCompilerPanel : ELSAVIAToolPanel
    {
        private ELSAVIASettings _settings;   
        private ELSAVIAProjectManager _project;
        private IVTBErrorListProvider _provider;
        private IContainer components;
        private ELSAVIAReferencesListView elsaviaErrorList;
        private CheckBox cbErrors;
        private CheckBox cbWarning;

        /// <summary>
        /// Costruttore di default
        /// </summary>
        public ELSAVIAErrCompilerPanel()
        {
            InitializeComponent();

            //Titolo del pannello
            this.TabText = "@_Lista errori";

            //Impostazioni dell'applicazione
            _settings = ELSAVIAServiceManager.SettingsService;

            // Checking the boxes raises CheckedChanged, which calls UpdateList. No project is set
            // yet, so those calls return at once.
            cbErrors.Checked = true;
            cbWarning.Checked = true;

            // Project is still null at this point, so this call returns without touching the list.
            UpdateList();
        }

        /// <summary>
        /// Progetto
        /// </summary>
        public ELSAVIAProjectManager Project
        {
            get { return _project; }
            // There is no equality check here. Assigning the same manager again removes the
            // handlers and then adds them back, so they are never registered twice.
            set 
            {
                //Disiscrizione eventi
                if (_project != null)
                {
                    _project.ProjectGenerating -= new ProjectGenerating(ProjectManager_ProjectGenerating);
                    _project.ProjectGenerationFailed -= new ProjectGenerationFailed(ProjectManager_ProjectGenerationFailed);
                }
                
                _project = value;

                if (_project != null)
                {
                    //Iscrizione eventi
                    _project.ProjectGenerating += new ProjectGenerating(ProjectManager_ProjectGenerating);
                    _project.ProjectGenerationFailed += new ProjectGenerationFailed(ProjectManager_ProjectGenerationFailed);  
                }                
            }
        }

        /// <summary>
        /// Provider della lista
        /// </summary>
        public IVTBErrorListProvider Provider
        {
            get { return _provider; }
            set 
            {
                _provider = value;
            }
        }

        /// <summary>
        /// Each step can end the method early: no provider, no selected item, a Tag that is not an
        /// ELSAVIAReference, or a path that does not resolve.
        /// </summary>
        private void elsaviaErrorList_DoubleClick(object sender, EventArgs e)
        {
            if (Provider == null)
                return;

            ListViewItem item = elsaviaErrorList.SelectedItem;
            if (item == null) return;
            ELSAVIAReference reference = item.Tag as ELSAVIAReference;
            if (reference == null)
                return;

            // The stored reference is resolved against the current project before it is handed to
            // the provider.
            ELSAVIAReference re = ELSAVIAPathObjectSplitter.SplitPath(reference, Project);
            if (re == null)
                return;

            Provider.SelectErrorData(re);
        }

        /// <summary>
        /// Clears the results of the previous run as soon as a new generation starts.
        /// </summary>
        private void ProjectManager_ProjectGenerating(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            ClearList();
        }

        /// <summary>
        /// Refills the list from the generator's references after a failed generation.
        /// </summary>
        private void ProjectManager_ProjectGenerationFailed(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            UpdateList();
        }

        /// <summary>
        /// Aggiorna il titolo
        /// </summary>
        protected override void UpdateTitle()
        {
            this.Text = _locale["@_Lista errori"];
            this.TabText = _locale["@_Lista errori"];
        }

        /// <summary>
        /// Richiede l'help specifico
        /// </summary>
        public override ELSAVIAHelpReference GetRequestedHelpText()
        {
            // Returns the help key for this panel.
            return new ELSAVIAHelpReference("error_panel");
        }

        #region Aggiornamento lista errori
        private void cbErrors_CheckedChanged(object sender, EventArgs e)
        {
            UpdateList();
        }

        private void cbWarning_CheckedChanged(object sender, EventArgs e)
        {
            UpdateList();
        }

        /// <summary>
        /// When this runs on a thread other than the one that created the control, BeginInvoke
        /// queues the rebuild and returns before the list changes.
        /// </summary>
        private void UpdateList()
        {
            if (Project == null)
                return;
            IVTBCodeGenerator gen = Project.CodeGenerator;
            if (gen == null)
                return;

            //Chiamata asincrona
            if (!InvokeRequired)
                AsyncUpdateList(gen);
            else
                BeginInvoke(new UpdateListDelegate(AsyncUpdateList), gen);
        }

        public delegate void UpdateListDelegate(IVTBCodeGenerator c);
        /// <summary>
        /// Counts include hidden items, and references that are neither errors nor warnings are
        /// always shown. For example, with 3 errors, 2 warnings and Errors unchecked, the list
        /// shows the 2 warnings plus the other references, while the buttons still read 3 and 2.
        /// </summary>
        private void AsyncUpdateList(IVTBCodeGenerator comp)
        {
            elsaviaErrorList.Items.Clear();

            int errori = 0;
            int warning = 0;

            //Aggiornamento lista errori
            List<ELSAVIAReference> re = comp.References;
            foreach (ELSAVIAReference r in re)
            {
                if (r.ReferenceType == ReferenceType.rtERROR)
                {
                    if (cbErrors.Checked)
                        elsaviaErrorList.AddReference(r);
                    errori++;
                }
                else if (r.ReferenceType == ReferenceType.rtWARNING)
                {
                    if (cbWarning.Checked)
                        elsaviaErrorList.AddReference(r);
                    warning++;
                }
                else
                {
                    elsaviaErrorList.AddReference(r);
                }
            }

            //Aggiornamento intestazione
            string title;
            
            // Each button caption is the count, a space, and the localized label.
            title = ELSAVIAServiceManager.LocaleService["@_Errori"];
            cbErrors.Text = errori.ToString() + " " + title;

            title = ELSAVIAServiceManager.LocaleService["@_Warning"];
            cbWarning.Text = warning.ToString() + " " + title;
        }

        /// <summary>
        /// Cancella lista errori in modo cross threading
        /// </summary>
        public delegate void ClearListDelegate();
        /// <summary>
        /// Off the UI thread, the method queues itself through BeginInvoke, and on the UI thread it
        /// clears the list directly. The button counts are left unchanged.
        /// </summary>
        private void ClearList()
        {
            if (!InvokeRequired)
                elsaviaErrorList.Items.Clear();
            else
                BeginInvoke(new ClearListDelegate(ClearList));
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list sits below the two toggle buttons at y=38 and is anchored on all four sides so
        /// it grows with the panel. Setting Appearance.Button makes each checkbox work as a toggle
        /// button.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ELSAVIAErrCompilerPanel));
            this.elsaviaErrorList = new ELSAVIAReferencesListView();
            this.cbErrors = new CheckBox();
            this.cbWarning = new CheckBox();
            this.SuspendLayout();
            // 
            // elsaviaErrorList
            // 
            this.elsaviaErrorList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.elsaviaErrorList.FullRowSelect = true;
            this.elsaviaErrorList.GridLines = true;
            this.elsaviaErrorList.HideSelection = false;
            this.elsaviaErrorList.Location = new System.Drawing.Point(2, 38);
            this.elsaviaErrorList.MultiSelect = false;
            this.elsaviaErrorList.Name = "elsaviaErrorList";
            this.elsaviaErrorList.Size = new System.Drawing.Size(280, 327);
            this.elsaviaErrorList.TabIndex = 0;
            this.elsaviaErrorList.UseCompatibleStateImageBehavior = false;
            this.elsaviaErrorList.View = View.Details;
            this.elsaviaErrorList.DoubleClick += new EventHandler(this.elsaviaErrorList_DoubleClick);
            // 
            // cbErrors
            // 
            this.cbErrors.Appearance = Appearance.Button;
            this.cbErrors.Location = new System.Drawing.Point(2, 2);
            this.cbErrors.Name = "cbErrors";
            this.cbErrors.Size = new System.Drawing.Size(90, 30);
            this.cbErrors.TabIndex = 1;
            this.cbErrors.Text = "@_Errori";
            this.cbErrors.UseVisualStyleBackColor = true;
            this.cbErrors.CheckedChanged += new EventHandler(this.cbErrors_CheckedChanged);
            // 
            // cbWarning
            // 
            this.cbWarning.Appearance = Appearance.Button;
            this.cbWarning.Location = new System.Drawing.Point(98, 2);
            this.cbWarning.Name = "cbWarning";
            this.cbWarning.Size = new System.Drawing.Size(90, 30);
            this.cbWarning.TabIndex = 2;
            this.cbWarning.Text = "@_Warning";
            this.cbWarning.UseVisualStyleBackColor = true;
            this.cbWarning.CheckedChanged += new EventHandler(this.cbWarning_CheckedChanged);
            // 
            // ELSAVIAErrCompilerPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(284, 367);
            this.Controls.Add(this.cbWarning);
            this.Controls.Add(this.cbErrors);
            this.Controls.Add(this.elsaviaErrorList);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "ELSAVIAErrCompilerPanel";
            this.ResumeLayout(false);
        }
    }
}
