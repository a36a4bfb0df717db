/*
 * Holds one page's script text and the objects placed on it, and keeps parsed functions and
 * variables in step with that text. Every edit, including the Insert* helpers, goes through the
 * Code setter, which reparses only once Project is set. GetCompileCode wraps the page's lines in
 * BEGIN/END CODE, renames the _Page_* entry points after Name and tags each line. It then appends
 * GetObjectsTaskCode and one event label per object event. The Extract* methods and the
 * PLC/master-event methods walk Objects and pull text from each object or from its type's model,
 * found through the object's Manager. Add, remove and modify notifications from the object
 * collection are re-raised as this document's own events.
 */
using System;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services.Objects;
using System.Windows.Forms;
using LORDEZO.Core.Project.Functions;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using LORDEZO.Core.Services;

namespace LORDEZO.Core.Project
{
    /// <summary>
    /// A page: its script code, the objects placed on it, and the variables and functions parsed
    /// from the code.
    /// </summary>
    public class ELSAVIAPageSourceDocument : ELSAVIASourceDocument
    {
        /// <summary>
        /// Only stored and returned by ObjectsViewType; nothing in this class reads it.
        /// </summary>
        private View _objectsViewType;
        /// <summary>
        /// Shared by the Code setter and ParseCodeForVariables; Variables and StaticVars read
        /// through to it, so they show whichever parse ran last.
        /// </summary>
        protected ELSAVIACodeVarsParser _varsParser = new ELSAVIACodeVarsParser();
        /// <summary>
        /// Filled in place by the Code setter, but emptied and refilled by UpdateFunctionsList when
        /// ParseCodeForFunctions runs.
        /// </summary>
        protected ELSAVIAFunctionsCollection _functions = new ELSAVIAFunctionsCollection();
        /// <summary>
        /// Stays -1 until Id is set, and setting Id is the only place this class assigns
        /// _compilePageName.
        /// </summary>
        protected int _id = -1;
        protected string _descr = string.Empty;

        public ELSAVIAPageSourceDocument()
        {
            // Objects is backed by a field initializer, which runs before this constructor body,
            // so the collection already exists when these handlers are attached.
            Objects.ObjectAdded += new LORDEZO.Core.Services.Objects.ObjectAdded(Objects_ObjectAdded);
            Objects.ObjectRemoved += new LORDEZO.Core.Services.Objects.ObjectRemoved(Objects_ObjectRemoved);
            Objects.ObjectModified += new LORDEZO.Core.Services.Objects.ObjectModified(Objects_ObjectModified);
        }

        #region Overrides

        /// <summary>
        /// Does not edit Code; it only hands the skeleton text to DocumentCodeFunctionAdded
        /// subscribers.
        /// </summary>
        public void AddEventFunction(string fnName)
        {
            // A null or empty name raises nothing.
            if (string.IsNullOrEmpty(fnName))
                return;

            // For "Btn1_Click" this gives "\nfunction Btn1_Click() as void\nendfunction\n". The
            // leading and trailing newlines keep it on its own lines wherever a subscriber inserts
            // it.
            string fn = "\nfunction " + fnName + "() as void\nendfunction\n";
            ELSAVIAProjectManagerEventArgs args = new ELSAVIAProjectManagerEventArgs();
            args.Text = fn;
            // Only Text is set on the args; Document and Object stay unset.
            RaiseDocumentCodeFunctionAdded(args);
        }

        /// <summary>
        /// Functions and variables are reparsed on every assignment, but only once Project is set;
        /// earlier assignments leave them stale.
        /// </summary>
        public override string Code
        {
            get => base.Code;
            set
            {
                // The base value is stored first because both parsers read the Code getter, which
                // must already return the new text.
                base.Code = value;
                if (Project != null)
                {
                    _functions.ParseCode(Code, Project.CodeGenerator);
                    _varsParser.ParseCodeForVariables(Code, Project.CodeGenerator);
                }

            }
        }

