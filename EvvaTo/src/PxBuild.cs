/*
 * Runs a build described by an XML configuration file. Generate loads a PxBuildFileManager, then
 * runs the compile, link, export and monitor steps that appear in its Tasks list, in that fixed
 * order, stopping at the first step that fails. Events from the compiler, linker and exporter are
 * relayed as PxBuild's own Build* events tagged with a sender id (1, 2 or 3). The build finishes
 * by checking memory use from the map files listed in list.cmd. The factories map configuration
 * names to compiler, linker and exporter objects, and the remaining types carry the configuration,
 * errors and event data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using EvvaTo.Compilers.ELSAVIA;
using EvvaTo.Linkers.ColdFire;
using EvvaTo.Linkers.Arm;
using EvvaTo.Exporters.DotNET;
using EvvaTo.Exporters.CPP;
using EvvaTo.Monitor.ELSAVIA;
using EvvaTo.Utility;
using System.Globalization;

namespace EvvaTo
{
    /// <summary>
    /// Handles one build per Generate call. It passes itself to each component as IPxVerbose, so
    /// messages sent through SetMessage become BuildMessage events only when the loaded
    /// configuration turns Verbose on.
    /// </summary>
    public class PxBuild : IPxVerbose
    {
        /// <summary>
        /// Task names are matched against cfg.Tasks with List.Contains, so they must appear in the
        /// file with exactly this case.
        /// </summary>
        public const string CMD_COMPILE = "COMPILE";
        public const string CMD_LINK = "LINK";
        public const string CMD_EXPORT = "EXPORT";
        public const string CMD_MONITOR = "MONITOR";
        public const string CMD_CODE_ON_DEVICE = "CODE_ON_DEVICE";

        /// <summary>
        /// The factories upper-case the configured name with the invariant culture before
        /// comparing, so these names match in any case.
        /// </summary>
        public const string COMPILER_ELSAVIA = "ELSAVIA";
        public const string CPU_COLDFIRE = "COLDFIRE";
        public const string CPU_ARM = "ARM";

        /// <summary>
        /// Any framework type without a case in PxBuildExporterFactory, JAVA included, gets the PC
        /// .NET generator.
        /// </summary>
        public const string EXPORTER_CSHARPPC = "CSHARPPC";
        public const string EXPORTER_CSHARPCE = "CSHARPCE";
        public const string EXPORTER_XAMARIN = "XAMARIN";
        public const string EXPORTER_CPP = "CPP";
        public const string EXPORTER_JAVA = "JAVA";

        public const int STANDARD_CPU = 0;
        public const int ARM_CPU = 1;

        /// <summary>
        /// Set from cfg.Verbose in Generate, and false until the first load. It gates SetMessage
        /// and the configuration summary.
        /// </summary>
        public bool _showVerbose;
        /// <summary>
        /// Refilled only when a compile or link fails. Generate does not clear it at the start, so
        /// it keeps an earlier failure's logs until another compile or link fails.
        /// </summary>
        private PxBuildErrorList _logs = new PxBuildErrorList();
        private PxBuildErrorList _compilerErrors = new PxBuildErrorList();
        private PxBuildErrorList _compilerWarnings = new PxBuildErrorList();
        private PxBuildErrorList _linkerErrors = new PxBuildErrorList();
        private PxBuildErrorList _linkerWarnings = new PxBuildErrorList();
        private PxBuildErrorList _exporterWarnings = new PxBuildErrorList();
        /// <summary>
        /// Rebuilt by GetMemoryAfterBuild at the end of every Generate that gets that far.
        /// </summary>
        private PxBuildErrorList _memoryErrors = new PxBuildErrorList();

        /// <summary>
        /// Generate's own messages use SenderId 0, relayed compiler, linker and exporter events use
        /// 1, 2 and 3, and failures carry MessageType 1.
        /// </summary>
        public event BuildStarting BuildStarting;
        public event BuildMessage BuildMessage;
        public event BuildTeminated BuildTeminated;
        public event BuildFailed BuildFailed;

        public PxBuild() { }

        public PxBuildErrorList Logs { get { return _logs; } }
        public PxBuildErrorList CompilerErrors { get { return _compilerErrors; } }
        public PxBuildErrorList CompilerWarnings { get { return _compilerWarnings; } }
        public PxBuildErrorList LinkerErrors { get { return _linkerErrors; } }
        public PxBuildErrorList LinkerWarnings { get { return _linkerWarnings; } }
        public PxBuildErrorList ExporterWarnings { get { return _exporterWarnings; } }
        public PxBuildErrorList MemoryErrors { get { return _memoryErrors; } }

        /// <summary>
        /// Implements IPxVerbose. Messages are dropped unless the current configuration has Verbose
        /// set.
        /// </summary>
        public void SetMessage(string msg)
        {
            if (_showVerbose)
                RaiseBuildMessage(new BuildEventArgs(msg));
        }

        /// <summary>
        /// Returns true only if the file loads, every requested step succeeds and no listed map
        /// reports invalid memory. A factory that returns null makes it return false without
        /// raising any event. A monitor failure never stops the build.
        /// </summary>
        public bool Generate(string cfgFile)
        {
            // Per-build lists are emptied here so the results describe only this run; Logs is left
            // as it is.
            CompilerWarnings.Clear();
            CompilerErrors.Clear();
            LinkerWarnings.Clear();
            LinkerErrors.Clear();
            MemoryErrors.Clear();
            ExporterWarnings.Clear();

            // One args object is reused for all of Generate's own BuildStarting messages. A
            // handler that keeps it will see its Message change later.
            BuildEventArgs be = new BuildEventArgs();
            be.Message = "Build from file '" + cfgFile + "'\n";

            RaiseBuildStarting(be);

            // Load returns null both for a missing file and for XML that cannot be deserialized.
            PxBuildFileManager cfg = PxBuildFileManager.Load(cfgFile);
            if (cfg == null)
            {
                be.Message = "Error on open file '" + cfgFile + "'\n";
                RaiseBuildStarting(be);
                return false;
            }

            _showVerbose = cfg.Verbose;

            if (cfg.Tasks.Contains(CMD_COMPILE))
            {
                be.Message = "\n";
                RaiseBuildStarting(be);
                // run compiler
                IPxCompiler c = PxBuildCompilerFactory.CreateCompiler(cfg.CodeType);
                if (c == null)
                    return false;

                // Handlers are attached before Compile runs so that every compiler event is
                // relayed with SenderId 1.
                c.CompileStarting += new CompileStarting(Compiler_CompileStarting);
                c.CompileMessage += new CompileMessage(Compiler_CompileMessage);
                c.CompileTeminated += new CompileTeminated(Compiler_CompileTeminated);
                c.CompileFailed += new CompileFailed(Compiler_CompileFailed);
                // On failure the compiler's logs, errors and warnings replace this object's lists,
                // and the build stops before linking.
                if (!c.Compile(cfg, this))
                {
                    _logs.Clear();
                    _logs.AddRange(c.Logs);
                    _compilerErrors.Clear();
                    _compilerErrors.AddRange(c.Errors);
                    _compilerWarnings.Clear();
                    _compilerWarnings.AddRange(c.Warnings);
                    return false;
                }

                // After a successful compile, any warnings are reported once through a separate
                // BuildTeminated event with SenderId 0 and CompilerWarnings set, apart from the
                // relayed compiler events.
                _compilerWarnings.Clear();
                _compilerWarnings.AddRange(c.Warnings);
                if (_compilerWarnings.Count > 0)
                {
                    BuildEventArgs eventArg = new BuildEventArgs();
                    eventArg.CompilerWarnings = _compilerWarnings;
                    RaiseBuildTeminated(eventArg);
                }
            }

            if (cfg.Tasks.Contains(CMD_LINK))
            {
                be.Message = "\n";
                RaiseBuildStarting(be);
                // run linker
                IPxLinker l = PxBuildLinkerFactory.CreateLinker(cfg.CPUType);
                if (l == null)
                    return false;

                l.LinkStarting += new LinkStarting(Linker_LinkStarting);
                l.LinkMessage += new LinkMessage(Linker_LinkMessage);
                l.LinkTeminated += new LinkTeminated(Linker_LinkTeminated);
                l.LinkFailed += new LinkFailed(Linker_LinkFailed);
                // Only a failed link copies linker data. After a successful link LinkerWarnings
                // stays empty, because it was cleared at the start.
                if (!l.Link(cfg, this))
                {
                    _logs.Clear();
                    _logs.AddRange(l.Logs);
                    _linkerErrors.Clear();
                    _linkerErrors.AddRange(l.Errors);
                    _linkerWarnings.Clear();
                    _linkerWarnings.AddRange(l.Warnings);
                    return false;
                }

            }

            if (cfg.Tasks.Contains(CMD_EXPORT))
            {
                be.Message = "\n";
                RaiseBuildStarting(be);
                // run exporter
                IPxExporter e = PxBuildExporterFactory.CreateExporter(cfg.FrameworkData.FrameworkType, cfg.FrameworkData.FrameworkVersion);
                if (e == null)
                    return false;

                e.BuildExporting += new BuildExporting(Exp_BuildExporting);
                e.BuildExported += new BuildExported(Exp_BuildExported);
                e.BuildExportFailed += new BuildExportFailed(Exp_BuildExportFailed);

                // A failed Init stops the build without copying anything into the error lists.
                if (!e.Init(cfg, this))
                {
                    return false;
                }

                // Generate continues after Build whatever it does. Failures the exporter raises
                // through BuildExportFailed are collected in ExporterWarnings by
                // Exp_BuildExportFailed.
                e.Build(this);
            }

            if (cfg.Tasks.Contains(CMD_MONITOR))
            {
                // Any exception from monitor file generation is swallowed, so this step can
                // neither fail the build nor report anything.
                try
                {
                    ELSAVIAMonitorFileGenerator monitorGenertator = new ELSAVIAMonitorFileGenerator();
                    monitorGenertator.Generate(cfg);
                }
                catch { }
                finally { }
            }

            // print verbose
            if (_showVerbose)
            {
                // The summary is sent as a single BuildStarting message and only in verbose mode.
                be.Message = "\n--- System Configuration ---\n";
                be.Message += "Device type  -> " + cfg.TipoScheda.ToString() + "\n";
                be.Message += "CPU Type     -> " + cfg.CPUType + "\n";
                be.Message += "TAU          -> " + cfg.Tau.ToString() + "\n";
                // Shows the product of the two values; for example, Tau 4 and TauTime 2.5 print
                // 10.
                be.Message += "TAU TaskTime -> " + (cfg.Tau * cfg.TauTime).ToString() + "\n";

                be.Message += "--- CANOpen protocol Configuration ---\n";
                // The comparison ignores case, so only a name equal to NESSUNO in any case counts
                // as disabled. A null name compares unequal and is reported as enabled.
                if (string.Compare(cfg.CANOpenProtocollName, "NESSUNO", true) != 0)
                {
                    be.Message += "Enable    -> True\n";
                    be.Message += "Nodes num -> " + cfg.nNodi.ToString() + "\n";
                }
                else
                {
                    be.Message += "Enable -> False\n";
                }
                be.Message += "--- Ethercat protocol configuration ---\n";
                if (string.Compare(cfg.EthercatProtocollName, "NESSUNO", true) != 0)
                {
                    be.Message += "Enable -> True\n";
                }
                else
                {
                    be.Message += "Enable -> False\n";
                }
                be.Message += "--- Framework configuration ---\n";
                if (cfg.FrameworkData.Enable)
                {
                    be.Message += "Enable                    -> True\n";
                    be.Message += "Library name              -> " + cfg.FrameworkData.ClassName + "\n";
                    be.Message += "Framework type            -> " + cfg.FrameworkData.FrameworkType + "\n";
                    be.Message += "Framework version         -> " + cfg.FrameworkData.FrameworkVersion + "\n";
                    be.Message += "Export name to Upper case -> " + cfg.FrameworkData.ExportClassNameToUpper + "\n";
                }
                else
                {
                    be.Message += "Enable -> False\n";
                }
                // This section is printed only when uploading is enabled; the other sections
                // always print.
                if (cfg.UploadData.IsEnabled)
                {
                    be.Message += "--- Upload configuration ---\n";
                    be.Message += "Enable                    -> True\n";
                    be.Message += "File to upload            -> " + cfg.UploadData.Filename + "\n";
                }

                RaiseBuildStarting(be);
            }

            // Get Memory used
            be.Message = "\n--- Memory Usage (bytes) ---\n";
            // The initial value is overwritten by the out parameter.
            bool bMemoryOK = true;
            be.Message += GetMemoryAfterBuild(cfg, out bMemoryOK);
            RaiseBuildStarting(be);

            // Memory overflow fails the build only after all the requested steps have run; the
            // details are in MemoryErrors.
            if (!bMemoryOK)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads list.cmd in the application folder. Each row with exactly two space-separated
        /// fields names a map file, relative to that folder, which is loaded together with mem.cfg;
        /// the text of each loaded map is collected. ok is false if any loaded map is invalid.
        /// Without list.cmd it returns empty text with ok true.
        /// </summary>
        private string GetMemoryAfterBuild(PxBuildFileManager cfg, out bool ok)
        {
            StringBuilder ll = new StringBuilder();
            _memoryErrors.Clear();
            string sysPath = BuilderUtils.NormalizzaPath(cfg.SystemPath);
            string appPath = BuilderUtils.NormalizzaPath(cfg.ApplicationPath);

            string listFile = Path.Combine(appPath, "list.cmd");
            if (!File.Exists(listFile))
            {
                ok = true;
                return ll.ToString();
            }

            string memFile = Path.Combine(appPath, "mem.cfg");

            GeneratedMemReader rdr = new GeneratedMemReader();
            // exceed stays true until an invalid map is seen and then becomes the ok result. The
            // three exceedAppMem flags make sure each kind of memory error is recorded at most
            // once, for the first task that hits it.
            bool exceed = true;
            bool exceedAppMem1 = true;
            bool exceedAppMem2 = true;
            bool exceedAppMem3 = true;
            string[] rows = File.ReadAllLines(listFile);
            foreach (string row in rows)
            {
                // Plain String.Split keeps empty entries, so a row with two spaces in a row, such
                // as "a.map  x", gives three fields and is skipped.
                string[] gr = row.Split(new char[] { ' ' });
                if (gr.Length == 2)
                {
                    string sMap = Path.Combine(appPath, gr[0]);
                    // A map that fails to load is skipped silently: it adds no text and no error.
                    if (!rdr.Load(sMap, memFile))
                    {
                        continue;
                    }
                    ll.Append(rdr.ToString());
                    // An invalid map fails the check even when none of the three flags is set. In
                    // that case ok is false while MemoryErrors stays empty.
                    if (!rdr.IsValid)
                    {
                        if (rdr.ExceedAppMemory)
                        {
                            if (exceedAppMem1)
                            {
                                PxBuildError err = new PxBuildError(0, "CODE MEMORY ERROR", "", rdr.TaskName, 0);
                                _memoryErrors.Add(err);
                                exceedAppMem1 = false;
                            }
                        }
                        if (rdr.ExceedNearMemory)
                        {
                            if (exceedAppMem2)
                            {
                                PxBuildError err = new PxBuildError(0, "NEAR MEMORY ERROR", "", rdr.TaskName, 0);
                                _memoryErrors.Add(err);
                                exceedAppMem2 = false;
                            }
                        }
                        if (rdr.ExceedFarMemory)
                        {
                            if (exceedAppMem3)
                            {
                                PxBuildError err = new PxBuildError(0, "FAR MEMORY ERROR", "", rdr.TaskName, 0);
                                _memoryErrors.Add(err);
                                exceedAppMem3 = false;
                            }
                        }

                        exceed = false;
                    }
                }
            }
            ok = exceed;
            // The trailing blank line is added only when the memory check fails.
            if (!ok)
                ll.AppendLine();

            return ll.ToString();
        }

        #region Build events
        /// <summary>
        /// Exporter failures are both recorded, with error number 100, and relayed as BuildFailed
        /// with SenderId 3 and MessageType 1.
        /// </summary>
        private void Exp_BuildExportFailed(object sender, BuildEventArgs e)
        {
            PxBuildError err = new PxBuildError(100, e.Message, "", "", 0);
            ExporterWarnings.Add(err);
            RaiseBuildFailed(new BuildEventArgs(3, e.Message, 1));
        }

        private void Exp_BuildExported(object sender, BuildEventArgs e)
        {
            RaiseBuildTeminated(new BuildEventArgs(3, e.Message));
        }

        private void Exp_BuildExporting(object sender, BuildEventArgs e)
        {
            RaiseBuildStarting(new BuildEventArgs(3, e.Message));
        }

        /// <summary>
        /// The linker relays use SenderId 2; only the failure sets MessageType 1.
        /// </summary>
        private void Linker_LinkFailed(object sender, LinkEventArgs e)
        {
            RaiseBuildFailed(new BuildEventArgs(2, e.Message, 1));
        }

        private void Linker_LinkTeminated(object sender, LinkEventArgs e)
        {
            RaiseBuildTeminated(new BuildEventArgs(2, e.Message));
        }

        private void Linker_LinkMessage(object sender, LinkEventArgs e)
        {
            RaiseBuildMessage(new BuildEventArgs(2, e.Message));
        }

        private void Linker_LinkStarting(object sender, LinkEventArgs e)
        {
            RaiseBuildStarting(new BuildEventArgs(2, e.Message));
        }

        /// <summary>
        /// The compiler relays use SenderId 1; only the failure sets MessageType 1.
        /// </summary>
        private void Compiler_CompileFailed(object sender, CompilerEventArgs e)
        {
            RaiseBuildFailed(new BuildEventArgs(1, e.Message, 1));
        }

        private void Compiler_CompileTeminated(object sender, CompilerEventArgs e)
        {
            RaiseBuildTeminated(new BuildEventArgs(1, e.Message));
        }

        private void Compiler_CompileMessage(object sender, CompilerEventArgs e)
        {
            RaiseBuildMessage(new BuildEventArgs(1, e.Message));
        }

        private void Compiler_CompileStarting(object sender, CompilerEventArgs e)
        {
            RaiseBuildStarting(new BuildEventArgs(1, e.Message));
        }
        #endregion

        #region Raise events
        /// <summary>
        /// Each Raise method calls its handlers synchronously on the calling thread and does
        /// nothing when no handler is attached.
        /// </summary>
        protected void RaiseBuildStarting(BuildEventArgs e)
        {
            if (BuildStarting != null)
                BuildStarting(this, e);
        }

        protected void RaiseBuildMessage(BuildEventArgs e)
        {
            if (BuildMessage != null)
                BuildMessage(this, e);
        }

        protected void RaiseBuildTeminated(BuildEventArgs e)
        {
            if (BuildTeminated != null)
                BuildTeminated(this, e);
        }

        protected void RaiseBuildFailed(BuildEventArgs e)
        {
            if (BuildFailed != null)
                BuildFailed(this, e);
        }
        #endregion

    }

    /// <summary>
    /// An error record that cannot be changed after construction. The constructor takes the values
    /// in the order number, message, code, extra info, line; memory errors put the task name in the
    /// extra info.
    /// </summary>
    public class PxBuildError
    {
        private string m_Error;
        private string m_Code;
        private string m_AddInfo;
        private int m_Nline;
        private int m_ErrorNumber;

        public PxBuildError(int ErrorNumber, string Err, string Code, string AddInfo, int Line)
        {
            m_Error = Err;
            m_Nline = Line;
            m_Code = Code;
            m_AddInfo = AddInfo;
            m_ErrorNumber = ErrorNumber;
        }

        public string AddInfo { get { return m_AddInfo; } }
        public string Error { get { return m_Error; } }
        public string Code { get { return m_Code; } }
        public int Nline { get { return m_Nline; } }
        public int ErroNumber { get { return m_ErrorNumber; } }
    }

    /// <summary>
    /// A named list type so that error collections can be exposed as properties and carried in
    /// BuildEventArgs.
    /// </summary>
    public class PxBuildErrorList : List<PxBuildError> { }


    /// <summary>
    /// Every constructor ends in the three-argument one, so the defaults are SenderId 0, an empty
    /// Message, MessageType 0 and no CompilerWarnings. Generate sets CompilerWarnings only after a
    /// compile that produced warnings.
    /// </summary>
    public class BuildEventArgs : EventArgs
    {
        public BuildEventArgs()
            : this(0, "")
        {
        }

        public BuildEventArgs(int id)
            : this(id, "", 0)
        {
        }

        public BuildEventArgs(string msg)
            : this(0, msg, 0)
        {
        }

        public BuildEventArgs(int id, string msg)
            : this(id, msg, 0)
        {
        }

        public BuildEventArgs(int id, string msg, int msgType)
        {
            SenderId = id;
            Message = msg;
            MessageType = msgType;
            CompilerWarnings = null;
        }

        public int SenderId { get; set; }
        public string Message { get; set; }
        public int MessageType { get; set; }
        public PxBuildErrorList CompilerWarnings { get; set; }
    }

    /// <summary>
    /// The Message property always appends the index, so new PxBuildException("Bad var", 7).Message
    /// returns "Bad var [Index:7]", and the other constructors append " [Index:0]". No constructor
    /// sets Code.
    /// </summary>
    public class PxBuildException : Exception
    {
        public PxBuildException()
        {
            VarIndex = 0;
        }

        public PxBuildException(string message)
            : base(message)
        {
            VarIndex = 0;
        }

        public PxBuildException(string message, int nVar)
            : base(message)
        {
            VarIndex = nVar;
        }

        public PxBuildException(string message, Exception innerEx)
            : base(message, innerEx)
        {
            VarIndex = 0;
        }

        public string Code { get; set; }
        public int VarIndex { get; set; }

        public override string Message
        {
            get
            {
                return base.Message + " [Index:" + VarIndex.ToString() + "]";
            }
        }
    }

    /// <summary>
    /// The defaults are an Ethernet connection stored as the enum's name, port 1, 115200 baud and a
    /// 1000 timeout, with BaseAddress and TimeMultiplier at -1. TimeDivider keeps 0.
    /// </summary>
    public class PxBuildDebugData
    {
        public enum DebugType { ETHERNET, SERIAL };

        public PxBuildDebugData()
        {
            ConnectionType = DebugType.ETHERNET.ToString();
            CommPort = 1;
            Baudrate = 115200;
            IpAddress = "10.0.0.80";
            Timeout = 1000;
            BaseAddress = -1;
            TimeMultiplier = -1;
            TimeMultiplier = -1;
        }

        public string ConnectionType { get; set; }
        public int CommPort { get; set; }
        public int Baudrate { get; set; }
        public string IpAddress { get; set; }
        public int Timeout { get; set; }
        public int BaseAddress { get; set; }

        public double TimeMultiplier { get; set; }
        public double TimeDivider { get; set; }
    }

    /// <summary>
    /// All values except ExportClassNameToUpper stay at their type defaults until the XML sets
    /// them.
    /// </summary>
    public class PxBuildFrameworkData
    {
        public PxBuildFrameworkData()
        {
            ExportClassNameToUpper = false;
        }

        public bool Enable { get; set; }
        public string FrameworkType { get; set; }
        public string CompileDir { get; set; }
        public string SolutionName { get; set; }
        public string TemplateFile { get; set; }
        public string FunctionFile { get; set; }
        public string ClassName { get; set; }
        public string TargetFunctionFile { get; set; }
        public string FrameworkName { get; set; }
        public string FrameworkVersion { get; set; }
        public string FrameworkInstallPath { get; set; }
        public bool ExportClassNameToUpper { get; set; }
    }

    /// <summary>
    /// Uploading is off and the file name is empty unless the configuration sets them.
    /// </summary>
    public class PxBuildUploadData
    {
        public PxBuildUploadData()
        {
            IsEnabled = false;
            Filename = "";
        }

        public bool IsEnabled { get; set; }
        public string Filename { get; set; }
    }

    /// <summary>
    /// Holds the build configuration and reads and writes it with XmlSerializer. That serializer
    /// calls the parameterless constructor, so the defaults set there remain for any element the
    /// file leaves out.
    /// </summary>
    public class PxBuildFileManager
    {
        public const int NGQ = 0;
        public const int NGMEVO = 1;
        public const int NG35 = 2;
        public const int NGWARP = 3;
        public const int AG_EPC = 40;

        public PxBuildFileManager()
        {
            OddAddressCall = false;
            FrameworkData = new PxBuildFrameworkData();
            DebugData = new PxBuildDebugData();
            UploadData = new PxBuildUploadData();
            Tasks = new List<string>();
            MemC = 0;
            BuildCount = 0;
            DebugLevel = 0;
            VerboseLevel = 0;
        }

        public string CPUType { get; set; }
        public string CodeType { get; set; }
        public string ApplicationPath { get; set; }
        public string ConfigurationPath { get; set; }
        public string SystemPath { get; set; }
        public string TargetPath { get; set; }
        public string TargetMemFile { get; set; }
        public string ApplicationMemFile { get; set; }
        public string CANOpenProtocollName { get; set; }
        public string CanopenFile { get; set; }
        public string EthercatProtocollName { get; set; }
        public string EthercatFile { get; set; }
        public string ObjectEventsFile { get; set; }
        public string CodeFilename { get; set; }
        public string ProjectName { get; set; }
        public string TargetName { get; set; }

        public int TipoScheda { get; set; }
        public int MemC { get; set; }
        public int MemBl { get; set; }
        public int MemProg { get; set; }
        public double Tau { get; set; }
        public int BuildCount { get; set; }
        public double TauTime { get; set; }
        public int nNodi { get; set; }
        public int DebugLevel { get; set; }
        public int ContaPag { get; set; }
        public bool ModificaMem { get; set; }
        public bool Verbose { get; set; }
        public int VerboseLevel { get; set; }

        /// <summary>
        /// Each list entry is written as a Task element, and its text is compared with the
        /// PxBuild.CMD_* names.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("Task")]
        public List<string> Tasks { get; set; }

        public PxBuildFrameworkData FrameworkData { get; set; }
        public PxBuildDebugData DebugData { get; set; }
        public PxBuildUploadData UploadData { get; set; }

        public string IfsCallFile { get; set; }
        public bool OddAddressCall { get; set; }

        /// <summary>
        /// Returns null when the file is missing or when any exception occurs while reading or
        /// deserializing it.
        /// </summary>
        public static PxBuildFileManager Load(string filename)
        {
            if (!File.Exists(filename))
                return null;

            PxBuildFileManager build = null;
            try
            {
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(PxBuildFileManager));
                TextReader tr = new StreamReader(filename);
                build = (PxBuildFileManager)ser.Deserialize(tr);
                tr.Close();
            }
            catch
            {
                build = null;
            }

            return build;
        }

        /// <summary>
        /// Overwrites the file. Exceptions from the writer or the serializer propagate; otherwise
        /// it returns true.
        /// </summary>
        public bool Save(string filename)
        {
            System.Xml.Serialization.XmlSerializer mySerializer =
                        new System.Xml.Serialization.XmlSerializer(this.GetType());

            using (var outputFile = new StreamWriter(filename))
            {
                mySerializer.Serialize(outputFile, this);
            }

            return true;
        }
    }

    public class PxBuildCompilerFactory
    {
        /// <summary>
        /// Returns ELSAVIACompiler for "ELSAVIA" in any case, and null for a null, empty or unknown
        /// name, which makes Generate return false.
        /// </summary>
        static internal IPxCompiler CreateCompiler(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            string elsavia = string.Empty;
            elsavia = name.ToUpper(CultureInfo.InvariantCulture);

            if (elsavia == PxBuild.COMPILER_ELSAVIA)
            {
                return new ELSAVIACompiler();
            }           

            return null;
        }
    }

    public class PxBuildLinkerFactory
    {
        /// <summary>
        /// Returns a ColdFire or Arm linker by name in any case, and null otherwise.
        /// </summary>
        static internal IPxLinker CreateLinker(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            switch (name.ToUpper(CultureInfo.InvariantCulture))
            {
                case PxBuild.CPU_COLDFIRE:
                    return new ColdFireLinker();
                case PxBuild.CPU_ARM:
                    return new ArmLinker();
            }
            return null;
        }
    }

    public class PxBuildExporterFactory
    {
        /// <summary>
        /// Returns null only for a null or empty type. Any type not listed falls back to the PC
        /// .NET generator.
        /// </summary>
        static internal IPxExporter CreateExporter(string typ, string ver)
        {
            if (string.IsNullOrEmpty(typ))
                return null;

            switch (typ.ToUpper(CultureInfo.InvariantCulture))
            {
                case PxBuild.EXPORTER_CSHARPPC:
                    return new PxDotNET35FrameworkGenerator();
                case PxBuild.EXPORTER_CSHARPCE:
                    return new PxDotNETCF20FrameworkGenerator();
                case PxBuild.EXPORTER_XAMARIN:
                    return new PxXamarinFrameworkGenerator();
                case PxBuild.EXPORTER_CPP:
                    return new PxCPPFrameworkGenerator();
            }
            return new PxDotNET35FrameworkGenerator();
        }
    }

    /// <summary>
    /// An IPxVerbose implementation that discards every message, for callers that want no verbose
    /// output.
    /// </summary>
    public class PxBuildVerbose : IPxVerbose
    {
        public PxBuildVerbose() { }
        #region IPxVerbose Members

        public void SetMessage(string msg)
        {
        }

        #endregion
    }
}
