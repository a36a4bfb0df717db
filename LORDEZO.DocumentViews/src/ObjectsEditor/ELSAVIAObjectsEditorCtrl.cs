/*
 * Edits one object definition across four tabs: general fields, properties and events, several
 * variable sections, and seven code sections. Setting ELSAVIAObject runs UpdateObjectData, which
 * copies each section's text from the object into _codeData and then into the editors. Edits set
 * _modify and raise Modifing. Save copies editor text back into _codeData, and SaveObjectData then
 * parses every section into the object and writes it to a file next to the global project file.
 * All variable sections share the one editor tbVariablesCode, which the radio buttons swap, while
 * each code section has its own editor. Encryption sends the code texts through _codeData and a
 * WaitCryptForm dialog, and Application.Idle keeps the toolbar button states current.
 */
namespace LORDEZO.DocumentViews.ObjectsEditor
{
  using Velrazo.Core.Globalization;
  using Velrazo.TreeListView;
  using Velrazo.TreeListView.Editors;
  using ValmeTix.Editors;
  using ValmeTix.Forms.Editors.Text;
  using EldeTro.CANOpen;
  using EldeTro.Ethercat;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Text;
  using System.Windows.Forms;
  using LORDEZO.Core;
  using LORDEZO.Core.Project;
  using LORDEZO.Core.Services;
  using LORDEZO.Core.Services.Objects;

  /// <summary>
  /// Hosted either on its own or inside an ELSAVIAObjectsEditorView; with a View set, the Save
  /// button delegates to that view.
  /// </summary>
  public class ELSAVIAObjectsEditorCtrl : UserControl
  {
    /// <summary>
    /// Node data used on save while CANopen is checked. It comes from the loaded object or from an
    /// EDS picked with btnSelectEDS, and it is null when neither exists.
    /// </summary>
    private EldeTro.CANOpen.ELSAVIAObjectCANOpenNodeData _canOpenData;
    /// <summary>
    /// Editor of the selected code tab. tcCode_SelectedIndexChanged sets it, and the constructor
    /// calls that handler, so it is set before any button can use it.
    /// </summary>
    private ELSAVIAObjectCodeEditor _currentCodeEditor;
    /// <summary>
    /// Unsaved-changes flag. SetModify and every editor TextChanged set it; the ELSAVIAObject
    /// setter and SaveObjectData clear it. Application_Idle reads it to enable Save.
    /// </summary>
    private bool _modify;
    /// <summary>
    /// Bit mask written by ShowExtensionsFlags; in this control only that setter reads it.
    /// </summary>
    protected int _showExtensionsFlags;
    protected ELSAVIAObject _elsaviaObject;
    /// <summary>
    /// One entry per section, keyed by DataType. Each holds the text plus a visible range and a
    /// caret range. Variable-section ranges are bound to tbVariablesCode and code-section ranges to
    /// their own editor, so a range is only meaningful in the editor it was created for.
    /// </summary>
    private Dictionary<DataType, ObjectCodeData> _codeData = new Dictionary<DataType, ObjectCodeData>();
    /// <summary>
    /// Working copy that lvProperties edits. After a load it is a clone of the object's list, and
    /// it reaches the object only through SaveObjectData.
    /// </summary>
    private ELSAVIAObjectPropertiesCollection _properties = new ELSAVIAObjectPropertiesCollection();
    /// <summary>
    /// Working copy that lvEvents edits, handled the same way as _properties.
    /// </summary>
    private ELSAVIAObjectEventsCollection _events = new ELSAVIAObjectEventsCollection();
    /// <summary>
    /// Variable section currently shown in tbVariablesCode. dtNull means no section's text needs
    /// storing before the next switch.
    /// </summary>
    private DataType _currentVarDataType = DataType.dtGlobal;
    /// <summary>
    /// DataType of the selected code tab, kept in step with _currentCodeEditor by
    /// tcCode_SelectedIndexChanged.
    /// </summary>
    private DataType _currCodeDataType = DataType.dtTaskPlcInit;
    private IContainer components;
    private TabControl tcMain;
    private TabPage tpProperties;
    private TabPage tpVariables;
    private RadioButton cbFixed;
    private RadioButton cbStatic;
    private RadioButton cbSDO;
    private RadioButton cbDefines;
    private RadioButton cbBits;
    private RadioButton cbGlobals;
    private FastColoredTextBoxNS.FastColoredTextBox tbVariablesCode;
    private RadioButton rbVarProperties;
    private ToolStrip toolStripProperties;
    private ToolStripButton tsbtnAddProperty;
    private ToolStripButton tsbtnRemoveProperties;
    private ELSAVIAObjectEditorPropertiesListView lvProperties;
    private ToolStripButton tsbtnMoveUp;
    private ToolStripButton tsbtmMoveDown;
    private Panel pnProperties;
    private Label label4;
    private Label label5;
    private Panel pnEvents;
    private ToolStrip toolStripEvents;
    private ToolStripButton tsbtnAddEvent;
    private ToolStripButton tsbtnRemoveEvent;
    private ELSAVIAObjectEditorEventsListView lvEvents;
    private TabPage tpGenerals;
    private Button btnSelectImage;
    private PictureBox pbImage;
    private Label label1;
    private CheckBox cbEnableEthercat;
    private CheckBox cbEnableCANOpen;
    private Button btnSelectEDS;
    private Label lbEDSFilename;
    private Label label2;
    private TextBox tbVersion;
    private Label label7;
    private TextBox tbID;
    private Label label6;
    private TextBox tbObjectName;
    private Label label3;
    private ToolStrip tsMain;
    private ToolStripButton btnCryptCode;
    private ToolStripButton btnDecryptCode;
    private ToolStripLabel toolStripLabel1;
    private ToolStripTextBox tbPassword;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton btnSave;
    private ToolStripButton btnInsertCryptTags;
    private TabPage tpCodeNew;
    private TabControl tcCode;
    private TabPage tpTaskPlcInit;
    private TabPage tpTaskPlcCycle;
    private TabPage tpTaskTimeCycle;
    private TabPage tpMainInit;
    private TabPage tpMainCycle;
    private TabPage tpMainMasterEvents;
    private TabPage tpMainFunctions;
    private ELSAVIAObjectCodeEditor ceTaskPlcInit;
    private ELSAVIAObjectCodeEditor ceTaskPlcCycle;
    private ELSAVIAObjectCodeEditor ceTaskTimeCycle;
    private ELSAVIAObjectCodeEditor ceMainInit;
    private ELSAVIAObjectCodeEditor ceMainCycle;
    private ELSAVIAObjectCodeEditor ceMainMasterEvent;
    private ELSAVIAObjectCodeEditor ceMainFunctions;
    private ToolStripSeparator toolStripSeparator2;
    private TextBox tbVersionHistory;
    private Label label8;