        /// <summary>
        /// Appends code just before the first "endfunction" after "_Page_Init", or creates the
        /// function if the name is absent. Matching is case-sensitive, so "EndFunction" is not
        /// found and nothing is inserted.
        /// </summary>
        public virtual void InsertInitCode(string code)
        {
            // For a missing function the caller's text is joined directly before "endfunction", so
            // it needs its own line break. For example "x = 1\n" yields "function _Page_Init() as
            // void\n\nx = 1\nendfunction\n\n".
            int codeStartIndex = Code.IndexOf("_Page_Init");
            if (codeStartIndex < 0)
            {
                // Assigning through Code runs the setter, so the new function is parsed right
                // away.
                Code += "function _Page_Init() as void\n\n" + code + "endfunction\n\n";
                return;
            }

            // The name search is plain text, so "_Page_Init" inside a comment or string counts as
            // the function.
            int codeEndIndex = Code.IndexOf("endfunction", codeStartIndex);
            // The name exists but no lowercase "endfunction" follows it, so Code is left unchanged
            // and the text is dropped.
            if (codeEndIndex < 0) return;

            // Insertion goes right before the "endfunction" characters, after any indentation on
            // that line. With "...\n  a\nendfunction" and code "b\n", the result is "...\n
            // a\nb\nendfunction".
            Code = Code.Insert(codeEndIndex, code);
        }

        /// <summary>
        /// Uses the same search and insertion rules as InsertInitCode, keyed on "_Page_Loop".
        /// </summary>
        public virtual void InsertMainCode(string code)
        {
            int codeStartIndex = Code.IndexOf("_Page_Loop");
            if (codeStartIndex < 0)
            {
                Code += "function _Page_Loop() as void\n\n" + code + "endfunction\n\n";
                return;
            }

            int codeEndIndex = Code.IndexOf("endfunction", codeStartIndex);
            if (codeEndIndex < 0) return;

            Code = Code.Insert(codeEndIndex, code);
        }

        /// <summary>
        /// Uses the same rules as InsertInitCode, keyed on "_Page_MasterEvent".
        /// </summary>
        public virtual void InsertMasterEvent(string code)
        {
            int codeStartIndex = Code.IndexOf("_Page_MasterEvent");
            if (codeStartIndex < 0)
            {
                Code = Code + "function _Page_MasterEvent() as void\n\n" + code + "endfunction\n\n";
                return;
            }

            int codeEndIndex = Code.IndexOf("endfunction", codeStartIndex);
            if (codeEndIndex < 0) return;

            Code = Code.Insert(codeEndIndex, code);
        }

        /// <summary>
        /// Appends with no separator, so the caller supplies any leading line break. The setter
        /// then reparses functions and variables.
        /// </summary>
        public virtual void InsertFunctionsCode(string code)
        {
            Code = Code + code;
        }

        /// <summary>
        /// Read through to the parser on each access rather than cached here.
        /// </summary>
        public ELSAVIAInternalVariablesCollection Variables
        {
            get
            {
                return _varsParser.Variables;
            }
        }

        public ELSAVIAStaticVariablesCollection StaticVars
        {
            get
            {
                return _varsParser.StaticVars;
            }
        }

        public ELSAVIAFunctionsCollection Functions
        {
            get
            {
                return _functions;
            }
        }

        public View ObjectsViewType
        {
            get => _objectsViewType;
            set => _objectsViewType = value;
        }

        /// <summary>
        /// Empty hook; nothing in this class calls it.
        /// </summary>
        protected virtual void Init()
        {
        }

        public int Id
        {
            get => _id;
            set
            {
                // Setting Id also renames the compile-time page, e.g. Id 3 gives "pagina3".
                _id = value;
                _compilePageName = "pagina" + _id.ToString();
            }
        }

        public string Description
        {
            get => _descr;
            set => _descr = value;
        }

        /// <summary>
        /// For Name "Main" and an empty Description this gives "Main []".
        /// </summary>
        public string NameAndDescription
        {
            get => Name + " [" + Description + "]";
        }

