/*
 * A modal picker that lets the user choose a variable, function or object name from an opened
 * project and hands it back through Value with DialogResult.OK. UpdateLists rebuilds the backing
 * lists from the project whenever a category checkbox or the filter text changes. The variable and
 * function list views are virtual and read their rows from varsList and functionsList, so those
 * lists and each VirtualListSize must stay in step. The _upd flag holds back rebuilds while
 * several checkboxes change together, and a single UpdateLists call follows. Double-clicks or Ok
 * store the chosen name and close the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Velrazo.Globalization;
using LORDEZO.Core;
using LORDEZO.Core.Forms;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Project.Functions;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.Services.Objects;

namespace LORDEZO.Forms
{
  public partial class ELSAVIAPrjObjectsBrowserForm : Form
  {
    #region Public Types
    /// <summary>
    /// Values line up with tab indices 0, 1 and 2 through SelectedList; the px names are aliases
    /// that share the same numbers.
    /// </summary>
    public enum SelectedView
    {
      Variables,
      Functions,
      Objects,
      pxVariablesListView = Variables,
      pxFunctionBlocksListView = Functions,
      pxObjectsListView = Objects
    }
    #endregion

    #region Private Data
    /// <summary>
    /// While false, UpdateLists returns at once, so a batch of checkbox changes costs one rebuild
    /// instead of one per box.
    /// </summary>
    private bool _upd = true;
    private ELSAVIAProjectManager _project;
    /// <summary>
    /// Backs the virtual lvVars: lvVars_RetrieveVirtualItem and lvVars_DoubleClick index straight
    /// into it, so its count must match lvVars.VirtualListSize.
    /// </summary>
    private List<VariableItem> varsList = new List<VariableItem>();
    private List<FunctionItem> functionsList = new List<FunctionItem>();
    private object _value = string.Empty;
    #endregion

    #region Constructors
    /// <summary>
    /// InitializeComponent must run first because checking cbAllVars fires its handler, which
    /// touches every category box and calls UpdateLists. That rebuild only fills the lists if the
    /// project is non-null and opened.
    /// </summary>
    public ELSAVIAPrjObjectsBrowserForm( ELSAVIAProjectManager project )
    {
      InitializeComponent();
      _project = project;

      cbAllVars.Checked = true;
      GetAllVariables = false;
    }
    #endregion

    #region Public Properties
    public object Value
    {
      get { return _value; }
      set { _value = value; }
    }

    /// <summary>
    /// Only read when an object is selected in lbObjects, where it is passed to
    /// UpdateCompletionData; changing it does not refresh an object list already on screen.
    /// </summary>
    public bool GetAllVariables { get; set; }

    /// <summary>
    /// Any tab index other than 0, 1 or 2, such as -1 with no tab selected, falls back to
    /// Variables. The setter ignores values outside the tab count, so with three tabs a cast value
    /// of 5 leaves the selection unchanged.
    /// </summary>
    public SelectedView SelectedList
    {
      get
      {
        switch( tcMain.SelectedIndex )
        {
          case 0:
            return SelectedView.Variables;
          case 1:
            return SelectedView.Functions;
          case 2:
            return SelectedView.Objects;
        }
        return SelectedView.Variables;
      }
      set
      {
        int val = (int)value;
        if( ( val < 0 ) || ( val >= tcMain.TabPages.Count ) ) return;
        tcMain.SelectedIndex = val;
      }
    }

    /// <summary>
    /// Built only from the eight category boxes; cbAllVars is not consulted. For example, with just
    /// System and Bit checked the result is vtSystem | vtBit.
    /// </summary>
    public VariableTypes VarTypes
    {
      get
      {
        VariableTypes vt = VariableTypes.vtNone;
        if( cbSysVars.Checked ) vt |= VariableTypes.vtSystem;
        if( cbInternalVars.Checked ) vt |= VariableTypes.vtGlobal;
        if( cbBitVars.Checked ) vt |= VariableTypes.vtBit;
        if( cbStaticVars.Checked ) vt |= VariableTypes.vtStatic;
        if( cbVCBVars.Checked ) vt |= VariableTypes.vtVCB;
        if( cbFixedVars.Checked ) vt |= VariableTypes.vtFixed;
        if( cbDefineVars.Checked ) vt |= VariableTypes.vtDefine;
        if( cbPageDefined.Checked ) vt |= VariableTypes.vtPagesVar;
        return vt;
      }
      set
      {
        _upd = false;
        // Setting cbAllVars first can fire its handler, which sets every category box to match it;
        // the lines that follow then set each box from its own flag, so the individual flags
        // decide the final state.
        if( ( value & VariableTypes.vtAll ) == VariableTypes.vtAll ) cbAllVars.Checked = true;
        else cbAllVars.Checked = false;
        if( ( value & VariableTypes.vtSystem ) != 0 ) cbSysVars.Checked = true;
        else cbSysVars.Checked = false;
        if( ( value & VariableTypes.vtGlobal ) != 0 ) cbInternalVars.Checked = true;
        else cbInternalVars.Checked = false;
        if( ( value & VariableTypes.vtBit ) != 0 ) cbBitVars.Checked = true;
        else cbBitVars.Checked = false;
        if( ( value & VariableTypes.vtStatic ) != 0 ) cbStaticVars.Checked = true;
        else cbStaticVars.Checked = false;
        if( ( value & VariableTypes.vtVCB ) != 0 ) cbVCBVars.Checked = true;
        else cbVCBVars.Checked = false;
        if( ( value & VariableTypes.vtFixed ) != 0 ) cbFixedVars.Checked = true;
        else cbFixedVars.Checked = false;
        if( ( value & VariableTypes.vtDefine ) != 0 ) cbDefineVars.Checked = true;
        else cbDefineVars.Checked = false;
        if( ( value & VariableTypes.vtPagesVar ) != 0 ) cbPageDefined.Checked = true;
        else cbPageDefined.Checked = false;
        _upd = true;
        // One rebuild after all boxes hold their final state.
        UpdateLists();
      }
    }
    #endregion

    #region Protected Methods
    protected override void OnFormClosing( FormClosingEventArgs e )
    {
      base.OnFormClosing( e );
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Each checked category appends in a fixed order, and names are not deduplicated, so a name
    /// found in two sources appears twice. If _upd is false, or the project is null or not opened,
    /// the lists keep their previous contents.
    /// </summary>
    private void UpdateLists()
    {
      if( !_upd ) return;
      if( _project == null ) return;
      if( !_project.Opened ) return;
      // Variables
      varsList.Clear();

      if( cbSysVars.Checked )
      {
        // System Vars
        foreach( ELSAVIAGlobalTargetDefinition v in _project.CurrentTarget.TargetVariables )
          AddVariable( v.Name, v.DataType, "" );
      }
      if( cbInternalVars.Checked )
      {
          foreach( LORDEZO.Core.Project.Variables.ELSAVIAInternalVariable v in _project.VariablesManager.Variables )
            AddVariable( v.Name, v.VarType, v.VarDescription );
      }
      if( cbStaticVars.Checked )
      {
          foreach( LORDEZO.Core.Project.Variables.ELSAVIAStaticVariable s in _project.VariablesManager.StaticVariables )
        AddVariable( s.Name, s.VarType, s.VarDescription );
      }
      if( cbBitVars.Checked )
      {
          foreach( LORDEZO.Core.Project.Variables.ELSAVIABitVariablesCollection vbits in _project.VariablesManager.BitVariables.Values )
        {
            foreach( LORDEZO.Core.Project.Variables.ELSAVIABitVariable bit in vbits )
          {
            // Bit slots without a name are skipped.
            if( string.IsNullOrEmpty( bit.Name ) )
              continue;
            // Bit variables carry no type of their own here, so the literal "BIT" is shown as
            // their type.
            AddVariable( bit.Name, "BIT", bit.VarDescription );
          }
        }
      }
      if( cbFixedVars.Checked )
      {
          foreach( LORDEZO.Core.Project.Variables.ELSAVIAFixedVariable f in _project.VariablesManager.FixedVariables )
        AddVariable( f.Name, f.VarType, f.VarDescription );
      }
      if( cbVCBVars.Checked )
      {
          // The VCB box covers two sources, the CanOpen and the Ethercat variables of the hardware
          // manager.
          foreach( VTBVCBVariable v in _project.HWManager.CanOpenVariables )
        AddVariable( v.Name, v.VarType, v.VarDescription );
          foreach( VTBVCBVariable v in _project.HWManager.EthercatVariables )
        AddVariable( v.Name, v.VarType, v.VarDescription );
      }
      if( cbDefineVars.Checked )
      {
        // Define
          foreach( LORDEZO.Core.Project.Variables.ELSAVIADefineVariable d in _project.VariablesManager.DefineVariables )
          AddVariable( d.Name, d.VarType, d.VarDescription );
      }
      if( cbPageDefined.Checked )
      {
          // Variables declared in the pages' code.
          foreach( ELSAVIAPageSourceDocument pg in _project.PagesManager )
          {
            // For every page, its ordinary variables are listed before its static ones.
            foreach( LORDEZO.Core.Project.Variables.ELSAVIAInternalVariable v in pg.Variables )
              AddVariable( v.Name, v.VarType, v.VarDescription );
            foreach( LORDEZO.Core.Project.Variables.ELSAVIAStaticVariable s in pg.StaticVars )
              AddVariable( s.Name, s.VarType, s.VarDescription );
          }
      }
      // The size is set only after the list is fully rebuilt, so the virtual view never asks for
      // an index past the end.
      lvVars.VirtualListSize = varsList.Count;
      lvVars.ResumeLayout();

      // Functions
      lvFunctions.SuspendLayout();
      functionsList.Clear();
        
        // Functions from every section are listed whatever the checkboxes say; only the name
        // filter and the "?" rule apply.
        foreach( var sectName in _project.Functions.Keys )
            foreach( var fn in _project.Functions[sectName].Values )
            AddFunction( fn.Name, fn.Help );

      lvFunctions.VirtualListSize = functionsList.Count;
      lvFunctions.ResumeLayout();

      // Objects
      lbObjects.SuspendLayout();
      // The object list ignores the filter text and is refilled from every project object on each
      // rebuild.
      lbObjects.Items.Clear();
        foreach( ELSAVIAObject o in _project.ProjectObjects )
        lbObjects.Items.Add( new ELSAVIAObjectItem( o ) );
      lbObjects.ResumeLayout();
    }

    /// <summary>
    /// Names containing '?' are dropped. A non-empty filter matches as a case-insensitive substring
    /// by upper-casing both sides with the invariant culture, so the filter "mot" keeps
    /// "Motor_Speed" but drops "Speed".
    /// </summary>
    private void AddVariable( string name, string typ, string descr )
    {
      if( name.Contains( "?" ) )
        return;
      if( string.IsNullOrEmpty( tstFilter.Text ) )
      {
        varsList.Add( new VariableItem( name, typ, descr ) );
        return;
      }
      string testName = name.ToUpper( CultureInfo.InvariantCulture );
      string filter = tstFilter.Text.ToUpper( CultureInfo.InvariantCulture );
      if( !testName.Contains( filter ) ) return;
      varsList.Add( new VariableItem( name, typ, descr ) );
    }

    /// <summary>
    /// Same rule as AddVariable: names containing '?' are skipped, and the filter is an invariant,
    /// case-insensitive substring match.
    /// </summary>
    private void AddFunction( string name, string descr )
    {
      if( name.Contains( "?" ) )
        return;
      if( string.IsNullOrEmpty( tstFilter.Text ) )
      {
        functionsList.Add( new FunctionItem( name, descr ) );
        return;
      }
      string testName = name.ToUpper( CultureInfo.InvariantCulture );
      string filter = tstFilter.Text.ToUpper( CultureInfo.InvariantCulture );
      if( !testName.Contains( filter ) ) return;
      functionsList.Add( new FunctionItem( name, descr ) );
    }
    #endregion

    #region Events Handlers
    /// <summary>
    /// Clearing _upd stops the eight cascading CheckedChanged handlers from each rebuilding; a
    /// single UpdateLists runs at the end.
    /// </summary>
    private void cbAllVars_CheckedChanged( object sender, EventArgs e )
    {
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

    /// <summary>
    /// A single category box rebuilds at once, unless a batch update has cleared _upd.
    /// </summary>
    private void cbSysVars_CheckedChanged( object sender, EventArgs e )
    {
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

    /// <summary>
    /// Acts only when exactly one row is selected, and maps the row index back to varsList.
    /// btnOk_Click calls it as well.
    /// </summary>
    private void lvVars_DoubleClick( object sender, EventArgs e )
    {
      ListView.SelectedIndexCollection collLV = lvVars.SelectedIndices;
      if( collLV.Count != 1 ) return;
      int ind = collLV[0];
      Value = varsList[ind].Name;
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Rows are created on demand. The type is upper-cased with the current culture and the
    /// description becomes the second sub-item.
    /// </summary>
    private void lvVars_RetrieveVirtualItem( object sender, RetrieveVirtualItemEventArgs e )
    {
      ListViewItem it = new ListViewItem();
      it.Text = varsList[e.ItemIndex].Name;
      it.SubItems.Add( varsList[e.ItemIndex].VarType.ToUpper() );
      it.SubItems.Add( varsList[e.ItemIndex].Description );
      e.Item = it;
    }

    private void lvFunctions_RetrieveVirtualItem( object sender, RetrieveVirtualItemEventArgs e )
    {
      ListViewItem it = new ListViewItem();
      it.Text = functionsList[e.ItemIndex].Name;
      it.SubItems.Add( functionsList[e.ItemIndex].Description );
      e.Item = it;
    }

    private void tbShowList_Click( object sender, EventArgs e )
    {
      lvVars.View = View.List;
    }

    private void tbShowDetails_Click( object sender, EventArgs e )
    {
      lvVars.View = View.Details;
    }

    /// <summary>
    /// Same flow as lvVars_DoubleClick, reading from functionsList; btnOk_Click calls it for the
    /// Functions tab.
    /// </summary>
    private void lvFunctions_DoubleClick( object sender, EventArgs e )
    {
      ListView.SelectedIndexCollection collLV = lvFunctions.SelectedIndices;
      if( collLV.Count != 1 ) return;
      int ind = collLV[0];
      Value = functionsList[ind].Name;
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
    /// Also called from btnOk_Click for the Objects tab, so only a selection in lvObjects counts
    /// there, not one in lbObjects.
    /// </summary>
    private void lvObjects_DoubleClick( object sender, EventArgs e )
    {
      ListView.SelectedListViewItemCollection coll = lvObjects.SelectedItems;
      if( coll.Count != 1 ) return;
      ListViewItem lVi = coll[0];
      // Tag holds the ELSAVIAObjectVariable created in lbObjects_SelectedIndexChanged.
      Value = ( (ELSAVIAObjectVariable)lVi.Tag ).Name;
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Rebuilds the right-hand list from the selected object's completion data, with
    /// GetAllVariables passed through. Entries whose DataType is 0 are skipped, and each remaining
    /// entry's Code becomes both the row text and the name of the variable stored in Tag.
    /// </summary>
    private void lbObjects_SelectedIndexChanged( object sender, EventArgs e )
    {
      object item = lbObjects.SelectedItem;
      if( item == null ) return;
      ELSAVIAObjectItem voi = item as ELSAVIAObjectItem;
      if( voi == null ) return;
      if( voi.Tag == null )
        return;
      lvObjects.SuspendLayout();
      lvObjects.Items.Clear();
      LORDEZO.Core.Services.Objects.ELSAVIAObjectCodeCompletionDatas vococ = voi.Tag.UpdateCompletionData( true, GetAllVariables );
      voi.Tag.GetVarsCollection();
      foreach( LORDEZO.Core.Services.Objects.ELSAVIAObjectCodeCompletion voc in vococ )
      {
        if( voc.DataType == 0 ) continue;
        ELSAVIAObjectVariable objV = new ELSAVIAObjectVariable();
        objV.Name = voc.Code;
        lvObjects.Items.Add( objV.Name ).Tag = objV;
      }
      lvObjects.ResumeLayout();
    }

    /// <summary>
    /// Returns the object's own name, not one of its members.
    /// </summary>
    private void lbObjects_DoubleClick( object sender, EventArgs e )
    {
      object item = lbObjects.SelectedItem;
      if( item == null ) return;
      ELSAVIAObjectItem voi = item as ELSAVIAObjectItem;
      if( voi == null ) return;
      if( voi.Tag == null ) return;
      Value = voi.Tag.Name;
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Delegates to the current tab's double-click handler, which sets Value and DialogResult and
    /// closes only when exactly one row is selected. btnOk has no DialogResult of its own, so with
    /// no selection the check below returns and the dialog stays open.
    /// </summary>
    private void btnOk_Click( object sender, EventArgs e )
    {
      switch( tcMain.SelectedIndex )
      {
        case 0:
          lvVars_DoubleClick( this, EventArgs.Empty );
          break;
        case 1:
          lvFunctions_DoubleClick( this, EventArgs.Empty );
          break;
        case 2:
          lvObjects_DoubleClick( this, EventArgs.Empty );
          break;
      }
      if( DialogResult != DialogResult.OK ) return;
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Every keystroke rebuilds all three lists against the new filter text.
    /// </summary>
    private void tstFilter_TextChanged( object sender, EventArgs e )
    {
      UpdateLists();
    }
    #endregion
  }
}