    /// <summary>
    /// Wires the sections in a fixed order: tags and empty _codeData entries first, then a reset
    /// through the ELSAVIAObject setter, then editor handlers and tab links. The code-tab selection
    /// runs last because it reads the tab Tags set just before it.
    /// </summary>
    public ELSAVIAObjectsEditorCtrl()
    {
      this.InitializeComponent();
      // Variable buttons carry the DataType name as a string, which rbVariables_CheckedChanged
      // parses back with Enum.Parse. Code editors instead carry the boxed enum value itself.
      this.cbGlobals.Tag = DataType.dtGlobal.ToString();
      this.cbBits.Tag = DataType.dtBit.ToString();
      this.cbDefines.Tag = DataType.dtDefine.ToString();
      this.cbSDO.Tag = DataType.dtSDO.ToString();
      this.cbStatic.Tag = DataType.dtStatic.ToString();
      this.cbFixed.Tag = DataType.dtFixed.ToString();
      this.rbVarProperties.Tag = DataType.dtProperty.ToString();
      // Add is used because the dictionary is new and empty at this point; running it again on the
      // same dictionary would throw on the duplicate key.
      this._codeData.Add(DataType.dtGlobal, new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0), new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0)));
      this._codeData.Add(DataType.dtBit, new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0), new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0)));
      this._codeData.Add(DataType.dtDefine, new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0), new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0)));
      this._codeData.Add(DataType.dtSDO, new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0), new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0)));
      this._codeData.Add(DataType.dtStatic, new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0), new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0)));
      this._codeData.Add(DataType.dtFixed, new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0), new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0)));
      this._codeData.Add(DataType.dtProperty, new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0), new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0)));
      // These local aliases only serve the casts below: each code section's ranges are built on
      // its own editor, seen as a FastColoredTextBox.
      ELSAVIAObjectCodeEditor elsaviaObjectCodeEditor1 = this.ceTaskPlcInit;
      ELSAVIAObjectCodeEditor elsaviaObjectCodeEditor2 = this.ceTaskPlcCycle;
      ELSAVIAObjectCodeEditor elsaviaObjectCodeEditor3 = this.ceTaskTimeCycle;
      ELSAVIAObjectCodeEditor elsaviaObjectCodeEditor4 = this.ceMainInit;
      ELSAVIAObjectCodeEditor elsaviaObjectCodeEditor5 = this.ceMainMasterEvent;
      ELSAVIAObjectCodeEditor elsaviaObjectCodeEditor6 = this.ceMainCycle;
      ELSAVIAObjectCodeEditor elsaviaObjectCodeEditor7 = this.ceMainFunctions;
      // The indexer is used here instead of Add, so it would replace an entry rather than throw if
      // one already existed.
      this._codeData[DataType.dtTaskPlcInit] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor1, 0, 0, 0, 0), new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor1, 0, 0, 0, 0));
      this._codeData[DataType.dtTaskPlcCycle] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor2, 0, 0, 0, 0), new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor2, 0, 0, 0, 0));
      this._codeData[DataType.dtTaskTimeCycle] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor3, 0, 0, 0, 0), new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor3, 0, 0, 0, 0));
      this._codeData[DataType.dtMainInit] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor4, 0, 0, 0, 0), new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor4, 0, 0, 0, 0));
      this._codeData[DataType.dtMainMasterEvent] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor5, 0, 0, 0, 0), new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor5, 0, 0, 0, 0));
      this._codeData[DataType.dtMainCycle] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor6, 0, 0, 0, 0), new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor6, 0, 0, 0, 0));
      this._codeData[DataType.dtMainFunctions] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor7, 0, 0, 0, 0), new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor7, 0, 0, 0, 0));
      // Assigning null runs the empty-object branch of UpdateObjectData, which rebuilds _codeData
      // and resets every field and list view.
      this.ELSAVIAObject = (ELSAVIAObject) null;
      // All seven code editors share the handler that marks the control modified. tbVariablesCode
      // is wired to it in InitializeComponent.
      this.ceTaskPlcInit.TextChanged += new EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.TbSourceCode_TextChanged);
      this.ceTaskPlcCycle.TextChanged += new EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.TbSourceCode_TextChanged);
      this.ceTaskTimeCycle.TextChanged += new EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.TbSourceCode_TextChanged);
      this.ceMainInit.TextChanged += new EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.TbSourceCode_TextChanged);
      this.ceMainMasterEvent.TextChanged += new EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.TbSourceCode_TextChanged);
      this.ceMainCycle.TextChanged += new EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.TbSourceCode_TextChanged);
      this.ceMainFunctions.TextChanged += new EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.TbSourceCode_TextChanged);
      // The boxed DataType on each editor is cast back to DataType in tcCode_SelectedIndexChanged
      // and in the encryption loops, so it must be the enum value, not a string.
      this.ceTaskPlcInit.Tag = (object) DataType.dtTaskPlcInit;
      this.ceTaskPlcCycle.Tag = (object) DataType.dtTaskPlcCycle;
      this.ceTaskTimeCycle.Tag = (object) DataType.dtTaskTimeCycle;
      this.ceMainInit.Tag = (object) DataType.dtMainInit;
      this.ceMainMasterEvent.Tag = (object) DataType.dtMainMasterEvent;
      this.ceMainCycle.Tag = (object) DataType.dtMainCycle;
      this.ceMainFunctions.Tag = (object) DataType.dtMainFunctions;
      // Each tab points to its editor, giving the chain tab → editor → DataType that the
      // encryption loops follow for every page in tcCode.
      this.tpTaskPlcInit.Tag = (object) this.ceTaskPlcInit;
      this.tpTaskPlcCycle.Tag = (object) this.ceTaskPlcCycle;
      this.tpTaskTimeCycle.Tag = (object) this.ceTaskTimeCycle;
      this.tpMainInit.Tag = (object) this.ceMainInit;
      this.tpMainCycle.Tag = (object) this.ceMainCycle;
      this.tpMainMasterEvents.Tag = (object) this.ceMainMasterEvent;
      this.tpMainFunctions.Tag = (object) this.ceMainFunctions;
      // Button states are polled on every idle pass rather than updated at each change; Dispose
      // removes this handler from the static event.
      Application.Idle += new EventHandler(this.Application_Idle);
      this.tcCode.SelectedTab = this.tpTaskPlcInit;
      // Called directly because selecting the already selected first tab raises no
      // SelectedIndexChanged, and SourceEditor must not stay null.
      this.tcCode_SelectedIndexChanged((object) this, EventArgs.Empty);
    }

    /// <summary>
    /// Hosting view; when it is non-null, btnSave_Click calls View.Save instead of this control's
    /// Save.
    /// </summary>
    public ELSAVIAObjectsEditorView View { get; set; }

    /// <summary>
    /// The encryption tag button inserts its markers into this editor.
    /// </summary>
    public ELSAVIAObjectCodeEditor SourceEditor
    {
      get
      {
        return this._currentCodeEditor;
      }
    }

    /// <summary>
    /// Bit 8 shows the main toolbar with save and encryption tools; bit 32 shows the Static
    /// variables section.
    /// </summary>
    public int ShowExtensionsFlags
    {
      set
      {
        this._showExtensionsFlags = value;
        // Example: a value of 40 (8 | 32) shows both the toolbar and Static, while 8 alone shows
        // the toolbar and hides Static.
        if ((this._showExtensionsFlags & 8) == 8)
          this.tsMain.Visible = true;
        else
          this.tsMain.Visible = false;
        if ((this._showExtensionsFlags & 32) == 32)
          this.cbStatic.Visible = true;
        else
          this.cbStatic.Visible = false;
      }
    }

    /// <summary>
    /// Encryption tools are enabled only while the Code tab is shown, and Save only while there are
    /// unsaved changes.
    /// </summary>
    private void Application_Idle(object sender, EventArgs e)
    {
      // Checked on every idle pass, so the buttons follow tab switches without a handler on
      // tcMain.
      bool flag = this.tcMain.SelectedTab == this.tpCodeNew;
      try
      {
        this.btnInsertCryptTags.Enabled = flag;
        this.btnCryptCode.Enabled = flag;
        this.btnDecryptCode.Enabled = flag;
        this.tbPassword.Enabled = flag;
        this.btnSave.Enabled = this._modify;
      }
      catch
      {
      }
    }

    /// <summary>
    /// Also fires for text set in code during a load or a section switch, which is why the
    /// ELSAVIAObject setter clears _modify after loading.
    /// </summary>
    private void TbSourceCode_TextChanged(object sender, FastColoredTextBoxNS.TextChangedEventArgs e)
    {
      this._modify = true;
      this.RaiseModifing();
    }

    public ELSAVIAProjectManager Project { get; set; }

    /// <summary>
    /// Setting null resets every field to empty. Any value reloads all sections, discarding unsaved
    /// edits without a prompt.
    /// </summary>
    public ELSAVIAObject ELSAVIAObject
    {
      get
      {
        return this._elsaviaObject;
      }
      set
      {
        this._elsaviaObject = value;
        // Loading sets editor texts, and their TextChanged handlers mark the control modified;
        // _modify is cleared after that so a freshly loaded object reads as unchanged.
        this.UpdateObjectData();
        this._modify = false;
        this.RaiseModifing();
      }
    }

    /// <summary>
    /// Public entry for saving; btnSave_Click also calls it when no View is set.
    /// </summary>
    public void Save()
    {
      // The variable editor holds only the current section's text, so it is written back first;
      // the other sections were stored when the user switched away from them.
      this._codeData[this._currentVarDataType].Code = this.tbVariablesCode.Text;
      this._codeData[DataType.dtTaskPlcInit].Code = this.ceTaskPlcInit.Text;
      this._codeData[DataType.dtTaskPlcCycle].Code = this.ceTaskPlcCycle.Text;
      this._codeData[DataType.dtTaskTimeCycle].Code = this.ceTaskTimeCycle.Text;
      this._codeData[DataType.dtMainInit].Code = this.ceMainInit.Text;
      this._codeData[DataType.dtMainMasterEvent].Code = this.ceMainMasterEvent.Text;
      this._codeData[DataType.dtMainCycle].Code = this.ceMainCycle.Text;
      this._codeData[DataType.dtMainFunctions].Code = this.ceMainFunctions.Text;
      // Every code editor's text is copied into _codeData first, because SaveObjectData reads only
      // from _codeData.
      this.SaveObjectData();
    }

    /// <summary>
    /// Fills the fields from ELSAVIAObject, or resets them when it is null. Both branches finish by
    /// pushing the code-section texts into their editors.
    /// </summary>
    protected void UpdateObjectData()
    {
      if (this.ELSAVIAObject == null)
      {
        // Each of these Text assignments fires Input_TextChanged and so sets _modify; the setter's
        // later reset to false is what undoes that.
        this.tbObjectName.Text = "";
        this.tbID.Text = "";
        this.tbVersion.Text = "";
        this.tbVersionHistory.Text = "";
        // A fresh dictionary replaces the old one, so entries filled by an earlier load, including
        // their stored ranges, are dropped rather than emptied one by one.
        this._codeData = new Dictionary<DataType, ObjectCodeData>();
        this._codeData[DataType.dtGlobal] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0), new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0));
        this._codeData[DataType.dtBit] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0), new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0));
        this._codeData[DataType.dtDefine] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0), new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0));
        this._codeData[DataType.dtSDO] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0), new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0));
        this._codeData[DataType.dtStatic] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0), new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0));
        this._codeData[DataType.dtFixed] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0), new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0));
        this._codeData[DataType.dtProperty] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0), new FastColoredTextBoxNS.Range(this.tbVariablesCode, 0, 0, 0, 0));
        ELSAVIAObjectCodeEditor elsaviaObjectCodeEditor1 = this.ceTaskPlcInit;
        ELSAVIAObjectCodeEditor elsaviaObjectCodeEditor2 = this.ceTaskPlcCycle;
        ELSAVIAObjectCodeEditor elsaviaObjectCodeEditor3 = this.ceTaskTimeCycle;
        ELSAVIAObjectCodeEditor elsaviaObjectCodeEditor4 = this.ceMainInit;
        ELSAVIAObjectCodeEditor elsaviaObjectCodeEditor5 = this.ceMainMasterEvent;
        ELSAVIAObjectCodeEditor elsaviaObjectCodeEditor6 = this.ceMainCycle;
        ELSAVIAObjectCodeEditor elsaviaObjectCodeEditor7 = this.ceMainFunctions;
        this._codeData[DataType.dtTaskPlcInit] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor1, 0, 0, 0, 0), new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor1, 0, 0, 0, 0));
        this._codeData[DataType.dtTaskPlcCycle] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor2, 0, 0, 0, 0), new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor2, 0, 0, 0, 0));
        this._codeData[DataType.dtTaskTimeCycle] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor3, 0, 0, 0, 0), new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor3, 0, 0, 0, 0));
        this._codeData[DataType.dtMainInit] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor4, 0, 0, 0, 0), new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor4, 0, 0, 0, 0));
        this._codeData[DataType.dtMainMasterEvent] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor5, 0, 0, 0, 0), new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor5, 0, 0, 0, 0));
        this._codeData[DataType.dtMainCycle] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor6, 0, 0, 0, 0), new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor6, 0, 0, 0, 0));
        this._codeData[DataType.dtMainFunctions] = new ObjectCodeData(string.Empty, new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor7, 0, 0, 0, 0), new FastColoredTextBoxNS.Range((FastColoredTextBoxNS.FastColoredTextBox) elsaviaObjectCodeEditor7, 0, 0, 0, 0));
        // After a load these fields hold clones, so Clear empties the clones and leaves the
        // object's own lists untouched.
        this._properties.Clear();
        this._events.Clear();
        this._currentVarDataType = DataType.dtNull;
        this.cbGlobals.Checked = true;
        // Same reset as in the branch below: dtNull first, then an explicit call, so the empty
        // Globals text reaches the editor even if the button was already checked.
        this.rbVariables_CheckedChanged((object) this.cbGlobals, EventArgs.Empty);
        // The list views are rebound so they show the emptied working copies.
        this.lvProperties.Properties = this._properties;
        this.lvEvents.ObjectEvents = this._events;
        this.tbObjectName.Text = "";
        this.tbID.Text = "";
        this.tbVersion.Text = "";
        this.pbImage.Image = (Image) null;
        // Dropped so a later save with CANopen checked builds fresh node data instead of reusing
        // the previous object's data.
        this._canOpenData = (ELSAVIAObjectCANOpenNodeData) null;
        this.cbEnableCANOpen.Checked = false;
        this.btnSelectEDS.Enabled = false;
        this.lbEDSFilename.Text = "";
        this.cbEnableEthercat.Checked = false;
      }
      else
      {
        // The name field shows ObjectType, and SaveObjectData writes that field back into
        // ObjectType.
        this.tbObjectName.Text = this.ELSAVIAObject.ObjectType;
        this.tbID.Text = this.ELSAVIAObject.ID.ToString();
        this.tbVersion.Text = this.ELSAVIAObject.Version;
        this.tbVersionHistory.Text = this.ELSAVIAObject.VersionHistory;
        // Globals, SDO and Properties are three views of the one Variables collection, selected by
        // the VarCollectionType passed to ToString.
        this._codeData[DataType.dtGlobal].Code = this.ELSAVIAObject.Variables.ToString(VarCollectionType.vctGlobal);
        this._codeData[DataType.dtBit].Code = this.ELSAVIAObject.BitsVars.ToString();
        this._codeData[DataType.dtStatic].Code = this.ELSAVIAObject.Statics.ToString();
        this._codeData[DataType.dtDefine].Code = this.ELSAVIAObject.Defines.ToString();
        this._codeData[DataType.dtSDO].Code = this.ELSAVIAObject.Variables.ToString(VarCollectionType.vctSDO);
        // The Fixed section is always loaded empty and SaveObjectData never reads it back.
        this._codeData[DataType.dtFixed].Code = string.Empty;
        this._codeData[DataType.dtProperty].Code = this.ELSAVIAObject.Variables.ToString(VarCollectionType.vctProperty);
        this._codeData[DataType.dtTaskPlcInit].Code = this.ELSAVIAObject.InitTaskPlcCode.ToString();
        this._codeData[DataType.dtTaskPlcCycle].Code = this.ELSAVIAObject.TaskPlcCode.ToString();
        this._codeData[DataType.dtTaskTimeCycle].Code = this.ELSAVIAObject.TaskTimeCode.ToString();
        this._codeData[DataType.dtMainInit].Code = this.ELSAVIAObject.InitMainCode.ToString();
        this._codeData[DataType.dtMainMasterEvent].Code = this.ELSAVIAObject.MasterEventCode.ToString();
        this._codeData[DataType.dtMainCycle].Code = this.ELSAVIAObject.MainCode.ToString();
        this._codeData[DataType.dtMainFunctions].Code = this.ELSAVIAObject.FunctionsCode.ToString();
        // Properties and events are edited on clones; the object keeps its own lists until
        // SaveObjectData copies the clones back.
        this._properties = this.ELSAVIAObject.Properties.Clone();
        this._events = this.ELSAVIAObject.Events.Clone();
        // Set to dtNull so the call below loads Globals without first storing the old editor text
        // into the new data.
        this._currentVarDataType = DataType.dtNull;
        this.cbGlobals.Checked = true;
        // Called directly because Checked = true raises no CheckedChanged when Globals is already
        // checked, and the editor must still show the reloaded Globals text.
        this.rbVariables_CheckedChanged((object) this.cbGlobals, EventArgs.Empty);
        this.lvProperties.Properties = this._properties;
        this.lvEvents.ObjectEvents = this._events;
        // The picture box shows the object's own Image reference, and SaveObjectData writes the
        // shown image back.
        this.pbImage.Image = this.ELSAVIAObject.Image;
        this._canOpenData = this.ELSAVIAObject.CANOpenData;
        if (this.ELSAVIAObject.CANOpenData != null)
        {
          // Checking the box can fire cbEnableCANOpen_CheckedChanged, which blanks lbEDSFilename.
          // The label is therefore set only after the check, so the EDS name stays visible.
          this.cbEnableCANOpen.Checked = true;
          this.btnSelectEDS.Enabled = true;
          this.lbEDSFilename.Text = this.ELSAVIAObject.CANOpenData.EdsFile;
        }
        else
        {
          this.cbEnableCANOpen.Checked = false;
          this.btnSelectEDS.Enabled = false;
          this.lbEDSFilename.Text = "";
        }
        // Only the presence of EtherCAT data is shown; its Enabled flag is not read here.
        if (this.ELSAVIAObject.EthercatData != null)
          this.cbEnableEthercat.Checked = true;
        else
          this.cbEnableEthercat.Checked = false;
      }
      // Shared by both branches: every code editor shows the section text just set, empty when
      // there is no object.
      this.ceTaskPlcInit.Text = this._codeData[DataType.dtTaskPlcInit].Code;
      this.ceTaskPlcCycle.Text = this._codeData[DataType.dtTaskPlcCycle].Code;
      this.ceTaskTimeCycle.Text = this._codeData[DataType.dtTaskTimeCycle].Code;
      this.ceMainInit.Text = this._codeData[DataType.dtMainInit].Code;
      this.ceMainMasterEvent.Text = this._codeData[DataType.dtMainMasterEvent].Code;
      this.ceMainCycle.Text = this._codeData[DataType.dtMainCycle].Code;
      this.ceMainFunctions.Text = this._codeData[DataType.dtMainFunctions].Code;
    }

    /// <summary>
    /// Writes every section back into the object and saves it to disk; does nothing when no object
    /// is loaded.
    /// </summary>
    protected void SaveObjectData()
    {
      if (this._elsaviaObject == null)
        return;
      // Each section's text is parsed by ELSAVIAObjectDefs.FromString before it is stored in the
      // object.
      ELSAVIAObjectDefs fromString1 = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtGlobal].Code);
      // Globals, SDO and Properties share the one Variables collection: it is cleared once here,
      // then all three are appended in turn, so any new section stored there must also be appended
      // after this Clear.
      this.ELSAVIAObject.Variables.Clear();
      // Globals use FromDefs without flags, unlike the SDO and Property sections appended further
      // down.
      this.ELSAVIAObject.Variables.AddRange((IEnumerable<ELSAVIAObjectVariable>) ELSAVIAObjectVariableCollection.FromDefs(fromString1));
      ELSAVIAObjectDefs fromString2 = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtBit].Code);
      // Bits, Defines and Statics replace the object's definitions wholesale with the parsed text.
      this.ELSAVIAObject.BitsVars = fromString2;
      ELSAVIAObjectDefs fromString3 = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtDefine].Code);
      this.ELSAVIAObject.Defines = fromString3;
      ELSAVIAObjectDefs fromString4 = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtStatic].Code);
      this.ELSAVIAObject.Statics = fromString4;
      ELSAVIAObjectDefs fromString5 = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtSDO].Code);
      // The two flags passed to FromDefs differ between the SDO and Property sections; they mark
      // which kind each appended variable is.
      this.ELSAVIAObject.Variables.AddRange((IEnumerable<ELSAVIAObjectVariable>) ELSAVIAObjectVariableCollection.FromDefs(fromString5, false, true));
      ELSAVIAObjectDefs fromString6 = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtProperty].Code);
      this.ELSAVIAObject.Variables.AddRange((IEnumerable<ELSAVIAObjectVariable>) ELSAVIAObjectVariableCollection.FromDefs(fromString6, true, false));
      // Each code section likewise replaces the matching code property with its parsed text.
      ELSAVIAObjectDefs fromString7 = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtTaskPlcInit].Code);
      this.ELSAVIAObject.InitTaskPlcCode = fromString7;
      ELSAVIAObjectDefs fromString8 = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtTaskPlcCycle].Code);
      this.ELSAVIAObject.TaskPlcCode = fromString8;
      ELSAVIAObjectDefs fromString9 = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtTaskTimeCycle].Code);
      this.ELSAVIAObject.TaskTimeCode = fromString9;
      ELSAVIAObjectDefs fromString10 = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtMainInit].Code);
      this.ELSAVIAObject.InitMainCode = fromString10;
      ELSAVIAObjectDefs fromString11 = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtMainMasterEvent].Code);
      this.ELSAVIAObject.MasterEventCode = fromString11;
      ELSAVIAObjectDefs fromString12 = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtMainCycle].Code);
      this.ELSAVIAObject.MainCode = fromString12;
      ELSAVIAObjectDefs fromString13 = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtMainFunctions].Code);
      this.ELSAVIAObject.FunctionsCode = fromString13;
      // The clones are cloned again, so later edits in the list views stay out of the object until
      // the next save.
      this.ELSAVIAObject.Properties.Clear();
      this.ELSAVIAObject.Properties.AddRange(this._properties.Clone());
      this.ELSAVIAObject.Events.Clear();
      this.ELSAVIAObject.Events.AddRange((IEnumerable<ELSAVIAObjectEvent>) this._events.Clone());
      // The image and text fields come straight from the controls, not from _codeData.
      this.ELSAVIAObject.Image = this.pbImage.Image;
      this.ELSAVIAObject.ObjectType = this.tbObjectName.Text;
      // An ID text that is no Int32 (empty, or with a sign or point that the key filter lets
      // through) keeps the object's ID and puts it back in the field.
      int id;
      // Example: with an ID of 7 and the field reading "1.5", parsing fails and the field goes
      // back to "7". That reset fires Input_TextChanged, but _modify is cleared at the end of this
      // method.
      if (int.TryParse(this.tbID.Text, out id))
        this.ELSAVIAObject.ID = id;
      else
        this.tbID.Text = this.ELSAVIAObject.ID.ToString();
      this.ELSAVIAObject.Version = this.tbVersion.Text;
      this.ELSAVIAObject.VersionHistory = this.tbVersionHistory.Text;
      // An unchecked box removes the object's CANopen data entirely, even if an EDS had been
      // picked.
      if (!this.cbEnableCANOpen.Checked)
      {
        this.ELSAVIAObject.CANOpenData = (ELSAVIAObjectCANOpenNodeData) null;
      }
      else
      {
        // _canOpenData holds the loaded object's node data or the data from a picked EDS; without
        // either, CANopen is enabled with node data built from no EDS file.
        if (this._canOpenData != null)
        {
          this.ELSAVIAObject.CANOpenData = this._canOpenData;
        }
        else
        {
          ELSAVIAObjectCANOpenNodeData openNodeData = this.CreateCANOpenData("");
          this.ELSAVIAObject.CANOpenData = openNodeData;
        }
      }
      // Unchecking removes the EtherCAT data; checking it again on a later save creates new data.
      if (!this.cbEnableEthercat.Checked)
      {
        this.ELSAVIAObject.EthercatData = (ELSAVIAObjectEthercatData) null;
      }
      else
      {
        // EtherCAT data is built anew on every save, holding only the Enabled flag.
        this.ELSAVIAObject.EthercatData = new ELSAVIAObjectEthercatData();
        this.ELSAVIAObject.EthercatData.Enabled = true;
      }
      // The object file is saved relative to the folder of the global project file, not of
      // Project.
      string path = Path.Combine(Path.GetDirectoryName(ELSAVIAGlobalProject.GlobalProject.ProjectFile), this.ELSAVIAObject.FileName);
      // The object writes itself to the combined path, together with its ImageFile.
      this.ELSAVIAObject.Save(path, this.ELSAVIAObject.ImageFile);
      // Cleared last, so any text changes made during the save do not leave the control marked
      // modified.
      this._modify = false;
      this.RaiseModifing();
    }

    /// <summary>
    /// Shared by all seven variable-section buttons, and also called directly by UpdateObjectData
    /// with dtNull already set.
    /// </summary>
    private void rbVariables_CheckedChanged(object sender, EventArgs e)
    {
      RadioButton radioButton = sender as RadioButton;
      // CheckedChanged fires both on the button being unchecked and on the one being checked; only
      // the newly checked one goes on, so the switch happens once.
      if (radioButton == null || !radioButton.Checked)
        return;
      // Each radio button's Tag holds a DataType name as a string, set in the constructor, so
      // Enum.Parse turns it back into the section it stands for.
      DataType dataType = (DataType) Enum.Parse(typeof (DataType), radioButton.Tag.ToString());
      // Skipped while _currentVarDataType is dtNull, which UpdateObjectData sets just before
      // reloading, so stale editor text is not written over the freshly loaded section.
      if (dataType != DataType.dtNull && this._currentVarDataType != DataType.dtNull)
      {
        // Only the shown section lives in tbVariablesCode; its text, scroll range and caret are
        // stored before another section's text replaces them.
        this._codeData[this._currentVarDataType].Code = this.tbVariablesCode.Text;
        this._codeData[this._currentVarDataType].VisibleRange = this.tbVariablesCode.VisibleRange;
        this._codeData[this._currentVarDataType].CurrentPos = this.tbVariablesCode.Selection;
      }
      this._currentVarDataType = dataType;
      // Setting Text fires TbSourceCode_TextChanged on tbVariablesCode, so switching sections also
      // marks the control modified.
      this.tbVariablesCode.Text = this._codeData[this._currentVarDataType].Code;
      this.tbVariablesCode.SetVisibleState(this._codeData[this._currentVarDataType].VisibleRange.Start.iLine, FastColoredTextBoxNS.VisibleState.Visible);
      // Restores the caret saved for this section; stored ranges are bound to tbVariablesCode, so
      // they match this editor.
      this.tbVariablesCode.Selection = this._codeData[this._currentVarDataType].CurrentPos;
    }

    /// <summary>
    /// Raised with the sender and the current modified flag whenever the flag is set or cleared.
    /// </summary>
    internal event Modifing Modifing;

    /// <summary>
    /// Sends the current _modify value, so listeners see both setting and clearing of the modified
    /// state.
    /// </summary>
    private void RaiseModifing()
    {
      if (this.Modifing == null)
        return;
      this.Modifing((object) this, this._modify);
    }

    private void tsbtnAddProperty_Click(object sender, EventArgs e)
    {
      // The list view works on the collection bound to it, which is the _properties working copy.
      this.lvProperties.CreateNewProperty();
      this.SetModify();
    }

    private void tsbtnRemoveProperties_Click(object sender, EventArgs e)
    {
      this.lvProperties.RemoveCurrentProperty();
      this.SetModify();
    }

    /// <summary>
    /// Runs after an inline edit. e.IdItem picks the row and e.IdSubItem the column, and the row's
    /// Tag carries the property being edited.
    /// </summary>
    private void lvProperties_SubItemEndEdit(object sender, PxTreeListViewEventArgs e)
    {
      PxTreeListViewItem pxTreeListViewItem = this.lvProperties.Items[e.IdItem];
      // Rows without a property Tag are skipped, so nothing is marked modified for them.
      if (pxTreeListViewItem.Tag == null)
        return;
      ELSAVIAObjectProperty elsaviaObjectProperty = pxTreeListViewItem.Tag as ELSAVIAObjectProperty;
      if (elsaviaObjectProperty == null)
        return;
      // Sub-item index is the column: 0 code id, 1 section, 2 name, 3 description, 4 value, 5
      // visible, 6 type converter, 7 CANopen config, 8 EtherCAT config; other indexes change
      // nothing.
      switch (e.IdSubItem)
      {
        case 0:
          elsaviaObjectProperty.CodeId = e.NewText;
          this.SetModify();
          break;
        case 1:
          elsaviaObjectProperty.Section = e.NewText;
          this.SetModify();
          break;
        case 2:
          elsaviaObjectProperty.Name = e.NewText;
          this.SetModify();
          break;
        case 3:
          elsaviaObjectProperty.Description = e.NewText;
          this.SetModify();
          break;
        case 4:
          // The value is always stored as the edited text, whatever type the property has.
          elsaviaObjectProperty.Value = (object) e.NewText;
          this.SetModify();
          break;
        case 5:
          // Convert.ToBoolean accepts only "True" or "False" text (any case); other text throws.
          elsaviaObjectProperty.IsVisible = Convert.ToBoolean(e.NewText);
          this.SetModify();
          break;
        case 6:
          elsaviaObjectProperty.TypeConverter = e.NewText;
          this.SetModify();
          break;
        case 7:
          elsaviaObjectProperty.EnableCANOpenConfigValue = e.NewText;
          this.SetModify();
          break;
        case 8:
          elsaviaObjectProperty.EnableEthercatConfigValue = e.NewText;
          this.SetModify();
          break;
      }
    }

    /// <summary>
    /// Same pattern as the property handler: the row's Tag carries the event, and the column
    /// decides which field changes.
    /// </summary>
    private void lvEvents_SubItemEndEdit(object sender, PxTreeListViewEventArgs e)
    {
      PxTreeListViewItem pxTreeListViewItem = this.lvEvents.Items[e.IdItem];
      if (pxTreeListViewItem.Tag == null)
        return;
      ELSAVIAObjectEvent elsaviaObjectEvent = pxTreeListViewItem.Tag as ELSAVIAObjectEvent;
      if (elsaviaObjectEvent == null)
        return;
      // Column 0 is the event name and column 1 its arguments; other columns change nothing.
      switch (e.IdSubItem)
      {
        case 0:
          elsaviaObjectEvent.Name = e.NewText;
          this.SetModify();
          break;
        case 1:
          elsaviaObjectEvent.Args = e.NewText;
          this.SetModify();
          break;
      }
    }

    private void tsbtnAddEvent_Click(object sender, EventArgs e)
    {
      this.lvEvents.CreateNewEvent();
      this.SetModify();
    }

    private void tsbtnRemoveEvent_Click(object sender, EventArgs e)
    {
      this.lvEvents.RemoveCurrentEvent();
      this.SetModify();
    }

    /// <summary>
    /// Lets the user pick an EDS file; the dialog opens in the project EDS folder, so a file picked
    /// from there is already in place and is not copied.
    /// </summary>
    private void btnSelectEDS_Click(object sender, EventArgs e)
    {
      ELSAVIAProjectManager globalProject = ELSAVIAGlobalProject.GlobalProject;
      OpenFileDialog openFileDialog = new OpenFileDialog();
      openFileDialog.InitialDirectory = globalProject.HWManager.CanOpenManager.EdsPath;
      // The filter string is looked up through Locale.Instance as a key and used as the translated
      // text.
      openFileDialog.Filter = Locale.Instance["@Files EDS (*.eds)|*.eds"];
      if (openFileDialog.ShowDialog() != DialogResult.OK)
        return;
      // A null result means the chosen EDS was rejected; the previous selection and label then
      // stay as they were.
      ELSAVIAObjectCANOpenNodeData openNodeData = this.CreateCANOpenData(openFileDialog.FileName);
      if (openNodeData == null)
        return;
      // Only an accepted EDS replaces the stored node data; SaveObjectData applies it only while
      // CANopen is checked.
      this._canOpenData = openNodeData;
      this.lbEDSFilename.Text = openNodeData.EdsFile;
      this.SetModify();
    }

    /// <summary>
    /// Requires a loaded object, because the chosen image is written straight into it rather than
    /// waiting for Save.
    /// </summary>
    private void btnSelectImage_Click(object sender, EventArgs e)
    {
      if (this.ELSAVIAObject == null)
        return;
      OpenFileDialog openFileDialog = new OpenFileDialog();
      if (openFileDialog.ShowDialog() != DialogResult.OK)
        return;
      try
      {
        // A file that is not a readable image throws here and is ignored, leaving the current
        // image unchanged.
        Image fromFile = Image.FromFile(openFileDialog.FileName);
        // Unlike the other fields, the object's image changes at once, before any save.
        this.ELSAVIAObject.Image = fromFile;
        this.pbImage.Image = fromFile;
        this.SetModify();
      }
      catch
      {
      }
    }

    /// <summary>
    /// Enables EDS selection only while CANopen is checked; the node data already in _canOpenData
    /// is kept either way.
    /// </summary>
    private void cbEnableCANOpen_CheckedChanged(object sender, EventArgs e)
    {
      bool isCan = this.cbEnableCANOpen.Checked;
      this.btnSelectEDS.Enabled = isCan;
      // Turning CANopen on clears the shown EDS name until a file is picked; turning it off leaves
      // the label.
      if (isCan)
        this.lbEDSFilename.Text = string.Empty;
      this.SetModify();
    }

    /// <summary>
    /// Changing the box only marks the control modified; the EtherCAT data itself is built in
    /// SaveObjectData.
    /// </summary>
    private void cbEnableEthercat_CheckedChanged(object sender, EventArgs e)
    {
      this.SetModify();
    }

    /// <summary>
    /// The single path used by list edits, buttons and field changes to set the modified state and
    /// notify listeners.
    /// </summary>
    private void SetModify()
    {
      this._modify = true;
      this.RaiseModifing();
    }

    /// <summary>
    /// Example: '-' (45) and '.' (46) pass because they are at or below 48, '5' (53) passes as a
    /// digit, and 'a' (97) is rejected.
    /// </summary>
    private void tbID_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Characters with code 48 ('0') or below, which include Backspace and other control keys,
      // pass through; above 48 only digits are accepted.
      if ((int) e.KeyChar <= 48 || char.IsDigit(e.KeyChar))
        return;
      e.Handled = true;
    }

    /// <summary>
    /// Shared TextChanged handler for the name, ID, version and version-history fields.
    /// </summary>
    private void Input_TextChanged(object sender, EventArgs e)
    {
      this.SetModify();
    }

    /// <summary>
    /// Returns null, after showing an error, when a given EDS file does not exist; an empty name
    /// gives node data with nothing read from an EDS.
    /// </summary>
    private ELSAVIAObjectCANOpenNodeData CreateCANOpenData(string edsFilename)
    {
      // Node data is built in two steps: the EDS is placed in the project EDS folder, and a device
      // definition read from that copy then fills new node data.
      ELSAVIAProjectManager globalProject = ELSAVIAGlobalProject.GlobalProject;
      string str = string.Empty;
      if (!string.IsNullOrEmpty(edsFilename))
      {
        if (!File.Exists(edsFilename))
        {
          MessageBox.Show(Locale.Instance["@_File EDS non valido"], Locale.Instance["@_Errore"], MessageBoxButtons.OK, MessageBoxIcon.Hand);
          return (ELSAVIAObjectCANOpenNodeData) null;
        }
        // Example: a chosen dev.eds elsewhere becomes dev.eds inside the EdsPath folder, and that
        // copy is the file that gets read.
        string fileName = Path.GetFileName(edsFilename);
        str = Path.Combine(globalProject.HWManager.CanOpenManager.EdsPath, fileName);
        // The EDS is copied into the project EDS folder; a file of the same name already there is
        // kept and used instead of the chosen one.
        if (!File.Exists(str))
          File.Copy(edsFilename, str);
      }
      // With an empty name, str stays empty, so the node data is returned as constructed, without
      // EDS content.
      ELSAVIAObjectCANOpenNodeData openNodeData = new ELSAVIAObjectCANOpenNodeData();
      if (!string.IsNullOrEmpty(str))
      {
        // The definition manager reads the EDS and writes its settings into the new node data.
        ELSAVIAServiceManager.SettingsService.CanopenDefinitionDeviceManager.CreateFromEds(str).SetObjectCANOpenData(openNodeData);
      }
      return openNodeData;
    }

    /// <summary>
    /// When hosted in a view, saving goes through the view; otherwise the control saves the object
    /// itself.
    /// </summary>
    private void btnSave_Click(object sender, EventArgs e)
    {
      // The view path passes a null argument to View.Save.
      if (this.View == null)
        this.Save();
      else
        this.View.Save((string) null);
    }

    /// <summary>
    /// Inserts an empty start/end marker pair at the caret in the selected code editor, ready for
    /// code to be placed between them.
    /// </summary>
    private void btnInsertCryptTags_Click(object sender, EventArgs e)
    {
      StringBuilder stringBuilder = new StringBuilder();
      // The markers begin with ', the editors' comment prefix, so they read as comments in the
      // code; marked code lies between them.
      stringBuilder.AppendLine("'[Start_Crypt]");
      stringBuilder.AppendLine("'[End_Crypt]");
      this.SourceEditor.InsertText(stringBuilder.ToString());
      this.SetModify();
    }

    /// <summary>
    /// Encrypts the marked code in every code section with the toolbar password, not just the
    /// visible tab.
    /// </summary>
    private void btnCryptCode_Click(object sender, EventArgs e)
    {
      // Without a password nothing is encrypted and the control is not marked modified.
      if (string.IsNullOrEmpty(this.tbPassword.Text))
        return;
      // WaitCryptForm works on _codeData, so every code tab's editor text is pushed into it
      // before the dialog and read back after.
      foreach (TabPage page in this.tcCode.TabPages)
        this._codeData[(DataType) ((Control) page.Tag).Tag].Code = ((Control) page.Tag).Text;
      // ShowDialog blocks until the dialog closes, so the loop below reads the Code values the
      // dialog has replaced in the shared entries.
      new WaitCryptForm()
      {
        CodeData = this._codeData,
        Password = this.tbPassword.Text,
        EnableCrypt = true
      }.ShowDialog();
      // Writing the results back fires each editor's TextChanged handler as well.
      foreach (TabPage page in this.tcCode.TabPages)
        ((Control) page.Tag).Text = this._codeData[(DataType) ((Control) page.Tag).Tag].Code;
      this.SetModify();
    }

    /// <summary>
    /// Reverses btnCryptCode_Click with the same password field, EnableCrypt set to false.
    /// </summary>
    private void btnDecryptCode_Click(object sender, EventArgs e)
    {
      if (string.IsNullOrEmpty(this.tbPassword.Text))
        return;
      // Same round trip as encryption: every code tab's text into _codeData, dialog, then back
      // into the editors.
      foreach (TabPage page in this.tcCode.TabPages)
        this._codeData[(DataType) ((Control) page.Tag).Tag].Code = ((Control) page.Tag).Text;
      new WaitCryptForm()
      {
        CodeData = this._codeData,
        Password = this.tbPassword.Text,
        EnableCrypt = false
      }.ShowDialog();
      foreach (TabPage page in this.tcCode.TabPages)
        ((Control) page.Tag).Text = this._codeData[(DataType) ((Control) page.Tag).Tag].Code;
      this.SetModify();
    }

    /// <summary>
    /// Keeps SourceEditor and _currCodeDataType matched to the selected code tab.
    /// </summary>
    private void tcCode_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Each code tab's Tag is its editor and each editor's Tag its DataType, both set in the
      // constructor; a tab without such a Tag would throw here.
      this._currentCodeEditor = this.tcCode.SelectedTab.Tag as ELSAVIAObjectCodeEditor;
      this._currCodeDataType = (DataType) this._currentCodeEditor.Tag;
    }

    /// <summary>
    /// The Idle handler is removed only when disposing with a non-null components container.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
        // Application.Idle is static and would keep this control referenced and called after
        // disposal if not removed.
        Application.Idle -= new EventHandler(this.Application_Idle);
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout and wires the handlers: Input_TextChanged for the text fields,
    /// rbVariables_CheckedChanged for every variable button, TbSourceCode_TextChanged for
    /// tbVariablesCode, plus the toolbar and list-view handlers. The Fixed button and the move
    /// buttons start hidden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = (IContainer) new Container();
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (ELSAVIAObjectsEditorCtrl));
      this.tcMain = new TabControl();
      this.tpGenerals = new TabPage();
      this.label8 = new Label();
      this.tbVersionHistory = new TextBox();
      this.tbVersion = new TextBox();
      this.label7 = new Label();
      this.tbID = new TextBox();
      this.label6 = new Label();
      this.tbObjectName = new TextBox();
      this.label3 = new Label();
      this.btnSelectEDS = new Button();
      this.lbEDSFilename = new Label();
      this.label2 = new Label();
      this.btnSelectImage = new Button();
      this.pbImage = new PictureBox();
      this.label1 = new Label();
      this.cbEnableEthercat = new CheckBox();
      this.cbEnableCANOpen = new CheckBox();
      this.tpProperties = new TabPage();
      this.label5 = new Label();
      this.pnEvents = new Panel();
      this.lvEvents = new ELSAVIAObjectEditorEventsListView();
      this.toolStripEvents = new ToolStrip();
      this.tsbtnAddEvent = new ToolStripButton();
      this.tsbtnRemoveEvent = new ToolStripButton();
      this.label4 = new Label();
      this.pnProperties = new Panel();
      this.toolStripProperties = new ToolStrip();
      this.tsbtnAddProperty = new ToolStripButton();
      this.tsbtnRemoveProperties = new ToolStripButton();
      this.tsbtnMoveUp = new ToolStripButton();
      this.tsbtmMoveDown = new ToolStripButton();
      this.lvProperties = new ELSAVIAObjectEditorPropertiesListView();
      this.tpVariables = new TabPage();
      this.rbVarProperties = new RadioButton();
      this.cbFixed = new RadioButton();
      this.cbStatic = new RadioButton();
      this.cbSDO = new RadioButton();
      this.cbDefines = new RadioButton();
      this.cbBits = new RadioButton();
      this.cbGlobals = new RadioButton();
      this.tbVariablesCode = new FastColoredTextBoxNS.FastColoredTextBox();
      this.tpCodeNew = new TabPage();
      this.tcCode = new TabControl();
      this.tpTaskPlcInit = new TabPage();
      this.ceTaskPlcInit = new ELSAVIAObjectCodeEditor();
      this.tpTaskPlcCycle = new TabPage();
      this.ceTaskPlcCycle = new ELSAVIAObjectCodeEditor();
      this.tpTaskTimeCycle = new TabPage();
      this.ceTaskTimeCycle = new ELSAVIAObjectCodeEditor();
      this.tpMainInit = new TabPage();
      this.ceMainInit = new ELSAVIAObjectCodeEditor();
      this.tpMainCycle = new TabPage();
      this.ceMainCycle = new ELSAVIAObjectCodeEditor();
      this.tpMainMasterEvents = new TabPage();
      this.ceMainMasterEvent = new ELSAVIAObjectCodeEditor();
      this.tpMainFunctions = new TabPage();
      this.ceMainFunctions = new ELSAVIAObjectCodeEditor();
      this.tsMain = new ToolStrip();
      this.btnSave = new ToolStripButton();
      this.btnInsertCryptTags = new ToolStripButton();
      this.toolStripSeparator1 = new ToolStripSeparator();
      this.toolStripSeparator2 = new ToolStripSeparator();
      this.btnCryptCode = new ToolStripButton();
      this.btnDecryptCode = new ToolStripButton();
      this.toolStripLabel1 = new ToolStripLabel();
      this.tbPassword = new ToolStripTextBox();
      this.tcMain.SuspendLayout();
      this.tpGenerals.SuspendLayout();
      ((ISupportInitialize) this.pbImage).BeginInit();
      this.tpProperties.SuspendLayout();
      this.pnEvents.SuspendLayout();
      this.toolStripEvents.SuspendLayout();
      this.pnProperties.SuspendLayout();
      this.toolStripProperties.SuspendLayout();
      this.tpVariables.SuspendLayout();
      ((ISupportInitialize) this.tbVariablesCode).BeginInit();
      this.tpCodeNew.SuspendLayout();
      this.tcCode.SuspendLayout();
      this.tpTaskPlcInit.SuspendLayout();
      ((ISupportInitialize) this.ceTaskPlcInit).BeginInit();
      this.tpTaskPlcCycle.SuspendLayout();
      ((ISupportInitialize) this.ceTaskPlcCycle).BeginInit();
      this.tpTaskTimeCycle.SuspendLayout();
      ((ISupportInitialize) this.ceTaskTimeCycle).BeginInit();
      this.tpMainInit.SuspendLayout();
      ((ISupportInitialize) this.ceMainInit).BeginInit();
      this.tpMainCycle.SuspendLayout();
      ((ISupportInitialize) this.ceMainCycle).BeginInit();
      this.tpMainMasterEvents.SuspendLayout();
      ((ISupportInitialize) this.ceMainMasterEvent).BeginInit();
      this.tpMainFunctions.SuspendLayout();
      ((ISupportInitialize) this.ceMainFunctions).BeginInit();
      this.tsMain.SuspendLayout();
      this.SuspendLayout();
      this.tcMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.tcMain.Controls.Add((Control) this.tpGenerals);
      this.tcMain.Controls.Add((Control) this.tpProperties);
      this.tcMain.Controls.Add((Control) this.tpVariables);
      this.tcMain.Controls.Add((Control) this.tpCodeNew);
      this.tcMain.Location = new Point(0, 28);
      this.tcMain.Name = "tcMain";
      this.tcMain.SelectedIndex = 0;
      this.tcMain.Size = new Size(708, 340);
      this.tcMain.TabIndex = 3;
      this.tpGenerals.Controls.Add((Control) this.label8);
      this.tpGenerals.Controls.Add((Control) this.tbVersionHistory);
      this.tpGenerals.Controls.Add((Control) this.tbVersion);
      this.tpGenerals.Controls.Add((Control) this.label7);
      this.tpGenerals.Controls.Add((Control) this.tbID);
      this.tpGenerals.Controls.Add((Control) this.label6);
      this.tpGenerals.Controls.Add((Control) this.tbObjectName);
      this.tpGenerals.Controls.Add((Control) this.label3);
      this.tpGenerals.Controls.Add((Control) this.btnSelectEDS);
      this.tpGenerals.Controls.Add((Control) this.lbEDSFilename);
      this.tpGenerals.Controls.Add((Control) this.label2);
      this.tpGenerals.Controls.Add((Control) this.btnSelectImage);
      this.tpGenerals.Controls.Add((Control) this.pbImage);
      this.tpGenerals.Controls.Add((Control) this.label1);
      this.tpGenerals.Controls.Add((Control) this.cbEnableEthercat);
      this.tpGenerals.Controls.Add((Control) this.cbEnableCANOpen);
      this.tpGenerals.Location = new Point(4, 22);
      this.tpGenerals.Name = "tpGenerals";
      this.tpGenerals.Size = new Size(700, 314);
      this.tpGenerals.TabIndex = 5;
      this.tpGenerals.Text = "@_Impostazioni generali";
      this.tpGenerals.UseVisualStyleBackColor = true;
      this.label8.Location = new Point(316, 69);
      this.label8.Name = "label8";
      this.label8.Size = new Size(139, 23);
      this.label8.TabIndex = 15;
      this.label8.Text = "@_Storico versioni";
      this.label8.TextAlign = ContentAlignment.MiddleLeft;
      this.tbVersionHistory.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.tbVersionHistory.Font = new Font("Courier New", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.tbVersionHistory.Location = new Point(319, 95);
      this.tbVersionHistory.Multiline = true;
      this.tbVersionHistory.Name = "tbVersionHistory";
      this.tbVersionHistory.ScrollBars = ScrollBars.Both;
      this.tbVersionHistory.Size = new Size(378, 193);
      this.tbVersionHistory.TabIndex = 14;
      this.tbVersionHistory.TextChanged += new EventHandler(this.Input_TextChanged);
      this.tbVersion.Location = new Point(318, 45);
      this.tbVersion.Name = "tbVersion";
      this.tbVersion.Size = new Size(72, 20);
      this.tbVersion.TabIndex = 13;
      this.tbVersion.TextChanged += new EventHandler(this.Input_TextChanged);
      this.label7.Location = new Point(316, 19);
      this.label7.Name = "label7";
      this.label7.Size = new Size(74, 23);
      this.label7.TabIndex = 12;
      this.label7.Text = "@_Versione";
      this.label7.TextAlign = ContentAlignment.MiddleLeft;
      this.tbID.Location = new Point(223, 45);
      this.tbID.Name = "tbID";
      this.tbID.Size = new Size(72, 20);
      this.tbID.TabIndex = 11;
      this.tbID.TextChanged += new EventHandler(this.Input_TextChanged);
      this.tbID.KeyPress += new KeyPressEventHandler(this.tbID_KeyPress);
      this.label6.Location = new Point(220, 19);
      this.label6.Name = "label6";
      this.label6.Size = new Size(54, 23);
      this.label6.TabIndex = 10;
      this.label6.Text = "@_ID";
      this.label6.TextAlign = ContentAlignment.MiddleLeft;
      this.tbObjectName.Location = new Point(37, 46);
      this.tbObjectName.Name = "tbObjectName";
      this.tbObjectName.Size = new Size(163, 20);
      this.tbObjectName.TabIndex = 9;
      this.tbObjectName.TextChanged += new EventHandler(this.Input_TextChanged);
      this.label3.Location = new Point(34, 20);
      this.label3.Name = "label3";
      this.label3.Size = new Size(83, 23);
      this.label3.TabIndex = 8;
      this.label3.Text = "@_Nome";
      this.label3.TextAlign = ContentAlignment.MiddleLeft;
      this.btnSelectEDS.Location = new Point(206, 143);
      this.btnSelectEDS.Name = "btnSelectEDS";
      this.btnSelectEDS.Size = new Size(37, 23);
      this.btnSelectEDS.TabIndex = 7;
      this.btnSelectEDS.Text = "...";
      this.btnSelectEDS.UseVisualStyleBackColor = true;
      this.btnSelectEDS.Click += new EventHandler(this.btnSelectEDS_Click);
      this.lbEDSFilename.BorderStyle = BorderStyle.FixedSingle;
      this.lbEDSFilename.Location = new Point(37, 145);
      this.lbEDSFilename.Name = "lbEDSFilename";
      this.lbEDSFilename.Size = new Size(163, 20);
      this.lbEDSFilename.TabIndex = 6;
      this.lbEDSFilename.TextAlign = ContentAlignment.MiddleLeft;
      this.label2.Location = new Point(34, 122);
      this.label2.Name = "label2";
      this.label2.Size = new Size(83, 23);
      this.label2.TabIndex = 5;
      this.label2.Text = "@_File EDS";
      this.label2.TextAlign = ContentAlignment.MiddleLeft;
      this.btnSelectImage.Location = new Point(177, 261);
      this.btnSelectImage.Name = "btnSelectImage";
      this.btnSelectImage.Size = new Size(37, 23);
      this.btnSelectImage.TabIndex = 4;
      this.btnSelectImage.Text = "...";
      this.btnSelectImage.UseVisualStyleBackColor = true;
      this.btnSelectImage.Click += new EventHandler(this.btnSelectImage_Click);
      this.pbImage.BorderStyle = BorderStyle.FixedSingle;
      this.pbImage.Location = new Point(123, 256);
      this.pbImage.Name = "pbImage";
      this.pbImage.Size = new Size(32, 32);
      this.pbImage.SizeMode = PictureBoxSizeMode.StretchImage;
      this.pbImage.TabIndex = 3;
      this.pbImage.TabStop = false;
      this.label1.Location = new Point(34, 256);
      this.label1.Name = "label1";
      this.label1.Size = new Size(83, 32);
      this.label1.TabIndex = 2;
      this.label1.Text = "@_Immagine";
      this.label1.TextAlign = ContentAlignment.MiddleLeft;
      this.cbEnableEthercat.Location = new Point(37, 188);
      this.cbEnableEthercat.Name = "cbEnableEthercat";
      this.cbEnableEthercat.Size = new Size(177, 24);
      this.cbEnableEthercat.TabIndex = 1;
      this.cbEnableEthercat.Text = "@_Abilita Ethercat";
      this.cbEnableEthercat.UseVisualStyleBackColor = true;
      this.cbEnableEthercat.CheckedChanged += new EventHandler(this.cbEnableEthercat_CheckedChanged);
      this.cbEnableCANOpen.Location = new Point(37, 95);
      this.cbEnableCANOpen.Name = "cbEnableCANOpen";
      this.cbEnableCANOpen.Size = new Size(137, 24);
      this.cbEnableCANOpen.TabIndex = 0;
      this.cbEnableCANOpen.Text = "@_Abilita CANOpen";
      this.cbEnableCANOpen.UseVisualStyleBackColor = true;
      this.cbEnableCANOpen.CheckedChanged += new EventHandler(this.cbEnableCANOpen_CheckedChanged);
      this.tpProperties.Controls.Add((Control) this.label5);
      this.tpProperties.Controls.Add((Control) this.pnEvents);
      this.tpProperties.Controls.Add((Control) this.label4);
      this.tpProperties.Controls.Add((Control) this.pnProperties);
      this.tpProperties.Location = new Point(4, 22);
      this.tpProperties.Name = "tpProperties";
      this.tpProperties.Padding = new Padding(3);
      this.tpProperties.Size = new Size(700, 314);
      this.tpProperties.TabIndex = 0;
      this.tpProperties.Text = "@_Proprietà ed eventi";
      this.tpProperties.UseVisualStyleBackColor = true;
      this.label5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.label5.BackColor = SystemColors.Highlight;
      this.label5.BorderStyle = BorderStyle.FixedSingle;
      this.label5.ForeColor = SystemColors.HighlightText;
      this.label5.Location = new Point(6, 145);
      this.label5.Name = "label5";
      this.label5.Size = new Size(688, 19);
      this.label5.TabIndex = 6;
      this.label5.Text = "@_Eventi";
      this.label5.TextAlign = ContentAlignment.MiddleCenter;
      this.pnEvents.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.pnEvents.Controls.Add((Control) this.lvEvents);
      this.pnEvents.Controls.Add((Control) this.toolStripEvents);
      this.pnEvents.Location = new Point(0, 167);
      this.pnEvents.Name = "pnEvents";
      this.pnEvents.Size = new Size(700, 147);
      this.pnEvents.TabIndex = 6;
      this.lvEvents.AllowColumnRisize = true;
      this.lvEvents.AllowSubitemEdit = true;
      this.lvEvents.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.lvEvents.AutoScroll = true;
      this.lvEvents.AutoScrollMinSize = new Size(580, 22);
      this.lvEvents.CurrEditor = (IPxTreeListViewSubitemEditor) null;
      this.lvEvents.EditorProvider = (IPxTreeListViewSubitemEditorProvider) null;
      this.lvEvents.HeaderHeight = 20;
      this.lvEvents.ImageList = (ImageList) null;
      this.lvEvents.IsReadOnly = false;
      this.lvEvents.ItemHeight = 20;
      this.lvEvents.LinesColor = SystemColors.Control;
      this.lvEvents.Location = new Point(0, 25);
      this.lvEvents.MultipleSelection = false;
      this.lvEvents.Name = "lvEvents";
      this.lvEvents.ObjectEvents = (ELSAVIAObjectEventsCollection) null;
      this.lvEvents.OwnerDraw = true;
      this.lvEvents.SendEvents = true;
      this.lvEvents.ShowLines = true;
      this.lvEvents.Size = new Size(700, 123);
      this.lvEvents.TabIndex = 4;
      this.lvEvents.SubItemEndEdit += new SubItemEndEdit(this.lvEvents_SubItemEndEdit);
      this.toolStripEvents.Items.AddRange(new ToolStripItem[2]
      {
        (ToolStripItem) this.tsbtnAddEvent,
        (ToolStripItem) this.tsbtnRemoveEvent
      });
      this.toolStripEvents.Location = new Point(0, 0);
      this.toolStripEvents.Name = "toolStripEvents";
      this.toolStripEvents.Size = new Size(700, 25);
      this.toolStripEvents.TabIndex = 3;
      this.toolStripEvents.Text = "toolStripEvents";
      this.tsbtnAddEvent.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.tsbtnAddEvent.Image = (Image) componentResourceManager.GetObject("tsbtnAddEvent.Image");
      this.tsbtnAddEvent.ImageTransparentColor = Color.Magenta;
      this.tsbtnAddEvent.Name = "tsbtnAddEvent";
      this.tsbtnAddEvent.Size = new Size(23, 22);
      this.tsbtnAddEvent.Text = "@_Aggiungi";
      this.tsbtnAddEvent.Click += new EventHandler(this.tsbtnAddEvent_Click);
      this.tsbtnRemoveEvent.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.tsbtnRemoveEvent.Image = (Image) componentResourceManager.GetObject("tsbtnRemoveEvent.Image");
      this.tsbtnRemoveEvent.ImageTransparentColor = Color.Magenta;
      this.tsbtnRemoveEvent.Name = "tsbtnRemoveEvent";
      this.tsbtnRemoveEvent.Size = new Size(23, 22);
      this.tsbtnRemoveEvent.Text = "@_Rimuovi";
      this.tsbtnRemoveEvent.Click += new EventHandler(this.tsbtnRemoveEvent_Click);
      this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.label4.BackColor = SystemColors.Highlight;
      this.label4.BorderStyle = BorderStyle.FixedSingle;
      this.label4.ForeColor = SystemColors.HighlightText;
      this.label4.Location = new Point(6, 3);
      this.label4.Name = "label4";
      this.label4.Size = new Size(688, 19);
      this.label4.TabIndex = 5;
      this.label4.Text = "@_Proprietà";
      this.label4.TextAlign = ContentAlignment.MiddleCenter;
      this.pnProperties.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.pnProperties.Controls.Add((Control) this.toolStripProperties);
      this.pnProperties.Controls.Add((Control) this.lvProperties);
      this.pnProperties.Location = new Point(0, 22);
      this.pnProperties.Name = "pnProperties";
      this.pnProperties.Size = new Size(700, 120);
      this.pnProperties.TabIndex = 4;
      this.toolStripProperties.Items.AddRange(new ToolStripItem[4]
      {
        (ToolStripItem) this.tsbtnAddProperty,
        (ToolStripItem) this.tsbtnRemoveProperties,
        (ToolStripItem) this.tsbtnMoveUp,
        (ToolStripItem) this.tsbtmMoveDown
      });
      this.toolStripProperties.Location = new Point(0, 0);
      this.toolStripProperties.Name = "toolStripProperties";
      this.toolStripProperties.Size = new Size(700, 25);
      this.toolStripProperties.TabIndex = 2;
      this.toolStripProperties.Text = "toolStripInternalVars";
      this.tsbtnAddProperty.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.tsbtnAddProperty.Image = (Image) componentResourceManager.GetObject("tsbtnAddProperty.Image");
      this.tsbtnAddProperty.ImageTransparentColor = Color.Magenta;
      this.tsbtnAddProperty.Name = "tsbtnAddProperty";
      this.tsbtnAddProperty.Size = new Size(23, 22);
      this.tsbtnAddProperty.Text = "@_Aggiungi";
      this.tsbtnAddProperty.Click += new EventHandler(this.tsbtnAddProperty_Click);
      this.tsbtnRemoveProperties.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.tsbtnRemoveProperties.Image = (Image) componentResourceManager.GetObject("tsbtnRemoveProperties.Image");
      this.tsbtnRemoveProperties.ImageTransparentColor = Color.Magenta;
      this.tsbtnRemoveProperties.Name = "tsbtnRemoveProperties";
      this.tsbtnRemoveProperties.Size = new Size(23, 22);
      this.tsbtnRemoveProperties.Text = "@_Rimuovi";
      this.tsbtnRemoveProperties.Click += new EventHandler(this.tsbtnRemoveProperties_Click);
      this.tsbtnMoveUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.tsbtnMoveUp.Image = (Image) componentResourceManager.GetObject("tsbtnMoveUp.Image");
      this.tsbtnMoveUp.ImageTransparentColor = Color.Magenta;
      this.tsbtnMoveUp.Name = "tsbtnMoveUp";
      this.tsbtnMoveUp.Size = new Size(23, 22);
      this.tsbtnMoveUp.Text = "@_Sposta su";
      this.tsbtnMoveUp.Visible = false;
      this.tsbtmMoveDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.tsbtmMoveDown.Image = (Image) componentResourceManager.GetObject("tsbtmMoveDown.Image");
      this.tsbtmMoveDown.ImageTransparentColor = Color.Magenta;
      this.tsbtmMoveDown.Name = "tsbtmMoveDown";
      this.tsbtmMoveDown.Size = new Size(23, 22);
      this.tsbtmMoveDown.Text = "@_Sposta giu";
      this.tsbtmMoveDown.Visible = false;
      this.lvProperties.AllowColumnRisize = true;
      this.lvProperties.AllowSubitemEdit = true;
      this.lvProperties.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.lvProperties.AutoScroll = true;
      this.lvProperties.AutoScrollMinSize = new Size(980, 22);
      this.lvProperties.CurrEditor = (IPxTreeListViewSubitemEditor) null;
      this.lvProperties.EditorProvider = (IPxTreeListViewSubitemEditorProvider) this.lvProperties;
      this.lvProperties.HeaderHeight = 20;
      this.lvProperties.ImageList = (ImageList) null;
      this.lvProperties.IsReadOnly = false;
      this.lvProperties.ItemHeight = 20;
      this.lvProperties.LinesColor = SystemColors.Control;
      this.lvProperties.Location = new Point(0, 24);
      this.lvProperties.MultipleSelection = false;
      this.lvProperties.Name = "lvProperties";
      this.lvProperties.OwnerDraw = true;
      this.lvProperties.Properties = (ELSAVIAObjectPropertiesCollection) null;
      this.lvProperties.SendEvents = true;
      this.lvProperties.ShowLines = true;
      this.lvProperties.Size = new Size(700, 96);
      this.lvProperties.TabIndex = 3;
      this.lvProperties.SubItemEndEdit += new SubItemEndEdit(this.lvProperties_SubItemEndEdit);
      this.tpVariables.Controls.Add((Control) this.rbVarProperties);
      this.tpVariables.Controls.Add((Control) this.cbFixed);
      this.tpVariables.Controls.Add((Control) this.cbStatic);
      this.tpVariables.Controls.Add((Control) this.cbSDO);
      this.tpVariables.Controls.Add((Control) this.cbDefines);
      this.tpVariables.Controls.Add((Control) this.cbBits);
      this.tpVariables.Controls.Add((Control) this.cbGlobals);
      this.tpVariables.Controls.Add((Control) this.tbVariablesCode);
      this.tpVariables.Location = new Point(4, 22);
      this.tpVariables.Name = "tpVariables";
      this.tpVariables.Padding = new Padding(3);
      this.tpVariables.Size = new Size(700, 314);
      this.tpVariables.TabIndex = 1;
      this.tpVariables.Text = "@_Variabili";
      this.tpVariables.UseVisualStyleBackColor = true;
      this.rbVarProperties.Appearance = Appearance.Button;
      this.rbVarProperties.Location = new Point(284, 0);
      this.rbVarProperties.Name = "rbVarProperties";
      this.rbVarProperties.Size = new Size(70, 25);
      this.rbVarProperties.TabIndex = 6;
      this.rbVarProperties.TabStop = true;
      this.rbVarProperties.Text = "Properties";
      this.rbVarProperties.TextAlign = ContentAlignment.MiddleCenter;
      this.rbVarProperties.UseVisualStyleBackColor = true;
      this.rbVarProperties.CheckedChanged += new EventHandler(this.rbVariables_CheckedChanged);
      this.cbFixed.Appearance = Appearance.Button;
      this.cbFixed.Location = new Point(426, 0);
      this.cbFixed.Name = "cbFixed";
      this.cbFixed.Size = new Size(70, 25);
      this.cbFixed.TabIndex = 6;
      this.cbFixed.TabStop = true;
      this.cbFixed.Text = "Fixed";
      this.cbFixed.TextAlign = ContentAlignment.MiddleCenter;
      this.cbFixed.UseVisualStyleBackColor = true;
      this.cbFixed.Visible = false;
      this.cbFixed.CheckedChanged += new EventHandler(this.rbVariables_CheckedChanged);
      this.cbStatic.Appearance = Appearance.Button;
      this.cbStatic.Location = new Point(355, 0);
      this.cbStatic.Name = "cbStatic";
      this.cbStatic.Size = new Size(70, 25);
      this.cbStatic.TabIndex = 5;
      this.cbStatic.TabStop = true;
      this.cbStatic.Text = "Static";
      this.cbStatic.TextAlign = ContentAlignment.MiddleCenter;
      this.cbStatic.UseVisualStyleBackColor = true;
      this.cbStatic.CheckedChanged += new EventHandler(this.rbVariables_CheckedChanged);
      this.cbSDO.Appearance = Appearance.Button;
      this.cbSDO.Location = new Point(213, 0);
      this.cbSDO.Name = "cbSDO";
      this.cbSDO.Size = new Size(70, 25);
      this.cbSDO.TabIndex = 4;
      this.cbSDO.TabStop = true;
      this.cbSDO.Text = "SDO";
      this.cbSDO.TextAlign = ContentAlignment.MiddleCenter;
      this.cbSDO.UseVisualStyleBackColor = true;
      this.cbSDO.CheckedChanged += new EventHandler(this.rbVariables_CheckedChanged);
      this.cbDefines.Appearance = Appearance.Button;
      this.cbDefines.Location = new Point(142, 0);
      this.cbDefines.Name = "cbDefines";
      this.cbDefines.Size = new Size(70, 25);
      this.cbDefines.TabIndex = 3;
      this.cbDefines.TabStop = true;
      this.cbDefines.Text = "Defines";
      this.cbDefines.TextAlign = ContentAlignment.MiddleCenter;
      this.cbDefines.UseVisualStyleBackColor = true;
      this.cbDefines.CheckedChanged += new EventHandler(this.rbVariables_CheckedChanged);
      this.cbBits.Appearance = Appearance.Button;
      this.cbBits.Location = new Point(71, 0);
      this.cbBits.Name = "cbBits";
      this.cbBits.Size = new Size(70, 25);
      this.cbBits.TabIndex = 2;
      this.cbBits.TabStop = true;
      this.cbBits.Text = "Bits";
      this.cbBits.TextAlign = ContentAlignment.MiddleCenter;
      this.cbBits.UseVisualStyleBackColor = true;
      this.cbBits.CheckedChanged += new EventHandler(this.rbVariables_CheckedChanged);
      this.cbGlobals.Appearance = Appearance.Button;
      this.cbGlobals.Location = new Point(0, 0);
      this.cbGlobals.Name = "cbGlobals";
      this.cbGlobals.Size = new Size(70, 25);
      this.cbGlobals.TabIndex = 1;
      this.cbGlobals.TabStop = true;
      this.cbGlobals.Text = "Globals";
      this.cbGlobals.TextAlign = ContentAlignment.MiddleCenter;
      this.cbGlobals.UseVisualStyleBackColor = true;
      this.cbGlobals.CheckedChanged += new EventHandler(this.rbVariables_CheckedChanged);
      this.tbVariablesCode.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.tbVariablesCode.AutoScrollMinSize = new Size(2, 14);
      this.tbVariablesCode.BackBrush = (Brush) null;
      this.tbVariablesCode.BorderStyle = BorderStyle.FixedSingle;
      this.tbVariablesCode.CharHeight = 14;
      this.tbVariablesCode.CharWidth = 8;
      this.tbVariablesCode.Cursor = Cursors.IBeam;
      this.tbVariablesCode.DisabledColor = Color.FromArgb(100, 180, 180, 180);
      this.tbVariablesCode.Hotkeys = componentResourceManager.GetString("tbVariablesCode.Hotkeys");
      this.tbVariablesCode.IsReplaceMode = false;
      this.tbVariablesCode.Location = new Point(0, 25);
      this.tbVariablesCode.Name = "tbVariablesCode";
      this.tbVariablesCode.Paddings = new Padding(0);
      this.tbVariablesCode.SelectionColor = Color.FromArgb(60, 0, 0, (int) byte.MaxValue);
      this.tbVariablesCode.Size = new Size(699, 288);
      this.tbVariablesCode.TabIndex = 0;
      this.tbVariablesCode.Zoom = 100;
      this.tbVariablesCode.TextChanged += new EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.TbSourceCode_TextChanged);
      this.tpCodeNew.Controls.Add((Control) this.tcCode);
      this.tpCodeNew.Location = new Point(4, 22);
      this.tpCodeNew.Name = "tpCodeNew";
      this.tpCodeNew.Size = new Size(700, 314);
      this.tpCodeNew.TabIndex = 6;
      this.tpCodeNew.Text = "@_Codice";
      this.tpCodeNew.UseVisualStyleBackColor = true;
      this.tcCode.Controls.Add((Control) this.tpTaskPlcInit);
      this.tcCode.Controls.Add((Control) this.tpTaskPlcCycle);
      this.tcCode.Controls.Add((Control) this.tpTaskTimeCycle);
      this.tcCode.Controls.Add((Control) this.tpMainInit);
      this.tcCode.Controls.Add((Control) this.tpMainCycle);
      this.tcCode.Controls.Add((Control) this.tpMainMasterEvents);
      this.tcCode.Controls.Add((Control) this.tpMainFunctions);
      this.tcCode.Dock = DockStyle.Fill;
      this.tcCode.Location = new Point(0, 0);
      this.tcCode.Name = "tcCode";
      this.tcCode.SelectedIndex = 0;
      this.tcCode.Size = new Size(700, 314);
      this.tcCode.TabIndex = 0;
      this.tcCode.SelectedIndexChanged += new EventHandler(this.tcCode_SelectedIndexChanged);
      this.tpTaskPlcInit.Controls.Add((Control) this.ceTaskPlcInit);
      this.tpTaskPlcInit.Location = new Point(4, 22);
      this.tpTaskPlcInit.Name = "tpTaskPlcInit";
      this.tpTaskPlcInit.Size = new Size(692, 288);
      this.tpTaskPlcInit.TabIndex = 0;
      this.tpTaskPlcInit.Text = "TaskPlc Init";
      this.tpTaskPlcInit.UseVisualStyleBackColor = true;
      this.ceTaskPlcInit.AutocompleteProvider = (IAutocompleteProvider) null;
      this.ceTaskPlcInit.AutoScrollMinSize = new Size(2, 15);
      this.ceTaskPlcInit.BackBrush = (Brush) null;
      this.ceTaskPlcInit.BorderStyle = BorderStyle.FixedSingle;
      this.ceTaskPlcInit.CharHeight = 15;
      this.ceTaskPlcInit.CharWidth = 8;
      this.ceTaskPlcInit.CommentPrefix = "'";
      this.ceTaskPlcInit.Cursor = Cursors.IBeam;
      this.ceTaskPlcInit.Debugger = (LORDEZO.Debugger.IVTBDebugger) null;
      this.ceTaskPlcInit.DebugMode = false;
      this.ceTaskPlcInit.DisabledColor = Color.FromArgb(100, 180, 180, 180);
      this.ceTaskPlcInit.Dock = DockStyle.Fill;
      this.ceTaskPlcInit.Font = new Font("Courier New", 10f);
      this.ceTaskPlcInit.HelpTooltipProvider = (IHelpTooltipProvider) null;
      this.ceTaskPlcInit.Hotkeys = componentResourceManager.GetString("ceTaskPlcInit.Hotkeys");
      this.ceTaskPlcInit.IsReplaceMode = false;
      this.ceTaskPlcInit.LeftBracket = '(';
      this.ceTaskPlcInit.Location = new Point(0, 0);
      this.ceTaskPlcInit.Name = "ceTaskPlcInit";
      this.ceTaskPlcInit.Paddings = new Padding(0);
      this.ceTaskPlcInit.Provider = (IValmeTixDataProvider) null;
      this.ceTaskPlcInit.RightBracket = ')';
      this.ceTaskPlcInit.SelectionColor = Color.FromArgb(60, 0, 0, (int) byte.MaxValue);
      this.ceTaskPlcInit.Size = new Size(692, 288);
      this.ceTaskPlcInit.TabIndex = 0;
      this.ceTaskPlcInit.Zoom = 100;
      this.tpTaskPlcCycle.Controls.Add((Control) this.ceTaskPlcCycle);
      this.tpTaskPlcCycle.Location = new Point(4, 22);
      this.tpTaskPlcCycle.Name = "tpTaskPlcCycle";
      this.tpTaskPlcCycle.Size = new Size(692, 288);
      this.tpTaskPlcCycle.TabIndex = 1;
      this.tpTaskPlcCycle.Text = "TaskPlc Cycle";
      this.tpTaskPlcCycle.UseVisualStyleBackColor = true;
      this.ceTaskPlcCycle.AutocompleteProvider = (IAutocompleteProvider) null;
      this.ceTaskPlcCycle.AutoScrollMinSize = new Size(2, 15);
      this.ceTaskPlcCycle.BackBrush = (Brush) null;
      this.ceTaskPlcCycle.BorderStyle = BorderStyle.FixedSingle;
      this.ceTaskPlcCycle.CharHeight = 15;
      this.ceTaskPlcCycle.CharWidth = 8;
      this.ceTaskPlcCycle.CommentPrefix = "'";
      this.ceTaskPlcCycle.Cursor = Cursors.IBeam;
      this.ceTaskPlcCycle.Debugger = (LORDEZO.Debugger.IVTBDebugger) null;
      this.ceTaskPlcCycle.DebugMode = false;
      this.ceTaskPlcCycle.DisabledColor = Color.FromArgb(100, 180, 180, 180);
      this.ceTaskPlcCycle.Dock = DockStyle.Fill;
      this.ceTaskPlcCycle.Font = new Font("Courier New", 10f);
      this.ceTaskPlcCycle.HelpTooltipProvider = (IHelpTooltipProvider) null;
      this.ceTaskPlcCycle.Hotkeys = componentResourceManager.GetString("ceTaskPlcCycle.Hotkeys");
      this.ceTaskPlcCycle.IsReplaceMode = false;
      this.ceTaskPlcCycle.LeftBracket = '(';
      this.ceTaskPlcCycle.Location = new Point(0, 0);
      this.ceTaskPlcCycle.Name = "ceTaskPlcCycle";
      this.ceTaskPlcCycle.Paddings = new Padding(0);
      this.ceTaskPlcCycle.Provider = (IValmeTixDataProvider) null;
      this.ceTaskPlcCycle.RightBracket = ')';
      this.ceTaskPlcCycle.SelectionColor = Color.FromArgb(60, 0, 0, (int) byte.MaxValue);
      this.ceTaskPlcCycle.Size = new Size(692, 288);
      this.ceTaskPlcCycle.TabIndex = 1;
      this.ceTaskPlcCycle.Zoom = 100;
      this.tpTaskTimeCycle.Controls.Add((Control) this.ceTaskTimeCycle);
      this.tpTaskTimeCycle.Location = new Point(4, 22);
      this.tpTaskTimeCycle.Name = "tpTaskTimeCycle";
      this.tpTaskTimeCycle.Size = new Size(692, 288);
      this.tpTaskTimeCycle.TabIndex = 2;
      this.tpTaskTimeCycle.Text = "TaskTime Cycle";
      this.tpTaskTimeCycle.UseVisualStyleBackColor = true;
      this.ceTaskTimeCycle.AutocompleteProvider = (IAutocompleteProvider) null;
      this.ceTaskTimeCycle.AutoScrollMinSize = new Size(2, 15);
      this.ceTaskTimeCycle.BackBrush = (Brush) null;
      this.ceTaskTimeCycle.BorderStyle = BorderStyle.FixedSingle;
      this.ceTaskTimeCycle.CharHeight = 15;
      this.ceTaskTimeCycle.CharWidth = 8;
      this.ceTaskTimeCycle.CommentPrefix = "'";
      this.ceTaskTimeCycle.Cursor = Cursors.IBeam;
      this.ceTaskTimeCycle.Debugger = (LORDEZO.Debugger.IVTBDebugger) null;
      this.ceTaskTimeCycle.DebugMode = false;
      this.ceTaskTimeCycle.DisabledColor = Color.FromArgb(100, 180, 180, 180);
      this.ceTaskTimeCycle.Dock = DockStyle.Fill;
      this.ceTaskTimeCycle.Font = new Font("Courier New", 10f);
      this.ceTaskTimeCycle.HelpTooltipProvider = (IHelpTooltipProvider) null;
      this.ceTaskTimeCycle.Hotkeys = componentResourceManager.GetString("ceTaskTimeCycle.Hotkeys");
      this.ceTaskTimeCycle.IsReplaceMode = false;
      this.ceTaskTimeCycle.LeftBracket = '(';
      this.ceTaskTimeCycle.Location = new Point(0, 0);
      this.ceTaskTimeCycle.Name = "ceTaskTimeCycle";
      this.ceTaskTimeCycle.Paddings = new Padding(0);
      this.ceTaskTimeCycle.Provider = (IValmeTixDataProvider) null;
      this.ceTaskTimeCycle.RightBracket = ')';
      this.ceTaskTimeCycle.SelectionColor = Color.FromArgb(60, 0, 0, (int) byte.MaxValue);
      this.ceTaskTimeCycle.Size = new Size(692, 288);
      this.ceTaskTimeCycle.TabIndex = 1;
      this.ceTaskTimeCycle.Zoom = 100;
      this.tpMainInit.Controls.Add((Control) this.ceMainInit);
      this.tpMainInit.Location = new Point(4, 22);
      this.tpMainInit.Name = "tpMainInit";
      this.tpMainInit.Size = new Size(692, 288);
      this.tpMainInit.TabIndex = 3;
      this.tpMainInit.Text = "Main Init";
      this.tpMainInit.UseVisualStyleBackColor = true;
      this.ceMainInit.AutocompleteProvider = (IAutocompleteProvider) null;
      this.ceMainInit.AutoScrollMinSize = new Size(2, 15);
      this.ceMainInit.BackBrush = (Brush) null;
      this.ceMainInit.BorderStyle = BorderStyle.FixedSingle;
      this.ceMainInit.CharHeight = 15;
      this.ceMainInit.CharWidth = 8;
      this.ceMainInit.CommentPrefix = "'";
      this.ceMainInit.Cursor = Cursors.IBeam;
      this.ceMainInit.Debugger = (LORDEZO.Debugger.IVTBDebugger) null;
      this.ceMainInit.DebugMode = false;
      this.ceMainInit.DisabledColor = Color.FromArgb(100, 180, 180, 180);
      this.ceMainInit.Dock = DockStyle.Fill;
      this.ceMainInit.Font = new Font("Courier New", 10f);
      this.ceMainInit.HelpTooltipProvider = (IHelpTooltipProvider) null;
      this.ceMainInit.Hotkeys = componentResourceManager.GetString("ceMainInit.Hotkeys");
      this.ceMainInit.IsReplaceMode = false;
      this.ceMainInit.LeftBracket = '(';
      this.ceMainInit.Location = new Point(0, 0);
      this.ceMainInit.Name = "ceMainInit";
      this.ceMainInit.Paddings = new Padding(0);
      this.ceMainInit.Provider = (IValmeTixDataProvider) null;
      this.ceMainInit.RightBracket = ')';
      this.ceMainInit.SelectionColor = Color.FromArgb(60, 0, 0, (int) byte.MaxValue);
      this.ceMainInit.Size = new Size(692, 288);
      this.ceMainInit.TabIndex = 1;
      this.ceMainInit.Zoom = 100;
      this.tpMainCycle.Controls.Add((Control) this.ceMainCycle);
      this.tpMainCycle.Location = new Point(4, 22);
      this.tpMainCycle.Name = "tpMainCycle";
      this.tpMainCycle.Size = new Size(692, 288);
      this.tpMainCycle.TabIndex = 4;
      this.tpMainCycle.Text = "Main Cycle";
      this.tpMainCycle.UseVisualStyleBackColor = true;
      this.ceMainCycle.AutocompleteProvider = (IAutocompleteProvider) null;
      this.ceMainCycle.AutoScrollMinSize = new Size(2, 15);
      this.ceMainCycle.BackBrush = (Brush) null;
      this.ceMainCycle.BorderStyle = BorderStyle.FixedSingle;
      this.ceMainCycle.CharHeight = 15;
      this.ceMainCycle.CharWidth = 8;
      this.ceMainCycle.CommentPrefix = "'";
      this.ceMainCycle.Cursor = Cursors.IBeam;
      this.ceMainCycle.Debugger = (LORDEZO.Debugger.IVTBDebugger) null;
      this.ceMainCycle.DebugMode = false;
      this.ceMainCycle.DisabledColor = Color.FromArgb(100, 180, 180, 180);
      this.ceMainCycle.Dock = DockStyle.Fill;
      this.ceMainCycle.Font = new Font("Courier New", 10f);
      this.ceMainCycle.HelpTooltipProvider = (IHelpTooltipProvider) null;
      this.ceMainCycle.Hotkeys = componentResourceManager.GetString("ceMainCycle.Hotkeys");
      this.ceMainCycle.IsReplaceMode = false;
      this.ceMainCycle.LeftBracket = '(';
      this.ceMainCycle.Location = new Point(0, 0);
      this.ceMainCycle.Name = "ceMainCycle";
      this.ceMainCycle.Paddings = new Padding(0);
      this.ceMainCycle.Provider = (IValmeTixDataProvider) null;
      this.ceMainCycle.RightBracket = ')';
      this.ceMainCycle.SelectionColor = Color.FromArgb(60, 0, 0, (int) byte.MaxValue);
      this.ceMainCycle.Size = new Size(692, 288);
      this.ceMainCycle.TabIndex = 1;
      this.ceMainCycle.Zoom = 100;
      this.tpMainMasterEvents.Controls.Add((Control) this.ceMainMasterEvent);
      this.tpMainMasterEvents.Location = new Point(4, 22);
      this.tpMainMasterEvents.Name = "tpMainMasterEvents";
      this.tpMainMasterEvents.Size = new Size(692, 288);
      this.tpMainMasterEvents.TabIndex = 5;
      this.tpMainMasterEvents.Text = "Main MasterEvents";
      this.tpMainMasterEvents.UseVisualStyleBackColor = true;
      this.ceMainMasterEvent.AutocompleteProvider = (IAutocompleteProvider) null;
      this.ceMainMasterEvent.AutoScrollMinSize = new Size(2, 15);
      this.ceMainMasterEvent.BackBrush = (Brush) null;
      this.ceMainMasterEvent.BorderStyle = BorderStyle.FixedSingle;
      this.ceMainMasterEvent.CharHeight = 15;
      this.ceMainMasterEvent.CharWidth = 8;
      this.ceMainMasterEvent.CommentPrefix = "'";
      this.ceMainMasterEvent.Cursor = Cursors.IBeam;
      this.ceMainMasterEvent.Debugger = (LORDEZO.Debugger.IVTBDebugger) null;
      this.ceMainMasterEvent.DebugMode = false;
      this.ceMainMasterEvent.DisabledColor = Color.FromArgb(100, 180, 180, 180);
      this.ceMainMasterEvent.Dock = DockStyle.Fill;
      this.ceMainMasterEvent.Font = new Font("Courier New", 10f);
      this.ceMainMasterEvent.HelpTooltipProvider = (IHelpTooltipProvider) null;
      this.ceMainMasterEvent.Hotkeys = componentResourceManager.GetString("ceMainMasterEvent.Hotkeys");
      this.ceMainMasterEvent.IsReplaceMode = false;
      this.ceMainMasterEvent.LeftBracket = '(';
      this.ceMainMasterEvent.Location = new Point(0, 0);
      this.ceMainMasterEvent.Name = "ceMainMasterEvent";
      this.ceMainMasterEvent.Paddings = new Padding(0);
      this.ceMainMasterEvent.Provider = (IValmeTixDataProvider) null;
      this.ceMainMasterEvent.RightBracket = ')';
      this.ceMainMasterEvent.SelectionColor = Color.FromArgb(60, 0, 0, (int) byte.MaxValue);
      this.ceMainMasterEvent.Size = new Size(692, 288);
      this.ceMainMasterEvent.TabIndex = 1;
      this.ceMainMasterEvent.Zoom = 100;
      this.tpMainFunctions.Controls.Add((Control) this.ceMainFunctions);
      this.tpMainFunctions.Location = new Point(4, 22);
      this.tpMainFunctions.Name = "tpMainFunctions";
      this.tpMainFunctions.Size = new Size(692, 288);
      this.tpMainFunctions.TabIndex = 6;
      this.tpMainFunctions.Text = "Main Functions";
      this.tpMainFunctions.UseVisualStyleBackColor = true;
      this.ceMainFunctions.AutocompleteProvider = (IAutocompleteProvider) null;
      this.ceMainFunctions.AutoScrollMinSize = new Size(2, 15);
      this.ceMainFunctions.BackBrush = (Brush) null;
      this.ceMainFunctions.BorderStyle = BorderStyle.FixedSingle;
      this.ceMainFunctions.CharHeight = 15;
      this.ceMainFunctions.CharWidth = 8;
      this.ceMainFunctions.CommentPrefix = "'";
      this.ceMainFunctions.Cursor = Cursors.IBeam;
      this.ceMainFunctions.Debugger = (LORDEZO.Debugger.IVTBDebugger) null;
      this.ceMainFunctions.DebugMode = false;
      this.ceMainFunctions.DisabledColor = Color.FromArgb(100, 180, 180, 180);
      this.ceMainFunctions.Dock = DockStyle.Fill;
      this.ceMainFunctions.Font = new Font("Courier New", 10f);
      this.ceMainFunctions.HelpTooltipProvider = (IHelpTooltipProvider) null;
      this.ceMainFunctions.Hotkeys = componentResourceManager.GetString("ceMainFunctions.Hotkeys");
      this.ceMainFunctions.IsReplaceMode = false;
      this.ceMainFunctions.LeftBracket = '(';
      this.ceMainFunctions.Location = new Point(0, 0);
      this.ceMainFunctions.Name = "ceMainFunctions";
      this.ceMainFunctions.Paddings = new Padding(0);
      this.ceMainFunctions.Provider = (IValmeTixDataProvider) null;
      this.ceMainFunctions.RightBracket = ')';
      this.ceMainFunctions.SelectionColor = Color.FromArgb(60, 0, 0, (int) byte.MaxValue);
      this.ceMainFunctions.Size = new Size(692, 288);
      this.ceMainFunctions.TabIndex = 1;
      this.ceMainFunctions.Zoom = 100;
      this.tsMain.Items.AddRange(new ToolStripItem[8]
      {
        (ToolStripItem) this.btnSave,
        (ToolStripItem) this.btnInsertCryptTags,
        (ToolStripItem) this.toolStripSeparator1,
        (ToolStripItem) this.toolStripSeparator2,
        (ToolStripItem) this.btnCryptCode,
        (ToolStripItem) this.btnDecryptCode,
        (ToolStripItem) this.toolStripLabel1,
        (ToolStripItem) this.tbPassword
      });
      this.tsMain.Location = new Point(0, 0);
      this.tsMain.Name = "tsMain";
      this.tsMain.Size = new Size(708, 25);
      this.tsMain.TabIndex = 4;
      this.tsMain.Text = "tsMain";
      this.btnSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.btnSave.Image = (Image) componentResourceManager.GetObject("btnSave.Image");
      this.btnSave.ImageTransparentColor = Color.Magenta;
      this.btnSave.Name = "btnSave";
      this.btnSave.Size = new Size(23, 22);
      this.btnSave.Text = "@_Salva oggetto";
      this.btnSave.Click += new EventHandler(this.btnSave_Click);
      this.btnInsertCryptTags.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.btnInsertCryptTags.Image = (Image) componentResourceManager.GetObject("btnInsertCryptTags.Image");
      this.btnInsertCryptTags.ImageTransparentColor = Color.Magenta;
      this.btnInsertCryptTags.Name = "btnInsertCryptTags";
      this.btnInsertCryptTags.Size = new Size(23, 22);
      this.btnInsertCryptTags.Text = "@_Inserisci i riferimenti per cifartura";
      this.btnInsertCryptTags.Click += new EventHandler(this.btnInsertCryptTags_Click);
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new Size(6, 25);
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new Size(6, 25);
      this.btnCryptCode.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.btnCryptCode.Image = (Image) componentResourceManager.GetObject("btnCryptCode.Image");
      this.btnCryptCode.ImageTransparentColor = Color.Magenta;
      this.btnCryptCode.Name = "btnCryptCode";
      this.btnCryptCode.Size = new Size(23, 22);
      this.btnCryptCode.Text = "@_Cifra codice";
      this.btnCryptCode.Click += new EventHandler(this.btnCryptCode_Click);
      this.btnDecryptCode.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.btnDecryptCode.Image = (Image) componentResourceManager.GetObject("btnDecryptCode.Image");
      this.btnDecryptCode.ImageTransparentColor = Color.Magenta;
      this.btnDecryptCode.Name = "btnDecryptCode";
      this.btnDecryptCode.Size = new Size(23, 22);
      this.btnDecryptCode.Text = "@_Decifra codice";
      this.btnDecryptCode.Click += new EventHandler(this.btnDecryptCode_Click);
      this.toolStripLabel1.Name = "toolStripLabel1";
      this.toolStripLabel1.Size = new Size(57, 22);
      this.toolStripLabel1.Text = "Password";
      this.tbPassword.BorderStyle = BorderStyle.FixedSingle;
      this.tbPassword.Font = new Font("Segoe UI", 9f);
      this.tbPassword.Name = "tbPassword";
      this.tbPassword.Size = new Size(100, 25);
      this.AutoScaleMode = AutoScaleMode.None;
      this.Controls.Add((Control) this.tsMain);
      this.Controls.Add((Control) this.tcMain);
      this.Name = nameof (ELSAVIAObjectsEditorCtrl);
      this.Size = new Size(708, 368);
      this.tcMain.ResumeLayout(false);
      this.tpGenerals.ResumeLayout(false);
      this.tpGenerals.PerformLayout();
      ((ISupportInitialize) this.pbImage).EndInit();
      this.tpProperties.ResumeLayout(false);
      this.pnEvents.ResumeLayout(false);
      this.pnEvents.PerformLayout();
      this.toolStripEvents.ResumeLayout(false);
      this.toolStripEvents.PerformLayout();
      this.pnProperties.ResumeLayout(false);
      this.pnProperties.PerformLayout();
      this.toolStripProperties.ResumeLayout(false);
      this.toolStripProperties.PerformLayout();
      this.tpVariables.ResumeLayout(false);
      ((ISupportInitialize) this.tbVariablesCode).EndInit();
      this.tpCodeNew.ResumeLayout(false);
      this.tcCode.ResumeLayout(false);
      this.tpTaskPlcInit.ResumeLayout(false);
      ((ISupportInitialize) this.ceTaskPlcInit).EndInit();
      this.tpTaskPlcCycle.ResumeLayout(false);
      ((ISupportInitialize) this.ceTaskPlcCycle).EndInit();
      this.tpTaskTimeCycle.ResumeLayout(false);
      ((ISupportInitialize) this.ceTaskTimeCycle).EndInit();
      this.tpMainInit.ResumeLayout(false);
      ((ISupportInitialize) this.ceMainInit).EndInit();
      this.tpMainCycle.ResumeLayout(false);
      ((ISupportInitialize) this.ceMainCycle).EndInit();
      this.tpMainMasterEvents.ResumeLayout(false);
      ((ISupportInitialize) this.ceMainMasterEvent).EndInit();
      this.tpMainFunctions.ResumeLayout(false);
      ((ISupportInitialize) this.ceMainFunctions).EndInit();
      this.tsMain.ResumeLayout(false);
      this.tsMain.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