        /// <summary>
        /// Emits the page between BEGIN/END CODE markers, renaming the _Page_* entry points to
        /// "&lt;Name&gt;_Init" etc. so pages do not clash in one program.
        /// </summary>
        public override string GetCompileCode(bool decrypt)
        {
            StringBuilder compileCode = new();

            compileCode.AppendLine(@"BEGIN CODE");

            // The template and hardware code are computed but not used in the output.
            string templCode = Target.GetTemplateCode(2, 0);
            templCode = Project.HWManager.GetCompileCode(templCode);

            // Splitting on '\n' keeps the '\r' of CRLF lines and yields a final empty element when
            // Code ends with a newline. So "a\nb\n" gives three lines, tagged 0, 1 and 2.
            string[] pgCode = Code.Split('\n');
            int ln = 0;
            foreach (string cl in pgCode)
            {
                string fillStr = string.Empty;
                int cll = cl.Length;
                // Pads short lines to _fill's width so reference tags line up; lines as long as
                // _fill or longer get no padding. Length is measured before the trailing CR is
                // trimmed.
                if (cll < _fill.Length) fillStr = _fill.Substring(0, _fill.Length - cll);

                // Only trailing CR and LF are removed; leading whitespace and the rest of the line
                // stay as written.
                string vScl = cl.TrimEnd(new char[] { '\r', '\n' });
                // Replace is plain substring replacement. With Name "P1", "call _Page_Init()"
                // becomes "call P1_Init()", and "_Page_InitX" becomes "P1_InitX" too.
                if (vScl.Contains("_Page_Init"))
                {
                    string newInitFn = Name + "_Init";
                    vScl = vScl.Replace("_Page_Init", newInitFn);
                }
                if (vScl.Contains("_Page_Loop"))
                {
                    string newInitFn = Name + "_Loop";
                    vScl = vScl.Replace("_Page_Loop", newInitFn);
                }
                if (vScl.Contains("_Page_MasterEvent"))
                {
                    string newInitFn = Name + "_MasterEvent";
                    vScl = vScl.Replace("_Page_MasterEvent", newInitFn);
                }

                // The tag records the zero-based source line so compiler messages can be traced
                // back to this page.
                string line = vScl + (EnableCodeRef ? (fillStr + ELSAVIAReference.RefStringID + Name + ".$page$:" + ln.ToString()) : "");
                // ln advances once per split element, so tag N always names element N of
                // Code.Split('\n').
                compileCode.AppendLine(line);
                ln++;
            }

            // In this class GetObjectsTaskCode returns an empty string, so this adds only a blank
            // line. The decrypt flag is passed through unchanged.
            compileCode.AppendLine(GetObjectsTaskCode(decrypt));
            // The event labels sit inside the BEGIN/END CODE block, after the page's own code.
            compileCode.AppendLine(GetObjectsEventsCode());

            compileCode.AppendLine("END CODE");

            return compileCode.ToString();
        }

        /// <summary>
        /// Fragments are joined in Objects order, with no separator added between objects.
        /// </summary>
        public override string ExtractObjectsStructures()
        {
            StringBuilder compileCode = new();
            foreach (ELSAVIAObject obj in Objects)
            {
                compileCode.Append(obj.GetCompileStructures());
            }
            return compileCode.ToString();
        }

        public override string ExtractObjectsDefs()
        {
            StringBuilder compileCode = new();
            foreach (ELSAVIAObject obj in Objects)
            {
                compileCode.Append(obj.GetCompileDefs());
            }
            return compileCode.ToString();
        }

        public override string ExtractObjectsBits()
        {
            StringBuilder compileCode = new();
            foreach (ELSAVIAObject obj in Objects)
            {
                compileCode.Append(obj.GetCompileBits());
            }
            return compileCode.ToString();
        }

        public override string ExtractObjectsVars()
        {
            StringBuilder compileCode = new();
            foreach (ELSAVIAObject obj in Objects)
            {
                compileCode.Append(obj.GetCompileVars());
            }
            return compileCode.ToString();
        }

        /// <summary>
        /// Built from GetCompileObjVars, not from GetCompileVars, which ExtractObjectsVars uses.
        /// </summary>
        public override string ExtractObjectsProperties()
        {
            StringBuilder compileCode = new();
            foreach (ELSAVIAObject obj in Objects)
            {
                compileCode.Append(obj.GetCompileObjVars());
            }
            return compileCode.ToString();
        }

        public override string ExtractObjectsSDOProperties()
        {
            StringBuilder compileCode = new();
            foreach (ELSAVIAObject obj in Objects)
            {
                compileCode.Append(obj.GetCompileSDOProperties());
            }
            return compileCode.ToString();
        }

