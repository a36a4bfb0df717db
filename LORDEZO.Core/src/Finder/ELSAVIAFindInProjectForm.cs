/*
 * A modal dialog that gathers the search text, case and whole-word flags, the kinds of project
 * content to search and the search scope. OnLoad fills the controls from the shared find settings
 * taken from the settings service and keeps that object in _fSettings. On closing with OK and
 * non-empty text, the choices are written back and the settings are saved. Closing with OK and
 * empty text is turned into Cancel, so callers read the public properties only after an OK result.
 */
using System;
using System.Windows.Forms;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Finder;

namespace LORDEZO.Core.Finder
{
    public partial class ELSAVIAFindInProjectForm : System.Windows.Forms.Form
    {
        public ELSAVIAFindInProjectForm ()
        {
            InitializeComponent();
        }

        public string TextToFind
        {
            get { return cbTextToFind.Text; }
            set { cbTextToFind.Text = value; }
        }

        public bool CaseSensitive
        {
            get { return cbMaiuscole.Checked; }
            set { cbMaiuscole.Checked = value; }
        }

        public bool WholeWord
        {
            get { return cbParolaIntera.Checked; }
            set { cbParolaIntera.Checked = value; }
        }

        /// <summary>
        /// The getter starts from fstNull and ORs in one flag per checked box; with Variables and
        /// Code checked it returns fstVariables | fstCode.
        /// </summary>
        public FindSourceType FindSourceType
        {
            get
            {
                FindSourceType list = FindSourceType.fstNull;
                if (cbVariables.Checked)
                    list |= FindSourceType.fstVariables;
                if (cbCode.Checked)
                    list |= FindSourceType.fstCode;
                if (cbObjects.Checked)
                    list |= FindSourceType.fstObjects;
                if (cbStructures.Checked)
                    list |= FindSourceType.fstStructs;
                if (cbCANOpen.Checked)
                    list |= FindSourceType.fstCANOpen;

                return list;
            }
            set
            {
                // The setter only ever checks boxes and never unchecks them, so a box already
                // checked stays checked even if its flag is absent from the value.
                if ((value & FindSourceType.fstVariables) != 0)
                    cbVariables.Checked = true;
                if ((value & FindSourceType.fstCode) != 0)
                    cbCode.Checked = true;
                if ((value & FindSourceType.fstObjects) != 0)
                    cbObjects.Checked = true;
                if ((value & FindSourceType.fstStructs) != 0)
                    cbStructures.Checked = true;
                if ((value & FindSourceType.fstCANOpen) != 0)
                    cbCANOpen.Checked = true;
            }
        }

        public FindType FindType
        {
            get
            {
                if (rbAllProject.Checked)
                    return FindType.ftProject;
                if (rbAllOpenedDocuments.Checked)
                    return FindType.ftOpenedDocuments;
                return FindType.ftNull;
            }
            set
            {
                // Both buttons are cleared first, so a value without either flag leaves neither
                // checked and the getter then returns ftNull.
                rbAllProject.Checked = false;
                rbAllOpenedDocuments.Checked = false;
                
                if ((value & FindType.ftProject) != 0)
                    rbAllProject.Checked = true;
                if ((value & FindType.ftOpenedDocuments) != 0)
                    rbAllOpenedDocuments.Checked = true;
            }
        }


        /// <summary>
        /// Assigned only in OnLoad; btnClearHistory_Click and OnFormClosed both depend on it being
        /// set.
        /// </summary>
        ELSAVIAFindSettings _fSettings;

        protected override void OnLoad (EventArgs e)
        {
            base.OnLoad(e);

            _fSettings = ELSAVIAServiceManager.SettingsService.FindSettings;

            // Walks the stored list from last to first, so the dropdown shows the entries in the
            // reverse of their stored order.
            for (int i = (_fSettings.FindStrings.Count - 1); i >= 0; i--)
            {
                string text = _fSettings.FindStrings[i];
                this.cbTextToFind.Items.Add(text);
            }

            this.cbMaiuscole.Checked = _fSettings.CaseSensitive;
            this.cbParolaIntera.Checked = _fSettings.WholeWord;
            // Goes through the property setter, which adds checks but never clears them.
            this.FindSourceType = _fSettings.FindSourceType;
            this.FindType = _fSettings.FindType;
        }

        protected override void OnFormClosed (FormClosedEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                // With empty text nothing is stored, and DialogResult becomes Cancel so the caller
                // treats the dialog as cancelled.
                if (!string.IsNullOrEmpty(TextToFind))
                {
                    _fSettings.FindStrings.AddFindString(TextToFind);
                    _fSettings.CaseSensitive = this.CaseSensitive;
                    _fSettings.WholeWord = this.WholeWord;
                    _fSettings.FindSourceType = this.FindSourceType;
                    _fSettings.FindType = this.FindType;
                    ELSAVIAServiceManager.SettingsService.Save();
                }
                else
                    this.DialogResult = DialogResult.Cancel;
            }
            base.OnFormClosed(e);
        }

        private void btnClearHistory_Click (object sender, EventArgs e)
        {
            // Empties both the saved history and the dropdown, but it does not call Save.
            _fSettings.FindStrings.Clear();
            this.cbTextToFind.Items.Clear();
        }

        private void cbMaiuscole_CheckedChanged (object sender, EventArgs e)
        {
        }

        private void cbParolaIntera_CheckedChanged (object sender, EventArgs e)
        {
        }
    }
}
