/*
 * Shows a collection of CANOpen PDOs as an editable owner-drawn list, one row per PDO, with
 * columns for name, mode, COB-ID, communication value, inhibit time and event time. Assigning PDOs
 * rebuilds the rows through UpdateData, which stores each PDO in its row Tag and gives each
 * numeric cell a VTBCANOpenPDOSubTag naming its field. SubItemBeginEdit lets only rows that carry
 * a PDO be edited, and never their first column. SubItemEndEdit writes the new text back into the
 * PDO and raises the modified event when it converts. A mode change also resets the COB-ID, the
 * communication value and their flags, and the draw handler shows each flag as a checkbox beside
 * the cell text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Velrazo.TreeListView;
using Velrazo.TreeListView.Editors;

using Velrazo.Core.Globalization;
using EldeTro.CANOpen;
using EldeTro.Utils;

namespace LORDEZO.DocumentViews.Objects
{
    /// <summary>
    /// Control para desplegar objetos del protocolo CANOpen
    /// </summary>
    public class VTBCANOpenPDOListView : VTBCANOpenListViewBase
    {
        #region Variables locales
        /// <summary>
        /// Columna tipo
        /// </summary>
        private PxTreeListViewColumn colType;
        /// <summary>
        /// Columna modo
        /// </summary>
        private PxTreeListViewColumn colMode;
        /// <summary>
        /// Columna COB_ID
        /// </summary>
        private PxTreeListViewColumn colCobId;
        /// <summary>
        /// Columna COMM
        /// </summary>
        private PxTreeListViewColumn colComm;

        /// <summary>
        /// Columna Inh Time
        /// </summary>
        private PxTreeListViewColumn colInhTime;
        /// <summary>
        /// Columna Event Time
        /// </summary>
        private PxTreeListViewColumn colEventTime;


        /// <summary>
        /// Backing store for PDOs; assigning through the property rather than this field is what
        /// rebuilds the rows.
        /// </summary>
        protected ELSAVIAObjectCANOpenPDOCollection _pdos;
        #endregion

        /// <summary>
        /// Constructor/Inicializador
        /// </summary>
        public VTBCANOpenPDOListView()
            : base()
        {
            // Registers an instance of the check-and-text editor, the same editor type that
            // UpdateData assigns to the four numeric cells.
            this.RegisterEditor(new VTBCANOpenCheckAndTextEditor());
            // Begin-edit decides which cells may be edited, and end-edit writes accepted text back
            // into the row's PDO.
            this.SubItemBeginEdit += this.This_SubItemBeginEdit;
            this.SubItemEndEdit += this.This_SubItemEndEdit;
            // Owner drawing adds the combo button to the mode column and the flag checkboxes to
            // the numeric columns.
            this.DrawSubItem += new DrawSubItem(This_DrawSubItem);

            // Default node number, used by CalculateCobId when a mode change has to give a zero
            // COB-ID a value.
            this.Node = 1;
        }

        /// <summary>
        /// Hidden from the designer property grid; the setter rebuilds every row, so setting the
        /// same collection again also refreshes the view.
        /// </summary>
        [Browsable(false)]
        public ELSAVIAObjectCANOpenPDOCollection PDOs
        {
            get => _pdos;
            set
            {
                _pdos = value;
                // Runs on every assignment, including null, which leaves the list empty.
                this.UpdateData();
            }
        }

        /// <summary>
        /// Read only by the mode handler in SubItemEndEdit; changing it does not recompute COB-IDs
        /// that are already non-zero.
        /// </summary>
        public int Node { get; set; }

        #region Métodos públicos
        /// <summary>
        /// Recreates all six columns from scratch, so any column the caller added before is
        /// removed.
        /// </summary>
        public override void UpdateColumns()
        {
            // The column order set here must match the subitem indices used by UpdateData,
            // GetData, the edit handlers and the draw handler: 1 mode, 2 COB-ID, 3 comm, 4 inhibit
            // time, 5 event time.
            this.Columns.Clear();
            this.colType = new PxTreeListViewColumn();
            this.colType.Width = 80;
            this.colMode = new PxTreeListViewColumn();
            this.colMode.Width = 110;
            this.colCobId = new PxTreeListViewColumn();
            this.colCobId.Width = 70;
            this.colComm = new PxTreeListViewColumn();
            this.colComm.Width = 70;
            this.colInhTime = new PxTreeListViewColumn();
            this.colInhTime.Width = 70;
            this.colEventTime = new PxTreeListViewColumn();
            this.colEventTime.Width = 70;

            //Agregar las columnas a la vista
            this.Columns.AddRange(new PxTreeListViewColumn[] {
                this.colType,
                this.colMode,
                this.colCobId,
                this.colComm,
                this.colInhTime,
                this.colEventTime
                });

            // Headers are filled after the columns exist, because UpdateColumnsText dereferences
            // the column fields and fails on a null column if it runs first.
            this.UpdateColumnsText();
        }

        /// <summary>
        /// Esta función me actualiza el texto de las columnas basado en el idioma actual
        /// </summary>
        public override void UpdateColumnsText()
        {
            //Actualizar el texto de las columnas
            Locale _l = Locale.Instance;
            // Each header text is looked up in the current locale, so calling this again after a
            // language change relabels the columns without rebuilding them.
            this.colType.Text = _l[@"@_Tipo"];      //Type
            this.colMode.Text = _l[@"@_Modo"];      //Mode
            this.colCobId.Text = _l["CobId"];       //COB_ID           
            this.colComm.Text = _l["Comm"];         //COMM
            this.colInhTime.Text = _l["Inhibit Time"]; //Inhibit Time
            this.colEventTime.Text = _l["Event Time"]; //Event Time

            // Repaints so the new header text appears at once.
            this.Refresh();
        }

        /// <summary>
        /// Esta función actualiza los datos de la vista
        /// </summary>
        public void UpdateData()
        {
            //Limpiar la vista
            this.Items.Clear();
            //Validar la colección
            if (this.PDOs == null)
                return;
            //Recorrer todos los elementos del nodo
            if (this.PDOs.Count > 0)
            {
                // Each PDO becomes one row; its name is the row text, the first column, which
                // begin-edit never lets the user edit.
                foreach (ELSAVIAObjectCANOpenPDO pdo in this.PDOs)
                {
                    var item = new PxTreeListViewItem(pdo.Name);
                    // The row Tag holds the PDO itself, and the edit handlers read it back from
                    // there; rows with no Tag cannot be edited.
                    item.Tag = pdo;
                    //Agregar una fila a la lista
                    this.Items.Add(item);

                    //Agregar los datos del elemento
                    var s1 = item.SubItems.Add(pdo.Mode.ToString());
                    // Only the mode cell uses the combo editor, and GetData supplies its choices.
                    s1.Editor = typeof(PxTreeListViewComboEditor);
                    s1.Renderer = typeof(Velrazo.TreeListView.Renderers.PxTreeListViewSubitemRendererBase);

                    // The numeric values go through DataToString; the end-edit handler reads the
                    // edited text back with StringToData.
                    var s2 = item.SubItems.Add(VTBCANOpenDataConverter.DataToString(pdo.CobId));
                    s2.Editor = typeof(VTBCANOpenCheckAndTextEditor);
                    // The subtag name picks the flag that the draw handler shows as a checkbox, so
                    // it must match one of the names tested there.
                    s2.SubTag = new VTBCANOpenPDOSubTag("COBID", pdo);
                    var s3 = item.SubItems.Add(VTBCANOpenDataConverter.DataToString(pdo.Pcfg.Comm));
                    s3.Editor = typeof(VTBCANOpenCheckAndTextEditor);
                    s3.SubTag = new VTBCANOpenPDOSubTag("COMM", pdo);

                    var s4 = item.SubItems.Add(VTBCANOpenDataConverter.DataToString(pdo.Pcfg.Inh_Time));
                    s4.Editor = typeof(VTBCANOpenCheckAndTextEditor);
                    s4.SubTag = new VTBCANOpenPDOSubTag("INH_TIME", pdo);
                    var s5 = item.SubItems.Add(VTBCANOpenDataConverter.DataToString(pdo.Pcfg.Event_Time));
                    s5.Editor = typeof(VTBCANOpenCheckAndTextEditor);
                    s5.SubTag = new VTBCANOpenPDOSubTag("EVENT_TIME", pdo);                    
                }
            }

        }

        /// <summary>
        /// Esta función extrae la información que se mostrará en un comboBox
        /// </summary>
        /// <param name="sender">Objeto que solicita los valores</param>
        /// <param name="si">Subitem que se está editando</param>
        /// <returns>Valores a mostrar, o null si el subitem no tiene lista</returns>
        public override object[] GetData(object sender, PxTreeListViewSubitem si)
        {
            //Arreglo de regreso
            object[] retVal = null;
            // A subitem not yet attached to a row, or not found in its row, gets no list.
            if (si.Item == null)
                return retVal;
            var idSubItem = si.Item.SubItems.IndexOf(si);
            if (idSubItem < 0)
                return retVal;

            //Ver cuál campo es
            if (idSubItem == 1) //Mode
            {
                // The combo offers every PDOModality name; the end-edit handler turns the chosen
                // name back into a value with Enum.Parse.
                retVal = Enum.GetNames(typeof(PDOModality));
            }

            return retVal;
        }
        #endregion

        #region Eventos
        private void This_SubItemBeginEdit(object sender, PxTreeListViewEventArgs e)
        {
            // Editing starts out cancelled and is allowed again only once both checks pass.
            e.Cancel = true;
            if (this.Items[e.IdItem].Tag == null)
                return;
            // Index 0 is the row's own name text, which stays read-only.
            if (e.IdSubItem == 0)
                return;
            else
                e.Cancel = false;
        }

        private void This_SubItemEndEdit(object sender, PxTreeListViewEventArgs e)
        {
            PxTreeListViewItem _pt = null;

            // A row index that does not exist in Items is caught here, and the edit is dropped
            // without changing anything.
            try
            {
                if ((_pt = this.Items[e.IdItem]).Tag == null)
                    return;
            }
            catch
            {
                return;
            }

            var pdo = _pt.Tag as ELSAVIAObjectCANOpenPDO;
            PxTreeListViewSubitem _pst = null;
            // _pst stays null for an index outside the row's cells; in the numeric cases that
            // skips the write but still raises the modified event.
            if (e.IdSubItem >= 0 && e.IdSubItem < _pt.SubItems.Count)
                _pst = _pt.SubItems[e.IdSubItem];

            switch (e.IdSubItem)
            {
                // Mode change. A name that Enum.Parse rejects is caught, so the previous mode
                // stays, yet the view still refreshes and the modified event is still raised.
                case 1:
                    try
                    {
                        pdo.Mode = (PDOModality)Enum.Parse(typeof(PDOModality), e.NewText);
                        switch (pdo.Mode)
                        {
                            // An invalid PDO has its COB-ID and comm value set to zero, its COB-ID
                            // flag on and its comm flag off; the cells are updated only when a
                            // value actually changed.
                            case PDOModality.InvalidPDO:                                
                                if (pdo.CobId != 0)
                                {
                                    pdo.CobId = 0;
                                    _pt.SubItems[2].Text = VTBCANOpenDataConverter.DataToString(pdo.CobId);
                                }
                                if (pdo.Pcfg.Comm != 0)
                                {
                                    pdo.Pcfg.Comm = 0;
                                    _pt.SubItems[3].Text = pdo.Pcfg.Comm.ToString();
                                }
                                pdo.Pcfg.SetFlagState(CANOpenPcfgFlag.Pcfg_COBID, true);
                                pdo.Pcfg.SetFlagState(CANOpenPcfgFlag.Pcfg_COMM, false);
                                break;

                            // A zero COB-ID is replaced by one calculated from Node, and a zero
                            // comm value becomes 1, so this mode never leaves either value at
                            // zero.
                            case PDOModality.Disabled_Trig:
                                if (pdo.CobId == 0)
                                {
                                    pdo.CobId = pdo.CalculateCobId(this.Node);
                                    _pt.SubItems[2].Text = VTBCANOpenDataConverter.DataToString(pdo.CobId);
                                }
                                if (pdo.Pcfg.Comm == 0)
                                {
                                    pdo.Pcfg.Comm = 1;
                                    _pt.SubItems[3].Text = pdo.Pcfg.Comm.ToString();
                                }
                                pdo.Pcfg.SetFlagState(CANOpenPcfgFlag.Pcfg_COBID, true);
                                pdo.Pcfg.SetFlagState(CANOpenPcfgFlag.Pcfg_COMM, true);
                                break;

                            // Only the comm value gets a default here; the COB-ID keeps whatever
                            // value it had, even zero.
                            case PDOModality.Enable_Trig:
                                if (pdo.Pcfg.Comm == 0)
                                {
                                    pdo.Pcfg.Comm = 1;
                                    _pt.SubItems[3].Text = pdo.Pcfg.Comm.ToString();
                                }
                                pdo.Pcfg.SetFlagState(CANOpenPcfgFlag.Pcfg_COBID, true);
                                pdo.Pcfg.SetFlagState(CANOpenPcfgFlag.Pcfg_COMM, true);
                                break;

                            // A valid PDO clears the comm value to zero and turns both flags off,
                            // leaving the COB-ID unchanged.
                            case PDOModality.ValidPDO:                                
                                if (pdo.Pcfg.Comm != 0)
                                {
                                    pdo.Pcfg.Comm = 0;
                                    _pt.SubItems[3].Text = pdo.Pcfg.Comm.ToString();
                                }
                                pdo.Pcfg.SetFlagState(CANOpenPcfgFlag.Pcfg_COBID, false);
                                pdo.Pcfg.SetFlagState(CANOpenPcfgFlag.Pcfg_COMM, false);
                                break;

                            // Same defaults and flags as Disabled_Trig: a COB-ID from Node if it
                            // was zero, comm 1 if it was zero, and both flags on.
                            case PDOModality.AsyncSync:
                                if (pdo.CobId == 0)
                                {
                                    pdo.CobId = pdo.CalculateCobId(this.Node);
                                    _pt.SubItems[2].Text = VTBCANOpenDataConverter.DataToString(pdo.CobId);
                                }
                                if (pdo.Pcfg.Comm == 0)
                                {
                                    pdo.Pcfg.Comm = 1;
                                    _pt.SubItems[3].Text = pdo.Pcfg.Comm.ToString();
                                }
                                pdo.Pcfg.SetFlagState(CANOpenPcfgFlag.Pcfg_COBID, true);
                                pdo.Pcfg.SetFlagState(CANOpenPcfgFlag.Pcfg_COMM, true);
                                break;

                            // Handled exactly as AsyncSync.
                            case PDOModality.AsyncDev:
                                if (pdo.CobId == 0)
                                {
                                    pdo.CobId = pdo.CalculateCobId(this.Node);
                                    _pt.SubItems[2].Text = VTBCANOpenDataConverter.DataToString(pdo.CobId);
                                }
                                if (pdo.Pcfg.Comm == 0)
                                {
                                    pdo.Pcfg.Comm = 1;
                                    _pt.SubItems[3].Text = pdo.Pcfg.Comm.ToString();
                                }
                                pdo.Pcfg.SetFlagState(CANOpenPcfgFlag.Pcfg_COBID, true);
                                pdo.Pcfg.SetFlagState(CANOpenPcfgFlag.Pcfg_COMM, true);
                                break;
                        }
                    }
                    catch { }
                    // Repaints so the checkboxes drawn from the changed flags are current.
                    this.Refresh();
                    this.RaisePDODataModified();
                    break;

                // The editor has already put the new text in the cell, so the model is updated
                // from _pst.Text rather than from e.NewText.
                case 2:
                    if (_pst != null)
                    {
                        try
                        {
                            // This writes the cell text back into the model. Text that does not
                            // convert restores the cell to the previous value and raises no
                            // modified event.
                            pdo.CobId = CellTextToData(_pst.Text);
                        }
                        catch
                        {
                            // Restores the cell from the unchanged model value; this break exits
                            // the switch, so a refused value raises no modified event.
                            _pst.Text = VTBCANOpenDataConverter.DataToString(pdo.CobId);
                            this.Refresh();
                            break;
                        }
                    }
                    this.RaisePDODataModified();
                    break;

                // Same write-back and restore pattern as the COB-ID cell, applied to the comm
                // value.
                case 3:
                    if (_pst != null)
                    {
                        try
                        {
                            pdo.Pcfg.Comm = CellTextToData(_pst.Text);
                        }
                        catch
                        {
                            _pst.Text = VTBCANOpenDataConverter.DataToString(pdo.Pcfg.Comm);
                            this.Refresh();
                            break;
                        }
                    }
                    this.RaisePDODataModified();
                    break;

                // Same pattern for the inhibit time.
                case 4:
                    if (_pst != null)
                    {
                        try
                        {
                            pdo.Pcfg.Inh_Time = CellTextToData(_pst.Text);
                        }
                        catch
                        {
                            _pst.Text = VTBCANOpenDataConverter.DataToString(pdo.Pcfg.Inh_Time);
                            this.Refresh();
                            break;
                        }
                    }
                    this.RaisePDODataModified();
                    break;

                // Same pattern for the event time.
                case 5:
                    if (_pst != null)
                    {
                        try
                        {
                            pdo.Pcfg.Event_Time = CellTextToData(_pst.Text);
                        }
                        catch
                        {
                            _pst.Text = VTBCANOpenDataConverter.DataToString(pdo.Pcfg.Event_Time);
                            this.Refresh();
                            break;
                        }
                    }
                    this.RaisePDODataModified();
                    break;                
            }
        }

        /// <summary>
        /// StringToData gives int.MaxValue for text that does not parse; that text is refused here
        /// with a FormatException, so the caller keeps the previous value.
        /// </summary>
        private static int CellTextToData(string text)
        {
            int v = VTBCANOpenDataConverter.StringToData(text);
            // Since int.MaxValue is used as the failure marker, a cell whose value really is
            // int.MaxValue is refused in the same way.
            if (v == int.MaxValue)
                throw new FormatException(text);
            return v;
        }
    
        /// <summary>
        /// Evento que se dispara cuando se requiere dibujar un subitem con el evento de owner draw
        /// </summary>
        /// <param name="sender">Objeto que dispara el evento (normalmente la vista del nodo)</param>
        /// <param name="e">Argumentos del evento</param>
        private void This_DrawSubItem(object sender, PxTreeListViewOwnerDrawEventArgs e)
        {
            // Column 0 keeps default drawing. Column 1 gets a square combo button at its right
            // edge: for a cell with Right 200, Top 10 and Height 20, the button is at (178, 11)
            // and is 19 by 19.
            if (e.IdSubItem < 2)
            {
                if (e.IdSubItem < 1)
                    return;
                //Dibujar el botón del combo para la columna de modo
                var st = System.Windows.Forms.VisualStyles.ComboBoxState.Normal;
                var _r = new System.Drawing.Rectangle(e.Rect.Right - e.Rect.Height - 2, e.Rect.Top + 1, e.Rect.Height - 1, e.Rect.Height - 1);
                VTBCANOpenListViewBase.DrawDropDownButton(e.Graphics, _r, st);
                // Returns without setting DrawResult, so the mode cell is not marked as skipped.
                return;
            }
            //Obtengo el subitem actual
            PxTreeListViewSubitem _si = e.Item.SubItems[e.IdSubItem];
            //Me aseguro que sea del tipo correcto y extraigo el subtag
            var _ast = _si.SubTag as VTBCANOpenPDOSubTag;
            // Cells without a PDO subtag, such as the row name, are left to default drawing.
            if (_ast == null)
                return;

            //Ver cuál es el campo
            var _value = false;
            // Maps the subtag name to a configuration flag; a name that matches no case leaves the
            // box unchecked.
            switch (_ast.Name)
            {
                case "COBID":
                    _value = _ast.PDO.Pcfg.GetFlagState(CANOpenPcfgFlag.Pcfg_COBID);
                    break;

                case "COMM":
                    _value = _ast.PDO.Pcfg.GetFlagState(CANOpenPcfgFlag.Pcfg_COMM);
                    break;

                case "INH_TIME":
                    _value = _ast.PDO.Pcfg.GetFlagState(CANOpenPcfgFlag.Pcfg_INH_TIME);
                    break;

                case "EVENT_TIME":
                    _value = _ast.PDO.Pcfg.GetFlagState(CANOpenPcfgFlag.Pcfg_EVENT_TIME);
                    break;

                case "RTR":
                    _value = _ast.PDO.Pcfg.GetFlagState(CANOpenPcfgFlag.Pcfg_RTR);
                    break;
            }

            var _cst = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
            if (_value)
                _cst = System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal;

            //Me aseguro de que este dibujado el checkbox correspondiente
            var _loc = new System.Drawing.Point(e.Rect.Left, e.Rect.Top + 3);
            var _size = e.Graphics.MeasureString(_si.Text, this.Font);
            // The text starts one ItemHeight to the right of the checkbox and is centred
            // vertically: with Height 20 and a measured text height of 14, it is drawn at Top + 3.
            var _loct = new System.Drawing.Point(e.Rect.Left + this.ItemHeight, e.Rect.Top + (int)((e.Rect.Height / 2f) - (_size.Height / 2f)));

            System.Windows.Forms.CheckBoxRenderer.DrawCheckBox(e.Graphics, _loc, _cst);
            // The brush is created for each paint and disposed right after use.
            System.Drawing.Brush _b = new System.Drawing.SolidBrush(this.ForeColor);
            e.Graphics.DrawString(_si.Text, this.Font, _b, _loct);
            _b.Dispose();
            // Skip tells the list not to draw its own content over the checkbox and text drawn
            // here.
            e.DrawResult = PxOwnerDrawResults.Skip;
        }



        #endregion
    }


    /// <summary>
    /// Subtag para guardar información de los subitems
    /// </summary>
    public class VTBCANOpenPDOSubTag
    {
        #region Constructor
        /// <summary>
        /// Contructor por defecto parametrizado
        /// </summary>
        /// <param name="name">Nombre</param>
        /// <param name="pdo">PDO asociado</param>
        public VTBCANOpenPDOSubTag(String name, ELSAVIAObjectCANOpenPDO pdo)
        {
            // Name must be one of the field names tested in the draw handler; PDO is the object
            // whose configuration flags that handler reads.
            this.Name = name;
            this.PDO = pdo;
        }
        #endregion

        #region Propiedades
        /// <summary>
        /// Nombre del parámetro
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// PDO asociado al parámetro
        /// </summary>
        public ELSAVIAObjectCANOpenPDO PDO { get; set; }
        #endregion
    }
}
