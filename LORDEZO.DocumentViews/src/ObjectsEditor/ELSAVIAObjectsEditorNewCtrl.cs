/*
 * Edits one ELSAVIAObject through a tabbed control: general fields, a properties list, an events
 * list, several variable sections, several code sections, and CANOpen and Ethercat switches. The
 * text of every variable and code section is kept in _codeData, keyed by DataType. Two editors
 * show only the current section, and the toggle buttons swap text in and out of them. Setting
 * ELSAVIAObject loads the object into these buffers and into cloned lists; Save writes the editors
 * back, rebuilds the object from the buffers and saves it to disk. Every edit sets _modify and
 * raises Modifing, and Application_Idle enables the save button from that flag.
 */
namespace LORDEZO.DocumentViews.ObjectsEditor {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;
	using Velrazo.TreeListView;
	using Velrazo.TreeListView.Editors;
	using Velrazo.Core.Globalization;
	using ValmeTix.Editors;
	using EldeTro;
	using EldeTro.CANOpen;
	using EldeTro.Ethercat;
	using LORDEZO.Core;
	using LORDEZO.Core.Project;
	using LORDEZO.Core.Services;
	using LORDEZO.Core.Services.Objects;
	using FastColoredTextBoxNS;

	public partial class ELSAVIAObjectsEditorNewCtrl : UserControl {
		/// <summary>
		/// One buffer per section. Ranges for variable sections point into tbVariablesCode and
		/// ranges for code sections point into SourceEditor. Only the visible section's text is
		/// live in its editor, so any code that reads all sections (Save, encrypt, decrypt) must
		/// first copy the editor text back here.
		/// </summary>
		private Dictionary<DataType, ObjectCodeData> _codeData = new Dictionary<DataType, ObjectCodeData>();
		private ELSAVIAObjectPropertiesCollection _properties = new ELSAVIAObjectPropertiesCollection();
		private ELSAVIAObjectEventsCollection _events = new ELSAVIAObjectEventsCollection();
		/// <summary>
		/// Sections currently shown in the two editors. dtNull means none, so the next switch only
		/// loads text and writes nothing back.
		/// </summary>
		private DataType _currentVarDataType = DataType.dtGlobal;
		private DataType _currCodeDataType = DataType.dtTaskPlcInit;
		/// <summary>
		/// Node data to store when CANOpen is ticked. It comes from the loaded object or from an
		/// EDS picked by the user; if it is still null at save time, SaveObjectData builds node
		/// data with no EDS.
		/// </summary>
		private ELSAVIAObjectCANOpenNodeData _canOpenData = null;
		private BackgroundWorker _cryptWorker = null;
		/// <summary>
		/// Raised with the current _modify value after every edit and after each load or save, so
		/// listeners see both the dirty and the clean state.
		/// </summary>
		internal event Modifing Modifing;
		private bool _modify;
		protected ELSAVIAObject _elsaviaObject;


