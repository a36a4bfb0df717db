/*
 * Shows a project's functions in a two-column list of function name and document name, and lets a
 * column click choose the sort order. Each row's Tag holds an ELSAVIAReference built from the
 * function's document and line, which SelectedReference returns for the chosen row. The sort key
 * is kept in the shared settings object, not in the control, and the control acts as its own
 * comparer. The Project property must be set before UpdateFunctions is called, or the list stays
 * empty.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Velrazo.Core.Globalization;
using ValmeTix.Data;
using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Functions;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.Forms.Functions
{
    public class ELSAVIAFunctionListView : ListView, IComparer
    {
        ELSAVIASettings _settings = null;

        public ELSAVIAFunctionListView()
        {
            _settings = ELSAVIAServiceManager.SettingsService;

            UpdateColumns();

            // From here on the list order comes from Compare, so changing the sort only needs the
            // settings value changed and Sort called.
            this.ListViewItemSorter = this;

            this.ColumnClick += new ColumnClickEventHandler(This_ColumnClick);
        }

        #region Events

        private void This_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Column 0 is the function name and column 1 the document name, matching the order set
            // up in UpdateColumns; clicks on any other column change nothing.
            if (e.Column == 0)
            {
                _settings.FunctionSortType = FunctionSortType.Name;

                Sort();
            }
            else if (e.Column == 1)
            {
                _settings.FunctionSortType = FunctionSortType.Module;

                Sort();
            }
        }

        #endregion

        #region Properties

        public ELSAVIAProjectManager Project
        {
            get;
            set;
        }

        public ListViewItem SelectedItem
        {
            get
            {
                // Returns null both when nothing is selected and when more than one row is; with
                // MultiSelect off, only the empty case is expected.
                if (this.SelectedItems.Count != 1)
                {
                    return null;
                }

                return this.SelectedItems[0];
            }
        }

        public ELSAVIAReference SelectedReference
        {
            get
            {
                ListViewItem item = this.SelectedItem;

                if (item == null)
                {
                    return null;
                }

                return item.Tag as ELSAVIAReference;
            }
        }

        #endregion

        #region Columns

        ColumnHeader _colName = null;
        ColumnHeader _colRef = null;

        public void UpdateColumns()
        {
            this.FullRowSelect = true;
            this.GridLines = true;
            this.View = View.Details;
            this.Sorting = SortOrder.Ascending;
            this.MultiSelect = false;

            // Clearing first lets this method run again without adding duplicate headers.
            this.Columns.Clear();

            _colName = new ColumnHeader();
            _colName.Width = 150;
            this.Columns.Add(_colName);

            _colRef = new ColumnHeader();
            _colRef.Width = 200;
            this.Columns.Add(_colRef);

            UpdateColumnsText();
        }


        public void UpdateColumnsText()
        {
            Locale locale = Locale.Instance;

            // Any error from the locale lookup or the refresh is swallowed, so the headers may
            // keep their earlier text.
            try
            {
                _colName.Text = locale["@_Funzione"];
                _colRef.Text = locale["@_Documento"];
                this.Refresh();
            }
            catch
            {

            }
        }

        #endregion

        #region Functions

        public void UpdateFunctions()
        {
            // Rows are cleared before the Project check, so an unset Project leaves an empty list
            // rather than stale rows.
            this.Items.Clear();

            if (Project == null)
            {
                return;
            }

            // BeginUpdate comes after the early return, so every BeginUpdate is matched by the
            // EndUpdate below.
            this.BeginUpdate();

            foreach (string docName in Project.Functions.Keys)
            {
                ValmeTixPOU doc = Project.POUDocuments.Find(docName);

                // Function groups whose document name is not found among the project's POU
                // documents are skipped and get no rows.
                if (doc != null)
                {
                    foreach (ELSAVIAFunction f in Project.Functions[docName].Values)
                    {
                        ListViewItem item = new ListViewItem(f.Name);
                        ELSAVIAReference reference = new ELSAVIAReference();

                        reference = ELSAVIAPathObjectSplitter.CreateFromPOU(doc, f.Line, 0);

                        item.SubItems.Add(reference.DocName);
                        item.Tag = reference;

                        this.Items.Add(item);
                    }
                }
            }

            this.EndUpdate();
        }

        #endregion

        #region IComparer

        public int Compare(object x, object y)
        {
            int retVal = 0;

            ListViewItem itemX = x as ListViewItem;

            // Any row without a ELSAVIAReference tag counts as equal to everything, so it keeps no
            // fixed place in the order.
            if (itemX == null)
            {
                return 0;
            }

            ELSAVIAReference refX = itemX.Tag as ELSAVIAReference;

            if (refX == null)
            {
                return 0;
            }

            ListViewItem itemY = y as ListViewItem;

            if (itemY == null)
            {
                return 0;
            }

            ELSAVIAReference refY = itemY.Tag as ELSAVIAReference;

            if (refY == null)
            {
                return 0;
            }

            switch (_settings.FunctionSortType)
            {
                case FunctionSortType.Name:

                    return String.Compare(itemX.Text, itemY.Text, true);

                // Orders by document name, then by function name within one document, both
                // ignoring case; for example ("b", docA), ("a", docB), ("c", docA) become b, c in
                // docA, then a in docB.
                case FunctionSortType.Module:

                    retVal = String.Compare(refX.DocName, refY.DocName, true);

                    if (retVal == 0)
                    {
                        return String.Compare(itemX.Text, itemY.Text, true);
                    }

                    return retVal;

                // An unrecognised sort type treats all rows as equal, leaving their order
                // unspecified.
                default:

                    return 0;
            }
        }

        #endregion
    }
}