        /// <summary>
        /// Emits each object's model MasterEventCode with PLC sections removed. ln still counts the
        /// skipped PLC lines so tags match the model's line numbers.
        /// </summary>
        public virtual string GetMasterEventCode()
        {
            StringBuilder compileCode = new();
            foreach (ELSAVIAObject obj in Objects)
            {
                // The text comes from the model object registered for this object's type in its
                // own Manager. Objects whose type has no model add nothing.
                ELSAVIAObject objModel = obj.Manager.FindObject(obj.ObjectType);
                if (objModel == null) continue;
                // Numbering restarts at zero for each object.
                int ln = 0;
                bool inplc = false;
                foreach (string cl in objModel.MasterEventCode)
                {
                    if (cl == @"#BEGIN PLC#")
                    {
                        inplc = true;
                    }
                    else
                    {
                        // Inside a PLC section each line, including the "#END PLC#" marker,
                        // advances ln, but the "#BEGIN PLC#" line does not. For model lines "a",
                        // "#BEGIN PLC#", "p", "#END PLC#", "b", "a" is tagged 0 and "b" is tagged
                        // 3.
                        if (inplc)
                        {
                            ln++;
                            if (cl == @"#END PLC#")
                            {
                                inplc = false;
                                continue;
                            }
                        }
                        if (!inplc)
                        {
                            string fillStr = string.Empty;
                            int cll = cl.Length;
                            if (cll < _fill.Length) fillStr = _fill.Substring(0, _fill.Length - cll);
                            // Model lines are rewritten by the instance, so the model supplies the
                            // text and each placed object supplies its own names.
                            string vScl = obj.UpdateParName(cl);

                            // For page "P1", object "Btn" and ln 0 the tag is RefStringID + "
                            // $P1$.obj(Btn):0". This differs from the page-code tag built in
                            // GetCompileCode.
                            string cnline = vScl + (EnableCodeRef ? (fillStr + ELSAVIAReference.RefStringID + @" $" + Name + "$.obj(" + obj.Name + "):" + ln.ToString()) : "");
                            compileCode.AppendLine(cnline);
                            ln++;
                        }

                    }
                }

            }
            return compileCode.ToString();
        }

        /// <summary>
        /// Always returns an empty string in this class, and nothing here calls it.
        /// </summary>
        public virtual string GetObjectsInitCode()
        {
            StringBuilder compileCode = new();
            return compileCode.ToString();
        }

        /// <summary>
        /// Returns an empty string here and ignores decrypt; GetCompileCode still appends its
        /// result.
        /// </summary>
        public virtual string GetObjectsTaskCode(bool decrypt)
        {
            return string.Empty;
        }

        /// <summary>
        /// Counterpart of GetMasterEventCode: emits only the lines between "#BEGIN PLC#" and "#END
        /// PLC#". Markers must match exactly, with no trimming or case folding.
        /// </summary>
        public override string ExtractObjectsPlcTaskCode()
        {
            StringBuilder compileCode = new();
            foreach (ELSAVIAObject obj in Objects)
            {
                // Objects whose type has no model in their manager contribute nothing.
                ELSAVIAObject objModel = obj.Manager.FindObject(obj.ObjectType);
                if (objModel == null) continue;
                // Here every model line advances ln, both markers included. For "a", "#BEGIN
                // PLC#", "p", "#END PLC#", "b", "p" is emitted with tag 2.
                int ln = 0;
                bool inplc = false;
                foreach (string cl in objModel.MasterEventCode)
                {
                    if (!inplc)
                    {
                        ln++;
                        if (cl == @"#BEGIN PLC#")
                        {
                            inplc = true;
                        }
                    }
                    else
                    {
                        // A model with "#BEGIN PLC#" but no "#END PLC#" emits every remaining line
                        // as PLC code.
                        if (cl == @"#END PLC#")
                        {
                            inplc = false;
                            ln++;
                        }
                        else
                        {
                            string fillStr = string.Empty;
                            int cll = cl.Length;
                            if (cll < _fill.Length) fillStr = _fill.Substring(0, _fill.Length - cll);
                            string vScl = obj.UpdateParName(cl);

                            string cnline = vScl + (EnableCodeRef ? (fillStr + ELSAVIAReference.RefStringID + @" $" + Name + "$.obj(" + obj.Name + "):" + ln.ToString()) : "");
                            compileCode.AppendLine(cnline);
                            ln++;
                        }
                    }

                }
            }

            return compileCode.ToString();
        }

