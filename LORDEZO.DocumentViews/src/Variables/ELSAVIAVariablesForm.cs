/*
 * Lets the user edit a project's variables in a tabbed control, with tree-list views for internal,
 * bit, define, static and fixed variables and a code editor for free-text variable code. Setting
 * VarsManager passes the same manager to every list view, loads the editor text and subscribes to
 * the manager's add, remove and modify events, which rebuild the bit-variable combo. Outside
 * callers drive the form through ExecCommand, which routes copy, paste, delete and watch to the
 * list of the selected tab, and through SelectVarFromReference and TextSelection. A copied
 * variable is held in a field, so a later paste can land on a different tab. Texts shown to the
 * user are locale keys captured at construction and looked up again whenever the culture changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core;

using Velrazo.TreeListView;
using Velrazo.Core.Globalization;
using LORDEZO.Core.Services.Objects;

namespace LORDEZO.DocumentViews.Variables
{
    public partial class ELSAVIAVariablesForm : UserControl
    {
        /// <summary>
        /// Builds the control, prepares the five lists and their copy and paste wiring, records the
        /// locale keys and hooks the idle and culture events; VarsManager must still be set
        /// afterwards before any list has data.
        /// </summary>
        public ELSAVIAVariablesForm()
        {
            this.InitializeComponent();
            // The code tab is removed right after designer setup. With it gone,
            // GetCurrentTreeListView and TextSelection never see it selected, but the Edit command
            // still reads elsaviaVariablesTextEditor.
            tcMain.TabPages.Remove(tpVarsCode);
            // Columns are built once here for each list; UpdateText later calls UpdateColumnsText
            // on the same five lists to refresh their captions.
            elsaviaVariablesListView.UpdateColumns();
            elsaviaBitListView.UpdateColumns();
            elsaviaDefineListView.UpdateColumns();
            elsaviaStaticListView.UpdateColumns();
            elsaviaFixedListView.UpdateColumns();

            // Copy and paste requests from the internal, define and static lists go through
            // ExecCommand, so they act on the list of the selected tab and share the single
            // _copyVar; the bit and fixed lists get no such wiring here.
            elsaviaVariablesListView.RequestCopy += new RequestCopy(ListView_RequestCopy);
            elsaviaDefineListView.RequestCopy += new RequestCopy(ListView_RequestCopy);
            elsaviaStaticListView.RequestCopy += new RequestCopy(ListView_RequestCopy);
            elsaviaVariablesListView.RequestPaste += new RequestPaste(ListView_RequestPaste);
            elsaviaDefineListView.RequestPaste += new RequestPaste(ListView_RequestPaste);
            elsaviaStaticListView.RequestPaste += new RequestPaste(ListView_RequestPaste);

            // Buttons on any ToolStrip that is a direct child of this control are stored with
            // their current tooltip text, which UpdateText then treats as the locale key.
            foreach (Control c in Controls)
            {
                if (c is ToolStrip)
                {
                    foreach (ToolStripItem tsi in ((ToolStrip)c).Items)
                    {
                        ToolStripButton tsb = tsi as ToolStripButton;
                        if (tsb == null)
                            continue;
                        _buttons.Add(tsb, tsb.ToolTipText);
                    }
                }
            }
            // Each page still in the tab control, which no longer includes the code tab, is stored
            // with its designer text as key, so every culture change translates from the key and
            // not from an already translated caption.
            foreach (TabPage tp in tcMain.TabPages)
            {
                _pages.Add(tp, tp.Text);
            }
            // Application.Idle fires each time the message loop runs out of messages; the handler
            // only keeps prevModifiedState in step with the manager.
            System.Windows.Forms.Application.Idle += new System.EventHandler(Application_Idle);
            Locale.Instance.CultureChanged += new CultureChanged(Locale_CultureChanged);
            // Applied once here so the first texts shown come from the locale rather than the raw
            // keys.
            UpdateText();
        }

        /// <summary>
        /// Sender and event data are ignored; the request becomes a Copy command with no
        /// parameters, acting on the selected tab.
        /// </summary>
        private void ListView_RequestCopy(object sender, PxTreeListViewEventArgs e)
        {
            ExecCommand((int)LORDEZO.Debugger.ELSAVIADebugCommands.Copy, null);
        }

        /// <summary>
        /// Same route as copy: the Paste command uses whatever _copyVar holds at that moment.
        /// </summary>
        private void ListView_RequestPaste(object sender, PxTreeListViewEventArgs e)
        {
            ExecCommand((int)LORDEZO.Debugger.ELSAVIADebugCommands.Paste, null);
        }

        void Locale_CultureChanged(object sender, LocaleEventArgs e)
        {
            UpdateText();
        }

        /// <summary>
        /// Rewrites every user-visible text from the current locale, using the keys kept in
        /// _buttons and _pages rather than the controls' present texts.
        /// </summary>
        private void UpdateText()
        {
            Locale l = Locale.Instance;

            // These two labels use fixed keys that match their designer text, since they are not
            // buttons and so are not in _buttons.
            tsslVariable.Text = l["@_Variabile"];
            tsslIndex.Text = l["@_Indice"];

            elsaviaVariablesListView.UpdateColumnsText();
            elsaviaBitListView.UpdateColumnsText();
            elsaviaDefineListView.UpdateColumnsText();
            elsaviaStaticListView.UpdateColumnsText();
            elsaviaFixedListView.UpdateColumnsText();

            foreach (ToolStripButton x in _buttons.Keys)
            {
                x.ToolTipText = l[_buttons[x]];
            }
            foreach (TabPage p in _pages.Keys)
            {
                p.Text = l[_pages[p]];
            }
        }

        /// <summary>
        /// Returns early when no manager is set or the Modified flag has not changed; on a change
        /// it only records the new value.
        /// </summary>
        void Application_Idle(object sender, EventArgs e)
        {
            if (_varsManager == null)
                return;

            if (prevModifiedState == _varsManager.Modified)
                return;
            prevModifiedState = _varsManager.Modified;
        }

        /// <summary>
        /// Rebuilds the bit-variable combo from five sources in turn: internal, static, fixed,
        /// CANopen and EtherCAT variables. A variable is listed only when the first target type
        /// whose name matches its VarType has UseForBit set. Since the combo is Sorted, the order
        /// of addition does not show. If anything throws, for example when VarsManager is null and
        /// VarsManager.Variables is read, the exception is logged as a warning and the combo keeps
        /// whatever was added before the failure.
        /// </summary>
        private void UpdateComboBitVariables()
        {
            try
            {
                if (cbBitVariables.Items != null)
                    cbBitVariables.Items.Clear();
                //Variabili interne
                foreach (ELSAVIAVariable v in VarsManager.Variables)
                {
                    bool canAdd = false;
                    foreach (ELSAVIATargetType tt in VarsManager.Target.TargetTypes)
                    {
                        // The match ignores case, so a type named "int" matches a VarType of
                        // "INT". The loop stops at the first match even when UseForBit is false,
                        // so a later target type with the same name is never consulted.
                        if (String.Compare(tt.TypeName, v.VarType, true) == 0)
                        {
                            if (tt.UseForBit)
                                canAdd = true;
                            break;
                        }
                    }
                    if (canAdd == false)
                        continue;

                    // Each combo item wraps a new vector wrapper around the variable;
                    // tsbtnAddBitsVariable_Click and cbVariables_SelectedIndexChanged later read
                    // name, vector flag and dimension through its Parent.
                    ELSAVIAVectorVariable bitVar = new ELSAVIAVectorVariable(v);
                    cbBitVariables.Items.Add(new ELSAVIABitVariablesComboboxItem(bitVar));
                }

                //Variabili statiche
                foreach (ELSAVIAVariable v in VarsManager.StaticVariables)
                {
                    bool canAdd = false;
                    foreach (ELSAVIATargetType tt in VarsManager.Target.TargetTypes)
                    {
                        if (String.Compare(tt.TypeName, v.VarType, true) == 0)
                        {
                            if (tt.UseForBit)
                                canAdd = true;
                            break;
                        }
                    }
                    if (canAdd == false)
                        continue;

                    ELSAVIAVectorVariable bitVar = new ELSAVIAVectorVariable(v);
                    cbBitVariables.Items.Add(new ELSAVIABitVariablesComboboxItem(bitVar));
                }

                //Variabili fisse
                foreach (ELSAVIAVariable v in VarsManager.FixedVariables)
                {
                    bool canAdd = false;
                    foreach (ELSAVIATargetType tt in VarsManager.Target.TargetTypes)
                    {
                        if (String.Compare(tt.TypeName, v.VarType, true) == 0)
                        {
                            if (tt.UseForBit)
                                canAdd = true;
                            break;
                        }
                    }
                    if (canAdd == false)
                        continue;

                    ELSAVIAVectorVariable bitVar = new ELSAVIAVectorVariable(v);
                    cbBitVariables.Items.Add(new ELSAVIABitVariablesComboboxItem(bitVar));
                }

                //Variabili exp CANOPEN
                foreach (ELSAVIAVariable v in VarsManager.Project.HWManager.CanOpenVariables)
                {
                    // Only the CANopen and EtherCAT lists skip names that contain "?", and they do
                    // it before the type check.
                    if (v.Name.Contains("?"))
                        continue;
                    bool canAdd = false;
                    foreach (ELSAVIATargetType tt in VarsManager.Target.TargetTypes)
                    {
                        if (String.Compare(tt.TypeName, v.VarType, true) == 0)
                        {
                            if (tt.UseForBit)
                                canAdd = true;
                            break;
                        }
                    }
                    if (canAdd == false)
                        continue;

                    ELSAVIAVectorVariable bitVar = new ELSAVIAVectorVariable(v);
                    cbBitVariables.Items.Add(new ELSAVIABitVariablesComboboxItem(bitVar));
                }

                //Variabili exp ETHERCAT
                foreach (ELSAVIAVariable v in VarsManager.Project.HWManager.EthercatVariables)
                {
                    if (v.Name.Contains("?"))
                        continue;
                    bool canAdd = false;
                    foreach (ELSAVIATargetType tt in VarsManager.Target.TargetTypes)
                    {
                        if (String.Compare(tt.TypeName, v.VarType, true) == 0)
                        {
                            if (tt.UseForBit)
                                canAdd = true;
                            break;
                        }
                    }
                    if (canAdd == false)
                        continue;

                    ELSAVIAVectorVariable bitVar = new ELSAVIAVectorVariable(v);
                    cbBitVariables.Items.Add(new ELSAVIABitVariablesComboboxItem(bitVar));
                }
            }
            catch (Exception e)
            {
                ELSAVIAServiceManager.LoggingService.Warn(e.Message, e);
            }
        }

        /// <summary>
        /// Restituisce la treelist view corretta in relazione al tab selezionato
        /// </summary>
        /// <returns></returns>
        private ELSAVIAVariablesTreeListViewBase GetCurrentTreeListView()
        {
            // Returns null for the code tab or when no tab is selected; every caller in this class
            // checks for null before use, except the Edit and ChangeEnableStatus commands, which
            // never use it.
            if (tcMain.SelectedTab == tpVarInterne)
                return elsaviaVariablesListView;
            else if (tcMain.SelectedTab == tpVarBit)
                return elsaviaBitListView;
            else if (tcMain.SelectedTab == tpDefine)
                return elsaviaDefineListView;
            else if (tcMain.SelectedTab == tpVarStatic)
                return elsaviaStaticListView;
            else if (tcMain.SelectedTab == tpVarFixed)
                return elsaviaFixedListView;
            else
                return null;
        }

        /// <summary>
        /// Dispatches a command code against ELSAVIADebugCommands; codes not listed do nothing.
        /// Only AddToWatch and ChangeEnableStatus read par.
        /// </summary>
        public void ExecCommand(int cmd, object[] par)
        {
            ELSAVIAVariablesTreeListViewBase treeListView = GetCurrentTreeListView();
            bool enableCondition = true;
            switch (cmd)
            {
                case (int)LORDEZO.Debugger.ELSAVIADebugCommands.Copy:
                    if (treeListView == null)
                        break;
                    // The copied variable stays in _copyVar across tab switches and later copies
                    // replace it.
                    _copyVar = treeListView.CopyVariable();
                    break;
                case (int)LORDEZO.Debugger.ELSAVIADebugCommands.Paste:
                    if (treeListView == null)
                        break;
                    // Paste hands over whatever Copy stored last, which can be null if nothing was
                    // copied yet or can come from a different tab's list.
                    treeListView.PasteVariable(_copyVar);
                    break;
                case (int)LORDEZO.Debugger.ELSAVIADebugCommands.Edit:
                    // Edit ignores the selected tab and copies the editor text back into the
                    // manager's CodeVariable, so VarsManager must already be set.
                    _varsManager.CodeVariable.Code = elsaviaVariablesTextEditor.Code;
                    break;
                case (int)LORDEZO.Debugger.ELSAVIADebugCommands.Delete:
                    if (treeListView == null)
                        break;
                    // Delete reuses the toolbar handlers, so it follows the same rules as the
                    // buttons, for example the yes/no confirmation on the fixed tab.
                    if (treeListView == elsaviaVariablesListView)
                    {
                        tsbtnRemoveVariables_Click(this, EventArgs.Empty);
                    }
                    else if (treeListView == elsaviaBitListView)
                    {
                        tsbtnRemoveBitsVariable_Click(this, EventArgs.Empty);
                    }
                    else if (treeListView == elsaviaDefineListView)
                    {
                        tsbtnRemoveDefineVariable_Click(this, EventArgs.Empty);
                    }
                    else if (treeListView == elsaviaStaticListView)
                    {
                        tsbtnRemoveStaticVariable_Click(this, EventArgs.Empty);
                    }
                    else if (treeListView == elsaviaFixedListView)
                    {
                        tsbtnRemoveFixedVar_Click(this, EventArgs.Empty);
                    }
                    break;
                case (int)LORDEZO.Debugger.ELSAVIADebugCommands.AddToWatch:
                    if (treeListView == null)
                        break;
                    // Adding to the watch is handled only while the bit tab is selected; on any
                    // other tab the command is dropped.
                    if (treeListView != elsaviaBitListView)
                        break;
                    MenageObjectBrowserData(par);
                    break;
                case (int)LORDEZO.Debugger.ELSAVIADebugCommands.ChangeEnableStatus:
                    // par[0] must be a boxed int: 0 enables editing, any other value, for example
                    // 1, makes every list and the code editor read-only and disables every
                    // toolbar. A null par or a non-int first item throws.
                    enableCondition = (int)par[0] == 0;
                    elsaviaBitListView.IsReadOnly = !enableCondition;
                    toolStripBitVars.Enabled = enableCondition;
                    elsaviaDefineListView.IsReadOnly = !enableCondition;
                    toolStripDefineVars.Enabled = enableCondition;
                    elsaviaFixedListView.IsReadOnly = !enableCondition;
                    toolStripFixedVars.Enabled = enableCondition;
                    elsaviaStaticListView.IsReadOnly = !enableCondition;
                    toolStripStaticVars.Enabled = enableCondition;
                    elsaviaVariablesListView.IsReadOnly = !enableCondition;
                    toolStripInternalVars.Enabled = enableCondition;
                    elsaviaVariablesTextEditor.ReadOnly = !enableCondition;
                    break;
            }
        }

        /// <summary>
        /// Switches to the tab matching the reference type and asks that list to select the
        /// variable identified by re.Tag; null references and other reference types are ignored.
        /// </summary>
        public void SelectVarFromReference(ELSAVIAReference re)
        {
            if (re == null)
                return;
            switch (re.ReferenceObjectType)
            {
                case ReferenceObjectType.rotVARIABLE:
                    this.tcMain.SelectedTab = this.tpVarInterne;
                    elsaviaVariablesListView.SelectVariable(re.Tag);
                    break;
                case ReferenceObjectType.rotVARIABLE_BIT:
                    this.tcMain.SelectedTab = this.tpVarBit;
                    elsaviaBitListView.SelectVariable(re.Tag);
                    break;
                case ReferenceObjectType.rotVARIABLE_DEFINE:
                    this.tcMain.SelectedTab = this.tpDefine;
                    elsaviaDefineListView.SelectVariable(re.Tag);
                    break;
                case ReferenceObjectType.rotVARIABLE_FIXED:
                    this.tcMain.SelectedTab = this.tpVarFixed;
                    elsaviaFixedListView.SelectVariable(re.Tag);
                    break;
                case ReferenceObjectType.rotVARIABLE_STATIC:
                    this.tcMain.SelectedTab = this.tpVarStatic;
                    elsaviaStaticListView.SelectVariable(re.Tag);
                    break;
            }
        }

        /// <summary>
        /// The setter runs in this order: detach from the old manager, store the new one, pass it
        /// to every list, load the editor code, attach to the new manager, then rebuild both
        /// combos. Because detaching comes first, setting the same manager twice leaves one handler
        /// per event, not two.
        /// </summary>
        public ELSAVIAVariablesManager VarsManager
        {
            get
            {
                return _varsManager;
            }
            set
            {
                if (_varsManager != null)
                {
                    _varsManager.VariableAdded -= new VariableAdded(VarsManager_VariableAdded);
                    _varsManager.VariableRemoved -= new VariableRemoved(VarsManager_VariableRemoved);
                    _varsManager.VariableModified -= new VariableModified(VarsManager_VariableModified);
                }
                _varsManager = value;
                elsaviaVariablesListView.VarsManager = _varsManager;
                elsaviaBitListView.VarsManager = _varsManager;
                elsaviaDefineListView.VarsManager = _varsManager;
                elsaviaStaticListView.VarsManager = _varsManager;
                elsaviaFixedListView.VarsManager = _varsManager;
                // With a null manager the editor keeps its previous text; the lists still receive
                // null.
                if (_varsManager != null)
                    elsaviaVariablesTextEditor.Code = _varsManager.CodeVariable.Code;

                if (_varsManager != null)
                {
                    _varsManager.VariableAdded += new VariableAdded(VarsManager_VariableAdded);
                    _varsManager.VariableRemoved += new VariableRemoved(VarsManager_VariableRemoved);
                    _varsManager.VariableModified += new VariableModified(VarsManager_VariableModified);

                    // The static tab is removed when the target reports no static variables; no
                    // code here adds it back, even if a later manager's target has them.
                    if ((_varsManager.Target != null) &&
                        (_varsManager.Target.HasStaticVariables == false))
                    {
                        this.tcMain.TabPages.Remove(this.tpVarStatic);
                    }
                }
                // Both combos are refilled for the new manager; with null, the fixed-type combo is
                // left empty and the bit combo is emptied, with the resulting exception logged.
                UpdateComboBitVariables();
                UpdateFixedVartypeCombo();
            }
        }

        /// <summary>
        /// Any add, remove or modify rebuilds the whole bit combo, because a rename or type change
        /// can change which variables qualify for bits.
        /// </summary>
        protected virtual void VarsManager_VariableAdded(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            UpdateComboBitVariables();
        }

        protected virtual void VarsManager_VariableRemoved(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            UpdateComboBitVariables();
        }

        protected virtual void VarsManager_VariableModified(object sender, ELSAVIAVariablesManagerEventArgs e)
        {
            UpdateComboBitVariables();
        }

        private void tsbtnAddVariable_Click(object sender, System.EventArgs e)
        {
            elsaviaVariablesListView.AddNewVariable();
        }

        private void tsbtnRemoveVariables_Click(object sender, System.EventArgs e)
        {
            elsaviaVariablesListView.RemoveVariables();
        }

        /// <summary>
        /// Adds a bit variable for the combo's selection. A vector needs a chosen index, while a
        /// non-vector uses -1. A variable already present under the same name and index is not
        /// added again. The real variable is looked up by name in the manager, and if it is no
        /// longer found nothing happens; otherwise the manager creates the entry and the bit list
        /// shows it.
        /// </summary>
        private void tsbtnAddBitsVariable_Click(object sender, System.EventArgs e)
        {
            ELSAVIABitVariablesComboboxItem cbi = cbBitVariables.SelectedItem as ELSAVIABitVariablesComboboxItem;
            if (cbi == null)
                return;
            int vectorIndex = -1;
            if (cbi.Variable.Parent.IsVector)
            {
                if (cbVectorIndex.SelectedItem == null)
                    return;
                // The index combo holds boxed ints added by cbVariables_SelectedIndexChanged, so
                // this unboxing cast matches them.
                vectorIndex = (int)cbVectorIndex.SelectedItem;
            }

            //Controlla se la variabile é già presente
            string varName = cbi.Variable.Parent.Name;
            if (_varsManager.BitVariables.ContainsELSAVIAVariable(varName, vectorIndex))
                return; //la variabile è già presente
            ELSAVIAVariable refVar = _varsManager.FindVariable(cbi.Variable.Parent.Name);
            if (refVar == null)
                return;
            ELSAVIAVectorVariable res = _varsManager.AddBitVariable(refVar, vectorIndex);
            elsaviaBitListView.AddVariableToList(res);
        }

        private void tsbtnRemoveBitsVariable_Click(object sender, System.EventArgs e)
        {
            elsaviaBitListView.RemoveVariable();
        }

        /// <summary>
        /// Refills the index combo with the vector indices not yet used as bit variables. For
        /// example, with dimension 4 and indices 0 and 2 already used, it offers 1 and 3 and
        /// preselects 1. When every index is taken, the combo is emptied and disabled, and the add
        /// button then returns because no index is selected. For a non-vector the old items stay
        /// but the combo is disabled.
        /// </summary>
        private void cbVariables_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ELSAVIABitVariablesComboboxItem cbi = cbBitVariables.SelectedItem as ELSAVIABitVariablesComboboxItem;
            if (cbi == null)
                return;
            bool isVector = false;
            if (cbi.Variable.Parent != null)
                isVector = cbi.Variable.Parent.IsVector;
            if (isVector)
            {
                int dim = cbi.Variable.Parent.VectorDimension;
                cbVectorIndex.Items.Clear();
                for (int i = 0; i < dim; i++)
                {
                    //Controlla se la variabile é già presente
                    string varName = cbi.Variable.Parent.Name;
                    if (_varsManager.BitVariables.ContainsELSAVIAVariable(varName, i))
                        continue; //la variabile è già presente
                    cbVectorIndex.Items.Add(i);
                }
                if (cbVectorIndex.Items.Count > 0)
                {
                    cbVectorIndex.SelectedIndex = 0;
                }
                else
                    isVector = false;
            }
            cbVectorIndex.Enabled = isVector;
        }

        /// <summary>
        /// A non-empty definition box switches to bulk adding with the name box as prefix;
        /// otherwise one empty define row is added. Both boxes are cleared only after a bulk add.
        /// </summary>
        private void tsbtnAddDefineVariable_Click(object sender, System.EventArgs e)
        {
            string multipleValues = tstbMultipleValuesDefine.Text;
            string prefixName = tstbMultipleValuesName.Text;
            if (!string.IsNullOrEmpty(multipleValues))
            {
                Cursor = Cursors.WaitCursor;
                elsaviaDefineListView.AddMultipleValues(prefixName, multipleValues);
                Cursor = Cursors.Default;
                // DoEvents lets pending window messages, such as repaints after the cursor change,
                // run before the boxes are cleared.
                System.Windows.Forms.Application.DoEvents();
                tstbMultipleValuesDefine.Text = "";
                tstbMultipleValuesName.Text = "";
            }
            else
            {
                elsaviaDefineListView.AddNewVariable();
            }
        }

        private void tsbtnRemoveDefineVariable_Click(object sender, System.EventArgs e)
        {
            elsaviaDefineListView.RemoveVariables();
        }

        private void tsbtnAddStaticVariable_Click(object sender, System.EventArgs e)
        {
            elsaviaStaticListView.AddNewVariable();
        }

        private void tsbtnRemoveStaticVariable_Click(object sender, System.EventArgs e)
        {
            elsaviaStaticListView.RemoveVariables();
        }

        /// <summary>
        /// A new fixed variable needs a selected row, whose index is passed to the manager with the
        /// chosen fixed type; the type is null when the combo has no items. The form itself does
        /// not touch the list here.
        /// </summary>
        private void tsbtnAddFixedVar_Click(object sender, System.EventArgs e)
        {
            int selectedIndex = elsaviaFixedListView.SelectedIndex;
            if (selectedIndex < 0)
                return;

            ELSAVIATargetType tt = cbFixedVarType.SelectedItem as ELSAVIATargetType;
            VarsManager.AddFixedVariable(null, selectedIndex, tt);
        }

        private void tsbtnRemoveFixedVar_Click(object sender, System.EventArgs e)
        {
            ELSAVIAFixedVariable fv = elsaviaFixedListView.SelectedVariable;
            if (fv == null)
                return;

            // Only an explicit Yes removes the variable; No or closing the dialog keeps it.
            if (MessageBox.Show(Locale.Instance["@_Eliminare la variabile selezionata ?"], Locale.Instance["@_Attenzione"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            VarsManager.RemoveFixedVariable(fv);
        }

        /// <summary>
        /// The combo is cleared before the null checks, so a missing manager or target leaves it
        /// empty. Only target types flagged IsFixedType are offered, and the first is preselected
        /// so the add button has a type.
        /// </summary>
        private void UpdateFixedVartypeCombo()
        {
            cbFixedVarType.Items.Clear();
            if (VarsManager == null)
                return;
            if (VarsManager.Target == null)
                return;
            foreach (ELSAVIATargetType tt in VarsManager.Target.TargetTypes)
            {
                if (tt.IsFixedType)
                    cbFixedVarType.Items.Add(tt);
            }
            if (cbFixedVarType.Items.Count > 0)
            {
                cbFixedVarType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Gives the selection text of the list on the selected tab, or an empty string for the
        /// code tab or when no tab is selected.
        /// </summary>
        public string TextSelection
        {
            get
            {
                TabPage selectedTab = tcMain.SelectedTab;
                if (selectedTab == tpVarInterne) return elsaviaVariablesListView.TextSelection;
                if (selectedTab == tpVarBit) return elsaviaBitListView.TextSelection;
                if (selectedTab == tpDefine) return elsaviaDefineListView.TextSelection;
                if (selectedTab == tpVarStatic) return elsaviaStaticListView.TextSelection;
                if (selectedTab == tpVarFixed) return elsaviaFixedListView.TextSelection;
                return "";
            }
        }

        private void MenageObjectBrowserData(object[] data)
        {
            // Only a non-empty array whose first item is a ELSAVIAObjectVariable is used. Anything
            // else is ignored.
            if (data == null)
                return;
            if (data.Length == 0)
                return;
            object t = data[0];
            if (t == null)
                return;
            ELSAVIAObjectVariable variable = t as ELSAVIAObjectVariable;
            if (variable == null)
                return;
            // Builds a stand-alone variable for the bit list: the byte size comes from the
            // object's type name in upper case, and the type is then taken back from that size.
            // The stored type is therefore whichever type the target maps to that byte count,
            // which can differ from the object's own type name.
            ELSAVIAVariable tmpVar = new ELSAVIAVariable();
            tmpVar.Name = variable.Name;
            tmpVar.VarDim = LORDEZO.Core.ELSAVIAGlobalProject.GlobalProject.CurrentTarget.GetByteTypeDimension(variable.VarType.ToUpper(System.Globalization.CultureInfo.InvariantCulture));
            tmpVar.VarType = LORDEZO.Core.ELSAVIAGlobalProject.GlobalProject.CurrentTarget.GetTypeFromBytesDimension(tmpVar.VarDim);
            tmpVar.IsObjectVar = true;
            // Index -1 adds the variable as a whole, as for non-vector variables in
            // tsbtnAddBitsVariable_Click; size and type come from GlobalProject.CurrentTarget, not
            // from the manager's Target.
            ELSAVIAVectorVariable bitVar = _varsManager.AddBitVariable(tmpVar, -1);
            elsaviaBitListView.AddVariableToList(bitVar);
        }
    }
}
