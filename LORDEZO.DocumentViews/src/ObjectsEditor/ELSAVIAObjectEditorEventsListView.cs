/*
 * Displays a collection of object events in a two-column tree list view, one row per event showing
 * its name and arguments, with each row's Tag holding the event itself. Assigning ObjectEvents
 * rebuilds every row from the collection. CreateNewEvent and RemoveCurrentEvent change the
 * collection and the matching rows together, so the two stay in step. The name cell of each row is
 * edited through the filtered text box editor registered in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Velrazo.Core.Globalization;
using Velrazo.TreeListView.Editors;
using Velrazo.TreeListView;

using LORDEZO.Core.Services.Objects;

namespace LORDEZO.DocumentViews.ObjectsEditor
{
    public class ELSAVIAObjectEditorEventsListView : PxTreeListView
    {
        // *******************************************************************
        // Data fields
        // *******************************************************************
        private PxTreeListViewColumn colName;
        private PxTreeListViewColumn colArguments;

        /// <summary>
        /// Object events collection, the source of the list view.
        /// </summary>
        protected ELSAVIAObjectEventsCollection _objectEvents;

        // *******************************************************************
        // Construction
        // *******************************************************************
        public ELSAVIAObjectEditorEventsListView()
        {
            // The editor is registered here so that AddEventToList can later assign its type to
            // the name subitem of each row.
            this.RegisterEditor(new PxTreeListViewFilteredTextBox("._()"));
            UpdateColumns();
        }

        // *******************************************************************
        // Properties
        // *******************************************************************
        public ELSAVIAObjectEventsCollection ObjectEvents
        {
            get { return _objectEvents; }
            set 
            { 
                _objectEvents = value;
                UpdateEvents();
            }
        }

        public void UpdateColumns()
        {
            // Clearing first lets the method be called again without duplicating columns; the
            // column objects are recreated, so the fields always point at the columns currently
            // shown.
            this.Columns.Clear();

            colName = new PxTreeListViewColumn();
            colName.Width = 180;

            colArguments = new PxTreeListViewColumn();
            colArguments.Width = 400;

            this.Columns.AddRange(new PxTreeListViewColumn[]{colName,colArguments});

            UpdateColumnsText();
        }
        public void UpdateColumnsText()
        {
            Locale l = Locale.Instance;

            // Header texts are looked up by key in the current locale. This method only changes
            // Text on the existing columns, so it can be called again once UpdateColumns has run.
            colName.Text = l["@_Nome"];
            colArguments.Text = l["@_Argomenti"];

            this.Refresh();
        }

        protected void UpdateEvents()
        {
            // A null collection leaves the current rows untouched rather than clearing them.
            if (ObjectEvents == null)
                return;

            this.Items.Clear();

            foreach (ELSAVIAObjectEvent p in ObjectEvents)
            {
                AddEventToList(p);
            }
            this.CollapseAll();
        }

        /// <summary>
        /// Add new event to list.
        /// </summary>
        public void AddEventToList(ELSAVIAObjectEvent p)
        {
            if (p == null)
                return;

            PxTreeListViewItem i = new PxTreeListViewItem(p.Name);
            i.Tag = p;
            this.Items.Add(i);
            
            i.SubItems[0].Editor = typeof(PxTreeListViewFilteredTextBox);
            i.SubItems.Add(p.Args);
        }

        /// <summary>
        /// Create new event
        /// </summary>
        public void CreateNewEvent()
        {
            if (ObjectEvents == null)
                return;

            ELSAVIAObjectEvent p = new ELSAVIAObjectEvent();
            // Starts at Count + 1 and moves to the next number while the name is already in use.
            int n = ObjectEvents.Count + 1;
            // For example, with three events named Event1, Event2 and Event4, n starts at 4;
            // Event4 is taken, so the new event is named Event5.
            while (EventNameExists("Event" + n.ToString()))
                n++;
            p.Name = "Event" + n.ToString();
            p.Value = "";
            p.Args = "";
            p.SourceCode = "";

            ObjectEvents.Add(p);

            AddEventToList(p);
        }
        private bool EventNameExists(string name)
        {
            // Null entries in the collection are skipped rather than compared.
            foreach (ELSAVIAObjectEvent e in ObjectEvents)
            {
                if (e != null && e.Name == name)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Remove current event
        /// </summary>
        public void RemoveCurrentEvent()
        {
            if (this.SelectedItems.Count <= 0)
                return;

            foreach (PxTreeListViewItem item in this.SelectedItems)
            {
                if (item.Tag != null)
                {
                    ELSAVIAObjectEvent p = item.Tag as ELSAVIAObjectEvent;
                    // A selected row whose Tag is not an event ends the whole loop, so any later
                    // selected rows are not removed.
                    if (p == null)
                        return;

                    _objectEvents.Remove(p);
                    this.Items.Remove(item);
                }
            }
        }
    }
}
