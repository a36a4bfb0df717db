/*
 * Drives the document views as a user would, on projects that CoreTestHost makes for the NGQ
 * target. Private controls are reached by reflection through Field, and private event handlers are
 * invoked directly. The tests cover adding, editing, copying and pasting variables, rejecting
 * non-hex COB-ID text in the PDO list, object editors keeping the EDS file and ID on save, and
 * code encryption. They also cover an object's property bag, the IP address box under scaling, and
 * CAN settings written to the .hwcfg. Dispose removes the temp folders.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EldeTro.CANOpen;
using LORDEZO.Core.Controls;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services.Objects;
using LORDEZO.DocumentViews.Commons;
using LORDEZO.DocumentViews.HWConfig;
using LORDEZO.DocumentViews.Objects;
using LORDEZO.DocumentViews.ObjectsEditor;
using LORDEZO.DocumentViews.PrjSettings;
using LORDEZO.Forms.Controls;
using LORDEZO.DocumentViews.Variables;
using LORDEZO.Tests.Core;
using Velrazo.TreeListView;
using Xunit;

namespace LORDEZO.Tests.DocumentViews
{
    public class DocumentViewsTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        internal static ELSAVIAProjectManager NewProject(string name)
        {
            return CoreTestHost.CreateProject(name, "NGQ");
        }

        /// <summary>
        /// Reads a private instance field declared on the runtime type of obj. GetField with these
        /// flags does not return private fields of base classes. A missing name makes GetField
        /// return null and the call then throws, as does a wrong T.
        /// </summary>
        internal static T Field<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
        }

        [Fact]
        public void VariablesView_AddButtonAndTypeEdit_LandInTheProject()
        {
            ELSAVIAProjectManager project = NewProject("Vars");
            ELSAVIAVariablesView view = new ELSAVIAVariablesView();
            view.Init(project);
            ELSAVIAVariablesForm form = (ELSAVIAVariablesForm)view.Control;

            // PerformClick runs the toolbar button's click handler, so the variable is added the
            // same way the toolbar adds one, and the first default name is Var0.
            Field<ToolStripButton>(form, "tsbtnAddVariable").PerformClick();

            ELSAVIAInternalVariable v = project.VariablesManager.Variables.Cast<ELSAVIAInternalVariable>().Single();
            Assert.Equal("Var0", v.Name);
            Assert.True(project.VariablesManager.Modified);
            ELSAVIAVariablesListView list = Field<ELSAVIAVariablesListView>(form, "elsaviaVariablesListView");
            // Each list row carries its variable in Tag, and it is the same instance held by the
            // project.
            Assert.Same(v, list.Items.Single().Tag);

            // An edit of the type cell stores the target's own spelling of the type.
            PxTreeListViewEventArgs edit = new PxTreeListViewEventArgs(0, 1);
            // Row 0 and column 1 are the new variable's type cell, and the upper-case "INT" typed
            // there is stored as "int".
            edit.OldText = v.VarType;
            edit.NewText = "INT";
            list.RaiseSubItemEndEdit(edit);
            Assert.Equal("int", v.VarType);

            // An edit of the shared cell with the boolean editor sets the variable's flag.
            edit = new PxTreeListViewEventArgs(0, 2);
            // Column 2 is the shared cell, and its text is bool.ToString() ("True"), which the
            // handler turns back into the flag.
            edit.OldText = v.Shared.ToString();
            edit.NewText = true.ToString();
            list.RaiseSubItemEndEdit(edit);
            Assert.True(v.Shared);
        }

        [Fact]
        public void VariablesView_AddAndPasteBelowTheSelectedRow_KeepTheRowsOrderInTheProject()
        {
            ELSAVIAProjectManager project = NewProject("Order");
            ELSAVIAVariablesView view = new ELSAVIAVariablesView();
            view.Init(project);
            ELSAVIAVariablesListView list = Field<ELSAVIAVariablesListView>(view.Control, "elsaviaVariablesListView");
            list.AddNewVariable();
            list.AddNewVariable();
            // Marks only the first row as selected, since adding and pasting insert below the
            // selected row.
            Action selectFirst = () =>
            {
                foreach (PxTreeListViewItem item in list.Items)
                    item.State = item == list.Items[0] ? ItemState.isSelected : ItemState.isNormal;
            };

            selectFirst();
            list.AddNewVariable();
            // With Var0 selected, the third new variable, Var2, goes in at index 1 directly below
            // it instead of at the end.
            Assert.Equal("Var2", project.VariablesManager.Variables[1].Name);
            selectFirst();
            list.PasteVariable(list.CopyVariable());

            // Trace: two adds give Var0, Var1. Var2 below Var0 gives Var0, Var2, Var1. The copy of
            // Var0 pasted below the selected first row then gives Var0, Var0, Var2, Var1, so the
            // pasted copy keeps its name.
            Assert.Equal(new[] { "Var0", "Var0", "Var2", "Var1" }, project.VariablesManager.Variables.Select(v => v.Name).ToArray());
            // The list rows must hold the project's own variable instances, in the same order.
            Assert.Equal(project.VariablesManager.Variables.Cast<object>(), list.Items.Select(i => i.Tag));

            // A copied vector whose size is a define keeps that size.
            project.VariablesManager.DefineVariables.Add(new ELSAVIADefineVariable { Name = "N", Val = "4" });
            // With the define N = 4, the name "Buf(N)" makes the copy's VectorDimension 4.
            project.VariablesManager.Variables[0].Name = "Buf(N)";
            selectFirst();
            Assert.Equal(4, list.CopyVariable().VectorDimension);
            // A static variable resolves its define-sized vector through Clone in the same way.
            Assert.Equal(4, new ELSAVIAStaticVariable(project.VariablesManager.DefineVariables) { Name = "Tab(N)" }.Clone().VectorDimension);
        }

        [Fact]
        public void PdoList_CobIdEdit_KeepsTheOldValueForTextThatIsNotHex()
        {
            ELSAVIAObjectCANOpenPDO pdo = new ELSAVIAObjectCANOpenPDO();
            pdo.CobId = 0x181;
            VTBCANOpenPDOListView list = new VTBCANOpenPDOListView();
            list.PDOs = new ELSAVIAObjectCANOpenPDOCollection { pdo };

            // The cell editor copies the typed text into the cell before the end-edit event.
            list.Items[0].SubItems[2].Text = "1G0";
            // COB-ID text is read as hex. "1G0" does not parse, so the cell goes back to "181" and
            // CobId stays 0x181, while "1A0" parses to 0x1A0.
            list.RaiseSubItemEndEdit(new PxTreeListViewEventArgs(0, 2) { OldText = "181", NewText = "1G0" });
            Assert.Equal(0x181, pdo.CobId);
            Assert.Equal("181", list.Items[0].SubItems[2].Text);

            list.Items[0].SubItems[2].Text = "1A0";
            list.RaiseSubItemEndEdit(new PxTreeListViewEventArgs(0, 2) { OldText = "181", NewText = "1A0" });
            Assert.Equal(0x1A0, pdo.CobId);
        }

        [Fact]
        public void ObjectsEditor_SaveWithoutPickingTheEdsAgain_KeepsTheObjectsCANopenData()
        {
            ELSAVIAProjectManager project = NewProject("ObjEd");
            string file = Path.Combine(project.ProjectPath, "SampleIO.vco");
            ELSAVIAObject made = new ELSAVIAObject();
            made.ObjectType = "SampleIO";
            made.CANOpenData = new ELSAVIAObjectCANOpenNodeData();
            made.CANOpenData.EdsFile = "SampleIO.eds";
            made.Save(file, "");
            ELSAVIAObject obj = new ELSAVIAObject();
            obj.Load(file);

            using (ELSAVIAObjectsEditorNewCtrl editor = new ELSAVIAObjectsEditorNewCtrl())
            {
                editor.ELSAVIAObject = obj;
                editor.Save();
            }

            ELSAVIAObject saved = new ELSAVIAObject();
            saved.Load(file);
            Assert.Equal("SampleIO.eds", saved.CANOpenData.EdsFile);

            // The same in the editor of the objects view, after another object was open in it.
            ELSAVIAObject other = new ELSAVIAObject();
            other.Load(file);
            other.CANOpenData.EdsFile = "Other.eds";
            using (ELSAVIAObjectsEditorCtrl editor = new ELSAVIAObjectsEditorCtrl())
            {
                editor.ELSAVIAObject = other;
                // Setting one object and then another checks that Save writes the current object's
                // data and not the Other.eds of the one shown before.
                editor.ELSAVIAObject = saved;
                editor.Save();
            }
            ELSAVIAObject back = new ELSAVIAObject();
            back.Load(file);
            Assert.Equal("SampleIO.eds", back.CANOpenData.EdsFile);

            // An ID text that is no number keeps the ID, and the rest is saved.
            using (ELSAVIAObjectsEditorCtrl editor = new ELSAVIAObjectsEditorCtrl())
            {
                back.ID = 7;
                editor.ELSAVIAObject = back;
                // "2.0" is no integer, so after Save the ID stays 7 and the box shows "7" again.
                Field<TextBox>(editor, "tbID").Text = "2.0";
                Field<TextBox>(editor, "tbVersion").Text = "2.0";
                editor.Save();
                Assert.Equal("7", Field<TextBox>(editor, "tbID").Text);
            }
            using (ELSAVIAObjectsEditorNewCtrl editor = new ELSAVIAObjectsEditorNewCtrl())
            {
                editor.ELSAVIAObject = back;
                // An empty ID text is not read as a number either, so the saved ID is still 7
                // while the new version "3.0" is written.
                Field<TextBox>(editor, "tbID").Text = "";
                Field<TextBox>(editor, "tbVersion").Text = "3.0";
                editor.Save();
            }
            ELSAVIAObject last = new ELSAVIAObject();
            last.Load(file);
            Assert.Equal(7, last.ID);
            Assert.Equal("3.0", last.Version);
        }

        [Fact]
        public void ObjectsEditor_EncryptWithPassword_EncryptsTheMarkedCodeOfEveryCodeTab()
        {
            using (ELSAVIAObjectsEditorCtrl editor = new ELSAVIAObjectsEditorCtrl())
            {
                // The same marked text goes into two different code tabs, so the checks below show
                // that one call changes both.
                string marked = "'[Start_Crypt]\nCONTA = 1\n'[End_Crypt]\n";
                Field<ELSAVIAObjectCodeEditor>(editor, "ceTaskPlcInit").Text = marked;
                Field<ELSAVIAObjectCodeEditor>(editor, "ceMainCycle").Text = marked;
                Field<ToolStripTextBox>(editor, "tbPassword").Text = "secret";
                // The click handler is called by reflection after the password is already in the
                // toolbar box.
                editor.GetType().GetMethod("btnCryptCode_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { editor, EventArgs.Empty });

                Assert.Contains("$$END_CODE_HEX", Field<ELSAVIAObjectCodeEditor>(editor, "ceTaskPlcInit").Text);
                Assert.Contains("$$END_CODE_HEX", Field<ELSAVIAObjectCodeEditor>(editor, "ceMainCycle").Text);
            }
        }

        [Fact]
        public void ObjectPropertiesRecord_ShowsVisiblePropertiesConditionAndEvents()
        {
            ELSAVIAObject obj = new ELSAVIAObject();
            obj.Properties.Add("p3", new ELSAVIAObjectProperty { Name = "Speed", Section = "Motion", CodeId = "p3", Value = "speed", TypeConverter = ELSAVIAObjectProperty.VariableTypeConverter });
            obj.Properties.Add("p4", new ELSAVIAObjectProperty { Name = "Hidden", CodeId = "p4", Value = "1", IsVisible = false });
            ELSAVIAObjectEvent start = new ELSAVIAObjectEvent { Name = "OnStart", Value = "Axis_OnStart_ev" };
            obj.Events.Add(start);

            ELSAVIAObjectPropertiesRecord record = new ELSAVIAObjectPropertiesRecord();
            // SetObject builds the rows. Hidden p4 (IsVisible false) gets no row, and Condition
            // comes after the properties and before the events.
            record.SetObject(obj);

            // A new object has CANopen data and no property that disables it, so its CANOpen row is shown.
            Assert.Equal(new[] { "Speed", "Condition", "OnStart", "CANOpen" }, record.Properties.Select(p => p.Name).ToArray());
            PxPropertySpec speed = record.Properties[record.Properties.IndexOf("Speed")];
            Assert.Equal("Motion", speed.Category);
            Assert.Equal(typeof(UIVTBViariableEditor).AssemblyQualifiedName, speed.EditorTypeName);
            // The property with the variable type converter gets the variable editor and a null
            // Tag, while an event row carries its event object in Tag.
            Assert.Null(speed.Tag);
            Assert.Same(start, record.Properties[record.Properties.IndexOf("OnStart")].Tag);

            // The grid reads the values through the bag's descriptors.
            var props = System.ComponentModel.TypeDescriptor.GetProperties(record);
            // TypeDescriptor returns the bag's own descriptors, so reading and writing by name go
            // to the record's values, as the indexer check confirms.
            Assert.Equal("speed", props["Speed"].GetValue(record));
            Assert.Equal("Axis_OnStart_ev", props["OnStart"].GetValue(record));
            props["Speed"].SetValue(record, "other");
            Assert.Equal("other", record["Speed"]);
        }

        [Fact]
        public void SettingsPage_AddressBoxKeepsItsFourFieldsInOrderWhenThePageScales()
        {
            using (ELSAVIAProjectSettingsCtrl page = new ELSAVIAProjectSettingsCtrl())
            {
                // Control.Scale applies the same resizing that automatic scaling applies to the
                // page and its children.
                page.Scale(new SizeF(1.15f, 1.15f));
                IPAddressControl box = Field<IPAddressControl>(page, "ipAddress");
                int left = 0;
                // Each field has to start at or after the previous field's right edge and end
                // inside the box's client width, so the fields neither overlap nor leave the box
                // and stay in child order.
                foreach (Control field in box.Controls)
                {
                    Assert.InRange(field.Left, left, field.Right);
                    Assert.InRange(field.Right, field.Left, box.ClientSize.Width);
                    left = field.Right;
                }
            }
        }

        [Fact]
        public void HWConfigView_CanPageSettings_AreSavedInTheHwcfg()
        {
            ELSAVIAProjectManager project = NewProject("Hw");
            VTBHWConfigView view = new VTBHWConfigView();
            view.Init(project);
            view.Load(project.HWFileName);
            VTBHWConfigForm form = (VTBHWConfigForm)view.Control;
            TreeView tree = Field<TreeView>(form, "tvHWObjects");

            // NGQ has no EtherCAT, so the tree holds the CPU and the CAN page only.
            Assert.Equal(new[] { "CPU", "CANOpen" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            // The AfterSelect handler is invoked with the CAN node, which puts _canPage into the
            // pager, as the next check confirms.
            form.GetType().GetMethod("tvHWObjects_AfterSelect", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { tree, new TreeViewEventArgs(tree.Nodes[1]) });
            VTBHWCanGeneralPage page = Field<VTBHWCanGeneralPage>(form, "_canPage");
            Assert.Same(page, Field<ELSAVIAPager>(form, "hwPager").CurrentPage);

            // With index 1 in the protocol combo, the saved .hwcfg holds EnableCANOpen 1.
            Field<ComboBox>(page, "cbCANProtocoll").SelectedIndex = 1;
            Field<TextBox>(page, "tbBaudRate").Text = "250000";
            // The view's Save is followed by the project Save, and the file checks below need both
            // calls.
            view.Save(string.Empty);
            Assert.True(project.Save(string.Empty, false));

            string hw = File.ReadAllText(project.HWFileName);
            Assert.Contains("<EnableCANOpen>1</EnableCANOpen>", hw);
            Assert.Contains("<BaudRateCANOpen>250000</BaudRateCANOpen>", hw);
        }
    }
}
