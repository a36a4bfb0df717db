/*
 * Shows a modal picker that lets the user choose a variable name, a function name or an object
 * variable from an open project, and returns the choice through Value with DialogResult.OK.
 * UpdateLists rebuilds varsList and functionsList from the project, using the checked category
 * boxes and the filter text. Those lists feed the virtual-mode lvVars and lvFunctions through
 * their RetrieveVirtualItem handlers, and UpdateLists also refills lbObjects. The _upd flag stops
 * rebuilds while many checkboxes change in one batch, so only one UpdateLists runs afterwards.
 * Picking an entry in lbObjects fills lvObjects with that object's variables, and a double click
 * or Ok confirms a choice and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services.Objects;

namespace LORDEZO.Core.Forms
{
    public partial class ELSAVIAPrjObjectsBrowserForm : Form
    {
        /// <summary>
        /// Members are cast to and from tcMain tab indices, so their order (0, 1, 2) must match the
        /// order in which the tab pages are added to tcMain.
        /// </summary>
        public enum SelectedView
        {
            Variables,
            Functions,
            Objects
        }

        /// <summary>
        /// When this is null or not opened, UpdateLists returns at once and every list stays as it
        /// was.
        /// </summary>
        private LORDEZO.Core.Project.ELSAVIAProjectManager _project = null;

        /// <summary>
        /// Backing store for the virtual lvVars: row i of the list view is element i here, so
        /// VirtualListSize must be reset after every rebuild.
        /// </summary>
        List<VariableItem> varsList = new List<VariableItem>();
        List<FunctionItem> functionsList = new List<FunctionItem>();
        /// <summary>
        /// While false, UpdateLists returns immediately; batch changes to the checkboxes clear it
        /// and set it again before one final rebuild.
        /// </summary>
        bool _upd = true;
        /// <summary>
        /// Starts as an empty string, which is what Value returns if the dialog closes without a
        /// pick.
        /// </summary>
        object _value = string.Empty;

        public ELSAVIAPrjObjectsBrowserForm( LORDEZO.Core.Project.ELSAVIAProjectManager project )
        {
            InitializeComponent();
            _project = project;

            // cbAllVars starts unchecked, so this fires cbAllVars_CheckedChanged, which checks
            // every category and builds the lists once; _project must already be assigned or that
            // build would return early.
            cbAllVars.Checked = true;
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public SelectedView SelectedList
        {
            get
            {
                // Any other index, such as -1 when no tab is selected, falls back to Variables.
                switch ( tcMain.SelectedIndex )
                {
                    case 0: return SelectedView.Variables;
                    case 1: return SelectedView.Functions;
                    case 2: return SelectedView.Objects;

                    default: return SelectedView.Variables;
                }
            }
            set
            {
                int index = (int)value;
                // Ignores values that do not name an existing tab, for example (SelectedView)5.
                if ( index < 0 || index >= tcMain.TabPages.Count )
                    return;
                tcMain.SelectedIndex = index;
            }
        }

        public VariableTypes VarTypes
        {
            get
            {
                // Combines one flag per checked category box, e.g. only cbSysVars and cbBitVars
                // checked gives vtSystem | vtBit; cbAllVars itself is not read.
                VariableTypes _types = VariableTypes.vtNone;

                if ( cbSysVars.Checked ) _types |= VariableTypes.vtSystem;
                if ( cbInternalVars.Checked ) _types |= VariableTypes.vtGlobal;
                if ( cbBitVars.Checked ) _types |= VariableTypes.vtBit;
                if ( cbStaticVars.Checked ) _types |= VariableTypes.vtStatic;
                if ( cbVCBVars.Checked ) _types |= VariableTypes.vtVCB;
                if ( cbFixedVars.Checked ) _types |= VariableTypes.vtFixed;
                if ( cbDefineVars.Checked ) _types |= VariableTypes.vtDefine;
                if ( cbPageDefined.Checked ) _types |= VariableTypes.vtPagesVar;
                
                return _types;
            }
            set
            {
                // cbAllVars is set first because its handler overwrites every category box; the
                // assignments after it then set each box from its own flag.
                _upd = false;

                // True only when every bit of vtAll is present, so a value holding just vtSystem
                // leaves cbAllVars unchecked.
                if ( ( value & VariableTypes.vtAll ) == VariableTypes.vtAll ) cbAllVars.Checked = true;
                else cbAllVars.Checked = false;

                if ( ( value & VariableTypes.vtSystem ) != 0 ) cbSysVars.Checked = true;
                else cbSysVars.Checked = false;

                if ( ( value & VariableTypes.vtGlobal ) != 0 ) cbInternalVars.Checked = true;
                else cbInternalVars.Checked = false;

                if ( ( value & VariableTypes.vtBit ) != 0 ) cbBitVars.Checked = true;
                else cbBitVars.Checked = false;

                if ( ( value & VariableTypes.vtStatic ) != 0 ) cbStaticVars.Checked = true;
                else cbStaticVars.Checked = false;

                if ( ( value & VariableTypes.vtVCB ) != 0 ) cbVCBVars.Checked = true;
                else cbVCBVars.Checked = false;

                if ( ( value & VariableTypes.vtFixed ) != 0 ) cbFixedVars.Checked = true;
                else cbFixedVars.Checked = false;

                if ( ( value & VariableTypes.vtDefine ) != 0 ) cbDefineVars.Checked = true;
                else cbDefineVars.Checked = false;

                if ( ( value & VariableTypes.vtPagesVar ) != 0 ) cbPageDefined.Checked = true;
                else cbPageDefined.Checked = false;

                _upd = true;

                // One rebuild after all boxes have been set.
                UpdateLists();
            }
        }

        protected override void OnFormClosing( FormClosingEventArgs e )
        {
            base.OnFormClosing( e );
        }

        #region " Metodi di servizio "

        /// <summary>
        /// Rebuilds from scratch on every call, so each checkbox change or filter keystroke walks
        /// all collections again. Variables appear in the order of the category blocks below, with
        /// no sorting, and a name found in two categories is listed twice.
        /// </summary>
        private void UpdateLists()
        {
            if ( !_upd ) return;
            if ( _project == null ) return;
            if ( !_project.Opened ) return;

            varsList.Clear();

            if ( cbSysVars.Checked )
                foreach ( var sv in _project.CurrentTarget.TargetVariables )
                    AddVariable( sv.Name, "" );

            if ( cbInternalVars.Checked )
                foreach ( var iv in _project.VariablesManager.Variables )
                    AddVariable( iv.Name, iv.VarDescription );

            if ( cbStaticVars.Checked )
                foreach ( var sv in _project.VariablesManager.StaticVariables )
                    AddVariable( sv.Name, sv.VarDescription );

            // Each value of BitVariables is itself a collection of bit variables; entries with a
            // null or empty name are skipped.
            if ( cbBitVars.Checked )
                foreach ( var vbl in _project.VariablesManager.BitVariables.Values )
                    foreach ( var bv in vbl )
                        if ( !string.IsNullOrEmpty( bv.Name ) )
                            AddVariable( bv.Name, bv.VarDescription );

            if ( cbFixedVars.Checked )
                foreach ( var fv in _project.VariablesManager.FixedVariables )
                    AddVariable( fv.Name, fv.VarDescription );

            // This one box covers both the CanOpen and the EtherCAT variables of HWManager.
            if ( cbVCBVars.Checked )
            {
                foreach ( var vcb in _project.HWManager.CanOpenVariables ) AddVariable( vcb.Name, vcb.VarDescription );
                foreach ( var vcb in _project.HWManager.EthercatVariables ) AddVariable( vcb.Name, vcb.VarDescription );
            }

            if ( cbDefineVars.Checked )
                foreach ( var def in _project.VariablesManager.DefineVariables )
                    AddVariable( def.Name, def.VarDescription );

            // Tells lvVars how many rows it may request; RetrieveVirtualItem indexes varsList
            // directly, so this must equal varsList.Count.
            lvVars.VirtualListSize = varsList.Count;
            lvVars.ResumeLayout();

            // Funzioni
            lvFunctions.SuspendLayout();
            functionsList.Clear();
            // Every entry of every inner collection is listed whatever the category boxes say;
            // only the filter text narrows functions.
            foreach ( string pou in _project.Functions.Keys )
                foreach ( var fn in _project.Functions[ pou ].Values )
                {
                    AddFunction( fn.Name, fn.Help );
                }

            lvFunctions.VirtualListSize = functionsList.Count;
            lvFunctions.ResumeLayout();

            // Oggetti
            lbObjects.SuspendLayout();
            // tstFilter does not narrow this list. lvObjects is not cleared here, so it keeps the
            // variables of the last picked object until another object is selected.
            lbObjects.Items.Clear();
            foreach ( ELSAVIAObject o in _project.Objects )
                lbObjects.Items.Add( new ELSAVIAObjectItem( o ) );
            lbObjects.ResumeLayout();
        }

        /// <summary>
        /// Drops names containing '?'. With a filter, the match is a case-insensitive substring
        /// test on invariant upper case, e.g. filter "mot" keeps "MOTOR_SPEED" and "Xmot1" but not
        /// "SPEED".
        /// </summary>
        private void AddVariable( string name, string descr )
        {
            if ( name.Contains( "?" ) ) return;

            if ( string.IsNullOrEmpty( tstFilter.Text ) )
            {
                varsList.Add( new VariableItem( name, descr ) );
            }
            else
            {
                string vn = name.ToUpper( CultureInfo.InvariantCulture );
                string fn = tstFilter.Text.ToUpper( CultureInfo.InvariantCulture );
                if ( !vn.Contains( fn ) ) return;
                varsList.Add( new VariableItem( name, descr ) );
            }
        }

        /// <summary>
        /// Same rules as AddVariable, but fills functionsList with the function's Help text as its
        /// description.
        /// </summary>
        private void AddFunction( string name, string descr )
        {
            if ( name.Contains( "?" ) ) return;

            if ( string.IsNullOrEmpty( tstFilter.Text ) )
            {
                functionsList.Add( new FunctionItem( name, descr ) );
            }
            else
            {
                string vn = name.ToUpper( CultureInfo.InvariantCulture );
                string fn = tstFilter.Text.ToUpper( CultureInfo.InvariantCulture );
                if ( !vn.Contains( fn ) ) return;
                functionsList.Add( new FunctionItem( name, descr ) );
            }
        }

        #endregion

        #region " Gestione Eventi GUI "

        private void cbAllVars_CheckedChanged( object sender, EventArgs e )
        {
            // Clearing _upd lets the eight box changes below fire their handlers without each one
            // rebuilding; unchecking cbAllVars clears every category and leaves lvVars empty.
            _upd = false;

            cbSysVars.Checked = cbAllVars.Checked;
            cbInternalVars.Checked = cbAllVars.Checked;
            cbBitVars.Checked = cbAllVars.Checked;
            cbStaticVars.Checked = cbAllVars.Checked;
            cbVCBVars.Checked = cbAllVars.Checked;
            cbFixedVars.Checked = cbAllVars.Checked;
            cbDefineVars.Checked = cbAllVars.Checked;
            cbPageDefined.Checked = cbAllVars.Checked;

            _upd = true;

            UpdateLists();
        }

        private void cbSysVars_CheckedChanged( object sender, EventArgs e )
        {
            // Every category handler rebuilds all three lists, not just the variables.
            UpdateLists();
        }

        private void cbInternalVars_CheckedChanged( object sender, EventArgs e )
        {
            UpdateLists();
        }

        private void cbBitVars_CheckedChanged( object sender, EventArgs e )
        {
            UpdateLists();
        }

        private void cbStaticVars_CheckedChanged( object sender, EventArgs e )
        {
            UpdateLists();
        }

        private void cbVCBVars_CheckedChanged( object sender, EventArgs e )
        {
            UpdateLists();
        }

        private void cbFixedVars_CheckedChanged( object sender, EventArgs e )
        {
            UpdateLists();
        }

        private void cbDefineVars_CheckedChanged( object sender, EventArgs e )
        {
            UpdateLists();
        }

        private void cbPageDefined_CheckedChanged( object sender, EventArgs e )
        {
            UpdateLists();
        }

        private void lvVars_DoubleClick( object sender, EventArgs e )
        {
            ListView.SelectedIndexCollection sel = lvVars.SelectedIndices;
            // MultiSelect is false, so there is at most one selection; with none, as when
            // btnOk_Click calls this on an empty selection, Value and DialogResult stay unchanged.
            if ( sel.Count != 1 ) return;

            int i = sel[ 0 ];

            // From this tab Value holds the variable name as a string. Value is an object because
            // the objects tab can put a ELSAVIAObjectVariable into it instead.
            Value = varsList[ i ].Name;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void lvVars_RetrieveVirtualItem( object sender, RetrieveVirtualItemEventArgs e )
        {
            // Built on demand for the index the list view asks for, which lies in
            // 0..VirtualListSize-1; the sub-item shows as the description column in Details view.
            ListViewItem item = new ListViewItem();

            item.Text = varsList[ e.ItemIndex ].Name;
            item.SubItems.Add( varsList[ e.ItemIndex ].Description );

            e.Item = item;
        }

        private void lvFunctions_RetrieveVirtualItem( object sender, RetrieveVirtualItemEventArgs e )
        {
            ListViewItem item = new ListViewItem();

            item.Text = functionsList[ e.ItemIndex ].Name;
            item.SubItems.Add( functionsList[ e.ItemIndex ].Description );

            e.Item = item;
        }

        private void tbShowList_Click( object sender, EventArgs e )
        {
            lvVars.View = View.List;
        }

        private void tbShowDetails_Click( object sender, EventArgs e )
        {
            lvVars.View = View.Details;
        }

        #endregion

        private void lvFunctions_DoubleClick( object sender, EventArgs e )
        {
            ListView.SelectedIndexCollection sel = lvFunctions.SelectedIndices;
            if ( sel.Count != 1 ) return;

            int i = sel[ 0 ];

            Value = functionsList[ i ].Name;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void tbShowListFn_Click( object sender, EventArgs e )
        {
            lvFunctions.View = View.List;
        }

        private void tbShowDetailsFn_Click( object sender, EventArgs e )
        {
            lvFunctions.View = View.Details;
        }

        private void tbShowListObjects_Click( object sender, EventArgs e )
        {
            lvObjects.View = View.List;
        }

        private void tbShowDetailObjects_Click( object sender, EventArgs e )
        {
            lvObjects.View = View.Details;
        }

        /// <summary>
        /// Wired to MouseDoubleClick, whose MouseEventArgs fits the EventArgs parameter;
        /// btnOk_Click also calls it directly with EventArgs.Empty.
        /// </summary>
        private void lvObjects_DoubleClick( object sender, EventArgs e )
        {
            ListView.SelectedListViewItemCollection sel = lvObjects.SelectedItems;
            if ( sel.Count != 1 ) return;

            ListViewItem item = sel[0];
            // Tag holds the ELSAVIAObjectVariable stored when lbObjects_SelectedIndexChanged filled
            // lvObjects. Value receives the result of Clone() on it, not a name string.
            Value = ( (ELSAVIAObjectVariable)item.Tag ).Clone();

            DialogResult = DialogResult.OK;
            Close();
        }

        private void lbObjects_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Returns quietly on no selection, on an item that is not an ELSAVIAObjectItem, or on
            // one whose Tag is null.
            object o = lbObjects.SelectedItem;
            if ( o == null ) return;

            ELSAVIAObjectItem oi = o as ELSAVIAObjectItem;
            if ( oi == null ) return;
            if ( oi.Tag == null ) return;

            lvObjects.SuspendLayout();

            lvObjects.Items.Clear();

            // Each row's Tag keeps its ELSAVIAObjectVariable so that lvObjects_DoubleClick can return
            // it.
            foreach ( ELSAVIAObjectVariable var in oi.Tag.GetVarsCollection() )
                lvObjects.Items.Add( var.Name ).Tag = var;

            lvObjects.ResumeLayout();
        }

        private void lbObjects_DoubleClick( object sender, EventArgs e )
        {
            object o = lbObjects.SelectedItem;
            if ( o == null ) return;

            ELSAVIAObjectItem oi = o as ELSAVIAObjectItem;
            if ( oi == null ) return;
            if ( oi.Tag == null ) return;

            // A double click on the object itself returns its Tag.Name as a string, unlike
            // lvObjects, which returns a cloned variable.
            Value = oi.Tag.Name;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnOk_Click( object sender, EventArgs e )
        {
            // Delegates to the active tab's double-click handler. On the objects tab only
            // lvObjects is consulted, so an object picked in lbObjects without a variable row does
            // not confirm.
            switch ( tcMain.SelectedIndex )
            {
                case 0 :
                    lvVars_DoubleClick( this, EventArgs.Empty );
                    break;

                case 1 :
                    lvFunctions_DoubleClick( this, EventArgs.Empty );
                    break;

                case 2 :
                    lvObjects_DoubleClick( this, EventArgs.Empty );
                    break;
            }

            // When the handler found no single selection, DialogResult is not OK and the form
            // stays open, because btnOk has no DialogResult of its own.
            if ( DialogResult != DialogResult.OK ) return;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void tstFilter_TextChanged( object sender, EventArgs e )
        {
            // Each keystroke rebuilds every list so that the filter in AddVariable and AddFunction
            // takes effect at once.
            UpdateLists();
        }
    }
}
