/*
 * Searches the open project for text and lists variables that nothing else refers to.
 * FindInProject asks the user for the text in a dialog, clears Provider and shows the shared wait
 * form. It then runs one FindIn* method for each source flag set in the find settings, and each
 * method turns its matches into references. The unused-variable scan is started by
 * FindUnusedVariables, which hands this manager to a worker thread; _findUnusedThread marks a scan
 * as running until FindUnusedVariablesTerminated clears it. Both kinds of search are bracketed by
 * the FindStarted and FindTerminated events.
 */
using System;
using System.Linq;
using System.Globalization;

using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using System.Windows.Forms;
using LORDEZO.Core.Services.Finder;
using LORDEZO.Core.Project.Structures;
using LORDEZO.Core.Project.Variables;
using ValmeTix.Data;
using ValmeTix.Data.Text.ELSAVIA;
using ValmeTix.Data.Graphic.LD;
using ValmeTix;
using LORDEZO.Core.Services.Objects;

namespace LORDEZO.Core.Finder
{
    /// <summary>
    /// Searches the open project for text and reports each match to Provider as a ELSAVIAReference. It
    /// also lists unused variables through a worker thread. Provider must be set before any search,
    /// since it is used without a null check.
    /// </summary>
    public class ELSAVIAFindManager
    {
        #region Member data
        /// <summary>
        /// Cleared at the start of each search and then sent one reference per match.
        /// </summary>
        private IVTBFindProvider _provider = null;
        private ELSAVIAProjectManager _project = null;
        /// <summary>
        /// Non-null while an unused-variable scan is running; FindUnusedVariables will not start
        /// another scan until FindUnusedVariablesTerminated resets this field to null.
        /// </summary>
        private ELSAVIAFindUnusedVarsThread _findUnusedThread = null;
        #endregion

        #region Construction and deletion
        public ELSAVIAFindManager()
        {
        }
        #endregion // Construction and deletion

