/*
 * Shows a drive's parameters as rows of name, hexadecimal index, value, minimum and maximum. It
 * keeps the parameter collection and the rows in step in the same way as the monitors grid:
 * setting Data rebuilds all rows, and adding or removing changes the collection and the rows
 * together. Only the name and value cells can be edited. Choosing a name from GetData's list
 * copies the index, value and limits of the matching definition parameter into the object and its
 * cells. GetData reads that list from the drive definition chosen by DriveDefinitionFile. An
 * edited value is parsed and stored on the parameter. The edit hooks address cells by the column
 * order that UpdateColumns sets.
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
    /// Grid of the drive's parameters, with name, hexadecimal index, value, minimum and maximum;
    /// each row's Tag holds the ELSAVIAObjectDriveParameter it shows.
    /// </summary>
    public class ELSAVIAMotorDriveParametersListView : ELSAVIAMotorDriveDataListViewBase
    {
        /// <summary>
        /// Created by UpdateColumns and null before it runs; UpdateColumnsText needs all five set.
        /// </summary>
        private PxTreeListViewColumn colName;
        private PxTreeListViewColumn colIndex;
        private PxTreeListViewColumn colValue;
        private PxTreeListViewColumn colMinValue;
        private PxTreeListViewColumn colMaxValue;

        protected ELSAVIAObjectDriveParametersCollection _data;

        public ELSAVIAMotorDriveParametersListView()
            : base()
        { 
        }

        public ELSAVIAObjectDriveParametersCollection Data // propriedade que guarda os dados (parametros do drive)
        {
            get { return _data; }
            // Any assignment, including the same collection or null, clears the grid and rebuilds
            // it from the new value.
            set { _data = value; UpdateData();}
        }

        public override void UpdateColumns()
        {
            // cria as colunas
            Columns.Clear();

            colName = new PxTreeListViewColumn();
            colName.Width = 90;

            colIndex = new PxTreeListViewColumn();
            colIndex.Width = 70;

            colValue = new PxTreeListViewColumn();
            colValue.Width = 70;

            colMinValue = new PxTreeListViewColumn();
            colMinValue.Width = 70;

            colMaxValue = new PxTreeListViewColumn();
            colMaxValue.Width = 70;

            // This order fixes the subitem positions used throughout: 0 name, 1 index, 2 value, 3
            // minimum, 4 maximum.
            Columns.AddRange(new PxTreeListViewColumn[] { colName, colIndex, colValue, colMinValue, colMaxValue });

            UpdateColumnsText();
        }

        public override void UpdateColumnsText()
        {
            // Header texts are looked up by key in the shared Locale, so calling this again
            // relabels the columns in place.
            Locale l = Locale.Instance;
            colName.Text = l["@_Nome"];
            colIndex.Text = l["@_Indice"];
            colValue.Text = l["@_Valore"];
            colMinValue.Text = l["@_Minimo"];
            colMaxValue.Text = l["@_Massimo"];

            Refresh();
        }

        protected void UpdateData() // atualiza os itens com base nos dados
        {
            // Rows are cleared before the null check, so a null Data leaves the grid empty.
            Items.Clear();
            if (Data == null)
                return;
            if (Data.Count > 0)
            {
                foreach (var itemXDPA in Data)
                {
                    PxTreeListViewItem itemParam = new PxTreeListViewItem(itemXDPA.Name);
                    itemParam.Tag = itemXDPA;
                    Items.Add(itemParam);
                    // Rows built here give an editor only to the name and value cells and set no
                    // renderer. Rows made by AddParameter instead set a numeric editor and a
                    // renderer on every cell after the name.
                    itemParam.SubItems[0].Editor = typeof(PxTreeListViewComboEditor);

                    // index
                    itemParam.SubItems.Add(itemXDPA.Index.ToString("X"));

                    // valor
                    itemParam.SubItems.Add(itemXDPA.Value.ToString()).Editor = typeof(PxTreeListViewNumericEditor);

                    // minimo
                    itemParam.SubItems.Add(itemXDPA.MinValue.ToString());

                    // maximo
                    itemParam.SubItems.Add(itemXDPA.MaxValue.ToString());
                }
            }
        }

        public void AddParameter()
        {
            if (Data == null)
                return;
            // A new parameter, with whatever defaults its constructor gives, is appended to Data
            // and shown as a row, which is then selected and focused.
            ELSAVIAObjectDriveParameter xdpu = new ELSAVIAObjectDriveParameter();
            Data.Add(xdpu);

            PxTreeListViewItem itemParam = new PxTreeListViewItem(xdpu.Name);
            itemParam.Tag = xdpu;
            Items.Add(itemParam);
            itemParam.SubItems[0].Editor = typeof(PxTreeListViewComboEditor);

            // index
            var itemParamIndex = itemParam.SubItems.Add(xdpu.Index.ToString("X"));
            // The numeric editors on index, minimum and maximum are never opened by the user,
            // because BeginItemEdit cancels editing of columns 1, 3 and 4.
            itemParamIndex.Editor = typeof(PxTreeListViewNumericEditor);
            itemParamIndex.Renderer = typeof(PxTreeListViewSubitemRendererBase);

            // valor
            var itemParamValue = itemParam.SubItems.Add(xdpu.Value.ToString());
            itemParamValue.Editor = typeof(PxTreeListViewNumericEditor);
            itemParamValue.Renderer = typeof(PxTreeListViewSubitemRendererBase);

            // minimo
            var itemParamMin = itemParam.SubItems.Add(xdpu.MinValue.ToString());
            itemParamMin.Editor = typeof(PxTreeListViewNumericEditor);
            itemParamMin.Renderer = typeof(PxTreeListViewSubitemRendererBase);

            // maximo
            var itemParamMax = itemParam.SubItems.Add(xdpu.MaxValue.ToString());
            itemParamMax.Editor = typeof(PxTreeListViewNumericEditor);
            itemParamMax.Renderer = typeof(PxTreeListViewSubitemRendererBase);

            // seleciona o item e da foco ao arvore
            SelectItem(itemParam);
            Focus();
        }

        public void RemoveParameter()
        {
            if (Data == null)
                return;
            PxTreeListViewSelectedItems selected = this.SelectedItems;
            if (selected == null)
                return;
            if (selected.Count <= 0)
                return;
            // Selected rows are gathered first and taken out of Items after the loop, so the
            // selection is not changed while it is enumerated.
            List<PxTreeListViewItem> toRemove = new List<PxTreeListViewItem>();
            foreach (PxTreeListViewItem item in selected)
            {
                if (item.Tag != null)
                {
                    ELSAVIAObjectDriveParameter xdpu = item.Tag as ELSAVIAObjectDriveParameter;
                    if (xdpu != null)
                    {
                        // Only rows whose Tag is a parameter held by this Data are removed from
                        // both; other selected rows remain.
                        if (Data.Contains(xdpu))
                        {
                            Data.Remove(xdpu);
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
            // Columns 0 and 2 stay editable and every other column is cancelled; a row without a
            // Tag returns with Cancel still false.
            e.Cancel = false;
            // protecoes de codigo
            if (Items[e.IdItem].Tag == null)
                return;
            switch (e.IdSubItem)
            {
                case 0: //nome
                    break;
                case 2: // valor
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
            // A row whose Tag is missing or is not a parameter is ignored, and the edit is not
            // stored.
            ELSAVIAObjectDriveParameter xdpu = item.Tag as ELSAVIAObjectDriveParameter;
            if (xdpu == null)
                return;
            switch (e.IdSubItem)
            {
                case 0: //nome
                    // The typed name is kept whether or not it matches. A matching definition
                    // parameter overwrites the index, value, minimum and maximum, and cells 1 to 4
                    // are rewritten to match.
                    xdpu.Name = e.NewText;
                    ELSAVIAObjectDriveParameter defaultvalue = null;
                    // Without a set and known DriveDefinitionFile no defaults are applied, and the
                    // other cells keep their old values.
                    if (!String.IsNullOrEmpty(DriveDefinitionFile) && ELSAVIAServiceManager.DriveDefinitionsService.ContainsKey(DriveDefinitionFile))
                        defaultvalue = ELSAVIAServiceManager.DriveDefinitionsService[DriveDefinitionFile].Parameters.FindParamater(xdpu.Name);
                    if (defaultvalue != null)
                    {
                        xdpu.Index = defaultvalue.Index;
                        xdpu.Value = defaultvalue.Value;
                        xdpu.MinValue = defaultvalue.MinValue;
                        xdpu.MaxValue = defaultvalue.MaxValue;
                        // update de colunas
                        item.SubItems[1].Text = xdpu.Index.ToString("X");
                        item.SubItems[2].Text = xdpu.Value.ToString();
                        item.SubItems[3].Text = xdpu.MinValue.ToString();
                        item.SubItems[4].Text = xdpu.MaxValue.ToString();
                        Invalidate();
                    }
                    break;
                case 2: // valor
                    // The text is parsed as decimal; text that is not a whole number puts the old
                    // value back in the cell. The value is not checked against the minimum and
                    // maximum.
                    try
                    {
                        xdpu.Value = Convert.ToInt32(e.NewText);
                    }
                    catch
                    {
                        item.SubItems[2].Text = xdpu.Value.ToString();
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
                // Same button geometry as the monitors grid: a square one pixel less than the row
                // height, 3 pixels in from the cell's right edge.
                Rectangle r = new Rectangle(e.Rect.Right - e.Rect.Height - 3, e.Rect.Top + 1, e.Rect.Height - 1, e.Rect.Height - 1);
                System.Windows.Forms.VisualStyles.ComboBoxState state = System.Windows.Forms.VisualStyles.ComboBoxState.Normal;
                ComboBoxRenderer.DrawDropDownButton(e.Graphics, r, state);
            }
            catch // caso ocorra qualquer excepcao, entao desenha manualmente a caixa de combo
            {
                Rectangle r = new Rectangle(e.Rect.Right - e.Rect.Height - 3, e.Rect.Top + 1, e.Rect.Height - 2, e.Rect.Height - 2);
                e.Graphics.FillRectangle(SystemBrushes.Control, r);
                e.Graphics.DrawRectangle(Pens.Black, r);
                string ch = "v";
                // A bold copy of the control font draws the "v", which is centred from its
                // measured size; with a 16-pixel box and a 6 by 12 glyph it lands 5 pixels from
                // the left and 2 from the top.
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
            // The column is found from the subitem's position in its row; only column 0 returns a
            // list, the parameter names of the current drive definition.
            int subitemIndex = si.Item.SubItems.IndexOf(si);
            if (subitemIndex < 0)
                return dados;
            switch (subitemIndex)
            {
                case 0: // nome
                    if (String.IsNullOrEmpty(DriveDefinitionFile))
                        return null;
                    // An unset or unknown definition returns null, so the name combo has no
                    // choices.
                    if (!ELSAVIAServiceManager.DriveDefinitionsService.ContainsKey(DriveDefinitionFile))
                        return null;

                    object[] names = ELSAVIAServiceManager.DriveDefinitionsService[DriveDefinitionFile].Parameters.GetParametersNames();
                    dados = names;
                    break;

                default: // demais itens
                    break;
            }
            return dados;
        }
    }
}
