/*
 * Edits the CANopen data of the project objects that have CANopen configuration enabled. Picking
 * an object in the left list calls ShowObject, which loads its node, EDS name, PDOs and parameters
 * into the right-hand controls. ShowObject also looks up the EDS objects dictionary through the
 * definitions manager when one is set. Selecting a PDO loads its mapped objects into the map list.
 * Handlers write into the _current object only while _loading is false, so filling the controls
 * never counts as an edit. Every change flags the global project as modified.
 */
using System;
using System.Windows.Forms;
using EldeTro.CANOpen;
using EldeTro.CANOpen.DeviceInfo;
using LORDEZO.Core;
using LORDEZO.Core.Services.Objects;
using LORDEZO.DocumentViews.Objects;
using Velrazo.Core.Globalization;

namespace LORDEZO.Forms.CANOpen
{
    /// <summary>
    /// CANopen configuration of the project's objects: the CANopen objects on the left; on the
    /// right the node number, the PDOs, the objects mapped in the selected PDO and the parameters
    /// of the selected object. Edits go straight into the object's CANopen data and mark the
    /// project modified.
    /// </summary>
    public class VTBCANOpenEditorForm : Form
    {
        private readonly ListBox _objects = new ListBox();
        private readonly NumericUpDown _node = new NumericUpDown();
        private readonly Label _eds = new Label();
        private readonly VTBCANOpenPDOListView _pdoList = new VTBCANOpenPDOListView();
        private readonly VTBCANOpenMapObjListView _mapList = new VTBCANOpenMapObjListView();
        private readonly VTBCANOpenParametersListView _parList = new VTBCANOpenParametersListView();
        /// <summary>
        /// The object whose CANopen data the right-hand controls show; null when none is selected.
        /// </summary>
        private ELSAVIAObject _current;
        private bool _loading;

        public VTBCANOpenEditorForm()
        {
            Locale loc = Locale.Instance;
            Text = loc["@_Configurazione CANOpen"];
            Size = new System.Drawing.Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;

            _objects.Dock = DockStyle.Left;
            _objects.Width = 180;
            _objects.SelectedIndexChanged += Objects_SelectedIndexChanged;

            FlowLayoutPanel top = new FlowLayoutPanel();
            top.Dock = DockStyle.Top;
            top.Height = 30;
            top.Controls.Add(new Label { Text = loc["@_Nodo"], AutoSize = true, Margin = new Padding(3, 7, 3, 3) });
            // The node range is 1 to 127; ShowObject clamps stored values into it before assigning
            // them.
            _node.Minimum = 1;
            _node.Maximum = 127;
            _node.ValueChanged += Node_ValueChanged;
            // Under Mono a typed node reaches Value only on Return or the arrows: leaving the field takes it.
            _node.Leave += delegate { PxEtCatConfig.Editors.PxPageLayout.Number(_node); };
            top.Controls.Add(_node);
            _eds.AutoSize = true;
            _eds.Margin = new Padding(10, 7, 3, 3);
            top.Controls.Add(_eds);

            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            SplitContainer pdoSplit = new SplitContainer();
            pdoSplit.Dock = DockStyle.Fill;
            pdoSplit.Orientation = Orientation.Horizontal;
            _pdoList.Dock = DockStyle.Fill;
            _mapList.Dock = DockStyle.Fill;
            _parList.Dock = DockStyle.Fill;
            pdoSplit.Panel1.Controls.Add(_pdoList);
            pdoSplit.Panel2.Controls.Add(_mapList);
            // The map list is added before its tool strip, so the strip docks at the top and the
            // list fills the space that remains.
            pdoSplit.Panel2.Controls.Add(ListToolStrip(MapAdd_Click, MapDelete_Click));
            TabPage tpPdo = new TabPage("PDO");
            tpPdo.Controls.Add(pdoSplit);
            TabPage tpPar = new TabPage(loc["@_Parametri"]);
            tpPar.Controls.Add(_parList);
            tpPar.Controls.Add(ListToolStrip(ParAdd_Click, ParDelete_Click));
            tabs.TabPages.Add(tpPdo);
            tabs.TabPages.Add(tpPar);

            _pdoList.ItemSelected += PdoList_ItemSelected;
            _pdoList.PDODataModified += Data_Modified;
            _mapList.PDODataModified += Data_Modified;
            _parList.PDODataModified += Data_Modified;

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            bottom.Controls.Add(ok);
            AcceptButton = ok;

            Panel right = new Panel { Dock = DockStyle.Fill };
            right.Controls.Add(tabs);
            right.Controls.Add(top);
            // The filled panel goes in before the docked edges, so the bottom strip and the left
            // list are laid out first and the right panel takes what they leave.
            Controls.Add(right);
            Controls.Add(_objects);
            Controls.Add(bottom);
        }

