/*
 * Shows alarm data in a two-level tree list and lets the user edit it. Each AlarmData is a parent
 * row labelled with its variable name, and each of its Alarm entries is a child row. The page
 * receives its data through Tag: UpdateData rebuilds the view from it, ImportRecords replaces it
 * with alarms built from the project's bit variables, and DelRecord removes the selected alarm or
 * group from both the data and the view.
 */
using System;
using System.Collections.Generic;
using Velrazo.TreeListView;
using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Forms;

namespace LORDEZO.DataExporter.UI
{
    /// <summary>
    /// Controllo di visualizzazione allarmi
    /// </summary>
    public class DataEXporterAlarmListView : PxTreeListView
    {
        #region Membri

        private PxTreeListViewColumn colId = new PxTreeListViewColumn();
        private PxTreeListViewColumn colBit = new PxTreeListViewColumn();
        private PxTreeListViewColumn colText = new PxTreeListViewColumn();
        private PxTreeListViewColumn colGroup = new PxTreeListViewColumn();

        #endregion

        #region Costruttori

        /// <summary>
        /// The column order Id, Bit, Text, Group matches the order in which UpdateData fills each
        /// child row.
        /// </summary>
        public DataEXporterAlarmListView()
            : base()
        {
            colId.Text = "Id";
            colId.Width = 120;
            colBit.Text = "Bit";
            colBit.Width = 120;
            colText.Text = "Testo";
            colText.Width = 220;
            colGroup.Text = "Gruppo";
            colGroup.Width = 220;
            this.Columns.Add(colId);
            this.Columns.Add(colBit);
            this.Columns.Add(colText);
            this.Columns.Add(colGroup);
        }

        #endregion

        #region Funzioni Pubbliche

        /// <summary>
        /// Clears the view first, so a null argument leaves it empty. Each row keeps its source
        /// object in Tag, which the selection and delete logic read back.
        /// </summary>
        public void UpdateData(DataExporterAlarmsData sett)
        {
            this.Items.Clear();
            if (sett == null) return;
            foreach (AlarmData ad in sett)
            {
                PxTreeListViewItem item = this.Items.Add(ad.VarName);
                item.Tag = ad;
                //Valorizza i campi

                foreach (Alarm a in ad.Alarms)
                {
                    PxTreeListViewItem subItem = this.Items.Add(a.Id.ToString());
                    subItem.SubItems.Add(a.Bit.ToString());
                    subItem.SubItems.Add(a.Text);
                    subItem.SubItems.Add(a.Group);
                    subItem.Tag = a;
                    item.ChildItems.Add(subItem);
                    // This check sits inside the alarm loop, so a changed group with no alarms is
                    // not highlighted.
                    if (ad.Changed)
                    {
                        item.BackColor = System.Drawing.Color.Yellow;
                    }
                }
            }
        }
        /// <summary>
        /// Returns null when no row or several rows are selected, or when the selected row is a
        /// group, whose Tag is an AlarmData and not an Alarm.
        /// </summary>
        public Alarm SelectedData
        {
            get
            {
                PxTreeListViewSelectedItems sel = this.SelectedItems;
                if (sel == null) return null;
                if (sel.Count != 1) return null;
                return sel[0].Tag as Alarm;
            }
        }
        /// <summary>
        /// Refreshes one selected alarm row from its Alarm after an edit. Group rows and multiple
        /// selections are ignored.
        /// </summary>
        public void UpdateSelectedData()
        {
            PxTreeListViewSelectedItems sel = this.SelectedItems;
            if (sel == null) return;
            if (sel.Count != 1) return;
            PxTreeListViewItem item = sel[0];
            //Aggiorna il singolo record
            Alarm io = item.Tag as Alarm;
            if (io == null) return;
            item.SubItems[0].Text = io.Id.ToString();
            item.SubItems[1].Text = io.Bit.ToString();
            item.SubItems[2].Text = io.Text;
            item.SubItems[3].Text = io.Group;
            // Only sets the highlight; otherwise the row's background is left as it is.
            if (io.Changed)
            {
                item.BackColor = System.Drawing.Color.Yellow;
            }
        }
        #endregion


    }


    /// <summary>
    /// Controllo di paginazione per la visualizzazione allarmi
    /// </summary>
    public class DataExporterAlarmsPage : DataExporterTabPageBase
    {
        #region Membri

