/*
 * Replaces text throughout an open project. ReplaceInProject shows a dialog for the search and
 * replacement strings. It then runs one pass for each source kind whose flag is set in the shared
 * find settings: variables, code units, objects, structure names and CANOpen mapped data. Each
 * pass tests a field with FindInString and, on a match, overwrites the whole field with the
 * replacement and marks the project modified. The Project setter links the project back to this
 * manager, and the ReplaceStarted and ReplaceTerminated events bracket a run while the wait form
 * is shown.
 */
using System;
using LORDEZO.Core.Services;

namespace LORDEZO.Core.Replacer
{
    public class ELSAVIAReplaceManager
    {
        /// <summary>
        /// Null until Project is set; every replace pass returns at once while it is null or while
        /// the project is not opened.
        /// </summary>
        private LORDEZO.Core.Project.ELSAVIAProjectManager _project = null;
    public ELSAVIAReplaceManager()
    {
    }

    public LORDEZO.Core.Project.ELSAVIAProjectManager Project
    {
        get
        {
            return _project;
        }
        // Besides storing the value, a non-null project gets this manager as its ReplaceManager,
        // so each side points at the other; setting null clears only this side.
        set
        {
            _project = value;
            if (_project != null)
                _project.ReplaceManager = this;
        }
    }
    public void Find()
        {
        }