		/// <summary>
		/// Each toggle button's Tag holds a DataType member name as a string. The shared handlers
		/// parse it back with Enum.Parse, so a Tag that does not match a member name exactly throws
		/// on click.
		/// </summary>
		public ELSAVIAObjectsEditorNewCtrl() {
			this.InitializeComponent();

			this.cbGlobals.Tag = DataType.dtGlobal.ToString();
			this.cbBits.Tag = DataType.dtBit.ToString();
			this.cbDefines.Tag = DataType.dtDefine.ToString();
			this.cbSDO.Tag = DataType.dtSDO.ToString();
			this.cbStatic.Tag = DataType.dtStatic.ToString();
			this.cbFixed.Tag = DataType.dtFixed.ToString();
			this.rbVarProperties.Tag = DataType.dtProperty.ToString();

			this.rbTaskplcInit.Tag = DataType.dtTaskPlcInit.ToString();
			this.rbTaskPlcCycle.Tag = DataType.dtTaskPlcCycle.ToString();
			this.rbTaskTimeCycle.Tag = DataType.dtTaskTimeCycle.ToString();
			this.rbMainInit.Tag = DataType.dtMainInit.ToString();
			this.rbMainMasterEvent.Tag = DataType.dtMainMasterEvent.ToString();
			this.rbMainCycle.Tag = DataType.dtMainCycle.ToString();
			this.rbMainFunctions.Tag = DataType.dtMainFunctions.ToString();

			// Every section gets a buffer before any object is loaded, so dictionary lookups in
			// the handlers find their key.
			this._codeData.Add(DataType.dtGlobal, new ObjectCodeData(string.Empty, new Range(this.tbVariablesCode, 0, 0, 0, 0), new Range(this.tbVariablesCode, 0, 0, 0, 0)));
			this._codeData.Add(DataType.dtBit, new ObjectCodeData(string.Empty, new Range(this.tbVariablesCode, 0, 0, 0, 0), new Range(this.tbVariablesCode, 0, 0, 0, 0)));
			this._codeData.Add(DataType.dtDefine, new ObjectCodeData(string.Empty, new Range(this.tbVariablesCode, 0, 0, 0, 0), new Range(this.tbVariablesCode, 0, 0, 0, 0)));
			this._codeData.Add(DataType.dtSDO, new ObjectCodeData(string.Empty, new Range(this.tbVariablesCode, 0, 0, 0, 0), new Range(this.tbVariablesCode, 0, 0, 0, 0)));
			this._codeData.Add(DataType.dtStatic, new ObjectCodeData(string.Empty, new Range(this.tbVariablesCode, 0, 0, 0, 0), new Range(this.tbVariablesCode, 0, 0, 0, 0)));
			this._codeData.Add(DataType.dtFixed, new ObjectCodeData(string.Empty, new Range(this.tbVariablesCode, 0, 0, 0, 0), new Range(this.tbVariablesCode, 0, 0, 0, 0)));
			this._codeData.Add(DataType.dtProperty, new ObjectCodeData(string.Empty, new Range(this.tbVariablesCode, 0, 0, 0, 0), new Range(this.tbVariablesCode, 0, 0, 0, 0)));

			this._codeData.Add(DataType.dtTaskPlcInit, new ObjectCodeData(string.Empty, new Range(this.SourceEditor, 0, 0, 0, 0), new Range(this.SourceEditor, 0, 0, 0, 0)));
			this._codeData.Add(DataType.dtTaskPlcCycle, new ObjectCodeData(string.Empty, new Range(this.SourceEditor, 0, 0, 0, 0), new Range(this.SourceEditor, 0, 0, 0, 0)));
			this._codeData.Add(DataType.dtTaskTimeCycle, new ObjectCodeData(string.Empty, new Range(this.SourceEditor, 0, 0, 0, 0), new Range(this.SourceEditor, 0, 0, 0, 0)));
			this._codeData.Add(DataType.dtMainInit, new ObjectCodeData(string.Empty, new Range(this.SourceEditor, 0, 0, 0, 0), new Range(this.SourceEditor, 0, 0, 0, 0)));
			this._codeData.Add(DataType.dtMainMasterEvent, new ObjectCodeData(string.Empty, new Range(this.SourceEditor, 0, 0, 0, 0), new Range(this.SourceEditor, 0, 0, 0, 0)));
			this._codeData.Add(DataType.dtMainCycle, new ObjectCodeData(string.Empty, new Range(this.SourceEditor, 0, 0, 0, 0), new Range(this.SourceEditor, 0, 0, 0, 0)));
			this._codeData.Add(DataType.dtMainFunctions, new ObjectCodeData(string.Empty, new Range(this.SourceEditor, 0, 0, 0, 0), new Range(this.SourceEditor, 0, 0, 0, 0)));

			// Goes through UpdateObjectData's null branch, which clears the fields and selects
			// Globals and TaskPlc Init.
			this.ELSAVIAObject = null;

			// SourceEditor is reached only through tbSourceCode.EditorControl, so its handler is
			// attached here rather than in InitializeComponent. Both editors share
			// TbSourceCode_TextChanged.
			SourceEditor.TextChanged += new EventHandler<TextChangedEventArgs>(TbSourceCode_TextChanged);
			// Application.Idle is a static event. Dispose removes this handler, because otherwise
			// the event would keep a reference to this control.
			Application.Idle += new EventHandler(Application_Idle);
		}

		public ELSAVIAObjectsEditorView View { get; set; }
		/// <summary>
		/// Explicit cast: if EditorControl is of another type, every use of this property throws
		/// InvalidCastException.
		/// </summary>
		private ValmeTix.Forms.Editors.Text.ELSAVIA.PxELSAVIATextEditor SourceEditor { 
			get {
				return (ValmeTix.Forms.Editors.Text.ELSAVIA.PxELSAVIATextEditor)this.tbSourceCode.EditorControl;
			}
		}