        /// <summary>
        /// One label per object event: calls the bound user function if one is set (value "0" means
        /// none), then the model's event source with parameter names substituted, then "return".
        /// </summary>
        public virtual string GetObjectsEventsCode()
        {
            StringBuilder compileCode = new();
            foreach (ELSAVIAObject obj in Objects)
            {
                ELSAVIAObject objModel = obj.Manager.FindObject(obj.ObjectType);
                if (objModel == null) continue;

                foreach (ELSAVIAObjectEvent objEv in obj.Events)
                {
                    // For object "Btn" and event "Click" this emits "label Btn_Click_ev".
                    compileCode.AppendFormat("label {0}_{1}_ev\n", obj.Name, objEv.Name);
                    string value = objEv.Value.ToString();

                    if (!string.IsNullOrEmpty(value) && value != "0")
                        compileCode.AppendFormat("\t{0}()\n", objEv.Value.ToString());

                    // The model event is matched by name. An instance event absent from the model
                    // still gets its label, the optional call and "return".
                    ELSAVIAObjectEvent objModelEv = objModel.Events.FindFromName(objEv.Name);
                    if (objModelEv != null)
                    {
                        string sourceCode = obj.UpdateParName(objModelEv.SourceCode);
                        compileCode.AppendFormat("\t{0}\n", sourceCode);
                    }
                    // Every label ends with "return", even when no call or source line was written
                    // for it.
                    compileCode.AppendLine("return");
                }

            }

            return compileCode.ToString();
        }

        /// <summary>
        /// Strips every #VarsDef ... #EndVarsDef block, markers included, case-insensitively. An
        /// unmatched #VarsDef ends the scan and is left in place.
        /// </summary>
        public override void RemoveVarsDefs(ref string code)
        {
            if (string.IsNullOrEmpty(code))
                return;

            // "#EndVarsDef" does not contain "#VarsDef" (its "VarsDef" follows "End", not "#"), so
            // an end marker is never taken for a start.
            Regex regexStart = new(@"#VarsDef", RegexOptions.IgnoreCase);
            Regex regexEnd = new(@"#EndVarsDef", RegexOptions.IgnoreCase);
            bool endSearch = false;
            int startIndex = 0;
            while (!endSearch)
            {
                Match matchStart = regexStart.Match(code, startIndex);
                if (!matchStart.Success) { endSearch = true; continue; }
                // startIndex points past the #VarsDef marker while the end marker is sought; after
                // a removal the scan resumes where the removed block started.
                startIndex = matchStart.Index + matchStart.Length;
                // The first end marker after the start closes the block. A second #VarsDef inside
                // that block is removed along with it.
                Match matchEnd = regexEnd.Match(code, startIndex);
                if (!matchEnd.Success) { endSearch = true; continue; }

                // The removal runs from the start of "#VarsDef" through the end of "#EndVarsDef".
                // For example "x\n#VarsDef\na\n#EndVarsDef\ny" becomes "x\n\ny", keeping the line
                // breaks on either side.
                code = code.Remove(matchStart.Index, (matchEnd.Index - matchStart.Index) + matchEnd.Length);
                startIndex = matchStart.Index;
            }
        }

        public override string GetCodeVarsString()
        {
            StringBuilder strVars = new();
            // Emits one CompilerString line per variable, in collection order. StaticVars are left
            // to GetCodeStaticVarsString.
            foreach (ELSAVIAInternalVariable intV in _varsParser.Variables)
            {
                strVars.AppendLine(intV.CompilerString);
            }
            return strVars.ToString();
        }

        public override string GetCodeStaticVarsString()
        {
            StringBuilder strVars = new();
            foreach (ELSAVIAStaticVariable stVar in _varsParser.StaticVars)
            {
                strVars.AppendLine(stVar.CompilerString);
            }
            return strVars.ToString();
        }

        /// <summary>
        /// Always returns an empty string in this class.
        /// </summary>
        public override string GetCodeBitVarsString()
        {
            string str = string.Empty;

            return str;
        }

        /// <summary>
        /// Always returns an empty string in this class.
        /// </summary>
        public override string GetCodeDefineVarsString()
        {
            string str = string.Empty;

            return str;
        }

        public virtual void ParseCodeForFunctions(IList<string> lines)
        {
            // The lines are copied into a new List<string> before parsing.
            var l = new List<string>(lines);

            ELSAVIAFunctionsCollection functions = new ELSAVIAFunctionsCollection();
            // Project is dereferenced without a check, unlike in the Code setter, so this must not
            // run before Project is set.
            functions.ParseCode(l, Project.CodeGenerator);
            UpdateFunctionsList(functions);
        }

