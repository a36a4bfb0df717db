/*
 * Dialogs of the debugger view. CheckListDataForm shows a checked list with OK and Cancel; setting
 * Variable clears and refills the list through the virtual ItemNames, which the struct and vector
 * forms override to build "var.member" or "var[i]" names, and DebugVariables then returns the
 * checked names as text. LogDataForm and TargetDataForm refill a details list view when they load,
 * from the debugger's log or from the project's target and the debugger's system variables.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LORDEZO.Core.Project;
using LORDEZO.Debugger;
using LORDEZO.Debugger.Common;
using Velrazo.Core.Globalization;

namespace LORDEZO.DebuggerView.Controls
{
    /// <summary>
    /// Dialog that lists names with check boxes and OK/Cancel; the checked names are the result.
    /// </summary>
    public class CheckListDataForm : Form
    {
        protected readonly CheckedListBox _list = new CheckedListBox();

        public CheckListDataForm()
        {
            Size = new System.Drawing.Size(360, 420);
            StartPosition = FormStartPosition.CenterParent;
            _list.Dock = DockStyle.Fill;
            _list.CheckOnClick = true;
            // The panel lays buttons out right to left, so Cancel, added first, sits at the right
            // edge with OK to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            Button cancel = new Button { Text = Locale.Instance["@_Annulla"], DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            // The filling list is added before the bottom panel, so the panel is docked first and
            // the list takes only the space left above it; in the other order the list would run
            // under the buttons.
            Controls.Add(_list);
            Controls.Add(buttons);
        }

        /// <summary>
        /// Names of the checked entries, to add to the debugger.
        /// </summary>
        public List<string> DebugVariables
        {
            get
            {
                List<string> res = new List<string>();
                // Each checked entry is returned by its text, which is the name that ItemNames
                // built for it.
                foreach (object o in _list.CheckedItems)
                    res.Add(o.ToString());
                return res;
            }
        }

        private ELSAVIADebugValueVariable _variable;

        /// <summary>
        /// Variable whose names the list shows; setting it fills the list.
        /// </summary>
        public ELSAVIADebugValueVariable Variable
        {
            get { return _variable; }
            set
            {
                _variable = value;
                // The list is cleared before the null check, so a null variable leaves an empty
                // list while the title keeps the previous name.
                _list.Items.Clear();
                if (value == null)
                    return;
                Text = value.Name;
                foreach (string name in ItemNames(value))
                    _list.Items.Add(name);
            }
        }

        /// <summary>
        /// Names listed for the variable.
        /// </summary>
        protected virtual IEnumerable<string> ItemNames(ELSAVIADebugValueVariable value)
        {
            // The base form lists no names, so it shows an empty list unless a derived form
            // overrides this.
            yield break;
        }
    }

    /// <summary>
    /// Picks the members of a structure variable to watch ("var.member").
    /// </summary>
    public class StructDataForm : CheckListDataForm
    {
        protected override IEnumerable<string> ItemNames(ELSAVIADebugValueVariable value)
        {
            foreach (string item in value.Items)
                yield return value.Name + "." + item;
        }
    }

    /// <summary>
    /// Picks the elements of a vector variable to watch ("var[i]", or "var[i].member" for a vector
    /// of structures).
    /// </summary>
    public class VectorDataForm : CheckListDataForm
    {
        protected override IEnumerable<string> ItemNames(ELSAVIADebugValueVariable value)
        {
            // For a vector "v" of size 2 with items {"a","b"} this yields v[0].a, v[0].b, v[1].a,
            // v[1].b; with no items it yields v[0], v[1]; a size of 0 yields nothing.
            for (int i = 0; i < value.VectorSize; i++)
            {
                string element = value.Name + "[" + i + "]";
                // With no items the loop below yields nothing, so each element is listed exactly
                // once.
                if (value.Items.Length == 0)
                    yield return element;
                foreach (string item in value.Items)
                    yield return element + "." + item;
            }
        }
    }

    /// <summary>
    /// Shows the log that the debugger read from the target: time, type and description.
    /// </summary>
    public class LogDataForm : Form
    {
        private readonly ListView _list = new ListView();

        public LogDataForm()
        {
            Text = "Log";
            Size = new System.Drawing.Size(600, 400);
            StartPosition = FormStartPosition.CenterParent;
            _list.Dock = DockStyle.Fill;
            _list.View = View.Details;
            _list.FullRowSelect = true;
            _list.Columns.Add(Locale.Instance["@_Tempo"], 100);
            _list.Columns.Add(Locale.Instance["@_Tipo"], 80);
            _list.Columns.Add(Locale.Instance["@_Descrizione"], 380);
            Controls.Add(_list);
        }

        public IVTBDebugger Debugger { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _list.Items.Clear();
            if (Debugger == null)
                return;
            // The iterator is reset first so each load reads the log from its first entry;
            // ReadNextLogInfo returning null ends the loop.
            Debugger.ResetLogIterator();
            ELSAVIADebugLogInfo info;
            while ((info = Debugger.ReadNextLogInfo()) != null)
            {
                ListViewItem item = _list.Items.Add(info.Time.ToString());
                item.SubItems.Add(info.LogType.ToString());
                item.SubItems.Add(info.Description);
            }
        }
    }

    /// <summary>
    /// Shows the project's target and what the debugger reads of it: version, TAU and type.
    /// </summary>
    public class TargetDataForm : Form
    {
        private readonly ListView _list = new ListView();

        public TargetDataForm()
        {
            Text = "Target";
            Size = new System.Drawing.Size(400, 250);
            StartPosition = FormStartPosition.CenterParent;
            _list.Dock = DockStyle.Fill;
            _list.View = View.Details;
            _list.Columns.Add("", 150);
            _list.Columns.Add("", 220);
            Controls.Add(_list);
        }

        public ELSAVIAProjectManager Project { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _list.Items.Clear();
            // Without a project the list stays empty; without a debugger it shows only the target
            // row.
            if (Project == null)
                return;
            if (Project.CurrentTarget != null)
                _list.Items.Add("Target").SubItems.Add(Project.CurrentTarget.Name);
            if (Project.Debugger == null)
                return;
            foreach (ELSAVIADebuggerSysVariable v in new[] { ELSAVIADebuggerSysVariable.vVersion, ELSAVIADebuggerSysVariable.vTAU, ELSAVIADebuggerSysVariable.vTargetType })
                _list.Items.Add(v.ToString().Substring(1)).SubItems.Add(Project.Debugger.GetVariableValue(v));
        }
    }
}