		/// <summary>
		/// Runs each time the message queue empties. The crypt-tag button works only while the Code
		/// tab is selected, since it inserts text into SourceEditor.
		/// </summary>
		private void Application_Idle(object sender, EventArgs e) {
			bool wasTabCode = object.Equals(tcMain.SelectedTab, tpCode);
			btnInsertCryptTags.Enabled = wasTabCode;
			btnSave.Enabled = _modify;
		}

		/// <summary>
		/// Any change in either editor marks the object dirty, including text set by the
		/// section-switch handlers.
		/// </summary>
		private void TbSourceCode_TextChanged(object sender, TextChangedEventArgs e) {
			this._modify = true;
			this.RaiseModifing();
		}

		public ELSAVIAProjectManager Project { get; set; }

		public ELSAVIAObject ELSAVIAObject {
			get { return this._elsaviaObject; }
			set {
				this._elsaviaObject = value;
				this.UpdateObjectData();
				// Cleared after UpdateObjectData because the load sets Text on text boxes, and
				// their TextChanged handlers call SetModify; clearing afterwards leaves a freshly
				// loaded object clean.
				this._modify = false;
				this.RaiseModifing();
			}
		}

		/// <summary>
		/// SaveObjectData reads only the buffers, so both editors are first copied into their
		/// current sections.
		/// </summary>
		public void Save() {
			this._codeData[this._currentVarDataType].Code = this.tbVariablesCode.Text;
			this._codeData[this._currCodeDataType].Code = this.SourceEditor.Text;
			this.SaveObjectData();
		}

