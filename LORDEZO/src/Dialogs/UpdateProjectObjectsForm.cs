/*
 * The list is filled from ELSAVIAProjectObjectUpdater.GetObjectsToUpdate using the project and the
 * state of the check box, and each row keeps its UpdaterObjectData in Tag. GetCheckedObjects reads
 * those Tags back from the rows the user left checked. UpdateObjects hands them to a nested
 * operation that LongOperationForm starts, which points the static updater's Provider at the
 * operation's provider and runs it. Afterwards the updater's static ReopenProject flag is copied
 * and the dialog closes with OK.
 */
using System;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Objects;
using LORDEZO.Core.Project;
using LORDEZO.Forms.Dialogs;
using Velrazo.Core.Globalization;

namespace LORDEZO
{
    /// <summary>
    /// Lists the project objects whose library version differs (or all of them) and copies the
    /// checked ones from the objects library into the project folder (ELSAVIAProjectObjectUpdater).
    /// ReopenProject tells the caller to load the project again.
    /// </summary>
    public class UpdateProjectObjectsForm : DialogForm
    {
        private readonly ListView lvObjects = new ListView();
        private readonly CheckBox cbAllObjects = new CheckBox();
        private readonly Button btnUpdate = new Button();
        private readonly Button btnCancel = new Button();
        /// <summary>
        /// Used both to list the objects and to run the update.
        /// </summary>
        private ELSAVIAProjectManager _project;

        public UpdateProjectObjectsForm()
        {
            Locale loc = Locale.Instance;
            Text = loc["@_Aggiornamento oggetti"];
            ClientSize = new System.Drawing.Size(520, 300);
            lvObjects.SetBounds(10, 10, 500, 245);
            lvObjects.View = View.Details;
            lvObjects.CheckBoxes = true;
            lvObjects.FullRowSelect = true;
            lvObjects.Columns.Add(loc["@_Tipo"], 130);
            lvObjects.Columns.Add(loc["@_Nomi"], 170);
            lvObjects.Columns.Add(loc["@_Versione progetto"], 95);
            lvObjects.Columns.Add(loc["@_Versione libreria"], 95);
            cbAllObjects.SetBounds(10, 265, 250, 24);
            cbAllObjects.Text = loc["@_Tutti gli oggetti"];
            // Refilling the list sets every row back to checked, so any checks the user changed
            // are lost on toggle.
            cbAllObjects.CheckedChanged += delegate { FillList(); };
            btnUpdate.SetBounds(350, 267, 75, 23);
            btnUpdate.Text = loc["@_Aggiorna"];
            btnUpdate.Click += delegate { UpdateObjects(); };
            btnCancel.SetBounds(435, 267, 75, 23);
            btnCancel.Text = loc["@_Annulla"];
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { lvObjects, cbAllObjects, btnUpdate, btnCancel });
            CancelButton = btnCancel;
        }

        public ELSAVIAProjectManager Project
        {
            get { return _project; }
            set
            {
                _project = value;
                // The list is filled as soon as the project is set, using the current state of the
                // check box.
                FillList();
            }
        }

        /// <summary>True when at least one object file was replaced.</summary>
        public bool ReopenProject { get; private set; }

        /// <summary>The objects to update, all checked at first.</summary>
        public ListView.ListViewItemCollection Items
        {
            get { return lvObjects.Items; }
        }

        private void FillList()
        {
            lvObjects.Items.Clear();
            foreach (UpdaterObjectData uod in ELSAVIAProjectObjectUpdater.GetObjectsToUpdate(_project, cbAllObjects.Checked))
            {
                // The four values follow the column order: type, names, project version, library
                // version.
                ListViewItem it = new ListViewItem(new string[] { uod.ObjectType, uod.Name, uod.ProjectObjectVersion, uod.SystemObjectVersion });
                it.Tag = uod;
                // Every listed object is updated unless the user unchecks it.
                it.Checked = true;
                lvObjects.Items.Add(it);
            }
        }

        /// <summary>The checked objects.</summary>
        public UpdaterObjectDatasCollection GetCheckedObjects()
        {
            UpdaterObjectDatasCollection list = new UpdaterObjectDatasCollection();
            foreach (ListViewItem it in lvObjects.Items)
            {
                if (it.Checked)
                    list.Add((UpdaterObjectData)it.Tag);
            }
            return list;
        }

        /// <summary>
        /// Copies the checked objects into the project folder, showing the progress, and closes.
        /// </summary>
        public void UpdateObjects()
        {
            UpdaterObjectDatasCollection list = GetCheckedObjects();
            // With nothing checked the dialog stays open and DialogResult is not set.
            if (list.Count == 0)
                return;

            LongOperationForm frm = new LongOperationForm();
            frm.Title = "@_Aggiornamento oggetti";
            frm.Start(new ObjectsUpdateOperation(_project, list));
            // Read from the updater's static state after Start returns.
            ReopenProject = ELSAVIAProjectObjectUpdater.ReopenProject;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs ELSAVIAProjectObjectUpdater as a long operation.
        /// </summary>
        private class ObjectsUpdateOperation : IVTBLongOperationManager
        {
            private readonly ELSAVIAProjectManager _project;
            private readonly UpdaterObjectDatasCollection _list;

            public ObjectsUpdateOperation(ELSAVIAProjectManager project, UpdaterObjectDatasCollection list)
            {
                _project = project;
                _list = list;
            }

            /// <summary>
            /// Copied onto the static updater just before each run, so the updater reports through
            /// it.
            /// </summary>
            public IVTBLongOperationProvider Provider { get; set; }

            public int Execute()
            {
                ELSAVIAProjectObjectUpdater.Provider = Provider;
                ELSAVIAProjectObjectUpdater.Execute(_project, _list);
                return 0;
            }
        }
    }
}
