/*
 * UpdateLayout turns the loaded POU into three caches: the cell of each placed element, the band
 * of each network and the wire segments. OnPaint draws these caches and the mouse handlers
 * hit-test them, all in scrolled content coordinates. Every change goes through OnModelChanged,
 * which numbers the networks from 1, lays them out again and raises ModelChanged. Commands, clicks
 * and keys act on the selection held in _selNetwork and _selObject. Names are typed in one hidden
 * TextBox placed over the target; EndEditName commits or drops that edit, and MenageCommand ends
 * any open edit before it acts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ValmeTix.Data;
using ValmeTix.Data.Graphic.LD;
using ValmeTix.Editors;

using LORDEZO.Debugger;

namespace ValmeTix.Forms.Editors.Graphic.LD
{
    /// <summary>
    /// Ladder editor: draws the networks of an LD POU, one band each, with the inputs in series
    /// (OR blocks in parallel) from the left rail and the coils and jumps stacked at the right, and
    /// changes the POU's model in place through the ValmeTixGraphCommand numbers. Each element gets
    /// its cell (row, column inside its network) as Location, the cell that references name.
    /// </summary>
    public class ValmeTixLDEditor : UserControl, IValmeTixEditor
    {
        /// <summary>
        /// Sizes in pixels: a cell is 80 by 50, each network's header strip is 22 high, and 20 is
        /// the margin around and between networks.
        /// </summary>
        private const int CellWidth = 80;
        private const int CellHeight = 50;
        private const int HeaderHeight = 22;
        private const int Border = 20;

        private ValmeTixLDPOU _pou;
        private bool _readOnly;
        private bool _debugMode;
        /// <summary>
        /// A null _selObject means the network itself is selected, which OnPaint shows by
        /// highlighting the network's header.
        /// </summary>
        private ValmeTixLDNetwork _selNetwork;
        private ValmeTixLDObject _selObject;
        private readonly TextBox _nameBox;
        /// <summary>
        /// The contact, coil or network whose name the box edits; it is null while no edit is open,
        /// and EndEditName relies on that.
        /// </summary>
        private object _nameTarget;

        // Layout: the cell rectangle of every element, the band of every network and the wires.
        private readonly Dictionary<ValmeTixLDObject, Rectangle> _cells = new Dictionary<ValmeTixLDObject, Rectangle>();
        /// <summary>
        /// Kept in the POU's network order and searched linearly.
        /// </summary>
        private readonly List<KeyValuePair<ValmeTixLDNetwork, Rectangle>> _bands = new List<KeyValuePair<ValmeTixLDNetwork, Rectangle>>();
        /// <summary>
        /// Each wire is a two-point segment in content coordinates.
        /// </summary>
        private readonly List<Point[]> _wires = new List<Point[]>();

        public ValmeTixLDEditor()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            BackColor = Color.White;
            _nameBox = new TextBox();
            _nameBox.Visible = false;
            _nameBox.KeyDown += NameBox_KeyDown;
            // Leaving the box, for instance by clicking elsewhere, commits the typed name.
            _nameBox.Leave += (s, e) => EndEditName(true);
            Controls.Add(_nameBox);
        }

        /// <summary>
        /// Raised after every change of the model.
        /// </summary>
        public event EventHandler ModelChanged;

        #region IValmeTixEditor

        [Browsable(false)]
        public ValmeTixPOU Pou
        {
            get { return _pou; }
        }

        [Browsable(false)]
        public IValmeTixDataProvider Provider { get; set; }

        [Browsable(false)]
        public IVTBDebugger Debugger { get; set; }

        [Browsable(false)]
        public object EditorControl
        {
            get { return this; }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                // Switching to read-only drops an open name edit without writing it.
                if (_readOnly)
                    EndEditName(false);
            }
        }

        /// <summary>
        /// In debug mode the diagram is read-only.
        /// </summary>
        public bool DebugMode
        {
            get { return _debugMode; }
            set
            {
                _debugMode = value;
                // DebugMode drives ReadOnly, so leaving debug mode also clears a ReadOnly that was
                // set on its own.
                ReadOnly = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Only a ladder POU is loaded.
        /// </summary>
        public bool SetPOU(ValmeTixPOU p)
        {
            ValmeTixLDPOU ld = p as ValmeTixLDPOU;
            // Any other POU type is refused, and the current diagram is kept.
            if (ld == null)
                return false;
            // The open edit targets an element of the old POU, so it is dropped before the POU is
            // replaced.
            EndEditName(false);
            _pou = ld;
            _selNetwork = _pou.Networks.Count > 0 ? _pou.Networks[0] : null;
            _selObject = null;
            // Only the layout is rebuilt: loading neither renumbers the networks nor raises
            // ModelChanged.
            UpdateLayout();
            return true;
        }

        /// <summary>
        /// Runs a ValmeTixGraphCommand on the selection. A string as first parameter is the name of
        /// an added or renamed element (or the label); without it the name is typed in place.
        /// Returns false for an unknown command, in read-only mode or without a POU.
        /// </summary>
        public bool MenageCommand(int cmd, object[] pars)
        {
            if (_pou == null || ReadOnly)
                return false;

            // A first parameter that is not a string counts as no name, so the name is then typed
            // in place.
            string name = (pars != null && pars.Length > 0) ? pars[0] as string : null;
            // A pending in-place edit is committed before the command acts on the selection.
            EndEditName(true);
            switch ((ValmeTixGraphCommand)cmd)
            {
                case ValmeTixGraphCommand.AddNetwork:
                    AddNetwork(_pou.Networks.Count);
                    break;
                case ValmeTixGraphCommand.InsertNetwork:
                    // Inserted before the selected network; with none selected, it becomes the
                    // first.
                    AddNetwork(_selNetwork != null ? _pou.Networks.IndexOf(_selNetwork) : 0);
                    break;
                case ValmeTixGraphCommand.RemoveNetwork:
                    if (_selNetwork == null)
                        return false;
                    int ix = _pou.Networks.IndexOf(_selNetwork);
                    _pou.Networks.Remove(_selNetwork);
                    // The network that moves into the removed one's place is selected, or else the
                    // new last one. Removing index 1 of 3 selects min(1, 1) = 1, and removing
                    // index 2 of 3 selects min(2, 1) = 1.
                    _selNetwork = _pou.Networks.Count > 0 ? _pou.Networks[Math.Min(ix, _pou.Networks.Count - 1)] : null;
                    _selObject = null;
                    break;
                case ValmeTixGraphCommand.NetworkLabel:
                    if (_selNetwork == null)
                        return false;
                    if (name == null)
                        return BeginEditName(_selNetwork);
                    _selNetwork.Label = name;
                    break;
                case ValmeTixGraphCommand.EditName:
                    if (!(_selObject is ValmeTixLDContact || _selObject is ValmeTixLDCoil))
                        return false;
                    if (name == null)
                        return BeginEditName(_selObject);
                    SetName(_selObject, name);
                    break;
                case ValmeTixGraphCommand.ChangeType:
                    if (!ChangeType(_selObject))
                        return false;
                    break;
                case ValmeTixGraphCommand.Delete:
                    if (!RemoveObject(_selObject))
                        return false;
                    break;
                case ValmeTixGraphCommand.Contact:
                    // These return at once because Added already calls OnModelChanged, so the
                    // event is not raised twice.
                    return AddContact(name);
                case ValmeTixGraphCommand.Coil:
                    return AddOutput(new ValmeTixLDCoil(), name);
                case ValmeTixGraphCommand.Jump:
                    // A jump takes no name here; AddOutput hands Added an empty name, so no edit
                    // box opens.
                    return AddOutput(new ValmeTixLDLabel(), null);
                default:
                    return false;
            }
            // Reached only by the cases that changed the model and broke out of the switch.
            OnModelChanged();
            return true;
        }

        #endregion

        /// <summary>
        /// Selects the network with that id and the element in that cell, if any.
        /// </summary>
        public void SelectLocation(int networkId, int row, int column)
        {
            if (_pou == null)
                return;
            foreach (ValmeTixLDNetwork net in _pou.Networks)
            {
                if (net.Id != networkId)
                    continue;
                // Network ids are their 1-based positions, as numbered by OnModelChanged.
                _selNetwork = net;
                _selObject = null;
                // Only elements placed by Place are in _cells, so an AND or OR block cannot be
                // selected this way; if several elements match, the last one wins.
                foreach (KeyValuePair<ValmeTixLDObject, Rectangle> c in _cells)
                {
                    if (c.Key.GetParentNetwork() == net && c.Key.Location != null && c.Key.Location.Row == row && c.Key.Location.Column == column)
                        _selObject = c.Key;
                }
                foreach (KeyValuePair<ValmeTixLDNetwork, Rectangle> b in _bands)
                {
                    // AutoScrollPosition is set with positive coordinates even though it reads
                    // back negative, so this scrolls the band's top to the top of the view.
                    if (b.Key == net)
                        AutoScrollPosition = new Point(0, b.Value.Top);
                }
                Invalidate();
                return;
            }
        }

        #region Changes of the model

        private void AddNetwork(int index)
        {
            ValmeTixLDNetwork net = new ValmeTixLDNetwork();
            // A new network starts with an empty input block as its rung, so contacts can be added
            // to it at once; the caller runs OnModelChanged.
            net.Root = new ValmeTixLDInputBlock();
            _pou.Networks.Insert(index, net);
            _selNetwork = net;
            _selObject = null;
        }

        private ValmeTixLDNetwork CurrentNetwork()
        {
            // With no selection the last network is used, after one is created if the POU has
            // none; a missing Root is also created, so callers can add to it directly.
            if (_selNetwork == null)
            {
                if (_pou.Networks.Count == 0)
                    AddNetwork(0);
                _selNetwork = _pou.Networks[_pou.Networks.Count - 1];
            }
            if (_selNetwork.Root == null)
                _selNetwork.Root = new ValmeTixLDInputBlock();
            return _selNetwork;
        }

        /// <summary>
        /// In series after the selected input, else at the end of the rung.
        /// </summary>
        private bool AddContact(string name)
        {
            ValmeTixLDNetwork net = CurrentNetwork();
            ValmeTixLDContact contact = new ValmeTixLDContact { Name = name ?? string.Empty };
            // The contact goes right after the selected element in that element's own list, so
            // after a contact inside an OR branch it stays in that branch. A selection in another
            // network, or no selection, appends it to the rung root.
            if (_selObject != null && _selObject.Parent != null && _selObject.GetParentNetwork() == net)
                _selObject.Parent.Childs.Insert(_selObject.Parent.Childs.IndexOf(_selObject) + 1, contact);
            else
                net.Root.Childs.Add(contact);
            return Added(contact, name);
        }

        /// <summary>
        /// After the selected output, else below the last one.
        /// </summary>
        private bool AddOutput(ValmeTixLDObject output, string name)
        {
            ValmeTixLDNetwork net = CurrentNetwork();
            // IndexOf gives -1 when the selection is not an output of this network, and the output
            // is then appended; with outputs [A, B] and A selected, it lands at index 1.
            int ix = net.OutputsObjects.IndexOf(_selObject);
            net.OutputsObjects.Insert(ix >= 0 ? ix + 1 : net.OutputsObjects.Count, output);
            if (output is ValmeTixLDCoil)
                ((ValmeTixLDCoil)output).Name = name ?? string.Empty;
            // A jump gets an empty name, so Added opens no edit; a coil opens one when no name was
            // given.
            return Added(output, output is ValmeTixLDCoil ? name : string.Empty);
        }

        private bool Added(ValmeTixLDObject obj, string name)
        {
            _selObject = obj;
            // The layout must be rebuilt before BeginEditName, which finds the new element's place
            // in _cells.
            OnModelChanged();
            if (name == null)
                BeginEditName(obj);
            return true;
        }

        private bool RemoveObject(ValmeTixLDObject obj)
        {
            if (obj == null)
                return false;
            ValmeTixLDNetwork net = obj.GetParentNetwork();
            // Inputs leave their parent list. An element without a parent must be one of its
            // network's outputs; otherwise nothing is removed and false is returned. A block
            // emptied this way stays in the rung.
            if (obj.Parent != null)
                obj.Parent.Childs.Remove(obj);
            else if (net == null || !net.OutputsObjects.Remove(obj))
                return false;
            _selObject = null;
            return true;
        }

        private static bool ChangeType(ValmeTixLDObject obj)
        {
            ValmeTixLDContact contact = obj as ValmeTixLDContact;
            if (contact != null)
            {
                // Cycles through the four contact types and wraps, so the value after 3 is (3 + 1)
                // % 4 = 0; coils cycle through six types the same way.
                contact.ContactType = (ContactType)(((int)contact.ContactType + 1) % 4);
                return true;
            }
            ValmeTixLDCoil coil = obj as ValmeTixLDCoil;
            if (coil != null)
            {
                coil.CoilType = (CoilType)(((int)coil.CoilType + 1) % 6);
                return true;
            }
            return false;
        }

        private static void SetName(object target, string name)
        {
            // Any other target is ignored.
            if (target is ValmeTixLDContact)
                ((ValmeTixLDContact)target).Name = name;
            else if (target is ValmeTixLDCoil)
                ((ValmeTixLDCoil)target).Name = name;
            else if (target is ValmeTixLDNetwork)
                ((ValmeTixLDNetwork)target).Label = name;
        }

        protected virtual void OnModelChanged()
        {
            // Ids are renumbered 1..n in list order on every change, so inserting a network at the
            // front moves the former first network to 2.
            for (int i = 0; i < _pou.Networks.Count; i++)
                _pou.Networks[i].Id = i + 1;
            UpdateLayout();
            if (ModelChanged != null)
                ModelChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Name typed in place

        private bool BeginEditName(object target)
        {
            Rectangle r;
            string text;
            if (target is ValmeTixLDNetwork)
            {
                r = BandOf((ValmeTixLDNetwork)target);
                // A label's box sits in the header strip, 100 px in from the band's left edge and
                // 160 px wide.
                r = new Rectangle(r.Left + 100, r.Top, 160, HeaderHeight);
                text = ((ValmeTixLDNetwork)target).Label;
            }
            else
            {
                // An element that has not been laid out has no cell and is not edited.
                if (!_cells.TryGetValue((ValmeTixLDObject)target, out r))
                    return false;
                // The box covers the top 20 px of the cell, where DrawElement writes the name.
                r = new Rectangle(r.Left, r.Top, CellWidth, 20);
                // Every caller passes a contact, a coil or a network, so this cast does not meet a
                // label.
                text = target is ValmeTixLDContact ? ((ValmeTixLDContact)target).Name : ((ValmeTixLDCoil)target).Name;
            }
            _nameTarget = target;
            // Layout is in content coordinates and the box is in client coordinates.
            // AutoScrollPosition is negative when scrolled, so a cell at y 300 scrolled by 200
            // puts the box at y 100.
            r.Offset(AutoScrollPosition);
            _nameBox.Bounds = r;
            _nameBox.Text = text ?? string.Empty;
            _nameBox.Visible = true;
            _nameBox.Focus();
            _nameBox.SelectAll();
            return true;
        }

        private void EndEditName(bool commit)
        {
            if (_nameTarget == null)
                return;
            object target = _nameTarget;
            // The target is cleared before the box is hidden, so a nested call, such as from the
            // Leave handler when the box loses focus, returns at once instead of committing twice.
            _nameTarget = null;
            _nameBox.Visible = false;
            if (commit)
            {
                // The trimmed text is written, so a blank entry sets an empty name.
                SetName(target, _nameBox.Text.Trim());
                OnModelChanged();
            }
            Invalidate();
        }

        private void NameBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                // Enter commits and Escape drops the edit. The key press is suppressed so it does
                // not reach the box, and focus returns to the editor.
                e.SuppressKeyPress = true;
                EndEditName(e.KeyCode == Keys.Enter);
                Focus();
            }
        }

        #endregion

        #region Layout

        /// <summary>
        /// Places every element in its cell and sets its Location; the networks follow one another
        /// downwards.
        /// </summary>
        private void UpdateLayout()
        {
            _cells.Clear();
            _bands.Clear();
            _wires.Clear();
            // top is the running y of the next network band, starting below the margin; width
            // tracks the widest band for the scroll size.
            int top = Border;
            int width = 0;
            if (_pou != null)
            {
                foreach (ValmeTixLDNetwork net in _pou.Networks)
                {
                    // A network's cells start below its header strip.
                    int y = top + HeaderHeight;
                    // An empty rung counts as one cell that holds a plain wire.
                    Size inputs = new Size(1, 1);
                    if (net.Root != null && net.Root.Childs.Count > 0)
                        inputs = PlaceSeries(net.Root.Childs, 0, 0, y);
                    else
                        AddWire(Border, y + CellHeight / 2, Border + CellWidth, y + CellHeight / 2);
                    // The outputs stand in the column right after the inputs: with inputs three
                    // cells wide they sit in column 3 at x = 20 + 3 * 80 = 260, and the right rail
                    // is at 340.
                    int outCol = inputs.Width;
                    // The band is as tall as the taller of the input grid and the output stack.
                    int rows = Math.Max(inputs.Height, net.OutputsObjects.Count);
                    for (int i = 0; i < net.OutputsObjects.Count; i++)
                        Place(net.OutputsObjects[i], i, outCol, y);
                    int right = Border + (outCol + 1) * CellWidth;
                    // Several outputs are joined by a vertical wire along the left edge of their
                    // column.
                    if (net.OutputsObjects.Count > 1)
                        AddWire(Border + outCol * CellWidth, y + CellHeight / 2, Border + outCol * CellWidth, y + (net.OutputsObjects.Count - 1) * CellHeight + CellHeight / 2);
                    // With no outputs, a wire crosses the empty output cell to the right rail.
                    if (net.OutputsObjects.Count == 0)
                        AddWire(Border + outCol * CellWidth, y + CellHeight / 2, right, y + CellHeight / 2);
                    int bottom = y + rows * CellHeight;
                    // The left and right rails span the band's cell rows.
                    AddWire(Border, y, Border, bottom);
                    AddWire(right, y, right, bottom);
                    // The band covers the header, the cells and the right margin, starting from x
                    // 0.
                    _bands.Add(new KeyValuePair<ValmeTixLDNetwork, Rectangle>(net, new Rectangle(0, top, right + Border, bottom - top)));
                    width = Math.Max(width, right + Border);
                    top = bottom + Border;
                }
            }
            // The scroll area fits all bands; with no POU it is 0 wide and 20 high.
            AutoScrollMinSize = new Size(width, top);
            Invalidate();
        }

        private Size PlaceSeries(ValmeTixLDObjectsCollection items, int row, int col, int y)
        {
            // Starts 0 wide and one row high. Each element is placed right after the previous
            // ones, and the height is that of the tallest. For example, [A, OR(B, C)] places A at
            // (row 0, column 0), B at (0, 1) and C at (1, 1), for a size of 2 by 2.
            Size total = new Size(0, 1);
            foreach (ValmeTixLDObject obj in items)
            {
                Size s = PlaceInput(obj, row, col + total.Width, y);
                total = new Size(total.Width + s.Width, Math.Max(total.Height, s.Height));
            }
            // An empty series, such as an empty block, still takes one cell, drawn as a straight
            // wire.
            if (total.Width == 0)
            {
                AddWire(Border + col * CellWidth, y + row * CellHeight + CellHeight / 2, Border + (col + 1) * CellWidth, y + row * CellHeight + CellHeight / 2);
                total.Width = 1;
            }
            return total;
        }

        /// <summary>
        /// Size in cells of an input element placed at (row, col): contacts take one cell, AND
        /// blocks put their Childs in series, OR blocks one below the other.
        /// </summary>
        private Size PlaceInput(ValmeTixLDObject obj, int row, int col, int y)
        {
            if (obj is ValmeTixLDOrBlock)
            {
                int width = 1;
                List<Size> branches = new List<Size>();
                // Each branch starts at the OR's column, below the previous branch, so the
                // branches stack downwards.
                int r = row;
                foreach (ValmeTixLDObject child in obj.Childs)
                {
                    Size s = PlaceInput(child, r, col, y);
                    branches.Add(s);
                    width = Math.Max(width, s.Width);
                    r += s.Height;
                }
                r = row;
                foreach (Size s in branches)
                {
                    // A branch narrower than the widest gets a wire to the OR's right edge: a
                    // branch of width 1 in an OR of width 3 runs from col + 1 to col + 3.
                    if (s.Width < width)
                        AddWire(Border + (col + s.Width) * CellWidth, y + r * CellHeight + CellHeight / 2, Border + (col + width) * CellWidth, y + r * CellHeight + CellHeight / 2);
                    r += s.Height;
                }
                // last is the middle of the first row of the last branch, found by stepping back
                // that branch's height from r. The two vertical wires below run from the first
                // branch down to it.
                int last = y + (r - (branches.Count > 0 ? branches[branches.Count - 1].Height : 1)) * CellHeight + CellHeight / 2;
                AddWire(Border + col * CellWidth, y + row * CellHeight + CellHeight / 2, Border + col * CellWidth, last);
                AddWire(Border + (col + width) * CellWidth, y + row * CellHeight + CellHeight / 2, Border + (col + width) * CellWidth, last);
                obj.Location = new ValmeTixLocation(row, col);
                // The OR is as wide as its widest branch and as high as the sum of its branch
                // heights, with at least one row.
                return new Size(width, Math.Max(1, r - row));
            }
            // Logical blocks and input blocks take no cell of their own: their Location is the
            // first cell of their children, which are laid out in series. Anything else, such as a
            // contact, takes one cell.
            if (obj.IsLogical || obj is ValmeTixLDInputBlock)
            {
                obj.Location = new ValmeTixLocation(row, col);
                return PlaceSeries(obj.Childs, row, col, y);
            }
            Place(obj, row, col, y);
            return new Size(1, 1);
        }

        private void Place(ValmeTixLDObject obj, int row, int col, int y)
        {
            obj.Location = new ValmeTixLocation(row, col);
            // The rectangle is in content coordinates, before scrolling.
            _cells[obj] = new Rectangle(Border + col * CellWidth, y + row * CellHeight, CellWidth, CellHeight);
        }

        private void AddWire(int x1, int y1, int x2, int y2)
        {
            _wires.Add(new Point[] { new Point(x1, y1), new Point(x2, y2) });
        }

        private Rectangle BandOf(ValmeTixLDNetwork net)
        {
            foreach (KeyValuePair<ValmeTixLDNetwork, Rectangle> b in _bands)
            {
                if (b.Key == net)
                    return b.Value;
            }
            return Rectangle.Empty;
        }

        #endregion

        #region Drawing and mouse

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // Everything is drawn in content coordinates; the transform shifts it by the negative
            // scroll position.
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            // The pen, brush and font are disposed after every paint. The highlight brush is
            // translucent (alpha 60), so elements drawn over it stay visible.
            using (Pen pen = new Pen(ForeColor))
            using (Brush selBrush = new SolidBrush(Color.FromArgb(60, SystemColors.Highlight)))
            using (Font small = new Font(Font.FontFamily, Font.Size - 1))
            {
                foreach (KeyValuePair<ValmeTixLDNetwork, Rectangle> b in _bands)
                {
                    Rectangle header = new Rectangle(b.Value.Left, b.Value.Top, b.Value.Width, HeaderHeight - 4);
                    // The header is highlighted only when the network itself, not one of its
                    // elements, is selected.
                    if (b.Key == _selNetwork && _selObject == null)
                        g.FillRectangle(selBrush, header);
                    string text = "Network " + b.Key.Id.ToString();
                    if (!string.IsNullOrEmpty(b.Key.Label))
                        text += "   " + b.Key.Label + ":";
                    g.DrawString(text, Font, Brushes.DarkBlue, header.Left + 2, header.Top + 2);
                }
                // Wires come first; each cell's highlight is then filled and its element drawn on
                // top.
                foreach (Point[] w in _wires)
                    g.DrawLine(pen, w[0], w[1]);
                foreach (KeyValuePair<ValmeTixLDObject, Rectangle> c in _cells)
                {
                    if (c.Key == _selObject)
                        g.FillRectangle(selBrush, c.Value);
                    DrawElement(g, pen, small, c.Key, c.Value);
                }
            }
        }

        private void DrawElement(Graphics g, Pen pen, Font small, ValmeTixLDObject obj, Rectangle r)
        {
            int mid = r.Top + r.Height / 2;
            int cx = r.Left + r.Width / 2;
            StringFormat center = new StringFormat { Alignment = StringAlignment.Center };
            // A jump draws a wire to the cell centre and then, after ">>", the Label of its
            // Network instead of a symbol.
            if (obj is ValmeTixLDLabel)
            {
                g.DrawLine(pen, r.Left, mid, cx - 10, mid);
                string target = ((ValmeTixLDLabel)obj).Network.Label;
                g.DrawString(">> " + target, Font, Brushes.Black, cx - 10, mid - 7);
                return;
            }
            g.DrawLine(pen, r.Left, mid, cx - 10, mid);
            g.DrawLine(pen, cx + 10, mid, r.Right, mid);
            string mark = string.Empty;
            string name = string.Empty;
            if (obj is ValmeTixLDContact)
            {
                ValmeTixLDContact contact = (ValmeTixLDContact)obj;
                g.DrawLine(pen, cx - 10, mid - 10, cx - 10, mid + 10);
                g.DrawLine(pen, cx + 10, mid - 10, cx + 10, mid + 10);
                // Negate crosses the contact with a slash, and Positive and Negative write P or N
                // between the bars; any other type shows a plain contact.
                if (contact.ContactType == ContactType.Negate)
                    g.DrawLine(pen, cx - 6, mid + 8, cx + 6, mid - 8);
                else if (contact.ContactType == ContactType.Positive)
                    mark = "P";
                else if (contact.ContactType == ContactType.Negative)
                    mark = "N";
                name = contact.Name;
            }
            else if (obj is ValmeTixLDCoil)
            {
                ValmeTixLDCoil coil = (ValmeTixLDCoil)obj;
                // Two 120 degree arcs, left and right of the centre, draw the coil as ( ).
                g.DrawArc(pen, cx - 10, mid - 10, 20, 20, 120, 120);
                g.DrawArc(pen, cx - 10, mid - 10, 20, 20, -60, 120);
                switch (coil.CoilType)
                {
                    case CoilType.Negate: mark = "/"; break;
                    case CoilType.Set: mark = "S"; break;
                    case CoilType.Reset: mark = "R"; break;
                    case CoilType.Positive: mark = "P"; break;
                    case CoilType.Negative: mark = "N"; break;
                }
                name = coil.Name;
            }
            if (mark.Length > 0)
                g.DrawString(mark, small, Brushes.Black, new RectangleF(cx - 10, mid - 7, 20, 14), center);
            // The name goes in the top 16 px of the cell; a missing name shows as ???.
            g.DrawString(string.IsNullOrEmpty(name) ? "???" : name, Font, Brushes.Black, new RectangleF(r.Left, r.Top + 2, r.Width, 16), center);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            // Converts client to content coordinates: subtracting the negative scroll position
            // adds the scrolled distance.
            Point p = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
            // A click outside every cell leaves only the network selected.
            _selObject = null;
            foreach (KeyValuePair<ValmeTixLDObject, Rectangle> c in _cells)
            {
                if (c.Value.Contains(p))
                    _selObject = c.Key;
            }
            foreach (KeyValuePair<ValmeTixLDNetwork, Rectangle> b in _bands)
            {
                // A click outside every band keeps the previous network.
                if (b.Value.Contains(p))
                    _selNetwork = b.Key;
            }
            // A hit element selects its own network, whatever band was found.
            if (_selObject != null)
                _selNetwork = _selObject.GetParentNetwork();
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (ReadOnly)
                return;
            // Mouse down has already run, so the selection is the double-clicked element or
            // network.
            if (_selObject is ValmeTixLDContact || _selObject is ValmeTixLDCoil)
                BeginEditName(_selObject);
            else if (_selNetwork != null)
                BeginEditName(_selNetwork);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Delete goes through MenageCommand, so the read-only and no-POU checks apply and an
            // open edit is committed first.
            if (e.KeyCode == Keys.Delete)
                MenageCommand((int)ValmeTixGraphCommand.Delete, null);
        }

        #endregion
    }
}
