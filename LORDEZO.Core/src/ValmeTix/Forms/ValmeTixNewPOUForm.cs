/*
 * A modal dialog that asks the name and source kind of a new program. Setting Flags rebuilds the
 * combo box and the _sourceTypes list together, so that each combo index maps to the source type
 * at the same position, and SourceType reads through that index. OnFormClosing keeps the dialog
 * open when Ok is pressed with a blank name. POUType is always Program.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValmeTix.Data;
using Velrazo.Core.Globalization;

namespace ValmeTix.Forms
{
    /// <summary>
    /// Asks the name and the source kind of a new program. Flags sets the kinds offered; plain
    /// text and structured text are written in the ELSAVIA language, the graphical network in LD.
    /// </summary>
    public class ValmeTixNewPOUForm : Form
    {
        private TextBox txtName = new TextBox();
        private ComboBox cmbSource = new ComboBox();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();
        /// <summary>
        /// Parallel to cmbSource.Items: entry i is the source type of item i. Only AddSourceType
        /// adds to both, which keeps them in step.
        /// </summary>
        private List<ValmeTixPOUSourceType> _sourceTypes = new List<ValmeTixPOUSourceType>();
        private SourceTypeFlags _flags;

        public ValmeTixNewPOUForm()
        {
            Locale loc = Locale.Instance;
            Text = loc["@_Nuovo programma"];
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 100);
            txtName.SetBounds(10, 10, 280, 20);
            cmbSource.SetBounds(10, 40, 280, 20);
            cmbSource.DropDownStyle = ComboBoxStyle.DropDownList;
            btnOk.SetBounds(130, 70, 75, 23);
            btnOk.Text = loc["@_Ok"];
            btnOk.DialogResult = DialogResult.OK;
            btnCancel.SetBounds(215, 70, 75, 23);
            btnCancel.Text = loc["@_Annulla"];
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { txtName, cmbSource, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // Starts with plain text alone, so the list holds a source type before any caller sets
            // Flags.
            Flags = SourceTypeFlags.Plaintext;
        }

        public SourceTypeFlags Flags
        {
            get { return _flags; }
            set
            {
                _flags = value;
                // Both lists are cleared together so that their indices stay aligned. For example,
                // Plaintext | GraphReteST gives the plain text item (ELSAVIA) at 0 and the ladder
                // item (LD) at 1.
                _sourceTypes.Clear();
                cmbSource.Items.Clear();
                Locale loc = Locale.Instance;
                if ((value & SourceTypeFlags.Plaintext) != 0)
                    AddSourceType(loc["@_Testo"], ValmeTixPOUSourceType.ELSAVIA);
                if ((value & SourceTypeFlags.ST4) != 0)
                    AddSourceType(loc["@_Testo strutturato"], ValmeTixPOUSourceType.ELSAVIA);
                if ((value & SourceTypeFlags.GraphReteST) != 0)
                    AddSourceType(loc["@_Ladder"], ValmeTixPOUSourceType.LD);
                // The first kind offered becomes the default choice.
                if (cmbSource.Items.Count > 0)
                    cmbSource.SelectedIndex = 0;
            }
        }

        private void AddSourceType(string text, ValmeTixPOUSourceType type)
        {
            cmbSource.Items.Add(text);
            _sourceTypes.Add(type);
        }

        /// <summary>
        /// Ok with an empty name is refused, as the rename in the project tree refuses it: the
        /// dialog stays open.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // POUName is trimmed, so a name of only spaces also counts as empty. Other dialog
            // results are not refused here.
            if (DialogResult == DialogResult.OK && POUName.Length == 0)
                e.Cancel = true;
            base.OnFormClosing(e);
        }

        public string POUName
        {
            get { return txtName.Text.Trim(); }
        }

        public ValmeTixPOUType POUType
        {
            get { return ValmeTixPOUType.Program; }
        }

        public ValmeTixPOUSourceType SourceType
        {
            // A SelectedIndex of -1, with nothing chosen, is read as the first entry.
            get { return _sourceTypes[Math.Max(cmbSource.SelectedIndex, 0)]; }
        }
    }
}