        /// <summary>
        /// Set by UpdateData from Tag. DelRecord removes groups from it.
        /// </summary>
        private DataEXporterAlarmListView _ctrl = null;
        private DataExporterAlarmsData _data = null;

        #endregion

        #region Costruttori

        public DataExporterAlarmsPage()
            : base()
        {
            _ctrl = new DataEXporterAlarmListView();
            _ctrl.Dock = System.Windows.Forms.DockStyle.Fill;
            _ctrl.BackColor = System.Drawing.SystemColors.Window;
            _ctrl.ForeColor = System.Drawing.SystemColors.WindowText;
            _ctrl.AllowColumnRisize = true;
            //Aggiunge il controllo
            this.Controls.Add(_ctrl);
        }

        #endregion

        #region Funzioni Pubbliche

        public override void UpdateData()
        {
            // Tag must hold a DataExporterAlarmsData; any other value shows an empty list.
            _data = Tag as DataExporterAlarmsData;
            _ctrl.UpdateData(_data);
        }
        public override void ImportRecords()
        {
            ELSAVIAProjectManager prj = ELSAVIAGlobalProject.GlobalProject;
            if (prj == null) return;
            DataExporterAlarmsData allarmi = this.Tag as DataExporterAlarmsData;
            if (allarmi == null) return;
            ELSAVIAPrjObjectsBrowserForm f = new ELSAVIAPrjObjectsBrowserForm(prj);
            // A cancelled dialog leaves the alarms unchanged.
            if (f.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            string varName = f.Value.ToString();
            //Toglie la parte finale della stringa
            //esempio toglie : Tensioni.ValTens[16](16)
            //lasciando solo : Tensioni.ValTens
            int posfound = varName.IndexOf('(');
            // If the name has no '(', it is used whole.
            if (posfound >= 0)
                varName = varName.Remove(posfound);
            DataExporterAlarmsData newData = new DataExporterAlarmsData();
            // Base names are compared exactly and case-sensitively. Every matching vector variable
            // adds its bits through FromBitsVars.
            foreach (ELSAVIAVectorVariable v in prj.VariablesManager.BitVariables.Keys)
            {
                if (v.BaseName == varName)
                {
                    ELSAVIABitVariablesCollection coll = prj.VariablesManager.BitVariables[v];
                    newData.FromBitsVars(v, coll);
                }
            }
            // The existing alarms are replaced entirely, so if no variable matches, the list ends
            // up empty.
            allarmi.Clear();
            allarmi.AddRange(newData);
            //Aggiorna
            this.UpdateData();
        }
        public override void DelRecord()
        {
            PxTreeListViewSelectedItems si = _ctrl.SelectedItems;
            if (si == null) return;
            if (si.Count != 1) return;
            PxTreeListViewItem itemsel = si[0];
            AlarmData provider = null;
            Alarm msg = null;
            int pos = -1;

            // A row without children but with a parent is an alarm. A group row with no alarms has
            // neither and is left alone.
            if (itemsel.HasChild == false)
            {
                if (itemsel.ParentItem != null)
                {
                    provider = itemsel.ParentItem.Tag as AlarmData;
                    if (provider == null) return;
                    msg = itemsel.Tag as Alarm;
                    if (msg == null) return;
                    provider.Alarms.Remove(msg);
                    pos = _ctrl.Items.IndexOf(itemsel);
                    _ctrl.Items.Remove(itemsel);
                    if (_ctrl.Items.Count <= 0) return;
                    // Selection moves to the row that took the deleted one's place, clamped to the
                    // last row. Example: with 5 rows, deleting index 4 leaves 4 rows, so index 3
                    // is selected.
                    if (pos >= _ctrl.Items.Count) pos = _ctrl.Items.Count - 1;
                    _ctrl.SelectItem(pos);
                }
            }
            else
            {
                // A row with children is a group, and its whole AlarmData is removed from the
                // data.
                provider = itemsel.Tag as AlarmData;
                _data.Remove(provider);
                pos = _ctrl.Items.IndexOf(itemsel);
                _ctrl.Items.Remove(itemsel);
                if (_ctrl.Items.Count <= 0) return;
                if (pos >= _ctrl.Items.Count) pos = _ctrl.Items.Count - 1;
                _ctrl.SelectItem(pos);
            }
        }

        #endregion
    }
}
