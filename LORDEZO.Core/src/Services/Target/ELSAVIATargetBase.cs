/*
 * Turns one controller target's XML definition file into read-only values, task code templates,
 * type sizes and loaded function, variable and hardware collections. LoadDefFile checks each
 * required section and fills protected fields in a fixed order: Files, Settings, Tasks, DataTypes,
 * the optional DebugData, then Objects. Initialize then uses the file names read from Files to
 * load function and variable definitions from the settings service's targets path, and hardware
 * from the definition file's own folder. The template getters and GetTemplateCode read the task
 * sections kept in Tasks, and the type-size lookups scan the DataTypes list in file order. Derived
 * targets change behaviour by overriding the virtual properties, the Load methods or
 * CreateHWManager.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using LORDEZO.Core.Services.Tasks;

namespace LORDEZO.Core.Services.Target
{
    /// <summary>
    /// Common base for controller targets. LoadDefFile reads the XML definition, and Initialize
    /// then loads functions, variables and hardware from the files it names. Most members are
    /// virtual, so a target can override its values and template code.
    /// </summary>
    public class ELSAVIATargetBase:IVTBTarget
    {
        /// <summary>
        /// Stays -1 until a TargetId setting is read. A TargetId value that cannot be parsed sets
        /// it to 0, not -1.
        /// </summary>
        protected int _typeId=-1;
        /// <summary>
        /// -1 marks "not given". LoadSettings also sets -1 when the value cannot be parsed, so
        /// CompileTypeId then reports TypeId.
        /// </summary>
        protected int _complieTypeId = -1;
        /// <summary>
        /// AliasId returns this same list instance, so entries added by callers are stored on the
        /// target itself.
        /// </summary>
        protected List<int> _aliasId = new List<int>();
        protected string _name = "?";
        protected string _targetType = "?";
        protected string _cpuName = "?";
        protected bool _isBigEndian = false;
        protected bool _oddAddressCall = false;
        protected bool _hasStaticVariables = false;
        protected bool _hasEthercat = false;
        protected bool _modifyMem = false;
        protected bool _enableExpansion = false;
        /// <summary>
        /// Filled by LoadDataTypes and scanned in insertion order by GetByteTypeDimension and
        /// GetTypeFromBytesDimension.
        /// </summary>
        protected ELSAVIATargetVariablesTypes _targetTypes = new ELSAVIATargetVariablesTypes();
        protected bool _enableSetImsMemory = false;
        protected string _codeDefineName = "?";
        protected string _memFile = String.Empty;
        /// <summary>
        /// Created once with the target. Each MemFile entry in the Files section calls Load on this
        /// same instance, and GetMemFileData renders it.
        /// </summary>
        protected ELSAVIAMemDataManager _memDataManager= new ELSAVIAMemDataManager();
        protected bool _enableCodeUpload = false;
        protected string _keywordsFile = String.Empty;
        protected string _ifsCallFile = String.Empty;
        protected string _functionsFile = String.Empty;
        protected string _configurationFile = String.Empty;
        protected string _variablesFile = String.Empty;
        protected string _debugAllarmsFile = String.Empty;
        protected string _exportTemplateFile = String.Empty;
        /// <summary>
        /// Cleared and reloaded from the KeywordsFile name each time Initialize runs.
        /// </summary>
        protected ELSAVIAGlobalFunctionsCollection _targetFunctions = new ELSAVIAGlobalFunctionsCollection();
        /// <summary>
        /// Cleared and reloaded from the VariablesFile name each time Initialize runs.
        /// </summary>
        protected ELSAVIAGlobalVariablesCollection _targetVariables = new ELSAVIAGlobalVariablesCollection();
        protected List<string> _objectsList=new List<string>();
        protected bool _breakpointsEnabled = true;
        /// <summary>
        /// Set by Initialize to the folder that holds the definition file. InitializeHWDefinitions
        /// and CopyFunctionsFileTo build their paths from it.
        /// </summary>
        protected string _targetPath = String.Empty;
        protected ELSAVIATargetBitCode _bitCode = ELSAVIATargetBitCode.tbc32Bit;
        /// <summary>
        /// Null until InitializeHWDefinitions runs, and it stays null when CreateHWManager returns
        /// null.
        /// </summary>
        protected ELSAVIATargetHWManager _hwManager;
        /// <summary>
        /// Keeps 3072 when the definition has no VCBVariablesByteCount. A value that cannot be
        /// parsed gives 0, not this default.
        /// </summary>
        protected int _vcbVariablesByteCount = 3072;
        /// <summary>
        /// Keeps true when the setting is absent, and a value that cannot be parsed also gives
        /// true.
        /// </summary>
        protected bool _invertVCBList=true;
        /// <summary>
        /// Null until LoadDefFile has parsed a document, so the template getters that read Tasks
        /// cannot be used before then.
        /// </summary>
        protected ELSAVIATargetTasksCollection _tasks;
        protected ELSAVIATargetDebugData _debugData;
        /// <summary>
        /// Public and writable from outside, and returned as-is by the virtual StartDataAddr
        /// getter.
        /// </summary>
        public uint _startDataAddr = 0;
        /// <summary>
        /// ParamSize returns this value. LoadSettings does not read it, so it stays 3072 unless a
        /// derived class assigns it.
        /// </summary>
        protected uint _paramSize = 3072;
        /// <summary>
        /// Holds whatever text callers assign through SyntaxVarsData. No code in this class parses
        /// it.
        /// </summary>
        protected string _syntaxVarData = String.Empty;
        protected string _syntaxFunctionsData = String.Empty;
       
        /// <summary>
        /// Only the debug data is built here. The other collections come from field initializers,
        /// while the tasks collection and the hardware manager wait for the loading steps.
        /// </summary>
        public ELSAVIATargetBase()
        {
            _debugData = new ELSAVIATargetDebugData();
        }

        public virtual int TypeId { get { return _typeId; } }
        /// <summary>
        /// A negative CompileTargetId, whether missing or unparsable, falls back to TypeId.
        /// </summary>
        public virtual int CompileTypeId { get { if (_complieTypeId < 0)return TypeId; return _complieTypeId; } }
        public List<int> AliasId { get { return _aliasId; } }
        /// <summary>
        /// Category and DisplayName group and label these read-only values when the target is shown
        /// in a property grid.
        /// </summary>
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.DisplayName("Name")]
        public virtual string Name { get { return _name; } }
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.DisplayName("TargetType")]
        public virtual string TargetType { get { return _targetType; } }
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.DisplayName("CpuName")]
        public virtual string CPUName { get { return _cpuName; } }
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.DisplayName("IsBigEndian")]
        public virtual bool IsBigEndian { get { return _isBigEndian; } }
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.DisplayName("OddAddressCall")]
        public virtual bool OddAddressCall { get { return _oddAddressCall; } }
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.DisplayName("HasStaticVariables")]
        public virtual bool HasStaticVariables { get { return _hasStaticVariables; } }
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.DisplayName("HasEthercat")]
        public virtual bool HasEthercat { get { return _hasEthercat; } }
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.DisplayName("ModifyMem")]
        public virtual bool ModifyMem { get { return _modifyMem; } }
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.DisplayName("EnableExpansion")]
        public virtual bool EnableExpansion { get { return _enableExpansion; } }
        public virtual ELSAVIATargetVariablesTypes TargetTypes { get { return _targetTypes; } }
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.DisplayName("FixedVariablesByteCount")]
        public virtual int FixedVariablesByteCount { get { return 1024; } }
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.DisplayName("EnableSetImsMemory")]
        public virtual bool EnableSetImsMemory { get { return _enableSetImsMemory; } }
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.DisplayName("CodeDefineName")]
        public virtual string CodeDefineName { get { return _codeDefineName; } }
        [System.ComponentModel.Category("Memory")]
        [System.ComponentModel.DisplayName("MemFile name")]
        public virtual string MemFile { get { return _memFile; } }
        [System.ComponentModel.Category("Memory")]
        [System.ComponentModel.DisplayName("MemDataManager")]
        public ELSAVIAMemDataManager MemDataManager { get { return _memDataManager; } }
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.DisplayName("EnableCodeUpload")]
        public virtual bool EnableCodeUpload { get { return _enableCodeUpload; } }
        /// <summary>
        /// The file-name properties return the raw text from the Files section, relative names
        /// included. Each consumer joins them to its own base folder.
        /// </summary>
        public virtual string KeywordsFile { get { return _keywordsFile; } }
        public virtual string IfsCallFile { get { return _ifsCallFile; } }
        public virtual string FunctionsFile { get { return _functionsFile; } }
        public virtual string ConfigurationFile { get { return _configurationFile; } }
        public virtual string VariablesFile { get { return _variablesFile; } }
        public virtual string DebugAllarmsFile { get { return _debugAllarmsFile; } }
        public virtual string ExportTemplateFile { get { return _exportTemplateFile; } }
        public ELSAVIAGlobalFunctionsCollection TargetFunctions { get { return _targetFunctions; } }
        public ELSAVIAGlobalVariablesCollection TargetVariables { get { return _targetVariables; } }
        public List<string> ObjectsList { get { return _objectsList; } }
        /// <summary>
        /// LoadDefFile never assigns this flag, so it keeps its initial true unless a derived class
        /// changes it.
        /// </summary>
        public bool BreakpointsEnabled { get { return _breakpointsEnabled; } }
        protected string TargetPath { get { return _targetPath; } }
        public virtual ELSAVIATargetBitCode BitCode { get { return _bitCode; } }
        public ELSAVIATargetHWManager HWManager { get { return _hwManager; } }
        public virtual int VCBVariablesByteCount { get { return _vcbVariablesByteCount; } }
        public virtual bool InvertVCBList { get { return _invertVCBList; } }
        /// <summary>
        /// The base target supplies only a single newline here.
        /// </summary>
        public virtual string GenericVars { get { return "\n"; } }
        public ELSAVIATargetTasksCollection Tasks { get { return _tasks; } }
        public ELSAVIATargetDebugData DebugData { get { return _debugData; } }

        #region Template Code

        /// <summary>
        /// Template code is looked up in the task sections read by LoadTasks. A missing section
        /// gives an empty string. Tasks is null until LoadDefFile runs, so these getters must only
        /// be used after loading.
        /// </summary>
        protected virtual string InitTaskPlcCode
        {
            get
            {
                // AppendLine adds a line break after the section code. A found section therefore
                // gives its code plus a newline, and a missing one gives an empty string.
                StringBuilder sb = new StringBuilder();
                ELSAVIATaskSection sect = this.Tasks.FindSection(ELSAVIATaskId.tiNone, ELSAVIATaskSectionPosition.spInit);
                if (sect != null)
                {
                    string code = sect.Code;
                    sb.AppendLine(code);
                }
                return sb.ToString();
            }
        }

        protected virtual string LoopTaskPlcCode
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                ELSAVIATaskSection sect = this.Tasks.FindSection(ELSAVIATaskId.tiNone, ELSAVIATaskSectionPosition.spLoop);
                if (sect != null)
                {
                    string code = sect.Code;
                    sb.AppendLine(code);
                }
                return sb.ToString();
            }
        }

        protected virtual string InitTaskTimeCode
        { 
            get 
            {
                // Unlike the other template getters, this text is fixed in code and does not read
                // Tasks, so it works before any definition is loaded.
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("'--- Inizializzazione");
                sb.AppendLine("label $INIT");
                sb.AppendLine("_on_paint=0");
                sb.AppendLine("#@CODE@#");
                sb.AppendLine("return");
                return sb.ToString();
            } 
        }

        protected virtual string LoopTaskTimeCode 
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // The timing template comes from the loop section of the tiTimingTask10ms task.
                // Its init text is the fixed block above, not a task section.
                ELSAVIATaskSection sect = this.Tasks.FindSection(ELSAVIATaskId.tiTimingTask10ms, ELSAVIATaskSectionPosition.spLoop);
                if (sect != null)
                {
                    string code = sect.Code;
                    sb.AppendLine(code);
                }
                return sb.ToString();
            }
        }

        protected virtual string InitMainCode 
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                ELSAVIATaskSection sect = this.Tasks.FindSection(ELSAVIATaskId.tiMainTask, ELSAVIATaskSectionPosition.spInit);
                if (sect != null)
                {
                    string code = sect.Code;
                    sb.AppendLine(code);
                }
                return sb.ToString();
            }
        }

        protected virtual string LoopMainCode 
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                ELSAVIATaskSection sect = this.Tasks.FindSection(ELSAVIATaskId.tiMainTask, ELSAVIATaskSectionPosition.spLoop);
                if (sect != null)
                {
                    string code = sect.Code;
                    sb.AppendLine(code);
                }
                return sb.ToString();
            }
        }

        protected virtual string FunctionsMainCode
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // The spFunctions section of the main task gives the functions part.
                // GetTemplateCode reaches it with section id 3.
                ELSAVIATaskSection sect = this.Tasks.FindSection(ELSAVIATaskId.tiMainTask, ELSAVIATaskSectionPosition.spFunctions);
                if (sect != null)
                {
                    string code = sect.Code;
                    sb.AppendLine(code);
                }
                return sb.ToString();
            }
        }

        protected virtual string InitPageCode 
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // The page task has its own init and loop sections, which are looked up the same
                // way as the main task's.
                ELSAVIATaskSection sect = this.Tasks.FindSection(ELSAVIATaskId.tiPageTask, ELSAVIATaskSectionPosition.spInit);
                if (sect != null)
                {
                    string code = sect.Code;
                    sb.AppendLine(code);
                }
                return sb.ToString();
            }
        }

        protected virtual string LoopPageCode 
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                ELSAVIATaskSection sect = this.Tasks.FindSection(ELSAVIATaskId.tiPageTask, ELSAVIATaskSectionPosition.spLoop);
                if (sect != null)
                {
                    string code = sect.Code;
                    sb.AppendLine(code);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// By default only a newline, so a target with key-handling code must override this
        /// property.
        /// </summary>
        public virtual string KeyGestCode 
        {
            get
            {
                return "\n";
            }
        }

        #endregion

        /// <summary>
        /// The base target returns 0. Derived targets override it with their own value.
        /// </summary>
        public virtual int Bin2SrecCode { get { return 0; } }
        
        public virtual uint StartDataAddr
        {
            get
            {
                return _startDataAddr;
            }
        }

        public virtual uint ParamSize
        {
            get
            {
                return _paramSize;
            }
        }

        /// <summary>
        /// Stores and returns the assigned text unchanged. Callers fill it, and nothing in this
        /// class reads it.
        /// </summary>
        public virtual string SyntaxVarsData
        {
            get
            {
                return _syntaxVarData;
            }
            set
            {
                _syntaxVarData = value;
            }
        }

        public virtual string SyntaxFunctionsData
        {
            get
            {
                return _syntaxFunctionsData;
            }
            set
            {
                _syntaxFunctionsData = value;
            }
        }

        /// <summary>
        /// TargetPath is set first because InitializeHWDefinitions reads it. The function and
        /// variable loads depend on KeywordsFile and VariablesFile from the Files section, so a
        /// failed Files read leaves those names empty or stale.
        /// </summary>
        public virtual void Initialize(string path)
        {
            _targetPath = path;
            this.InitializeGlobalFunctions();
            this.InitializeGlobalVariables();
            this.InitializeObjectsList();
            this.InitializeHWDefinitions();
        }

        /// <summary>
        /// Matches type names case-insensitively and returns bits/8, e.g. Len 16 gives 2. An
        /// unknown name gives 0.
        /// </summary>
        public virtual int GetByteTypeDimension(string typName)
        { 
            foreach(ELSAVIATargetType tp in _targetTypes)
            {
                // The true argument makes the comparison ignore case. Integer division means a
                // type with Len 1 gives 1/8 = 0, the same result as an unknown name, and Len 32
                // gives 4.
                if(string.Compare(tp.TypeName,typName,true)==0)
                    return tp.BitDimension/8;
            }
            return 0;
        }

        /// <summary>
        /// Returns the first type whose byte size matches. When several types share a size, the
        /// order in the file decides which one is returned.
        /// </summary>
        public virtual string GetTypeFromBytesDimension(int dim)
        {
            foreach (ELSAVIATargetType tp in _targetTypes)
            {
                // Integer division also applies here, so dim 0 matches the first type shorter than
                // 8 bits, such as a 1-bit type. dim 4 matches the first Len between 32 and 39.
                if ((tp.BitDimension / 8) == dim)
                    return tp.TypeName;
            }
            return string.Empty;
        }

        public virtual string GetMemFileData(uint tableSize, uint dynSize)
        {
            // Both sizes are passed straight to the memory data manager, which builds the text
            // from the memory file it loaded.
            return _memDataManager.ToString(tableSize,dynSize);
        }

        /// <summary>
        /// The base target has no init-object text and returns an empty string.
        /// </summary>
        public virtual string InitObject
        {
            get
            {
                return string.Empty;
            }
        }
       
        /// <summary>
        /// Files is read before Settings because it loads the memory file with its own
        /// ModifyStartAddr flag. A missing or repeated section throws, and the catch logs a
        /// warning. Sections after the failing one are then skipped, but Initialize still runs and
        /// the result is false. DebugData is the only optional section.
        /// </summary>
        public virtual bool LoadDefFile(ELSAVIATargetData data)
        {
            bool res = true;
            XmlDocument doc = new XmlDocument();
            string filename = data.DefFileName;
            // The name comes from the caller's data and is set before parsing, so it holds even
            // when the file fails to load.
            _name = data.Name;
            try
            {
                // A missing or malformed file throws here. The catch turns that into a logged
                // warning and a false result, and the tasks collection is not replaced.
                doc.Load(filename);
                // A new task collection is created on every successful parse, before any section
                // is read. A later failure therefore leaves a collection that is empty or partly
                // filled.
                _tasks = new ELSAVIATargetTasksCollection();
                
                // GetElementsByTagName searches the whole document at any depth, so a same-named
                // element nested elsewhere also counts against the exactly-one rule.
                XmlNodeList nds = doc.GetElementsByTagName("Files");
                if (nds.Count != 1)
                    throw new System.ApplicationException("Invalid files definitions");

                // Memory and other file paths are resolved against the definition file's folder.
                LoadFilesDefs(nds[0].ChildNodes,System.IO.Path.GetDirectoryName(filename));

                nds=doc.GetElementsByTagName("Settings");
                if (nds.Count != 1)
                    throw new System.ApplicationException("Invalid Settings definitions");
                LoadSettings(nds[0].ChildNodes);

                nds = doc.GetElementsByTagName("Tasks");
                if (nds.Count != 1)
                    throw new System.ApplicationException("Invalid Tasks definitions");
                LoadTasks(nds[0].ChildNodes);

                nds = doc.GetElementsByTagName("DataTypes");
                if (nds.Count != 1)
                    throw new System.ApplicationException("Invalid DataTypes definitions");
                LoadDataTypes(nds[0].ChildNodes);
                
                // Only the first DebugData element is read when several are present, and a missing
                // one is simply skipped.
                nds = doc.GetElementsByTagName("DebugData");
                if (nds!=null && nds.Count>0)
                    LoadDebugData(nds[0].ChildNodes);
                
                // Objects is checked last, so a failure here still leaves files, settings, tasks,
                // types and debug data loaded.
                nds = doc.GetElementsByTagName("Objects");
                if (nds.Count != 1)
                    throw new System.ApplicationException("Invalid Objects definitions");
                LoadObjectsList(nds[0].ChildNodes);
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed. The caller learns of the failure only
                // through the false result.
                ELSAVIAServiceManager.LoggingService.Warn(e.Message, e);
                res = false;
            }

            // Initialize runs whether or not loading succeeded, so functions, variables and
            // hardware reload from whatever file names are currently set.
            this.Initialize(System.IO.Path.GetDirectoryName(filename));

            return res;
        }

        #region Caricamento dati targa

        protected virtual void LoadTasks(XmlNodeList nodes)
        {
            if (nodes == null)
                return;

            // Clearing keeps each task list a reflection of one Tasks section only. Child nodes
            // without a Name attribute, or with an empty one, are ignored.
            _tasks.Clear();
            foreach (XmlNode nd in nodes)
            {
                XmlAttribute at = nd.Attributes["Name"];
                if(at!=null)
                {
                    if(!String.IsNullOrEmpty(at.Value))
                    {
                        ELSAVIATargetTask tk = new ELSAVIATargetTask();
                        
                        XmlAttribute at1 = nd.Attributes["TypeId"];
                        XmlAttribute at2 = nd.Attributes["FileName"];
                        // TypeId and FileName must be present on every named task. A missing one
                        // throws a NullReferenceException, and the rest of the definition load is
                        // abandoned.
                        tk.TypeId = Convert.ToInt32(at1.Value);
                        // The Name attribute becomes both the task name and its key in the
                        // collection.
                        tk.Name = at.Value;
                        tk.FileName = at2.Value;
                        // A repeated task or section name throws in Add, and the rest of the load
                        // is skipped.
                        _tasks.Add(tk.Name, tk);

                        // Each child of a task element becomes one section. It follows the same
                        // Name and TypeId rules as the task, and its own children are not searched
                        // beyond the first.
                        if (nd.ChildNodes.Count > 0)
                        {
                            foreach (XmlNode nds in nd.ChildNodes)
                            {
                                XmlAttribute atr = nds.Attributes["Name"];
                                if (atr != null)
                                {
                                    if (!String.IsNullOrEmpty(atr.Value))
                                    {
                                        ELSAVIATargetTaskSection sect = new ELSAVIATargetTaskSection();
                                        sect.Name = atr.Value;
                                        // A section's TypeId is as required as the task's, and a
                                        // missing one ends the load the same way.
                                        at1 = nds.Attributes["TypeId"];
                                        sect.TypeId = Convert.ToInt32(at1.Value);
                                        // Sections keep a link back to their owning task.
                                        sect.Parent = tk;
                                        tk.Sections.Add(sect.Name, sect);

                                        XmlNode nd1 = nds.FirstChild;
                                        if (nd1 != null)
                                        {
                                            // Code is taken only when it is the section's first
                                            // child, and the text comes from that child's first
                                            // node.
                                            if (nd1.Name == "Code")
                                                sect.Code = nd1.FirstChild.InnerText;
                                        }

                                    }

                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Element names are matched exactly and case-sensitively. Unknown elements are ignored,
        /// and a repeated element overwrites the earlier value, so the last one wins.
        /// </summary>
        protected virtual void LoadSettings(XmlNodeList nodes)
        {
            if(nodes == null)
                return;
            
            // These two flags are reset before each load. The other settings keep their previous
            // value when their node is absent.
            _hasEthercat = false;
            _enableExpansion = false;
            foreach (XmlNode nd in nodes)
            {
                if(nd.Name=="TargetId")
                {
                    try
                    {
                        // Each setting is parsed on its own. A bad value sets that field's
                        // fallback and does not stop the other settings.
                        _typeId = Convert.ToInt32(nd.InnerText);
                    }
                    catch { _typeId = 0; }
                }
                
                if (nd.Name == "CompileTargetId")
                {
                    try
                    {
                        // For example, "abc" throws and sets -1, so CompileTypeId then returns
                        // TypeId.
                        _complieTypeId = Convert.ToInt32(nd.InnerText);
                    }
                    catch { _complieTypeId = -1; }
                }

                if (nd.Name == "TargetDescr")
                {
                    try
                    {
                        _targetType = nd.InnerText;
                    }
                    catch { _targetType = "?"; }
                }

                if (nd.Name == "CPUName")
                {
                    try
                    {
                        _cpuName = nd.InnerText;
                    }
                    catch { _cpuName = "?"; }
                }

                if (nd.Name == "IsBigEndian")
                {
                    try
                    {
                        // Convert.ToBoolean accepts only true or false text, in any letter case.
                        // "1" or "yes" throws and gives the fallback false.
                        _isBigEndian = Convert.ToBoolean(nd.InnerText);
                    }
                    catch { _isBigEndian = false; }
                }

                if (nd.Name == "OddAddressCall")
                {
                    try
                    {
                        _oddAddressCall = Convert.ToBoolean(nd.InnerText);
                    }
                    catch { _oddAddressCall = false; }
                }

                if (nd.Name == "HasStaticVariables")
                {
                    try
                    {
                        _hasStaticVariables = Convert.ToBoolean(nd.InnerText);
                    }
                    catch { _hasStaticVariables = false; }
                }

                if (nd.Name == "HasEthercat")
                {
                    try
                    {
                        _hasEthercat = Convert.ToBoolean(nd.InnerText);
                    }
                    catch { _hasEthercat = false; }
                }

                if (nd.Name == "ModifyMem")
                {
                    try
                    {
                        _modifyMem = Convert.ToBoolean(nd.InnerText);
                    }
                    catch { _modifyMem = false; }
                }

                if (nd.Name == "StartDataAddr")
                {
                    try
                    {
                        // The value is parsed as decimal, unlike the hexadecimal addresses in the
                        // memory file.
                        _startDataAddr = Convert.ToUInt32(nd.InnerText);
                    }
                    catch { _startDataAddr = 0; }
                }

                if (nd.Name == "VCBVariablesByteCount")
                {
                    try
                    {
                        // An unparsable value gives 0, not the 3072 the field starts with.
                        _vcbVariablesByteCount = Convert.ToInt32(nd.InnerText);
                    }
                    catch { _vcbVariablesByteCount = 0; }
                }

                if (nd.Name == "InvertVCBList")
                {
                    try
                    {
                        // The fallback here is true, matching the field's initial value, unlike
                        // the other boolean settings.
                        _invertVCBList = Convert.ToBoolean(nd.InnerText);
                    }
                    catch { _invertVCBList = true; }
                }

                if (nd.Name == "EnableExpansion")
                {
                    try
                    {
                        _enableExpansion = Convert.ToBoolean(nd.InnerText);
                    }
                    catch { _enableExpansion = false; }
                }

                if (nd.Name == "EnableSetImsMemory")
                {
                    try
                    {
                        _enableSetImsMemory = Convert.ToBoolean(nd.InnerText);
                    }
                    catch { _enableSetImsMemory = false; }
                }

                if (nd.Name == "CodeDefineName")
                {
                    try
                    {
                        _codeDefineName = nd.InnerText;
                    }
                    catch { _codeDefineName = "?"; }
                }

                if (nd.Name == "EnableCodeUpload")
                {
                    try
                    {
                        _enableCodeUpload = Convert.ToBoolean(nd.InnerText);
                    }
                    catch { _enableCodeUpload = false; }
                }
            }
        }

        /// <summary>
        /// Only MemFile uses pth. The other entries store their raw text, which later code joins to
        /// either the targets path or the target folder.
        /// </summary>
        protected virtual void LoadFilesDefs(XmlNodeList nodes, string pth)
        {
            if (nodes == null)
                return;
            // Only these three names are reset. Variables, alarms, IFS and template file names
            // keep earlier values when their nodes are missing.
            this._configurationFile = String.Empty;
            this._functionsFile = String.Empty;
            this._keywordsFile = String.Empty;
            foreach (XmlNode nd in nodes)
            {
                if(nd.Name=="MemFile")
                {
                    XmlAttribute atr = nd.Attributes["ModifyStartAddr"];
                    bool mod=false;
                    if (atr != null && !String.IsNullOrEmpty(atr.Value))
                    {
                        try
                        {
                            // Any nonzero integer turns the start shift on. Text that is not an
                            // integer turns it off.
                            mod = Convert.ToInt32(atr.Value) != 0;
                        }
                        catch { mod = false; }
                    }

                    // Path.Combine ignores pth when the node text is an absolute path, so a rooted
                    // MemFile entry is used as written.
                    string fn = Path.Combine(pth, nd.InnerText);
                    // The memory file is loaded right away, while the other files listed here are
                    // only recorded by name.
                    _memDataManager.Load(fn, mod);
                }
                else if(nd.Name=="ConfigurationFile")
                    _configurationFile = nd.InnerText;
                else if(nd.Name=="FunctionsFile")
                    _functionsFile = nd.InnerText;
                else if(nd.Name=="VariablesFile")
                    _variablesFile = nd.InnerText;
                else if(nd.Name=="DebugAllarmsFile")
                    _debugAllarmsFile = nd.InnerText;
                else if(nd.Name=="KeywordsFile")
                    _keywordsFile = nd.InnerText;
                else if(nd.Name=="IfsCallFile")
                    _ifsCallFile = nd.InnerText;
                else if (nd.Name == "ExportTemplateFile")
                    _exportTemplateFile = nd.InnerText;
            }
        }
        
        protected virtual void LoadDataTypes(XmlNodeList nodes)
        {
            if (nodes == null)
                return;
            foreach (XmlNode nd in nodes)
            {
                // Each child node becomes one type. Unknown fields are ignored, but a bad Len or
                // boolean throws and ends the definition load. Types are appended without
                // clearing, so reloading adds duplicates.
                ELSAVIATargetType ttp = new ELSAVIATargetType();
                // A type without a Name or Len child keeps the default values of a new
                // ELSAVIATargetType.
                foreach (XmlNode nd2 in nd.ChildNodes)
                {
                    if (nd2.Name == "Name")
                        ttp.TypeName = nd2.InnerText;
                    else if (nd2.Name == "Len")
                        ttp.BitDimension = Convert.ToInt32(nd2.InnerText);
                    else if (nd2.Name == "UseForBit")
                        ttp.UseForBit = Convert.ToBoolean(nd2.InnerText);
                    else if (nd2.Name == "IsFixedType")
                        ttp.IsFixedType = Convert.ToBoolean(nd2.InnerText);
                }
                _targetTypes.Add(ttp);
            }
        }

        /// <summary>
        /// Entries are not cleared between loads, so keys from an earlier definition stay unless
        /// the new one redefines them.
        /// </summary>
        protected virtual void LoadDebugData(XmlNodeList nodes)
        {
            if (this.DebugData == null)
                _debugData = new ELSAVIATargetDebugData();
            foreach (XmlNode nd in nodes)
            {
                // A repeated element name overwrites the earlier value, so the last one wins.
                if (!_debugData.ContainsKey(nd.Name))
                    _debugData.Add(nd.Name, nd.InnerText);
                else
                    _debugData[nd.Name] = nd.InnerText;
            }
        }

        /// <summary>
        /// The list is cleared first, so only the current definition's Objects entries remain.
        /// </summary>
        protected virtual void LoadObjectsList(XmlNodeList nodes)
        {
            this.ObjectsList.Clear();
            foreach (XmlNode nd in nodes)
            {
                // Only the element text is kept. Empty entries are skipped.
                if (!String.IsNullOrEmpty(nd.InnerText))
                    this.ObjectsList.Add(nd.InnerText);
            }
        }

        #endregion

        /// <summary>
        /// Functions load from the file named by KeywordsFile. FunctionsFile is used only by
        /// CopyFunctionsFileTo.
        /// </summary>
        protected virtual void InitializeGlobalFunctions()
        {
            _targetFunctions.Clear();
            string path = ELSAVIAServiceManager.SettingsService.TargetsPath;
            // Functions are skipped when no targets path is set. Variables below are loaded even
            // then, using a path that starts at the root separator.
            if (String.IsNullOrEmpty(path))
                return;
            
            string filename = path + Path.DirectorySeparatorChar + KeywordsFile;
            _targetFunctions.LoadDefinitions(filename);
        }

        protected virtual void InitializeGlobalVariables()
        {
            // The collection is cleared before loading, so a failing load cannot mix old and new
            // variables.
            _targetVariables.Clear();
            string path = ELSAVIAServiceManager.SettingsService.TargetsPath;
            // The path is joined with a plain separator. For example, an empty VariablesFile gives
            // the targets path followed by a trailing separator.
            string filename = path + Path.DirectorySeparatorChar + VariablesFile;
            _targetVariables.LoadDefinitions(filename);
        }

        /// <summary>
        /// The base target adds nothing here, because the objects list already comes from
        /// LoadObjectsList.
        /// </summary>
        protected virtual void InitializeObjectsList()
        {
        }

        /// <summary>
        /// The hardware file is read from the target folder, while functions and variables come
        /// from the global targets path.
        /// </summary>
        protected virtual void InitializeHWDefinitions()
        {
            string path = TargetPath;
            // An empty ConfigurationFile gives a path ending in the separator, which is still
            // passed to LoadHWDefinitions.
            string filename = path + Path.DirectorySeparatorChar + ConfigurationFile;
            // CreateHWManager is the override point for target-specific hardware. If it returns
            // null, no hardware definitions are loaded.
            this._hwManager=this.CreateHWManager();
            if(_hwManager==null)
            {
                ELSAVIAServiceManager.LoggingService.Warn("Errore nella creazione del manager HW");
                return;
            }
            // A false return from LoadHWDefinitions is only logged, and the manager object is
            // kept.
            if (!this.HWManager.LoadHWDefinitions(filename))
                ELSAVIAServiceManager.LoggingService.Warn("Errore nel caricamento del file '" + filename);
        }

        /// <summary>
        /// The base target returns a plain manager.
        /// </summary>
        protected virtual ELSAVIATargetHWManager CreateHWManager()
        {
            return new ELSAVIATargetHWManager();
        }

        public virtual void CopyFunctionsFileTo(string path)
        {
            // The source comes from the target folder set by Initialize, and the destination keeps
            // the same file name.
            string filename = this.TargetPath + Path.DirectorySeparatorChar + this.FunctionsFile;
            string filenameTo = path + Path.DirectorySeparatorChar + this.FunctionsFile;
            // Overwrites any existing file at the destination.
            File.Copy(filename, filenameTo, true);
        }
        
        /// <summary>
        /// taskId -1 is the PLC task with sections 0 = init and 1 = loop. taskId 0 is the timing
        /// loop, whatever the section. taskId 1 is main with 0 = init, 1 = loop and 3 = functions.
        /// Anything else gives an empty string.
        /// </summary>
        public string GetTemplateCode(int taskId, int sectionId)
        {
            // For example, (1, 3) returns FunctionsMainCode, while (1, 2) and (-1, 2) break out of
            // the inner switch and return an empty string. Only taskId -1, 0 and 1 reach the
            // getters that read Tasks, so other ids return an empty string even before loading.
            switch(taskId)
            {
                case -1:
                    switch(sectionId)
                    {
                        case 0:
                            return this.InitTaskPlcCode;
                        case 1:
                            return this.LoopTaskPlcCode;
                    }
                    break;
                case 0:
                    return this.LoopTaskTimeCode;
                case 1:
                    switch(sectionId)
                    {
                        case 0:
                            return this.InitMainCode;
                        case 1:
                            return this.LoopMainCode;
                        case 3:
                            return this.FunctionsMainCode;
                    }
                    break;
            }
            return string.Empty;
        }
    }
}
