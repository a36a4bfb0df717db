/*
 * Builds and serves the editor's completion lists for one project. UpdateAll, or its alias Update,
 * rebuilds cached collections from the project manager: variables with struct fields expanded,
 * bit, define, configuration-condition, static, fixed and fieldbus variables, project objects and
 * their members, functions, target functions and variables, and keywords. GetAutocompleteItems
 * then assembles a fresh collection from these caches, snippets and library functions, chosen by
 * AutocompleteItemType flags. The caches hold whatever the last update produced. Typed text
 * containing a dot short-circuits into the member list of the named object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using ValmeTix.Forms.Editors.Text;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Functions;
using LORDEZO.Core.Project.Structures;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services.Snippet;

using LORDEZO.Core.Services.Target;


namespace LORDEZO.Core.CodeCompletion
{
    /// <summary>
    /// List of variables divided by objects: key - object, value - list of variables
    /// </summary>
    public class ELSAVIACodeCompletionObjectTree : System.Collections.Generic.Dictionary<ELSAVIAObject, AutocompleteItemsCollection>
    {
        public ELSAVIACodeCompletionObjectTree()
        {

        }

        /// <summary>
        /// Adds each object once; a second call for the same object keeps the first list. Members
        /// come from obj.UpdateCompletionData(true) as parent-qualified items, so they insert as
        /// "Object.Member".
        /// </summary>
        public void AddObject(ELSAVIAObject obj)
        {
            if (this.ContainsKey(obj)) return;
            
            AutocompleteItemsCollection col = new AutocompleteItemsCollection();

            foreach (ELSAVIAObjectCodeCompletion item in obj.UpdateCompletionData(true))
            {
                col.Add(new ELSAVIACodeCompletionData(item.DataType, item.Name, item.Description, true, obj.Name));
            }
                   
            this.Add(obj, col);
        }
    }

    /// <summary>
    /// With a null project, GetAutocompleteItems returns only snippets and UpdateAll does nothing.
    /// </summary>
    public class ELSAVIACodeCompletionDatabase : IVTBCodeCompletionProvider
    {
        protected ELSAVIAProjectManager _prj = null;
        /// <summary>
        /// Maps each project object to its member items. It is rebuilt with _completionObjectsData
        /// and read by GetCompletionObjectData and GetCompletionObjectFunctions.
        /// </summary>
        protected ELSAVIACodeCompletionObjectTree _codeCompletionTree = new ELSAVIACodeCompletionObjectTree();

        public ELSAVIACodeCompletionDatabase(ELSAVIAProjectManager prj)
        {
            _prj = prj;
            // The provider's MainObject is the project manager itself; it is publicly settable and
            // not read in this class.
            this.MainObject = _prj;
        }

        public object MainObject
        {
            get;
            set;
        }

        /// <summary>
        /// These caches are cleared and refilled by the Update methods. The Completion*Data
        /// properties return the same instances, so anything a caller adds to them stays in the
        /// cache.
        /// </summary>
        private AutocompleteItemsCollection _completionVarsData = new AutocompleteItemsCollection();
        private AutocompleteItemsCollection _completionFunctionsData = new AutocompleteItemsCollection();
        private AutocompleteItemsCollection _completionObjectsData = new AutocompleteItemsCollection();
        private AutocompleteItemsCollection _completionTargetData = new AutocompleteItemsCollection();
        private AutocompleteItemsCollection _completionKeywordsData = new AutocompleteItemsCollection();
        /// <summary>
        /// CANopen and EtherCAT variables from the hardware manager, kept apart so they are only
        /// added under the variable flag.
        /// </summary>
        private AutocompleteItemsCollection _completionVarsVCBData = new AutocompleteItemsCollection();

        public ValmeTix.Forms.Editors.Text.AutocompleteItemsCollection GetAutocompleteItems(string text)
        {
            return GetAutocompleteItems(text, AutocompleteItemType.aitAll);
        }

        
        /// <summary>
        /// Flags are bit-tested, so categories combine; the one-argument overload passes aitAll.
        /// Categories are appended in this order: object members, snippets, variables, functions,
        /// objects, target, code variables, keywords, library functions. No duplicates are removed.
        /// </summary>
        public ValmeTix.Forms.Editors.Text.AutocompleteItemsCollection GetAutocompleteItems(string text, AutocompleteItemType it)
        {
            ValmeTix.Forms.Editors.Text.AutocompleteItemsCollection coll = new ValmeTix.Forms.Editors.Text.AutocompleteItemsCollection();

            if ((it & AutocompleteItemType.aitObjectData) != 0 && _prj != null)
            {
                // With a dot, only the named object's members are returned. For example,
                // "Motor.Sp" yields Motor's list; snippets and every other category are skipped.
                if (text.Contains("."))
                {
                    coll.AddRange(GetCompletionObjectData(text));
                    return coll;
                }
                else
                {
                    // Without a dot, this adds the member list of the first project object found
                    // in the tree. The text is only checked for being non-empty.
                    coll.AddRange(GetCompletionObjectFunctions(text));
                }
            }

            if ((it & AutocompleteItemType.aitSnippet) != 0)
            {
                // Snippets carry code and a template name, so choosing one may open the rename
                // dialog.
                foreach (SnippetData item in ELSAVIASnippetManager.Instance.Items.Values)
                {
                    coll.Add(new ELSAVIACodeCompletionData(11, item.Name, item.Description, item.Code, item.TemplateName));
                }
            }

            // Every category below reads the project manager.
            if (_prj == null) return coll;

            if ((it & AutocompleteItemType.aitVariable) != 0)
            {
                coll.AddRange(CompletionVarsData);
                coll.AddRange(CompletionVarsVCBData);
            }

            if ((it & AutocompleteItemType.aitFunction) != 0)
            {
                coll.AddRange(CompletionFunctionsData);
            }

            if ((it & AutocompleteItemType.aitObjectData) != 0)
            {
                coll.AddRange(CompletionObjectsData);
            }

            if ((it & AutocompleteItemType.aitTarget) != 0)
            {
                coll.AddRange(CompletionTargetData);
            }

            if ((it & AutocompleteItemType.aitCodeVariable) != 0)
            {
                coll.AddRange(GetCompletionCodeVarsData());
            }

            if ((it & AutocompleteItemType.aitKeywords) != 0)
            {
                coll.AddRange(CompletionKeywordsData);
            }

            // Library functions are added on every call that has a project, whatever the flags,
            // with their code as the inserted text.
            foreach (string key in _prj.LibManager.Functions.Keys)
            {
                coll.Add(new ELSAVIACodeCompletionData(0, _prj.LibManager.Functions[key].Name, string.Empty, _prj.LibManager.Functions[key].Code));
            }
 
            return coll;
        }

        public void Update()
        {
            UpdateAll();
        }

        /// <summary>
        /// Every cache is rebuilt from the current project state; run this after the project
        /// changes, or completion shows stale names.
        /// </summary>
        public void UpdateAll()
        {
            if (_prj == null) return;
            UpdateCompletionVarsData();
            UpdateCompletionObjectsData();
            UpdateCompletionFunctionsData();
            UpdateCompletionTargetData();
            UpdateCompletionKeywordsData();
            GetCompletionCodeVarsData();
        }

        /// <summary>
        /// Clears and refills both variable caches, giving each kind its own image index. A
        /// struct-typed variable is expanded into its fields with empty descriptions: "pos" of a
        /// struct with fields x and y adds "pos.x" and "pos.y" but not "pos". If FindStruct returns
        /// null, the variable adds nothing.
        /// </summary>
        public void UpdateCompletionVarsData()
        {
            _completionVarsData.Clear();
            _completionVarsVCBData.Clear();

            foreach (ELSAVIAInternalVariable var in _prj.VariablesManager.Variables)
            {
                if (!_prj.StructuresManager.IsStruct(var.VarType))
                {
                    _completionVarsData.Add(new ELSAVIACodeCompletionData(4, var.Name, var.VarDescription));
                }
                else
                {
                    ELSAVIAStructureItemsCollection sic = _prj.StructuresManager.FindStruct(var.VarType);
                    if (sic != null)
                    {
                        foreach (ELSAVIAStructureItem item in sic)
                        {
                            string nm = var.Name + "." + item.Name;
                            _completionVarsData.Add(new ELSAVIACodeCompletionData(4, nm, ""));                            
                        }
                    }
                }
            }

            foreach (ELSAVIABitVariablesCollection bitvars in _prj.VariablesManager.BitVariables.Values)
            {
                foreach (ELSAVIABitVariable var in bitvars)
                {
                    _completionVarsData.Add(new ELSAVIACodeCompletionData(5, var.Name, var.VarDescription));
                }
            }

            foreach (ELSAVIADefineVariable var in _prj.VariablesManager.DefineVariables)
            {
                _completionVarsData.Add(new ELSAVIACodeCompletionData(6, var.Name, var.VarDescription));
            }

            // Conditions from every configuration are added, so a name used in two configurations
            // appears twice.
            foreach (ELSAVIAProjectConfiguration cfg in _prj.Configurations)
            {
                foreach (ELSAVIAConfigurationCodition cond in cfg.Conditions.Values)
                {
                    _completionVarsData.Add(new ELSAVIACodeCompletionData(14, cond.Name, ""));
                }
            }

            foreach (ELSAVIAStaticVariable var in _prj.VariablesManager.StaticVariables)
            {
                _completionVarsData.Add(new ELSAVIACodeCompletionData(7, var.Name, var.VarDescription));
            }

            foreach (ELSAVIAFixedVariable var in _prj.VariablesManager.FixedVariables)
            {
                _completionVarsData.Add(new ELSAVIACodeCompletionData(8, var.Name, var.VarDescription));
            }



            foreach (VTBVCBVariable var in _prj.HWManager.CanOpenVariables)
            {
                _completionVarsVCBData.Add(new ELSAVIACodeCompletionData(13, var.Name, var.VarDescription));
            }

            foreach (VTBVCBVariable var in _prj.HWManager.EthercatVariables)
            {
                _completionVarsVCBData.Add(new ELSAVIACodeCompletionData(13, var.Name, var.VarDescription));
            }
        }

        /// <summary>
        /// Struct fields are produced while rebuilding variables, so this just repeats that
        /// rebuild.
        /// </summary>
        public void UpdateCompletionStructsData()
        {
            UpdateCompletionVarsData();
        }

        /// <summary>
        /// The flat list and the tree are cleared and filled together, so both stay in step for the
        /// same object set.
        /// </summary>
        public void UpdateCompletionObjectsData()
        {
            _completionObjectsData.Clear();
            _codeCompletionTree.Clear();
            foreach (ELSAVIAObject item in _prj.ProjectObjects)
            {
                _completionObjectsData.Add(new ELSAVIACodeCompletionData(12, item.Name, item.Description));
                _codeCompletionTree.AddObject(item);
            }
        }

        /// <summary>
        /// Functions are added with their help text as description and their Code as insert text,
        /// so choosing one inserts the function's code.
        /// </summary>
        public void UpdateCompletionFunctionsData()
        {
            _completionFunctionsData.Clear();

            foreach (ELSAVIAFunctionsCollection coll in _prj.Functions.Values)
            {
                foreach (ELSAVIAFunction item in coll.Values)
                {
                    _completionFunctionsData.Add(new ELSAVIACodeCompletionData(0, item.Name, item.Help, item.Code));
                }
            }
        }

        /// <summary>
        /// The cache is cleared before the target check, so with no current target it stays empty.
        /// Function names parsed from the hardware manager's compile code come first, then the
        /// target's functions and variables. All names are uppercased with the invariant culture,
        /// and the whole list is sorted once at the end.
        /// </summary>
        public void UpdateCompletionTargetData()
        {
            _completionTargetData.Clear();

            if (_prj.CurrentTarget == null) return;

            string fcode = _prj.HWManager.GetCompileCode(1, 3);
            if (!string.IsNullOrEmpty(fcode))
            {
                // Splitting only on '\n' leaves a trailing '\r' on lines of CRLF text; the parser
                // receives them as they are.
                string[] codelines = fcode.Split(new char[] {'\n'});
                List<string> codes = new List<string>();
                codes.AddRange(codelines);

                ELSAVIAFunctionsCollection collfunctions = _prj.CodeGenerator.ParseCodeForFunctions(codes);
                if (collfunctions != null)
                {
                    foreach (ELSAVIAFunction item in collfunctions.Values)
                    {
                        _completionTargetData.Add(new ELSAVIACodeCompletionData(0, item.Name.ToUpper(CultureInfo.InvariantCulture), item.Help));
                    }
                }
            }

            foreach (ELSAVIAGlobalTargetDefinition def in _prj.CurrentTarget.TargetFunctions)
            {
                _completionTargetData.Add(new ELSAVIACodeCompletionData(0, def.Name.ToUpper(CultureInfo.InvariantCulture), def.Help));
            }

            foreach (ELSAVIAGlobalTargetDefinition def in _prj.CurrentTarget.TargetVariables)
            {
                _completionTargetData.Add(new ELSAVIACodeCompletionData(4, def.Name.ToUpper(CultureInfo.InvariantCulture), def.Help));
            }

            _completionTargetData.Sort();
        }

        /// <summary>
        /// Keywords come from the code generator and are loaded only when a target is set;
        /// otherwise the cache stays empty.
        /// </summary>
        public void UpdateCompletionKeywordsData()
        {
            _completionKeywordsData.Clear();

            if (_prj.CurrentTarget == null) return;

            foreach (ELSAVIACodeCompletionData data in _prj.CodeGenerator.GetKeywordsCompletionData())
            {
                _completionKeywordsData.Add(data);
            }
        }

        public AutocompleteItemsCollection CompletionVarsData
        {
            get { return _completionVarsData; }
        }

        public AutocompleteItemsCollection CompletionFunctionsData
        {
            get { return _completionFunctionsData; }
        }

        public AutocompleteItemsCollection CompletionObjectsData
        {
            get { return _completionObjectsData; }
        }

        public AutocompleteItemsCollection CompletionTargetData
        {
            get { return _completionTargetData; }
        }

        public AutocompleteItemsCollection CompletionKeywordsData
        {
            get { return _completionKeywordsData; }
        }

        public AutocompleteItemsCollection CompletionVarsVCBData
        {
            get { return _completionVarsVCBData; }
        }

        /// <summary>
        /// Takes the text before the first dot and matches it against project object names
        /// case-insensitively; for example, "motor.sp" finds "Motor". It returns the tree's own
        /// collection, not a copy. GetAutocompleteItems calls it only when the text contains a dot.
        /// </summary>
        public AutocompleteItemsCollection GetCompletionObjectData(string objName)
        {
            AutocompleteItemsCollection coll = new AutocompleteItemsCollection();
            if (string.IsNullOrEmpty(objName)) return coll;

            int ii = objName.IndexOf('.');
            string nm = objName.Substring(0, ii);

            foreach (ELSAVIAObject item in _prj.ProjectObjects)
            {
                if (string.Compare(item.Name, nm, true) == 0)
                {
                    if (!_codeCompletionTree.ContainsKey(item))
                        return coll;
                    return _codeCompletionTree[item];
                }
            }
            
            return coll;
        }

        /// <summary>
        /// Returns the tree's own collection for the first project object that has an entry. Empty
        /// txt, or an empty tree, gives a new empty collection.
        /// </summary>
        public AutocompleteItemsCollection GetCompletionObjectFunctions(string txt)
        {
            AutocompleteItemsCollection coll = new AutocompleteItemsCollection ();
            if (string.IsNullOrEmpty(txt)) return coll;

            foreach (ELSAVIAObject item in _prj.ProjectObjects)
            {
                if (_codeCompletionTree.ContainsKey(item))
                {
                    return _codeCompletionTree[item];
                }
            }

            return coll;

        }

        /// <summary>
        /// Returns an empty string for any input.
        /// </summary>
        public string FindFunctionHelp(string txt)
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns a new, empty collection on each call.
        /// </summary>
        public AutocompleteItemsCollection GetCompletionCodeVarsData()
        {
            AutocompleteItemsCollection coll = new AutocompleteItemsCollection();
            return coll;
        }
    }
}