        public VTBCANOpenDevicesDefinitionsManager VTBCANOpenDevicesDefinitionsManager { get; set; }

        /// <summary>
        /// Lists the project's CANopen objects and selects the given one; null selects the first.
        /// </summary>
        public void SetCurrentNode(ELSAVIAObject obj)
        {
            _objects.Items.Clear();
            if (ELSAVIAGlobalProject.GlobalProject != null)
            {
                foreach (ELSAVIAObject o in ELSAVIAGlobalProject.GlobalProject.ProjectObjects)
                {
                    // Only objects with CANopen data are listed, so every item has data that
                    // ShowObject can load.
                    if (o.IsCANOpenCfgEnabled && o.CANOpenData != null)
                        _objects.Items.Add(new ObjectItem(o));
                }
            }
            // Selection goes through SelectObject, so the right side is loaded by the list's
            // SelectedIndexChanged handler.
            SelectObject(obj);
        }

        /// <summary>
        /// Selects the object that the reference holds in its Tag or names in its DocName.
        /// </summary>
        public void SetReference(ELSAVIAReference reference)
        {
            if (reference == null)
                return;
            ELSAVIAObject obj = reference.Tag as ELSAVIAObject;
            // Without an object in Tag, DocName is matched case-insensitively against the listed
            // objects' names; with several matches the last one wins.
            if (obj == null && !string.IsNullOrEmpty(reference.DocName))
            {
                foreach (ObjectItem it in _objects.Items)
                {
                    if (string.Compare(it.Object.Name, reference.DocName, true) == 0)
                        obj = it.Object;
                }
            }
            // A reference that matches nothing leaves the current selection as it is.
            if (obj != null)
                SelectObject(obj);
        }

        private void SelectObject(ELSAVIAObject obj)
        {
            // With obj null the first item matches at once; with no match, or an empty list, the
            // right side is cleared.
            for (int i = 0; i < _objects.Items.Count; i++)
            {
                if (obj == null || ((ObjectItem)_objects.Items[i]).Object == obj)
                {
                    _objects.SelectedIndex = i;
                    return;
                }
            }
            ShowObject(null);
        }

        private void ShowObject(ELSAVIAObject obj)
        {
            // Assigning _node.Value below raises ValueChanged; the flag keeps that from being
            // treated as a user edit.
            _loading = true;
            _current = obj;
            ELSAVIAObjectCANOpenNodeData data = obj == null ? null : obj.CANOpenData;
            VTBCANOpenDeviceFile eds = null;
            // The EDS dictionary is found only when the object names an EDS file and a definitions
            // manager was set; otherwise the map and parameter lists get no dictionary.
            if (data != null && VTBCANOpenDevicesDefinitionsManager != null && !string.IsNullOrEmpty(data.EdsFile))
                eds = VTBCANOpenDevicesDefinitionsManager.FindDefinitionsData(data.EdsFile);
            _node.Enabled = data != null;
            if (data != null)
                _node.Value = Math.Max(_node.Minimum, Math.Min(_node.Maximum, data.Node));
            _eds.Text = data == null ? string.Empty : "EDS: " + data.EdsFile;
            _pdoList.Node = data == null ? 1 : data.Node;
            _pdoList.PDOs = data == null ? null : data.PDOs;
            _mapList.PDOObjectsDictionary = eds == null ? null : eds.Objects;
            // No PDO is selected yet for the newly shown object, so the map list is emptied.
            _mapList.PDO = null;
            _parList.ParametersObjectsDictionary = eds == null ? null : eds.Objects;
            _parList.Parameters = data == null ? null : data.Parameters;
            _loading = false;
        }

        private void Objects_SelectedIndexChanged(object sender, EventArgs e)
        {
            ObjectItem it = _objects.SelectedItem as ObjectItem;
            ShowObject(it == null ? null : it.Object);
        }

        private void PdoList_ItemSelected(object sender, Velrazo.TreeListView.PxTreeListViewEventArgs e)
        {
            // Item ids outside the PDO list are ignored.
            if (e.IdItem < 0 || e.IdItem >= _pdoList.Items.Count)
                return;
            _mapList.PDO = _pdoList.Items[e.IdItem].Tag as ELSAVIAObjectCANOpenPDO;
        }