		/// <summary>
		/// The null branch builds new buffers with zero ranges. The other branch replaces only the
		/// Code of each existing buffer.
		/// </summary>
		protected void UpdateObjectData() {
			if (this.ELSAVIAObject == null) {
				this.tbObjectName.Text = "";
				this.tbID.Text = "";
				this.tbVersion.Text = "";
				
				// reset code
				this._codeData = new Dictionary<DataType, ObjectCodeData>();
				// variabili
				this._codeData[DataType.dtGlobal] = new ObjectCodeData(string.Empty, new Range(this.tbVariablesCode, 0, 0, 0, 0), new Range(this.tbVariablesCode, 0, 0, 0, 0));
				this._codeData[DataType.dtBit] = new ObjectCodeData(string.Empty, new Range(this.tbVariablesCode, 0, 0, 0, 0), new Range(this.tbVariablesCode, 0, 0, 0, 0));
				this._codeData[DataType.dtDefine] = new ObjectCodeData(string.Empty, new Range(this.tbVariablesCode, 0, 0, 0, 0), new Range(this.tbVariablesCode, 0, 0, 0, 0));
				this._codeData[DataType.dtSDO] = new ObjectCodeData(string.Empty, new Range(this.tbVariablesCode, 0, 0, 0, 0), new Range(this.tbVariablesCode, 0, 0, 0, 0));
				this._codeData[DataType.dtStatic] = new ObjectCodeData(string.Empty, new Range(this.tbVariablesCode, 0, 0, 0, 0), new Range(this.tbVariablesCode, 0, 0, 0, 0));
				this._codeData[DataType.dtFixed] = new ObjectCodeData(string.Empty, new Range(this.tbVariablesCode, 0, 0, 0, 0), new Range(this.tbVariablesCode, 0, 0, 0, 0));
				this._codeData[DataType.dtProperty] = new ObjectCodeData(string.Empty, new Range(this.tbVariablesCode, 0, 0, 0, 0), new Range(this.tbVariablesCode, 0, 0, 0, 0));

				// codice
				this._codeData[DataType.dtTaskPlcInit] = new ObjectCodeData(string.Empty, new Range(this.SourceEditor, 0, 0, 0, 0), new Range(this.SourceEditor, 0, 0, 0, 0));
				this._codeData[DataType.dtTaskPlcCycle] = new ObjectCodeData(string.Empty, new Range(this.SourceEditor, 0, 0, 0, 0), new Range(this.SourceEditor, 0, 0, 0, 0));
				this._codeData[DataType.dtTaskTimeCycle] = new ObjectCodeData(string.Empty, new Range(this.SourceEditor, 0, 0, 0, 0), new Range(this.SourceEditor, 0, 0, 0, 0));
				this._codeData[DataType.dtMainInit] = new ObjectCodeData(string.Empty, new Range(this.SourceEditor, 0, 0, 0, 0), new Range(this.SourceEditor, 0, 0, 0, 0));
				this._codeData[DataType.dtMainMasterEvent] = new ObjectCodeData(string.Empty, new Range(this.SourceEditor, 0, 0, 0, 0), new Range(this.SourceEditor, 0, 0, 0, 0));
				this._codeData[DataType.dtMainCycle] = new ObjectCodeData(string.Empty, new Range(this.SourceEditor, 0, 0, 0, 0), new Range(this.SourceEditor, 0, 0, 0, 0));
				this._codeData[DataType.dtMainFunctions] = new ObjectCodeData(string.Empty, new Range(this.SourceEditor, 0, 0, 0, 0), new Range(this.SourceEditor, 0, 0, 0, 0));
				
				// Cleared in place, so the list views get back the same collection instances.
				this._properties.Clear();
				this._events.Clear();

				// dtNull stops the handler from storing the editor's text, which belongs to the
				// previous object, into the new buffer. The direct call below covers the case
				// where Globals was already checked and CheckedChanged does not fire; if the event
				// does fire, the second call stores and reloads the same text.
				this._currentVarDataType = DataType.dtNull;
				this.cbGlobals.Checked = true;
				this.rbVariables_CheckedChanged(this.cbGlobals, EventArgs.Empty);

				this._currCodeDataType = DataType.dtNull;
				this.rbTaskplcInit.Checked = true;
				this.rbCode_CheckedChanged(this.rbTaskplcInit, EventArgs.Empty);

				// update controls
				this.lvProperties.Properties = this._properties;
				this.lvEvents.ObjectEvents = this._events;
				this.tbObjectName.Text = "";
				this.tbID.Text = "";
				this.tbVersion.Text = "";
				this.pbImage.Image = null;
				this._canOpenData = null;
				this.cbEnableCANOpen.Checked = false;
				this.btnSelectEDS.Enabled = false;
				this.lbEDSFilename.Text = "";
				this.cbEnableEthercat.Checked = false;
			} else {
				this.tbObjectName.Text = this.ELSAVIAObject.ObjectType;
				this.tbID.Text = this.ELSAVIAObject.ID.ToString();
				this.tbVersion.Text = this.ELSAVIAObject.Version;
				
				// The three Variables texts (Global, SDO, Property) come from one collection split
				// by VarCollectionType; SaveObjectData joins them again. Static and Fixed are
				// loaded empty here, and SaveObjectData does not read them.
				this._codeData[DataType.dtGlobal].Code = this.ELSAVIAObject.Variables.ToString(VarCollectionType.vctGlobal);
				this._codeData[DataType.dtBit].Code = this.ELSAVIAObject.BitsVars.ToString();
				this._codeData[DataType.dtDefine].Code = this.ELSAVIAObject.Defines.ToString();
				this._codeData[DataType.dtSDO].Code = this.ELSAVIAObject.Variables.ToString(VarCollectionType.vctSDO);
				this._codeData[DataType.dtStatic].Code = string.Empty;
				this._codeData[DataType.dtFixed].Code = string.Empty;
				this._codeData[DataType.dtProperty].Code = this.ELSAVIAObject.Variables.ToString(VarCollectionType.vctProperty);

				this._codeData[DataType.dtTaskPlcInit].Code = this.ELSAVIAObject.InitTaskPlcCode.ToString();
				this._codeData[DataType.dtTaskPlcCycle].Code = this.ELSAVIAObject.TaskPlcCode.ToString();
				this._codeData[DataType.dtTaskTimeCycle].Code = this.ELSAVIAObject.TaskTimeCode.ToString();
				this._codeData[DataType.dtMainInit].Code = this.ELSAVIAObject.InitMainCode.ToString();
				this._codeData[DataType.dtMainMasterEvent].Code = this.ELSAVIAObject.MasterEventCode.ToString();
				this._codeData[DataType.dtMainCycle].Code = this.ELSAVIAObject.MainCode.ToString();
				this._codeData[DataType.dtMainFunctions].Code = this.ELSAVIAObject.FunctionsCode.ToString();

				// List edits change these clones; the object receives them only when
				// SaveObjectData copies them back.
				this._properties = this.ELSAVIAObject.Properties.Clone();
				this._events = this.ELSAVIAObject.Events.Clone();

				this._currentVarDataType = DataType.dtNull;
				this.cbGlobals.Checked = true;
				this.rbVariables_CheckedChanged(this.cbGlobals, EventArgs.Empty);

				this._currCodeDataType = DataType.dtNull;
				this.rbTaskplcInit.Checked = true;
				this.rbCode_CheckedChanged(this.rbTaskplcInit, EventArgs.Empty);

				this.lvProperties.Properties = this._properties;
				this.lvEvents.ObjectEvents = this._events;
				this.pbImage.Image = this.ELSAVIAObject.Image;
				// _canOpenData refers to the object's own node data, which SaveObjectData assigns
				// back when CANOpen stays ticked.
				this._canOpenData = this.ELSAVIAObject.CANOpenData;
				if (this.ELSAVIAObject.CANOpenData != null) {
					this.cbEnableCANOpen.Checked = true;
					this.btnSelectEDS.Enabled = true;
					// Set after the checkbox, because ticking it runs
					// cbEnableCANOpen_CheckedChanged, which empties this label.
					this.lbEDSFilename.Text = this.ELSAVIAObject.CANOpenData.EdsFile;
				}
				else {
					this.cbEnableCANOpen.Checked = false;
					this.btnSelectEDS.Enabled = false;
					this.lbEDSFilename.Text = "";
				}
				if (this.ELSAVIAObject.EthercatData != null) {
					this.cbEnableEthercat.Checked = true;
				} else {
					this.cbEnableEthercat.Checked = false;
				}
			}
		}