        public virtual void ParseCodeForVariables(IList<string> lines)
        {
            var l = new List<string>(lines);

            // Unlike functions, variables are parsed straight into the shared parser, with no
            // fresh collection in between.
            _varsParser.ParseCodeForVariables(l, Project.CodeGenerator);
        }

        /// <summary>
        /// Replaces the list wholesale rather than merging, so removed functions disappear.
        /// </summary>
        public virtual void UpdateFunctionsList(ELSAVIAFunctionsCollection fns)
        {
            // Clearing first means a function missing from fns is dropped from this page.
            Functions.Clear();
            Functions.AddRange(fns);
        }
        #endregion

        #region Objects

        ELSAVIAObjectsCollection _objects = new ELSAVIAObjectsCollection();
        public ELSAVIAObjectsCollection Objects
        {
            get
            {
                return _objects;
            }
        }

        /// <summary>
        /// Raised only from the collection handlers below, with this document as sender rather than
        /// the collection.
        /// </summary>
        public event ObjectAdded ObjectAdded;
        private void RaiseObjectAdded(ELSAVIAProjectManagerEventArgs e)
        {
            if (ObjectAdded != null)
                ObjectAdded(this, e);
        }

        public event ObjectRemoved ObjectRemoved;
        private void RaiseObjectRemoved(ELSAVIAProjectManagerEventArgs e)
        {
            if (ObjectRemoved != null)
                ObjectRemoved(this, e);
        }

        public event ObjectModified ObjectModified;
        private void RaiseObjectModified(ELSAVIAProjectManagerEventArgs e)
        {
            if (ObjectModified != null)
                ObjectModified(this, e);
        }

        public void SelectObject(ELSAVIAObject obj)
        {
            ELSAVIAProjectManagerEventArgs e = new ELSAVIAProjectManagerEventArgs();
            // Sets both Document and Object, while the re-raised object events set only Object.
            e.Document = this;
            e.Object = obj;
            RaiseDocumentObjectSelected(e);
        }

        public event DocumentObjectSelected DocumentObjectSelected;
        private void RaiseDocumentObjectSelected(ELSAVIAProjectManagerEventArgs e)
        {
            if (DocumentObjectSelected != null)
                DocumentObjectSelected(this, e);
        }

        public event DocumentCodeFunctionAdded DocumentCodeFunctionAdded;
        private void RaiseDocumentCodeFunctionAdded(ELSAVIAProjectManagerEventArgs e)
        {
            if (DocumentCodeFunctionAdded != null)
                DocumentCodeFunctionAdded(this, e);
        }

        private void Objects_ObjectAdded(object sender, ELSAVIAObjectsCollectionEventArgs e)
        {
            // Copies only the object into project-manager args; Document and Text stay unset.
            ELSAVIAProjectManagerEventArgs ex = new ELSAVIAProjectManagerEventArgs();
            ex.Object = e.Object;
            RaiseObjectAdded(ex);
        }

        private void Objects_ObjectRemoved(object sender, ELSAVIAObjectsCollectionEventArgs e)
        {
            // Same forwarding as Objects_ObjectAdded, for removals.
            ELSAVIAProjectManagerEventArgs ex = new ELSAVIAProjectManagerEventArgs();
            ex.Object = e.Object;
            RaiseObjectRemoved(ex);
        }

        private void Objects_ObjectModified(object sender, ELSAVIAObjectsCollectionEventArgs e)
        {
            // Same forwarding as Objects_ObjectAdded, for modifications.
            ELSAVIAProjectManagerEventArgs ex = new ELSAVIAProjectManagerEventArgs();
            ex.Object = e.Object;
            RaiseObjectModified(ex);
        }

        #endregion

        public override void Print()
        {
            // Does nothing when no printing provider is registered. PrintDoc takes no arguments,
            // so this document is not passed to it.
            if (ELSAVIAServiceManager.PrintingProvider != null)
            {
                ELSAVIAServiceManager.PrintingProvider.PrintDoc();
            }
        }

        public override void PrintPreview()
        {
            // Does nothing without a printing provider, and like Print it passes nothing about
            // this document.
            if (ELSAVIAServiceManager.PrintingProvider != null)
            {
                ELSAVIAServiceManager.PrintingProvider.PrintPreviewDoc();
            }
        }
    }
}
