/*
 * Shows a drive's monitors as rows with a name column and a hexadecimal index column, and keeps
 * the monitor collection and the rows in step. Setting Data rebuilds every row, while
 * AddMonitorData and RemoveMonitorData change the collection and the rows together. Only the name
 * cell can be edited. Its combo list comes from GetData, which reads the monitor names of the
 * drive definition chosen by DriveDefinitionFile. When an edited name matches that definition, the
 * definition's index is copied into the monitor. UpdateColumns must run before UpdateColumnsText,
 * because UpdateColumnsText writes into the column fields that UpdateColumns creates.
 */
using Velrazo.Core.Globalization;
using Velrazo.TreeListView;
using Velrazo.TreeListView.Editors;
using Velrazo.TreeListView.Renderers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Objects;

namespace LORDEZO.Forms.MotorDrives
{
    /// <summary>
    /// Grid of the drive's monitored values; each row's Tag holds the ELSAVIAObjectDriveMonitor it
    /// shows, so edits and removals act on the Data collection through that reference.
    /// </summary>
    public class ELSAVIAMotorDriveMonitorsListView : ELSAVIAMotorDriveDataListViewBase
    {
        /// <summary>
        /// Created by UpdateColumns; they stay null until it runs, and UpdateColumnsText writes
        /// their headers.
        /// </summary>
        private PxTreeListViewColumn colName;
        private PxTreeListViewColumn colIndex;

        protected ELSAVIAObjectDriveMonitorsCollection _data;

        public ELSAVIAMotorDriveMonitorsListView()
            : base()
        { 
        }

        public ELSAVIAObjectDriveMonitorsCollection Data // propriedade que guarda os dados (monitores do drive)
        {
            get { return _data; }
            // Any assignment, even the same collection again, discards all rows and rebuilds them;
            // a null value leaves the grid empty.
            set { _data = value; UpdateData();}
        }

        public override void UpdateColumns()
        {
            // cria as colunas
            Columns.Clear();

            colName = new PxTreeListViewColumn();
            colName.Width = 100;

            colIndex = new PxTreeListViewColumn();
            colIndex.Width = 70;

            // Columns are cleared first so this can run again without duplicates; the order puts
            // the name at subitem 0 and the index at subitem 1, which the edit, draw and GetData
            // code rely on.
            Columns.AddRange(new PxTreeListViewColumn[] { colName, colIndex });

            UpdateColumnsText();
        }

        public override void UpdateColumnsText()
        {
            Locale l = Locale.Instance;
            // Header texts are read by key from the shared Locale, so calling this again relabels
            // the columns without rebuilding them.
            colName.Text = l["@_Nome"];
            colIndex.Text = l["@_Indice"];

            Refresh();
        }

        protected void UpdateData() // atualiza os itens com base nos dados
        {
            // Rows are cleared before the null check, so a null Data leaves an empty grid rather
            // than stale rows.
            Items.Clear();
            if (Data == null)
                return;
            if (Data.Count > 0)
            {
                foreach (ELSAVIAObjectDriveMonitor drivemonitor in Data)
                {
                    PxTreeListViewItem itemMonitor = new PxTreeListViewItem(drivemonitor.Name);
                    itemMonitor.Tag = drivemonitor;
                    Items.Add(itemMonitor);
                    // The name cell gets the combo editor whose choices come from GetData; the
                    // index cell below gets no editor and shows the index in hexadecimal, for
                    // example 255 as FF.
                    itemMonitor.SubItems[0].Editor = typeof(PxTreeListViewComboEditor);

                    // index
                    var itemMonitorValue = itemMonitor.SubItems.Add(drivemonitor.Index.ToString("X"));
                    itemMonitorValue.Editor = null;
                    itemMonitorValue.Renderer = typeof(PxTreeListViewSubitemRendererBase);
                }
            }
        }

        public void AddMonitorData()
        {
            if (Data == null)
                return;
            // A new monitor, with whatever name and index its constructor gives, is appended to
            // Data and to the grid, then selected and focused so its name can be picked next.
            ELSAVIAObjectDriveMonitor xdmu = new ELSAVIAObjectDriveMonitor();
            Data.Add(xdmu);

            PxTreeListViewItem itemMonitor = new PxTreeListViewItem(xdmu.Name);
            itemMonitor.Tag = xdmu;
            Items.Add(itemMonitor);
            itemMonitor.SubItems[0].Editor = typeof(PxTreeListViewComboEditor);

            // index
            var itemMonitorValue = itemMonitor.SubItems.Add(xdmu.Index.ToString("X"));
            itemMonitorValue.Editor = null;
            itemMonitorValue.Renderer = typeof(PxTreeListViewSubitemRendererBase);

            // seleciona o item e da foco ao arvore
            SelectItem(itemMonitor);
            Focus();
        }

        public void RemoveMonitorData()
        {
            if (Data == null)
                return;
            PxTreeListViewSelectedItems selected = this.SelectedItems;
            if (selected == null)
                return;
            if (selected.Count <= 0)
                return;
            // Matching rows are gathered first and taken out of Items after the loop, so the
            // selection being enumerated is not changed while the loop runs.
            List<PxTreeListViewItem> toRemove = new List<PxTreeListViewItem>();
            foreach (PxTreeListViewItem item in selected)
            {
                if (item.Tag != null)
                {
                    ELSAVIAObjectDriveMonitor xdcu = item.Tag as ELSAVIAObjectDriveMonitor;
                    if (xdcu != null)
                    {
                        // Rows whose Tag is not a monitor held by this Data stay in place; only
                        // monitors actually removed from Data lose their row.
                        if (Data.Contains(xdcu))
                        {
                            Data.Remove(xdcu);
                            toRemove.Add(item);
                        }
                    }
                }
            }
            if (toRemove.Count > 0)
            {
                foreach (PxTreeListViewItem item in toRemove)
                {
                    Items.Remove(item);
                }
            }
        }