		/// <summary>
		/// Builds the object only from the buffers, so callers must first write back the open
		/// editors, as Save does.
		/// </summary>
		protected void SaveObjectData() {
			if (this._elsaviaObject == null) return;

			// An ID text that is no Int32 keeps the object's ID and puts it back in the field.
			int id;
			// tbID_KeyPress blocks typed non-digits, but pasted text or a number such as
			// 99999999999 that exceeds Int32 fails TryParse and falls back to the stored ID.
			if (!int.TryParse(this.tbID.Text, out id)) {
				id = this.ELSAVIAObject.ID;
				this.tbID.Text = id.ToString();
			}

			// variabili
			// globals
			this.ELSAVIAObject.Variables.Clear();
			// Variables is rebuilt from three buffers in this order: globals, then SDO, then
			// properties. The two flags passed to FromDefs differ between the SDO and property
			// calls.
			this.ELSAVIAObject.Variables.AddRange(ELSAVIAObjectVariableCollection.FromDefs(ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtGlobal].Code)));
			// bits
			this.ELSAVIAObject.BitsVars = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtBit].Code);
			// defines
			this.ELSAVIAObject.Defines = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtDefine].Code);
			// sdo (SDO)
			this.ELSAVIAObject.Variables.AddRange(ELSAVIAObjectVariableCollection.FromDefs(ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtSDO].Code), false, true));
			// properties
			this.ELSAVIAObject.Variables.AddRange(ELSAVIAObjectVariableCollection.FromDefs(ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtProperty].Code), true, false));


			// codice
			this.ELSAVIAObject.InitTaskPlcCode = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtTaskPlcInit].Code);
			// Each code section is parsed from its buffer and replaces the object's previous
			// value.
			this.ELSAVIAObject.TaskPlcCode = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtTaskPlcCycle].Code);
			this.ELSAVIAObject.TaskTimeCode = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtTaskTimeCycle].Code);
			this.ELSAVIAObject.InitMainCode = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtMainInit].Code);
			this.ELSAVIAObject.MasterEventCode = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtMainMasterEvent].Code);
			this.ELSAVIAObject.MainCode = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtMainCycle].Code);
			this.ELSAVIAObject.FunctionsCode = ELSAVIAObjectDefs.FromString(this._codeData[DataType.dtMainFunctions].Code);

			this.ELSAVIAObject.Properties.Clear();
			// Cloned again, so later list edits in this control do not reach the saved object
			// until the next save.
			this.ELSAVIAObject.Properties.AddRange(this._properties.Clone());

			this.ELSAVIAObject.Events.Clear();
			this.ELSAVIAObject.Events.AddRange(this._events.Clone());

			this.ELSAVIAObject.Image = this.pbImage.Image;
			this.ELSAVIAObject.ObjectType = this.tbObjectName.Text;
			this.ELSAVIAObject.ID = id;
			this.ELSAVIAObject.Version = this.tbVersion.Text;
			
			// manage object data
			if(this.cbEnableCANOpen.Checked == false) {
				// Unticked drops any node data. Ticked with no node data calls
				// CreateCANOpenData(""), which skips the file checks and returns bare node data.
				this.ELSAVIAObject.CANOpenData = null;
			} else {
				// _canOpenData holds the loaded object's node data or the data from a picked EDS
				// file. Otherwise the object gets node data built with no EDS.
				if (this._canOpenData != null) {
					this.ELSAVIAObject.CANOpenData = this._canOpenData;
				} else {
					ELSAVIAObjectCANOpenNodeData cod = this.CreateCANOpenData("");
					this.ELSAVIAObject.CANOpenData = cod;
				}
			}

			if(this.cbEnableEthercat.Checked == false) {
				this.ELSAVIAObject.EthercatData = null;
			} else {
				// While the box is ticked, each save replaces EthercatData with a new instance
				// that has only Enabled set.
				this.ELSAVIAObject.EthercatData = new ELSAVIAObjectEthercatData();
				this.ELSAVIAObject.EthercatData.Enabled = true;
			}
			

			// The object file sits in the global project file's folder. If FileName is an absolute
			// path, Path.Combine returns it unchanged.
			string filename = System.IO.Path.Combine(
				System.IO.Path.GetDirectoryName(ELSAVIAGlobalProject.GlobalProject.ProjectFile), 
				this.ELSAVIAObject.FileName
			);
			this.ELSAVIAObject.Save(filename, this.ELSAVIAObject.ImageFile);
			this._modify = false;
			this.RaiseModifing();
		}

		/// <summary>
		/// Shared by the seven variable toggles. Unchecking a button also raises CheckedChanged, so
		/// only the newly checked button acts. For example, switching from Globals to Bits stores
		/// the Globals text, visible range and selection, then shows the Bits text.
		/// </summary>
		private void rbVariables_CheckedChanged(object sender, EventArgs e) {
			RadioButton _sender = sender as RadioButton;
			if (_sender == null) return;
			if (_sender.Checked == false) return;

			// ricavo tipo
			DataType currDataType = (DataType)Enum.Parse(typeof(DataType), _sender.Tag.ToString());

			// salvo le variabili
			if ((currDataType != DataType.dtNull) && (this._currentVarDataType != DataType.dtNull)) {
				this._codeData[this._currentVarDataType].Code = this.tbVariablesCode.Text;
				this._codeData[this._currentVarDataType].VisibleRange = this.tbVariablesCode.VisibleRange;
				this._codeData[this._currentVarDataType].CurrentPos = this.tbVariablesCode.Selection;
			}

			// aggiorno tipo
			this._currentVarDataType = currDataType;

			// risetto le variabili
			this.tbVariablesCode.Text = this._codeData[this._currentVarDataType].Code;
			// Text is set first, and the stored line and selection are applied to the new content
			// afterwards.
			this.tbVariablesCode.SetVisibleState((this._codeData[this._currentVarDataType].VisibleRange.Start.iLine), VisibleState.Visible);
			this.tbVariablesCode.Selection = this._codeData[this._currentVarDataType].CurrentPos;
		}

		/// <summary>
		/// Same swap as rbVariables_CheckedChanged for SourceEditor, but only the text is kept per
		/// section, not the scroll position or selection.
		/// </summary>
		private void rbCode_CheckedChanged(object sender, EventArgs e) {
			RadioButton _sender = sender as RadioButton;
			if (_sender == null) return;
			if (_sender.Checked == false) return;

			// ricavo tipo
			DataType currDataType = (DataType)Enum.Parse(typeof(DataType), _sender.Tag.ToString());

			if ((currDataType != DataType.dtNull) && (this._currCodeDataType != DataType.dtNull)) {
				this._codeData[this._currCodeDataType].Code = this.SourceEditor.Text;
			}

			this._currCodeDataType = currDataType;

			this.SourceEditor.Text = this._codeData[this._currCodeDataType].Code;
		}

		/// <summary>
		/// Sends the current flag rather than always true, so a load or save also notifies
		/// listeners that the object is clean.
		/// </summary>
		private void RaiseModifing() {
			if (Modifing != null) {
				Modifing(this, this._modify);
			}
		}

		private void tsbtnAddProperty_Click(object sender, EventArgs e) {
			this.lvProperties.CreateNewProperty();
			this.SetModify();
		}

		private void tsbtnRemoveProperties_Click(object sender, EventArgs e) {
			this.lvProperties.RemoveCurrentProperty();
			this.SetModify();
		}

		/// <summary>
		/// Maps the edited column to one field of the property held in the row's Tag. Column 5 uses
		/// Convert.ToBoolean, which accepts "True" or "false" in any case and throws
		/// FormatException on other text. Columns beyond 8 and rows without a property change
		/// nothing and stay clean.
		/// </summary>
		private void lvProperties_SubItemEndEdit(object sender, PxTreeListViewEventArgs e) {
			PxTreeListViewItem item = this.lvProperties.Items[e.IdItem];
			if (item.Tag == null)
				return;

			ELSAVIAObjectProperty prop = item.Tag as ELSAVIAObjectProperty;
			if (prop == null) return;

			switch (e.IdSubItem) {
			case 0:
				prop.CodeId = e.NewText;
				this.SetModify();
				break;
			case 1:
				prop.Section = e.NewText;
				this.SetModify();
				break;
			case 2:
				prop.Name = e.NewText;
				this.SetModify();
				break;
			case 3:
				prop.Description = e.NewText;
				this.SetModify();
				break;
			case 4:
				prop.Value = e.NewText;
				this.SetModify();
				break;
			case 5:
				prop.IsVisible = Convert.ToBoolean(e.NewText);
				this.SetModify();
				break;
			case 6:
				prop.TypeConverter = e.NewText;
				this.SetModify();
				break;
			case 7:
				prop.EnableCANOpenConfigValue = e.NewText;
				this.SetModify();
				break;
			case 8:
				prop.EnableEthercatConfigValue = e.NewText;
				this.SetModify();
				break;
			}
		}

		/// <summary>
		/// Only column 0 (Name) and column 1 (Args) are stored; other columns are ignored.
		/// </summary>
		private void lvEvents_SubItemEndEdit(object sender, PxTreeListViewEventArgs e) {
			PxTreeListViewItem item = this.lvEvents.Items[e.IdItem];
			if (item.Tag == null) return;

			ELSAVIAObjectEvent ev = item.Tag as ELSAVIAObjectEvent;
			if (ev == null) return;

			switch (e.IdSubItem) {
			case 0:
				ev.Name = e.NewText;
				this.SetModify();
				break;
			case 1:
				ev.Args = e.NewText;
				this.SetModify();
				break;
			}
		}

		private void tsbtnAddEvent_Click(object sender, EventArgs e) {
			this.lvEvents.CreateNewEvent();
			this.SetModify();
		}

		private void tsbtnRemoveEvent_Click(object sender, EventArgs e) {
			this.lvEvents.RemoveCurrentEvent();
			this.SetModify();
		}

		/// <summary>
		/// The dialog opens in the project's EDS folder. When CreateCANOpenData returns null
		/// because the file is missing, the previous node data and label stay unchanged.
		/// </summary>
		private void btnSelectEDS_Click(object sender, EventArgs e) {
			ELSAVIAProjectManager pm = ELSAVIAGlobalProject.GlobalProject;
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.InitialDirectory = pm.HWManager.CanOpenManager.EdsPath;
			ofd.Filter = Locale.Instance["@Files EDS (*.eds)|*.eds"];
			if (ofd.ShowDialog() != DialogResult.OK) return;
			ELSAVIAObjectCANOpenNodeData cod = this.CreateCANOpenData(ofd.FileName);
			if (cod != null) {
				this._canOpenData = cod;
				this.lbEDSFilename.Text = cod.EdsFile;
				this.SetModify();
			}
		}

		/// <summary>
		/// The image is set on the object at once, not at save time. Any exception while loading
		/// leaves both the image and the dirty flag as they were.
		/// </summary>
		private void btnSelectImage_Click(object sender, EventArgs e) {
			// check
			if (this.ELSAVIAObject == null) return;
			// load
			OpenFileDialog ofd = new OpenFileDialog();
			if (ofd.ShowDialog() != DialogResult.OK) return;
			try {
				Image img = Image.FromFile(ofd.FileName);
				this.ELSAVIAObject.Image = img;
				this.pbImage.Image = img;
				this.SetModify();
			} catch {}

		}

		/// <summary>
		/// Ticking enables the EDS button and empties the label; unticking only disables the
		/// button.
		/// </summary>
		private void cbEnableCANOpen_CheckedChanged(object sender, EventArgs e) {
			bool b = this.cbEnableCANOpen.Checked;
			this.btnSelectEDS.Enabled = b;

			if (b == true) {
				this.lbEDSFilename.Text = string.Empty;
			}

			this.SetModify();
		}

		private void cbEnableEthercat_CheckedChanged(object sender, EventArgs e) {
			this.SetModify();
		}

		private void SetModify() {
			this._modify = true;
			this.RaiseModifing();
		}

		/// <summary>
		/// Cancels printable characters that are not digits; control keys such as Backspace pass
		/// through. Pasted text is not filtered here.
		/// </summary>
		private void tbID_KeyPress(object sender, KeyPressEventArgs e) {
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) e.Handled = true;
		}

		/// <summary>
		/// Shared by the name, ID and version boxes.
		/// </summary>
		private void Input_TextChanged(object sender, EventArgs e) {
			this.SetModify();
		}

		/// <summary>
		/// An empty name skips the file checks and returns node data with no EDS. Otherwise the
		/// chosen file is copied into the project's EDS folder under the same file name, unless a
		/// file of that name is already there, in which case the existing file is kept and used.
		/// For example, drive.eds picked from another folder becomes EdsPath\drive.eds, and the
		/// node data is built from that copy.
		/// </summary>
		private ELSAVIAObjectCANOpenNodeData CreateCANOpenData(string edsFilename) {
			ELSAVIAProjectManager pm = ELSAVIAGlobalProject.GlobalProject;
			string edsFilePath = string.Empty;
			if(string.IsNullOrEmpty(edsFilename) == false) {
				// nel caso in cui la stringa sia vuota, non è stato cambiato il file eds
				if (System.IO.File.Exists(edsFilename) == false) {
					System.Windows.Forms.MessageBox.Show(Locale.Instance["@_File EDS non valido"], Locale.Instance["@_Errore"], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return null;
				}
				edsFilePath = System.IO.Path.Combine(pm.HWManager.CanOpenManager.EdsPath, System.IO.Path.GetFileName(edsFilename));
				if (System.IO.File.Exists(edsFilePath) == false) {
					System.IO.File.Copy(edsFilename, edsFilePath);
				}
			}
			

			ELSAVIAObjectCANOpenNodeData cod = new ELSAVIAObjectCANOpenNodeData();

			if (string.IsNullOrEmpty(edsFilePath) == false) {
				CANOpenNodeDevice nd = ELSAVIAServiceManager.SettingsService.CanopenDefinitionDeviceManager.CreateFromEds(edsFilePath);
				nd.SetObjectCANOpenData(cod);
			}
			return cod;
		} // ends CreateCANOpenData

		/// <summary>
		/// With a View attached, saving goes through View.Save(null); without one, this control
		/// saves the object itself.
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e) {
			if (this.View == null) { 
				this.Save();
				return;
			}

			this.View.Save(null);
		}
		
		/// <summary>
		/// Inserts at the caret of the current code section two marker lines, each starting with an
		/// apostrophe.
		/// </summary>
		private void btnInsertCryptTags_Click(object sender, EventArgs e) {
			StringBuilder sbCryptTags = new StringBuilder();
			sbCryptTags.AppendLine(@"'[Start_Crypt]");
			sbCryptTags.AppendLine(@"'[End_Crypt]");
			this.SourceEditor.InsertText(sbCryptTags.ToString());
			this.SetModify();
		}

		/// <summary>
		/// Does nothing when the password box is empty. The current code section is written back so
		/// the modal WaitCryptForm works on up-to-date text across the whole _codeData. ShowDialog
		/// blocks until the form closes, and then the processed text of the current section is
		/// reloaded into the editor.
		/// </summary>
		private void btnCryptCode_Click(object sender, EventArgs e) {
			if (string.IsNullOrEmpty(this.tbPassword.Text) == true) return;
			
			if (this._currCodeDataType != DataType.dtNull) {
				this._codeData[this._currCodeDataType].Code = this.SourceEditor.Text;
			}

			WaitCryptForm f = new WaitCryptForm();
			f.CodeData = this._codeData;
			f.Password = this.tbPassword.Text;
			f.EnableCrypt = true;
			f.ShowDialog();

			if (this._currCodeDataType != DataType.dtNull) {
				this.SourceEditor.Text = this._codeData[this._currCodeDataType].Code;
			}

			this.SetModify();
		}

		/// <summary>
		/// Same sequence as btnCryptCode_Click, with EnableCrypt set to false.
		/// </summary>
		private void btnDecryptCode_Click(object sender, EventArgs e) {
			if (string.IsNullOrEmpty(this.tbPassword.Text) == true) return;
			
			if (this._currCodeDataType != DataType.dtNull) {
				this._codeData[this._currCodeDataType].Code = this.SourceEditor.Text;
			}

			WaitCryptForm f = new WaitCryptForm();
			f.CodeData = this._codeData;
			f.Password = this.tbPassword.Text;
			f.EnableCrypt = false;
			f.ShowDialog();

			if (this._currCodeDataType != DataType.dtNull) {
				this.SourceEditor.Text = this._codeData[this._currCodeDataType].Code;
			}
			this.SetModify();
		}
	}
}