        /// <summary>
        /// str only seeds the dialog; the strings actually used come back from the dialog, and
        /// cancelling returns before any event is raised.
        /// </summary>
        public void ReplaceInProject(string str)
        {
            if (_project == null)
                return;
            if(!_project.Opened)
                return;

            string txtToFind = str;
            string strReplace = string.Empty;

            ELSAVIAReplaceInProjectForm frmReplace = new ELSAVIAReplaceInProjectForm();
            frmReplace.TextToFind = str;
            if (frmReplace.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            txtToFind = frmReplace.TextToFind;
            strReplace = frmReplace.TextToReplace;

            // An empty replacement ends the run here, so nothing is changed and neither event
            // fires.
            if (string.IsNullOrEmpty(strReplace))
                return;

            RaiseReplaceStarted();
            ELSAVIAServiceManager.WaitForm.Text = ELSAVIAServiceManager.LocaleService["@_sostituzione nel progetto..."];
            ELSAVIAServiceManager.WaitForm.Show();

            // Every pass below gets whole-word, case-insensitive matching as fixed arguments; only
            // FindSourceType is read from these settings, not their WholeWord or CaseSensitive
            // values.
            LORDEZO.Core.Services.Finder.ELSAVIAFindSettings st = ELSAVIAServiceManager.SettingsService.FindSettings;
            // FindSourceType is tested as bit flags, so a value that combines fstVariables and
            // fstCode runs both passes; passes always run in the order variables, code, objects,
            // structs, CANOpen.
            if ((st.FindSourceType & LORDEZO.Core.Services.Finder.FindSourceType.fstVariables) != 0)
                ReplaceInVariables(txtToFind, strReplace, true, false);
            if ((st.FindSourceType & LORDEZO.Core.Services.Finder.FindSourceType.fstCode) != 0)
                ReplaceInCode(txtToFind, strReplace, true, false);
            if ((st.FindSourceType & LORDEZO.Core.Services.Finder.FindSourceType.fstObjects) != 0)
                ReplaceInObjects(txtToFind, strReplace, true, false);
            if ((st.FindSourceType & LORDEZO.Core.Services.Finder.FindSourceType.fstStructs) != 0)
                ReplaceInStructs(txtToFind, strReplace, true, false);
            if ((st.FindSourceType & LORDEZO.Core.Services.Finder.FindSourceType.fstCANOpen) != 0)
                ReplaceInCANOpenDefs(txtToFind, strReplace, true, false);
            ELSAVIAServiceManager.WaitForm.Hide();
            RaiseReplaceTerminated();
        }

        /// <summary>
        /// Walks the variable manager's collections in turn and replaces the name or type string of
        /// each matching entry. The field is replaced as a whole: searching whole-word for "speed"
        /// in the name "MOTOR SPEED" splits it into "MOTOR" and "SPEED", matches the second word,
        /// and sets the name to just the replacement.
        /// </summary>
        protected void ReplaceInVariables(string text, string strReplace, bool WholeWord, bool CaseSensitive)
        {
            if (this.Project == null)
                return;
            if (!this.Project.Opened)
                return;
            int nStep = 0;
            foreach (LORDEZO.Core.Project.Variables.ELSAVIAInternalVariable var in this.Project.VariablesManager.Variables)
            {
                if (this.FindInString(var.Name, text, WholeWord, CaseSensitive))
                {
                    var.Name = strReplace;
                    this.Project.Modified = true;
                }
                if (this.FindInString(var.VarType, text, WholeWord, CaseSensitive))
                {
                    var.VarType= strReplace;
                    this.Project.Modified = true;
                }
                nStep++;
            }
            // BitVariables maps each vector variable to its bits. A match on the vector's own name
            // renames its Parent, not the vector, and is skipped when Parent is null; each bit
            // listed under the key is checked and renamed on its own.
            foreach (LORDEZO.Core.Project.Variables.ELSAVIAVectorVariable var in this.Project.VariablesManager.BitVariables.Keys)
            {
                if (this.FindInString(var.Name, text, WholeWord, CaseSensitive) && var.Parent != null)
                {
                    var.Parent.Name = strReplace;
                    this.Project.Modified = true;
                }
                foreach (LORDEZO.Core.Project.Variables.ELSAVIABitVariable bit in this.Project.VariablesManager.BitVariables[var])
                {
                    if (this.FindInString(bit.Name, text, WholeWord, CaseSensitive))
                    {
                        bit.Name = strReplace;
                        this.Project.Modified = true;
                    }
                }
                nStep++;
            }
            nStep = 0;
            // Define entries are checked on their name and on their Val text.
            foreach (LORDEZO.Core.Project.Variables.ELSAVIADefineVariable def in this.Project.VariablesManager.DefineVariables)
            {
                if (this.FindInString(def.Name, text, WholeWord, CaseSensitive))
                {
                    def.Name = strReplace;
                    this.Project.Modified = true;
                }
                if (this.FindInString(def.Val, text, WholeWord, CaseSensitive))
                {
                    def.Val = strReplace;
                    this.Project.Modified = true;
                }
                nStep++;
            }
            nStep = 0;
            foreach (LORDEZO.Core.Project.Variables.ELSAVIAStaticVariable stat in this.Project.VariablesManager.StaticVariables)
            {
                if (this.FindInString(stat.Name, text, WholeWord, CaseSensitive))
                {
                    stat.Name = strReplace;
                    this.Project.Modified = true;
                }
                if (this.FindInString(stat.VarType, text, WholeWord, CaseSensitive))
                {
                    stat.VarType = strReplace;
                    this.Project.Modified = true;
                }
                nStep++;
            }
            nStep = 0;
            foreach (LORDEZO.Core.Project.Variables.ELSAVIAFixedVariable fix in this.Project.VariablesManager.FixedVariables)
            {
                if (this.FindInString(fix.Name, text, WholeWord, CaseSensitive))
                {
                    fix.Name = strReplace;
                    this.Project.Modified = true;
                }
                if (this.FindInString(fix.VarType, text, WholeWord, CaseSensitive))
                {
                    fix.VarType = strReplace;
                    this.Project.Modified = true;
                }
                nStep++;
            }
        }
        /// <summary>
        /// Leaves matching to each POU's own Replace and marks the project modified for every POU
        /// visited, so Modified becomes true whenever the project has at least one POU, whether or
        /// not anything matched.
        /// </summary>
        protected void ReplaceInCode(string text, string strReplace, bool WholeWord, bool CaseSensitive)
        {
            if (this.Project == null)
                return;
            if (!this.Project.Opened)
                return;
            foreach (ValmeTix.Data.ValmeTixPOU pou in this.Project.POUDocuments)
            {
                pou.Replace(text, strReplace, WholeWord, CaseSensitive);
                this.Project.Modified = true;
            }
        }
        protected void ReplaceInObjects(string text, string strReplace, bool WholeWord, bool CaseSensitive)
        {
            if (this.Project == null)
                return;
            if (!this.Project.Opened)
                return;
            // The object's name and each non-null property value are checked separately, the value
            // through its ToString text; a matching property gets the replacement string through
            // SerPropertyValue.
            foreach (LORDEZO.Core.Services.Objects.ELSAVIAObject obj in this.Project.ProjectObjects)
            {
                if (this.FindInString(obj.Name, text, WholeWord, CaseSensitive))
                {
                    obj.Name = strReplace;
                    this.Project.Modified = true;
                }
                foreach (LORDEZO.Core.Services.Objects.ELSAVIAObjectProperty prop in obj.Properties.Values)
                {
                    if (prop.Value != null)
                    {
                        string strValue = prop.Value.ToString();
                        if (this.FindInString(strValue, text, WholeWord, CaseSensitive))
                        {
                            obj.SerPropertyValue(prop, strReplace);
                            this.Project.Modified = true;
                        }
                    }
                }
            }
        }
        protected void ReplaceInStructs(string text, string strReplace, bool WholeWord, bool CaseSensitive)
        {
            if (this.Project == null)
                return;
            if (!this.Project.Opened)
                return;
            // Only the Name of each structure collection is checked, and collections with a null
            // Name are skipped.
            foreach (LORDEZO.Core.Project.Structures.ELSAVIAStructureItemsCollection str in this.Project.StructuresManager)
            {
                if (str.Name != null)
                {
                    string strValue = str.Name;
                    if (this.FindInString(strValue, text, WholeWord, CaseSensitive))
                    {
                        str.Name = strReplace;
                        this.Project.Modified = true;
                    }
                }
            }
        }
        /// <summary>
        /// Does nothing unless the CANOpen manager is enabled. Otherwise it walks node indices 0 to
        /// NodesCount - 1 of the node data collection, and within each node every PDO and every
        /// mapped data entry, renaming the entries whose Name matches.
        /// </summary>
        protected void ReplaceInCANOpenDefs(string text, string strReplace, bool WholeWord, bool CaseSensitive)
        {
            if (this.Project == null)
                return;
            if (!this.Project.Opened)
                return;
            if (!this.Project.HWManager.CanOpenManager.Enable)
                return;
            int nStep = 0;
            LORDEZO.Core.HWConfig.CAN.VTBHWCanOpenManager manager = this.Project.HWManager.CanOpenManager;
            EldeTro.CANOpen.ELSAVIAObjectCANOpenNodesDataCollection col= manager.CANOpenDataManager.GetNodesData();
            for (; nStep < manager.CANOpenDataManager.NodesCount; nStep++)
            {
                foreach (EldeTro.CANOpen.ELSAVIAObjectCANOpenPDO pdo in col[nStep].PDOs)
                {
                    foreach (EldeTro.CANOpen.ELSAVIAObjectCANOpenData data in pdo.Nmap)
                    {
                        if (this.FindInString(data.Name, text, WholeWord, CaseSensitive))
                        {
                            data.Name = strReplace;
                        }
                    }
                }
            }
            // Set after the loops whether or not any name matched.
            this.Project.Modified = true;
        }
        /// <summary>
        /// Decides whether check occurs in src. In whole-word mode src is split on spaces and tabs,
        /// and some word must equal check; string.Compare ignores case when caseSens is false.
        /// Otherwise check may be any substring, compared after invariant lowercasing when the
        /// match is case-insensitive. Example: with src "MotorSpeed", check "speed" and caseSens
        /// false, whole-word mode returns false because the single word differs, while substring
        /// mode returns true.
        /// </summary>
        protected bool FindInString(string src, string check, bool whole, bool caseSens)
        {
            if (whole)
            {
                // Consecutive separators yield empty words, so "A  B" splits into "A", "", "B" and
                // an empty check would match the middle word.
                string[] words = src.Split(new char[] { ' ', '\t' });
                if (words.Length == 0)
                    return false;
                foreach (string word in words)
                {
                    if (string.Compare(word, check, !caseSens) == 0)
                        return true;
                }
            }
            else
            {
                if (!caseSens)
                {
                    string strsrc = src.ToLower(System.Globalization.CultureInfo.InvariantCulture);
                    string str = check.ToLower(System.Globalization.CultureInfo.InvariantCulture);

                    if (strsrc.Contains(str))
                        return true;
                }
                else
                {
                    if (src.Contains(check))
                        return true;
                }
            }
            return false;
        }

        #region ReplaceStarted
        public event LORDEZO.Core.Replacer.ReplaceStarted ReplaceStarted;
        /// <summary>
        /// Raises the event only when a handler is attached; handlers run synchronously, before the
        /// wait form is shown.
        /// </summary>
        protected void RaiseReplaceStarted()
        {
            if (ReplaceStarted != null)
                ReplaceStarted(this, EventArgs.Empty);
        }
        #endregion

        #region ReplaceTerminated
        public event LORDEZO.Core.Replacer.ReplaceTerminated ReplaceTerminated;
        /// <summary>
        /// Raised after the wait form is hidden, once all enabled passes have returned.
        /// </summary>
        protected void RaiseReplaceTerminated()
        {
            if (ReplaceTerminated != null)
                ReplaceTerminated(this, EventArgs.Empty);
        }
        #endregion
}
}