        protected override void BeginItemEdit(object sender, PxTreeListViewEventArgs e)
        {
            // Editing is allowed by default and cancelled only for columns other than 0; a row
            // without a Tag returns with Cancel still false.
            e.Cancel = false;
            // protecoes de codigo
            if (Items[e.IdItem].Tag == null)
                return;
            switch (e.IdSubItem)
            {
                case 0: //nome
                    break;
                default: // todas as outras colunas nao pode edita diretamente na celula
                    e.Cancel = true;
                    break;
            }
        }

        protected override void EndItemEdit(object sender, PxTreeListViewEventArgs e)
        {
            PxTreeListViewItem item = Items[e.IdItem];
            // protecoes de codigo
            if (item.Tag == null)
                return;
            // A row whose Tag is missing or is not a monitor is ignored, and nothing is stored.
            ELSAVIAObjectDriveMonitor xdcu = item.Tag as ELSAVIAObjectDriveMonitor;
            if (xdcu == null)
                return; 
            switch (e.IdSubItem)
            {
                case 0: //nome
                    // The new name is stored even if it matches no definition; only a match
                    // replaces the index, rewrites the index cell in hexadecimal and repaints the
                    // grid.
                    xdcu.Name = e.NewText;
                    ELSAVIAObjectDriveMonitor defaultvalue = null;
                    // The lookup runs only when DriveDefinitionFile is set and known to the
                    // service; otherwise the old index stays.
                    if (!String.IsNullOrEmpty(DriveDefinitionFile) && ELSAVIAServiceManager.DriveDefinitionsService.ContainsKey(DriveDefinitionFile))
                        defaultvalue = ELSAVIAServiceManager.DriveDefinitionsService[DriveDefinitionFile].Monitors.FindMonitor(xdcu.Name);
                    if (defaultvalue != null)
                    {
                        xdcu.Index = defaultvalue.Index;
                        // update de colunas
                        item.SubItems[1].Text = xdcu.Index.ToString("X");
                        Invalidate();
                    }
                    break;
            }
        }

        protected override void CustomDrawSubItem(object sender, PxTreeListViewOwnerDrawEventArgs e)
        {
            if (e.IdSubItem != 0) // soh a primeira coluna tem um editor customizado
                return;
            try // tenta desenhar a caixa de combo com o estilo do SO atual
            {
                // The drop-down button is a square one pixel smaller than the row height, placed 3
                // pixels in from the cell's right edge; for a cell at (0, 0) that is 100 wide and
                // 18 high, it starts at (79, 1) and is 17 by 17.
                Rectangle r = new Rectangle(e.Rect.Right - e.Rect.Height - 3, e.Rect.Top + 1, e.Rect.Height - 1, e.Rect.Height - 1);
                System.Windows.Forms.VisualStyles.ComboBoxState state = System.Windows.Forms.VisualStyles.ComboBoxState.Normal;
                ComboBoxRenderer.DrawDropDownButton(e.Graphics, r, state);
            }
            catch // caso ocorra qualquer excepcao, entao desenha manualmente a caixa de combo
            {
                // This path runs when visual-style drawing throws. It draws a square one pixel
                // smaller than the themed button, filled with the control colour and outlined in
                // black, with a bold "v" centred in it. The bold font is disposed after drawing.
                Rectangle r = new Rectangle(e.Rect.Right - e.Rect.Height - 3, e.Rect.Top + 1, e.Rect.Height - 2, e.Rect.Height - 2);
                e.Graphics.FillRectangle(SystemBrushes.Control, r);
                e.Graphics.DrawRectangle(Pens.Black, r);
                string ch = "v";
                Font f = new Font(Font, FontStyle.Bold);
                SizeF chsize = e.Graphics.MeasureString(ch, f);
                PointF pt = new PointF((r.Left + (r.Width / 2 - chsize.Width / 2)), (r.Top + (r.Height / 2 - chsize.Height / 2)));
                e.Graphics.DrawString(ch, f, Brushes.Black, pt);
                f.Dispose();
            }
        }

        public override object[] GetData(object sender, PxTreeListViewSubitem si)
        {
            // protecoes de codigo
            object[] dados = null;
            if (si.Item == null)
                return dados;
            // The column is found from the subitem's position in its row. Only column 0 gets
            // choices, the monitor names of the current drive definition. Any other column, or an
            // unset or unknown definition, gives null.
            int subitemIndex = si.Item.SubItems.IndexOf(si);
            if (subitemIndex < 0)
                return dados;
            switch (subitemIndex)
            {
                case 0: // nome
                    if (String.IsNullOrEmpty(DriveDefinitionFile))
                        return null;
                    if (!ELSAVIAServiceManager.DriveDefinitionsService.ContainsKey(DriveDefinitionFile))
                        return null;

                    object[] names = ELSAVIAServiceManager.DriveDefinitionsService[DriveDefinitionFile].Monitors.GetMonitorsNames();
                    dados = names;
                    break;
                
                default: // demais itens
                    break;
            }
            return dados;
        }
    }
}