        #region Public properties
        public IVTBFindProvider Provider
        {
            get { return _provider; }
            set { _provider = value; }
        }
        public ELSAVIAProjectManager Project
        {
            get { return _project; }
            set 
            { 
                _project = value;
                // Registers this manager on the project as its FindManager; assigning null only
                // clears the field here and updates no project.
                if (_project != null) _project.FindManager = this;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Has an empty body; text searches go through FindInProject instead.
        /// </summary>
        public void Find()
        {
        }
        /// <summary>
        /// Returns silently when there is no project, the project is not open, or the dialog is
        /// cancelled; str only seeds the dialog, and the text searched is what the dialog returns.
        /// </summary>
        public void FindInProject(string str)
        {
            if (_project == null) return;
            if (!_project.Opened) return;

            string textToSearch = str;
            ELSAVIAFindInProjectForm form = new ELSAVIAFindInProjectForm();
            form.TextToFind = str;
            if (form.ShowDialog() != DialogResult.OK) return;
            textToSearch = form.TextToFind;

            // Raised only after the dialog is accepted, so a cancelled dialog raises neither
            // event.
            RaiseFindStarted();

            // Cleared first so results from an earlier search do not mix with this one.
            Provider.Clear();

            ELSAVIAServiceManager.WaitForm.Text = ELSAVIAServiceManager.LocaleService["@_Ricerca nel progetto..."];
            ELSAVIAServiceManager.WaitForm.Show();
            ELSAVIAFindSettings settings = ELSAVIAServiceManager.SettingsService.FindSettings;

            // FindSourceType is tested as a set of flags, so several sources can run in one
            // search; with fstVariables and fstCode both set, FindInVariables runs first and then
            // FindInCode, and references are added in this fixed source order.
            if ((settings.FindSourceType & FindSourceType.fstVariables) != 0)
            {
                FindInVariables(textToSearch, settings.WholeWord, settings.CaseSensitive);
            }
            if ((settings.FindSourceType & FindSourceType.fstCode) != 0)
            {
                FindInCode(textToSearch, settings.WholeWord, settings.CaseSensitive);
            }
            if ((settings.FindSourceType & FindSourceType.fstObjects) != 0)
            {
                FindInObjects(textToSearch, settings.WholeWord, settings.CaseSensitive);
            }
            if ((settings.FindSourceType & FindSourceType.fstStructs) != 0)
            {
                FindInStructs(textToSearch, settings.WholeWord, settings.CaseSensitive);
            }
            if ((settings.FindSourceType & FindSourceType.fstCANOpen) != 0)
            {
                FindInCANOpenDefs(textToSearch, settings.WholeWord, settings.CaseSensitive);
            }

            ELSAVIAServiceManager.WaitForm.Hide();
            RaiseFindTerminated();
        }

        /// <summary>
        /// Each variable can yield two references, one for a name match and one for a type match.
        /// Row numbers are positions in the project variable lists. Internal variables take rows 0
        /// to n-1, and bit vectors continue from n, so with 5 internal variables the third vector
        /// gets row 7. Defines, statics and fixed variables each restart at 0.
        /// </summary>
        protected void FindInVariables(string text, bool WholeWord, bool CaseSensitive)
        {
            if (this.Project == null) return;
            if (!this.Project.Opened) return;

            ELSAVIAReference reference = null;
            int curIndex = 0;
            foreach (ELSAVIAInternalVariable var in this.Project.VariablesManager.Variables)
            {
                if (this.FindInString(var.Name, text, WholeWord, CaseSensitive))
                {
                    reference = new ELSAVIAReference();
                    reference.DocReference.Row = curIndex;
                    reference.FileName = ELSAVIADocumentNames.ProjectVars;
                    reference.ReferenceObjectType = ReferenceObjectType.rotVARIABLE;
                    reference.Text = var.Name;
                    reference.Tag = var;
                    Provider.AddReference(reference);
                }
                // A type match on an internal variable still shows the variable name as Text,
                // whereas static and fixed variables below show the matched type.
                if (this.FindInString(var.VarType, text, WholeWord, CaseSensitive))
                {
                    reference = new ELSAVIAReference();
                    reference.DocReference.Row = curIndex;
                    reference.FileName = ELSAVIADocumentNames.ProjectVars;
                    reference.ReferenceObjectType = ReferenceObjectType.rotVARIABLE;
                    reference.Text = var.Name;
                    reference.Tag = var;
                    Provider.AddReference(reference);
                }
                curIndex++;
            }

            // Both the vector name and each of its bit names are checked; every bit of a vector
            // takes that vector's row.
            foreach (ELSAVIAVectorVariable vec in this.Project.VariablesManager.BitVariables.Keys)
            {
                if (this.FindInString(vec.Name, text, WholeWord, CaseSensitive))
                {
                    reference = new ELSAVIAReference();
                    reference.DocReference.Row = curIndex;
                    reference.FileName = ELSAVIADocumentNames.ProjectVars;
                    reference.ReferenceObjectType = ReferenceObjectType.rotVARIABLE_BIT;
                    reference.Text = vec.Name;
                    reference.Tag = vec;
                    Provider.AddReference(reference);
                }
                foreach (ELSAVIABitVariable bit in this.Project.VariablesManager.BitVariables[vec])
                {
                    if (this.FindInString(bit.Name, text, WholeWord, CaseSensitive))
                    {
                        reference = new ELSAVIAReference();
                        reference.DocReference.Row = curIndex;
                        reference.FileName = ELSAVIADocumentNames.ProjectVars;
                        reference.ReferenceObjectType = ReferenceObjectType.rotVARIABLE_BIT;
                        reference.Text = bit.Name;
                        reference.Tag = bit;
                        Provider.AddReference(reference);
                    }
                }
                curIndex++;
            }
            // Defines are numbered from 0 in their own list.
            curIndex = 0;
            foreach (ELSAVIADefineVariable def in this.Project.VariablesManager.DefineVariables)
            {
                if (this.FindInString(def.Name, text, WholeWord, CaseSensitive))
                {
                    reference = new ELSAVIAReference();
                    reference.DocReference.Row = curIndex;
                    reference.FileName = ELSAVIADocumentNames.ProjectVars;
                    reference.ReferenceObjectType = ReferenceObjectType.rotVARIABLE_DEFINE;
                    reference.Text = def.Name;
                    reference.Tag = def;
                    Provider.AddReference(reference);
                }
                // A match in the define's value shows the value itself as Text.
                if (this.FindInString(def.Val, text, WholeWord, CaseSensitive))
                {
                    reference = new ELSAVIAReference();
                    reference.DocReference.Row = curIndex;
                    reference.FileName = ELSAVIADocumentNames.ProjectVars;
                    reference.ReferenceObjectType = ReferenceObjectType.rotVARIABLE_DEFINE;
                    reference.Text = def.Val;
                    reference.Tag = def;
                    Provider.AddReference(reference);
                }
                curIndex++;
            }

            curIndex = 0;
            // Static variables restart row numbering at 0; a type match shows the type as Text.
            foreach (ELSAVIAStaticVariable var in this.Project.VariablesManager.StaticVariables)
            {
                if (this.FindInString(var.Name, text, WholeWord, CaseSensitive))
                {
                    reference = new ELSAVIAReference();
                    reference.DocReference.Row = curIndex;
                    reference.FileName = ELSAVIADocumentNames.ProjectVars;
                    reference.ReferenceObjectType = ReferenceObjectType.rotVARIABLE_STATIC;
                    reference.Text = var.Name;
                    reference.Tag = var;
                    Provider.AddReference(reference);
                }
                if (this.FindInString(var.VarType, text, WholeWord, CaseSensitive))
                {
                    reference = new ELSAVIAReference();
                    reference.DocReference.Row = curIndex;
                    reference.FileName = ELSAVIADocumentNames.ProjectVars;
                    reference.ReferenceObjectType = ReferenceObjectType.rotVARIABLE_STATIC;
                    reference.Text = var.VarType;
                    reference.Tag = var;
                    Provider.AddReference(reference);
                }
                curIndex++;
            }
            curIndex = 0;
            // Fixed variables follow the same numbering and Text rules as the static ones above.
            foreach (ELSAVIAFixedVariable var in this.Project.VariablesManager.FixedVariables)
            {
                if (this.FindInString(var.Name, text, WholeWord, CaseSensitive))
                {
                    reference = new ELSAVIAReference();
                    reference.DocReference.Row = curIndex;
                    reference.FileName = ELSAVIADocumentNames.ProjectVars;
                    reference.ReferenceObjectType = ReferenceObjectType.rotVARIABLE_FIXED;
                    reference.Text = var.Name;
                    reference.Tag = var;
                    Provider.AddReference(reference);
                }
                if (this.FindInString(var.VarType, text, WholeWord, CaseSensitive))
                {
                    reference = new ELSAVIAReference();
                    reference.DocReference.Row = curIndex;
                    reference.FileName = ELSAVIADocumentNames.ProjectVars;
                    reference.ReferenceObjectType = ReferenceObjectType.rotVARIABLE_FIXED;
                    reference.Text = var.VarType;
                    reference.Tag = var;
                    Provider.AddReference(reference);
                }
                curIndex++;
            }
        }
        /// <summary>
        /// File names take the form "Project.&lt;POU name&gt;" plus ".$elsavia$" for text POUs or
        /// ".$ld$" for ladder POUs. Other POU kinds get no suffix and keep the default IsGraphic.
        /// Only ladder references carry a network id. Unlike variable matches, FindText is set to
        /// the searched text.
        /// </summary>
        protected void FindInCode(string text, bool WholeWord, bool CaseSensitive)
        {
            if (this.Project == null) return;
            if (!this.Project.Opened) return;

            foreach (ValmeTixPOU pou in this.Project.POUDocuments)
            {
                // Matching is delegated to each POU's own Find; a null result and an empty
                // collection are both treated as no match.
                ValmeTixReferencesCollection refs = pou.Find(text, WholeWord, CaseSensitive);
                if (refs != null && refs.Count > 0)
                {
                    foreach (ValmeTixReference res in refs)
                    {
                        ELSAVIAReference reference = new ELSAVIAReference();
                        reference.FileName = "Project." + pou.Name;
                        if (pou is PxVTBPOU)
                        {
                            reference.FileName += ".$elsavia$";
                            reference.DocReference.IsGraphic = false;
                        }
                        if (pou is ValmeTixLDPOU)
                        {
                            reference.FileName += ".$ld$";
                            reference.DocReference.IsGraphic = true;
                            reference.DocReference.NetworkId = res.NetworkId;
                        }
                        // Row and column come from the match location inside the POU, unlike the
                        // other sources, which use list positions or 0.
                        reference.DocReference.Row = res.Location.Row;
                        reference.DocReference.Column = res.Location.Column;
                        reference.ReferenceObjectType = ReferenceObjectType.rotPOU;
                        reference.Text = res.Text;
                        reference.FindText = text;
                        reference.Tag = pou;
                        Provider.AddReference(reference);
                    }
                }
            }
        }
        /// <summary>
        /// Object matches always use row 0 and wrap the object in a ELSAVIAReferenceToObject. A name
        /// match and each matching property value each give a separate reference. Properties with a
        /// null value are skipped, since ToString cannot be called on them.
        /// </summary>
        protected void FindInObjects(string text, bool WholeWord, bool CaseSensitive)
        {
            if (this.Project == null) return;
            if (!this.Project.Opened) return;

            foreach (ELSAVIAObject obj in this.Project.ProjectObjects)
            {
                if (this.FindInString(obj.Name, text, WholeWord, CaseSensitive))
                {
                    ELSAVIAReference reference = new ELSAVIAReference();
                    reference.DocReference.Row = 0;
                    reference.FileName = ELSAVIADocumentNames.ProjectObjects;
                    reference.ReferenceObjectType = ReferenceObjectType.rotOBJECT;
                    reference.Text = obj.Name;
                    reference.Tag = new ELSAVIAReferenceToObject(reference.FileName, obj);
                    Provider.AddReference(reference);
                }
                foreach (ELSAVIAObjectProperty prop in obj.Properties.Values)
                {
                    if (prop.Value == null) continue;
                    string val = prop.Value.ToString();
                    if (this.FindInString(val, text, WholeWord, CaseSensitive))
                    {
                        ELSAVIAReference reference = new ELSAVIAReference();
                        reference.DocReference.Row = 0;
                        reference.FileName = ELSAVIADocumentNames.ProjectObjects;
                        reference.ReferenceObjectType = ReferenceObjectType.rotOBJECT;
                        reference.Text = prop.Value.ToString();
                        reference.Tag = new ELSAVIAReferenceToObject(reference.FileName, obj);
                        Provider.AddReference(reference);
                    }
                }
            }
        }
        /// <summary>
        /// Only structure names are searched, not their items; structures with a null name are
        /// skipped, and every match uses row 0.
        /// </summary>
        protected void FindInStructs(string text, bool WholeWord, bool CaseSensitive)
        {
            if (this.Project == null) return;
            if (!this.Project.Opened) return;

            foreach (ELSAVIAStructureItemsCollection scol in this.Project.StructuresManager)
            {
                if (scol.Name == null) continue;
                string val = scol.Name;
                if (this.FindInString(val, text, WholeWord, CaseSensitive))
                {
                    ELSAVIAReference reference = new ELSAVIAReference();
                    reference.DocReference.Row = 0;
                    reference.FileName = ELSAVIADocumentNames.ProjectStructs;
                    reference.ReferenceObjectType = ReferenceObjectType.rotSTRUCTURE;
                    reference.Text = scol.Name;
                    reference.Tag = scol;
                    Provider.AddReference(reference);
                }
            }
        }
        /// <summary>
        /// Only CANopen variable names are searched. Unlike the other list sources, FindText is set
        /// here, to the variable name rather than the searched text.
        /// </summary>
        protected void FindInCANOpenDefs(string text, bool WholeWord, bool CaseSensitive)
        {
            if (this.Project == null) return;
            if (!this.Project.Opened) return;

            foreach (VTBVCBVariable vcbvar in this.Project.HWManager.CanOpenVariables)
            {
                string val = vcbvar.Name;
                if (this.FindInString(val, text, WholeWord, CaseSensitive))
                {
                    ELSAVIAReference reference = new ELSAVIAReference();
                    reference.DocReference.Row = 0;
                    reference.FileName = ELSAVIADocumentNames.ProjectCANOpen;
                    reference.ReferenceObjectType = ReferenceObjectType.rotCANOPEN_VARS;
                    reference.Text = vcbvar.Name;
                    reference.FindText = vcbvar.Name;
                    reference.Tag = vcbvar;
                    Provider.AddReference(reference);
                }
            }            
        }

        /// <summary>
        /// In whole-word mode src is split on spaces and tabs only, so text such as "a.b" or "x,y"
        /// counts as one word. Each piece is compared in full, ignoring case unless caseSens is
        /// set; for example src "INT x" with check "int", whole word and case-insensitive, matches
        /// on "INT". Otherwise a substring test is made, on invariant-lowercased copies when not
        /// case-sensitive, so "MotorSpeed" contains "speed". An empty check matches any src in
        /// substring mode. A null src throws, which is why FindInObjects and FindInStructs skip
        /// null values first.
        /// </summary>
        protected bool FindInString(string src, string check, bool whole, bool caseSens)
        {
            if (whole)
            {
                string[] substrings = src.Split(new char[] { ' ', '\t' });
                if (substrings == null || substrings.Length == 0) return false;
                foreach (string s in substrings)
                {
                    if (string.Compare(s, check, !caseSens) == 0) return true;
                }
            }
            else
            {
                if (!caseSens)
                {
                    string s1 = src.ToLower(CultureInfo.InvariantCulture);
                    string s2 = check.ToLower(CultureInfo.InvariantCulture);
                    if (s1.Contains(s2)) return true;
                }
                else
                {
                    if (src.Contains(check)) return true;
                }
            }
            return false;
        }

        #region // Find unused //
        /// <summary>
        /// Returns at once when a scan is already running; otherwise the worker thread receives
        /// this manager as its parameter.
        /// </summary>
        public void FindUnusedVariables()
        {
            if (_project == null) return;
            if (!_project.Opened) return;
            if (_findUnusedThread != null) return;

            _findUnusedThread = new ELSAVIAFindUnusedVarsThread();
            _findUnusedThread.ThreadParameter = this;
            _findUnusedThread.Start();
        }

        /// <summary>
        /// Runs on whichever thread calls it and reads _project without a null check. Every check
        /// here is whole-word and case-insensitive. A variable is listed as unused only when no POU
        /// finds its base name, no bit vector has the same base name and no define value, up to its
        /// first "(", equals it.
        /// </summary>
        public void FindUnusedVariablesAsync()
        {
            Provider.Clear();

            ELSAVIAFindSettings settings = ELSAVIAServiceManager.SettingsService.FindSettings;
            ELSAVIAReference reference = null;
            int curIndex = 0;

            #region // Variables //
            curIndex = 0;            
            // Count is re-read on each pass through the loop.
            while (curIndex < _project.VariablesManager.Variables.Count)
            {
                ELSAVIAInternalVariable var = _project.VariablesManager.Variables[curIndex];
                if (!VariableUsedInCode(var, true, false) && !VariableUsedInBits(var, true, false) && !VariableUsedInDefines(var, true, false))
                {
                    reference = new ELSAVIAReference();
                    reference.DocReference.Row = curIndex;
                    reference.FileName = ELSAVIADocumentNames.ProjectVars;
                    reference.ReferenceObjectType = ReferenceObjectType.rotVARIABLE;
                    reference.Text = var.Name;
                    reference.Tag = var;
                    Provider.AddReference(reference);
                }
                curIndex++;
            }            
            curIndex = 0;
            while (curIndex < _project.VariablesManager.StaticVariables.Count)
            {
                ELSAVIAStaticVariable var = _project.VariablesManager.StaticVariables[curIndex];
                if (!VariableUsedInCode(var, true, false) && !VariableUsedInBits(var, true, false) && !VariableUsedInDefines(var, true, false))
                {
                    reference = new ELSAVIAReference();
                    reference.DocReference.Row = curIndex;
                    reference.FileName = ELSAVIADocumentNames.ProjectVars;
                    reference.ReferenceObjectType = ReferenceObjectType.rotVARIABLE_STATIC;
                    reference.Text = var.Name;
                    reference.Tag = var;
                    Provider.AddReference(reference);
                }
                curIndex++;
            }
            curIndex = 0;
            while (curIndex < _project.VariablesManager.FixedVariables.Count)
            {
                ELSAVIAFixedVariable var = _project.VariablesManager.FixedVariables[curIndex];
                if (!VariableUsedInCode(var, true, false) && !VariableUsedInBits(var, true, false) && !VariableUsedInDefines(var, true, false))
                {
                    reference = new ELSAVIAReference();
                    reference.DocReference.Row = curIndex;
                    reference.FileName = ELSAVIADocumentNames.ProjectVars;
                    reference.ReferenceObjectType = ReferenceObjectType.rotVARIABLE_FIXED;
                    reference.Text = var.Name;
                    reference.Tag = var;
                    Provider.AddReference(reference);
                }
                curIndex++;
            }

            curIndex = 0;
            // Bits are checked only against code, using the full bit name rather than a base name.
            // Here curIndex counts vectors from 0 instead of continuing after internal variables,
            // and all bits of a vector share its row.
            foreach (ELSAVIAVectorVariable vec in this.Project.VariablesManager.BitVariables.Keys)
            {
                foreach (ELSAVIABitVariable bit in this.Project.VariablesManager.BitVariables[vec])
                {
                    if (!VariableUsedInCode(bit.Name, true, false))
                    {
                        reference = new ELSAVIAReference();
                        reference.DocReference.Row = curIndex;
                        reference.FileName = ELSAVIADocumentNames.ProjectVars;
                        reference.ReferenceObjectType = ReferenceObjectType.rotVARIABLE_BIT;
                        reference.Text = bit.Name;
                        reference.Tag = bit;
                        Provider.AddReference(reference);
                    }
                }
                curIndex++;
            }
            curIndex = 0;
            while (curIndex < _project.VariablesManager.DefineVariables.Count)
            {
                ELSAVIADefineVariable def = _project.VariablesManager.DefineVariables[curIndex];
                // Defines are reported as unused only when no POU mentions their base name; bit
                // vectors and other defines are not checked for them.
                if (!VariableUsedInCode(def, true, false))
                {
                    reference = new ELSAVIAReference();
                    reference.DocReference.Row = curIndex;
                    reference.FileName = ELSAVIADocumentNames.ProjectVars;
                    reference.ReferenceObjectType = ReferenceObjectType.rotVARIABLE_DEFINE;
                    reference.Text = def.Name;
                    reference.Tag = def;
                    Provider.AddReference(reference);
                }
                curIndex++;
            }
            #endregion
        }
        public void FindUnusedVariablesStarted()
        {
            RaiseFindStarted();
        }
        /// <summary>
        /// The running-scan field is cleared before the event is raised, so a FindTerminated
        /// handler can start a new scan right away.
        /// </summary>
        public void FindUnusedVariablesTerminated()
        {
            _findUnusedThread = null;
            RaiseFindTerminated();
        }

        protected bool VariableUsedInCode(ELSAVIAVariable v, bool WholeWord, bool CaseSensitive)
        {
            // Searches for BaseName, not Name, so the term looked for in code is the variable's
            // base name.
            return VariableUsedInCode(v.BaseName, WholeWord, CaseSensitive);
        }
        /// <summary>
        /// Stops at the first POU with a match; a project with no POU documents makes every name
        /// count as unused in code.
        /// </summary>
        protected bool VariableUsedInCode(string v, bool WholeWord, bool CaseSensitive)
        {
            bool res = false;
            foreach (ValmeTixPOU pou in this.Project.POUDocuments)
            {
                ValmeTixReferencesCollection refs = pou.Find(v, WholeWord, CaseSensitive);
                if (refs != null && refs.Count > 0)
                {
                    res = true;
                    break;
                }
            }

            return res;
        }
        /// <summary>
        /// Returns true when a bit vector's base name equals the variable's base name (whole word)
        /// or contains it. In case-insensitive mode both names are compared as invariant uppercase
        /// copies; for example variable "Pump" and vector "PUMP" both become "PUMP" and count as
        /// used.
        /// </summary>
        protected bool VariableUsedInBits(ELSAVIAVariable v, bool WholeWord, bool CaseSensitive)
        {
            bool res = false;

            string nameToCheck = string.Empty;
            string nameToFind = v.BaseName;
            if (!CaseSensitive)
            {
                nameToFind = nameToFind.ToUpper(CultureInfo.InvariantCulture);
            }
            foreach (ELSAVIAVectorVariable vec in this.Project.VariablesManager.BitVariables.Keys)
            {
                nameToCheck = vec.BaseName;
                if (!CaseSensitive)
                {
                    nameToCheck = nameToCheck.ToUpper(CultureInfo.InvariantCulture);
                }
                if (WholeWord)
                {
                    if (string.Compare(nameToCheck, nameToFind) != 0) continue;
                    res = true;
                    break;
                }
                else
                {
                    if (nameToCheck.Contains(nameToFind))
                    {
                        res = true;
                        break;
                    }
                }
            }

            return res;
        }
        /// <summary>
        /// Each define value is cut at its first "(" before comparing, so a value "Speed(2)" is
        /// checked as "Speed" and makes a variable named Speed count as used. In whole-word mode
        /// the cut value must equal the base name exactly, so "Speed + 1" does not match; in
        /// substring mode it does.
        /// </summary>
        protected bool VariableUsedInDefines(ELSAVIAVariable v, bool WholeWord, bool CaseSensitive)
        {
            bool res = false;

            string nameToCheck = string.Empty;
            string nameToFind = v.BaseName;
            if (!CaseSensitive)
            {
                nameToFind = nameToFind.ToUpper(CultureInfo.InvariantCulture);
            }
            foreach (ELSAVIADefineVariable def in this.Project.VariablesManager.DefineVariables)
            {
                nameToCheck = def.Val;
                int ind = nameToCheck.IndexOf("(");
                if (ind >= 0)
                {
                    nameToCheck = nameToCheck.Substring(0, ind);
                }
                if (!CaseSensitive)
                {
                    nameToCheck = nameToCheck.ToUpper(CultureInfo.InvariantCulture);
                }
                if (WholeWord)
                {
                    if (string.Compare(nameToCheck, nameToFind) != 0) continue;
                    res = true;
                    break;
                }
                else
                {
                    if (nameToCheck.Contains(nameToFind))
                    {
                        res = true;
                        break;
                    }
                }
            }

            return res;
        }
        #endregion

        #endregion // Public methods

        #region Events
        /// <summary>
        /// Raised only when at least one handler is attached; handlers run on the thread that
        /// raises it.
        /// </summary>
        public event FindStarted FindStarted;
        protected void RaiseFindStarted()
        {
            if (FindStarted != null) FindStarted(this, EventArgs.Empty);
        }
        public event FindTerminated FindTerminated;
        protected void RaiseFindTerminated()
        {
            if (FindTerminated != null) FindTerminated(this, EventArgs.Empty);
        }
        #endregion
    }
}