        private void Node_ValueChanged(object sender, EventArgs e)
        {
            // Ignores changes made while loading, and changes when no object with CANopen data is
            // shown.
            if (_loading || _current == null || _current.CANOpenData == null)
                return;
            // A PDO on its default COB-ID follows the node; one set by hand keeps its own.
            foreach (ELSAVIAObjectCANOpenPDO pdo in _current.CANOpenData.PDOs)
                if (pdo.CobId == pdo.CalculateCobId(_current.CANOpenData.Node))
                    pdo.CobId = pdo.CalculateCobId((int)_node.Value);
            // The node is stored only after the loop, because the loop compares each COB-ID with
            // the one computed from the old node.
            _current.CANOpenData.Node = (int)_node.Value;
            // The project reads the node back from the object's node property.
            _current.Properties.SetValue("Nodo|Node", _current.CANOpenData.Node.ToString());
            // The PDO list is refreshed with the new node so the COB-IDs it shows follow it.
            _pdoList.Node = _current.CANOpenData.Node;
            _pdoList.UpdateData();
            Data_Modified(this, EventArgs.Empty);
        }

        /// <summary>
        /// The Aggiungi and Elimina commands over a list.
        /// </summary>
        private static ToolStrip ListToolStrip(EventHandler add, EventHandler delete)
        {
            Locale loc = Locale.Instance;
            ToolStrip ts = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            ts.Items.Add(new ToolStripButton(loc["@_Aggiungi"], null, add));
            ts.Items.Add(new ToolStripButton(loc["@_Elimina"], null, delete));
            return ts;
        }

        private static bool ConfirmDelete(Velrazo.TreeListView.PxTreeListView list)
        {
            // The question is asked only when a selected item has a Tag; no selection, a missing
            // Tag or a No answer returns false and nothing is deleted.
            return list.SelectedItems.Count > 0 && list.SelectedItems[0].Tag != null
                && MessageBox.Show(Locale.Instance["@_Eliminare l'elemento selezionato ?"], Locale.Instance["@_Attenzione"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }

        private void MapAdd_Click(object sender, EventArgs e)
        {
            ELSAVIAObjectCANOpenPDO pdo = _mapList.PDO;
            if (pdo == null)
                return;
            pdo.Nmap.AddNew();
            // Reassigning PDO reloads the map list so the new entry appears.
            _mapList.PDO = pdo;
            Data_Modified(this, EventArgs.Empty);
        }

        private void MapDelete_Click(object sender, EventArgs e)
        {
            ELSAVIAObjectCANOpenPDO pdo = _mapList.PDO;
            if (pdo == null || !ConfirmDelete(_mapList))
                return;
            // The selected row's Tag holds the mapped object that is removed from the PDO's map.
            pdo.Nmap.Remove((ELSAVIAObjectCANOpenData)_mapList.SelectedItems[0].Tag);
            _mapList.PDO = pdo;
            Data_Modified(this, EventArgs.Empty);
        }

        private void ParAdd_Click(object sender, EventArgs e)
        {
            ELSAVIAObjectCANOpenParametersCollection pars = _parList.Parameters;
            if (pars == null)
                return;
            pars.AddNew();
            // Reassigning the collection refreshes the list.
            _parList.Parameters = pars;
            Data_Modified(this, EventArgs.Empty);
        }

        private void ParDelete_Click(object sender, EventArgs e)
        {
            ELSAVIAObjectCANOpenParametersCollection pars = _parList.Parameters;
            if (pars == null || !ConfirmDelete(_parList))
                return;
            pars.Remove((ELSAVIAObjectCANOpenParameter)_parList.SelectedItems[0].Tag);
            _parList.Parameters = pars;
            Data_Modified(this, EventArgs.Empty);
        }

        private void Data_Modified(object sender, EventArgs e)
        {
            // Without a global project the edit stays in the object's data but nothing is flagged.
            if (ELSAVIAGlobalProject.GlobalProject != null)
                ELSAVIAGlobalProject.GlobalProject.Modified = true;
        }

        private class ObjectItem
        {
            public ObjectItem(ELSAVIAObject obj)
            {
                Object = obj;
            }

            public ELSAVIAObject Object { get; private set; }

            public override string ToString()
            {
                // The name is the text the left list shows and what SetReference matches DocName
                // against.
                return Object.Name;
            }
        }
    }
}
