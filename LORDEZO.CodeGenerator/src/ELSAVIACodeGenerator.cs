using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;

using LORDEZO.Core;
using LORDEZO.Core.Services;
using LORDEZO.Core.CodeGenerator;
using LORDEZO.Core.ELSAVIAControls.Output;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Core.Project;
using LORDEZO.Core.CodeCompletion;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.Services.Debug;
using LORDEZO.Core.Services.Tasks;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services.Log;
using LORDEZO.Core.Errors;
using LORDEZO.Core.Project.Functions;
using EvvaTo.Utility;
using ValmeTix.Data;
using EvvaTo;
using Velrazo.Core;
using EldeTro;
using EldeTro.CANOpen;
using EldeTro.CANOpen.COP;
using EldeTro.Ethercat;
using EldeTro.EldeTroGeneratorEventArgs;
using LORDEZO.CodeGenerator.Upload;
using LORDEZO.CodeGenerator.Builder;
using LORDEZO.CodeGenerator.PatchLoader;

namespace LORDEZO.CodeGenerator
{
    /// <summary>
    /// ELSAVIA code generator that implements IVTBCodeGenerator
    /// </summary>
    public class ELSAVIACodeGenerator: LORDEZO.Core.CodeGenerator.IVTBCodeGenerator, IEldeTroLogger
    {
        #region [PROPERTIES]

        private string regexFunctionDef = @"^(\b(function)[\s]+([\w\s]+)(\([\*]*[\w\s,\*]+\)|\(\))[\w\s\*]+)";
        private ELSAVIAReferencesCollection _references = new ELSAVIAReferencesCollection();

        /// <summary>
        /// Constructor
        /// </summary>
        public ELSAVIACodeGenerator()
        {
            _settings = ELSAVIASettings.Instance;
        }

        /// <summary>
        /// LORDEZO IVTBCodeGenerator.ELSAVIADirectory implementation
        /// base directory where ELSAVIA is installed
        /// </summary>
        public string ELSAVIADirectory
        {
            get
            {
                // With no open project the install path is reported as empty.
                if (!_project.Opened)
                    return string.Empty;

                return this._settings.AppPath;
            }
        }

        /// <summary>
        /// LORDEZO IVTBCodeGenerator.CompileDirectory implementation
        /// get returns the project's compile directory
        /// </summary>
        public string CompileDirectory
        {
            get
            {
                if (!_project.Opened)
                    return string.Empty;

                return _project.CompileDirectory;
            }
        }
        /// <summary>
        /// TemplateDotNETExpFile
        /// </summary>
        public string TemplateDotNETExpFile
        {
            get
            {
                if (_project == null)
                    return "";
                if (_project.CurrentTarget == null)
                    return "";

                FrameworkType ft = _project.ProjectSettings.FrameworkType;

                string result = "";
                // With no export template on the target the default "NgSerie.ngs" template in the
                // targets folder is used.
                if (string.IsNullOrEmpty(_project.CurrentTarget.ExportTemplateFile))
                {
                    result = _settings.TargetsPath + Path.DirectorySeparatorChar + "NgSerie.ngs";
                }
                else
                {
                    result = _settings.TargetsPath + Path.DirectorySeparatorChar + _project.CurrentTarget.ExportTemplateFile;
                }

                // C++ and CE frameworks use a variant of the template with a suffix before the
                // extension, for example "NgSerie.ngs" becomes "NgSerieCPP.ngs" or
                // "NgSerieCE.ngs".
                if (ft == FrameworkType.CPP)
                {
                    string path = Path.GetDirectoryName(result);
                    string name = Path.GetFileNameWithoutExtension(result);
                    string ext = Path.GetExtension(result);
                    name = name + ft.ToString();

                    result = Path.Combine(path, name + ext);
                }
                if (ft == FrameworkType.CSharpCE)
                {
                    string path = Path.GetDirectoryName(result);
                    string name = Path.GetFileNameWithoutExtension(result);
                    string ext = Path.GetExtension(result);
                    name = name + "CE";

                    result = Path.Combine(path, name + ext);
                }

                return result;
            }
        }



        /// <summary>
        /// LORDEZO IVTBCodeGenerator.Project implementation
        /// get / set project used for code completin
        /// </summary>
        public ELSAVIAProjectManager Project
        {
            get { return _project; }
            set
            {
                _project = value;
                // Setting the project also loads the syntax definition, so SyntaxXml is empty
                // until a project is set.
                this.GenerateSyntaxXml();
            }
        }

        /// <summary>
        /// LORDEZO IVTBCodeGenerator.References implementation
        /// </summary>
        public ELSAVIAReferencesCollection References
        {
            get { return this._references; }
        }

        /// <summary>
        /// LORDEZO IVTBCodeGenerator.SyntaxName implementation
        /// </summary>
        public string SyntaxName
        {
            get { return "ELSAVIA"; }
        }

        /// <summary>
        /// LORDEZO IVTBCodeGenerator.SyntaxXml implementation
        /// </summary>
        public string SyntaxXml
        {
            get { return this._syntaxXml; }
        }

        
        #endregion

        #region [IVTBCODEGENERATOR IMPLEMENTATIION]

        /// <summary>
        /// LORDEZO IVTBCodeGenerator.ELSAVIAKeywords implementation
        /// </summary>
        /// <returns></returns>
        public PxCodeCompletionDataCollection GetKeywordsCompletionData()
        {
            // The keyword list is built once and cached; a read error leaves a partly filled list
            // that is still cached and returned.
            if (_completionKeywordsData != null)
                return _completionKeywordsData;

            _completionKeywordsData = new PxCodeCompletionDataCollection();
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(LORDEZO.CodeGenerator.Resources.ELSAVIACodeGenerator.ELSAVIAKeywords);
                XmlNodeList keywords = doc.GetElementsByTagName("Keyword");
                foreach (XmlNode item in keywords)
                {
                    XmlAttribute attrName = item.Attributes["Name"];
                    XmlAttribute attrDesc = item.Attributes["Description"];

                    // A keyword element without Name or Description throws, which ends the loop
                    // through the catch and keeps only the earlier keywords.
                    _completionKeywordsData.Add(
                        new ELSAVIACodeCompletionData(3, attrName.Value, attrDesc.Value)
                        );
                }
            }
            catch
            {
                string strMsg = _project.GetTranslation("@_Errore nella lettura delle difinizioni delle keywords");
                _settings.Output.PrintLine(strMsg);
            }


            return _completionKeywordsData;
        }

        /// <summary>
        /// LORDEZO IVTBCodeGenerator.UpdateSystemFunctionsForSyntax implementation
        /// </summary>
        public void UpdateSystemFunctionsForSyntax()
        {
        }

        /// <summary>
        /// LORDEZO IVTBCodeGenerator.Generate implementation
        /// </summary>
        /// <param name="defs">selected framework properties</param>
        /// <param name="getSettings">LORDEZO Code generator settings</param>
        /// <returns></returns>
        public bool Generate(FrameworkDefs defs, ELSAVIACodeGeneratorSettings getSettings)
        {
            // Runs on the compiler thread: a failure there must still end with
            // ProjectGenerationFailed, which the IDE and ELSAVIA2Cl wait for.
            try
            {
                return GenerateCode(defs, getSettings);
            }
            catch (Exception exc)
            {
                ELSAVIAServiceManager.LoggingService.Error(exc.Message, exc);
                _settings.Output.PrintText(exc.Message + "\n", OutputType.Error);
                _project.RaiseProjectGenerationFailed(new ELSAVIAProjectManagerEventArgs());
                return false;
            }
        }

        private bool GenerateCode(FrameworkDefs defs, ELSAVIACodeGeneratorSettings getSettings)
        {
            ELSAVIAProjectManagerEventArgs e = new ELSAVIAProjectManagerEventArgs();
            _project.RaiseProjectGenerating(e);

            _settings.Output.Clear();
            _settings.Output.PrintText("**************************************************\n", OutputType.Header);
            _settings.Output.PrintText(_project.GetTranslation("@_Generazione codice per :") + Project.Name + "\n", OutputType.Header);
            _settings.Output.PrintText(_project.GetTranslation("@_Configurazione corrente : ") + _project.Configurations.Current + "\n", OutputType.Header);
            _settings.Output.PrintText("**************************************************\n", OutputType.Header);

            ExecPreBuildCommands();

            // Cleared before the protocol logger is hooked so a logged error from an earlier run
            // is not reported again.
            _errTableGeneration = null;

            // Demandiamo log a questa classe statica
            EldeTroLoggerManager.Logger = this;
            _verboseLevel = Convert.ToInt32(getSettings.VerboseLevel);

            LORDEZO.Core.Services.Utils.ELSAVIAHiPerfTimer tmrElapsedTime = new LORDEZO.Core.Services.Utils.ELSAVIAHiPerfTimer();

            _settings.Output.PrintText("=== " + _project.GetTranslation("@_Preparazione codice") + " ===\n");

            tmrElapsedTime.Start();

            // Generazione file dati CANOpen
            if (_project.HWManager.CanOpenManager.Enable)
            {
                string copName = Path.GetFileName(_project.HWManager.CANOpenFile);
                _settings.Output.PrintText(_project.GetTranslation("@_Controllo presenza file dati CANOpen '" + copName + "'..."));
                // The old CANopen file is deleted before a new one is created; if deletion fails
                // the build stops rather than keep stale node data.
                if (File.Exists(_project.HWManager.CANOpenFile))
                {
                    try
                    {
                        File.Delete(_project.HWManager.CANOpenFile);
                    }
                    catch (Exception exc)
                    {
                        _settings.Output.PrintText(_project.GetTranslation("@_Fallito\n"), OutputType.Error);
                        _settings.Output.PrintText(_project.GetTranslation("@_ERRORI DURANTE LA GENERAZIONE DEL FILE *.COP(1) [" + exc.Message + "]\n"));
                        _project.RaiseProjectGenerationFailed(e);
                        tmrElapsedTime.Stop();
                        return false;
                    }
                }
                _settings.Output.PrintText(_project.GetTranslation("@_Ok\n"));

                try
                {
                    ELSAVIAProjectConfiguration config = _project.CurrentConfiguration;
                    _settings.Output.PrintText(_project.GetTranslation("@_Generazione file dati CANOpen..."));
                    _project.HWManager.CreateCOPFile(Path.GetDirectoryName(_project.ProjectFile), config.Conditions.ConditionsList);
                }
                catch (Exception exc)
                {
                    _settings.Output.PrintText(_project.GetTranslation("@_Fallito\n"), OutputType.Error);
                    _settings.Output.PrintText(_project.GetTranslation("@_ERRORI DURANTE LA GENERAZIONE DEL FILE *.COP(2) [" + exc.Message + "]\n"));
                    _project.RaiseProjectGenerationFailed(e);
                    tmrElapsedTime.Stop();
                    return false;
                }
                _settings.Output.PrintText(_project.GetTranslation("@_Ok\n"));
            }

            // Generazione file dati Ethercat
            if (_project.HWManager.EthercatManager.Enable)
            {
                string pxeName = Path.GetFileName(_project.HWManager.EthercatFile);
                _settings.Output.PrintText(_project.GetTranslation("@_Controllo presenza file dati Ethercat '" + pxeName + "'..."));
                // The same delete-then-create rule as for the CANopen file applies to the EtherCAT
                // file.
                if (File.Exists(_project.HWManager.EthercatFile))
                {
                    try
                    {
                        File.Delete(_project.HWManager.EthercatFile);
                    }
                    catch (Exception exc)
                    {
                        _settings.Output.PrintText(_project.GetTranslation("@_Fallito\n"), OutputType.Error);
                        _settings.Output.PrintText(_project.GetTranslation("@_ERRORI DURANTE LA GENERAZIONE DEL FILE *.PXE(1) [" + exc.Message + "]\n"));
                        _project.RaiseProjectGenerationFailed(e);
                        tmrElapsedTime.Stop();
                        return false;
                    }
                }
                _settings.Output.PrintText(_project.GetTranslation("@_Ok\n"));

                _settings.Output.PrintText(_project.GetTranslation("@_Generazione file dati Ethercat..."));
                ((ELSAVIAEthercatDefaultProvider)_project.HWManager.EthercatManager).TAU = _project.ProjectSettings.Tau;
                ((ELSAVIAEthercatDefaultProvider)_project.HWManager.EthercatManager).InvertVariableList = _project.CurrentTarget.InvertVCBList;
                // Bit 3 of the extension flags (value 8) makes the EtherCAT file depend on the
                // current configuration name; without it an empty build condition is used.
                if ((ELSAVIAServiceManager.SettingsService.ExtensionsFlags & 8) != 0)
                {
                    _project.HWManager.SetBuildCondition(_project.CurrentConfiguration.Name);
                }
                else
                {
                    _project.HWManager.SetBuildCondition("");
                }

                if (!_project.HWManager.EthercatManager.CreatePxeFile())
                {
                    _settings.Output.PrintText(_project.GetTranslation("@_Fallito\n"), OutputType.Error);
                    _settings.Output.PrintText(_project.HWManager.EthercatManager.LastError + "\n", OutputType.Error);
                    _project.RaiseProjectGenerationFailed(e);
                    tmrElapsedTime.Stop();
                    return false;
                }
                _settings.Output.PrintText(_project.GetTranslation("@_Ok\n"));
            }

            // Genero strutture per compilatore LORDEZO
            string strWorkingDirectory = GenerateFilesToCompile();
            if (string.IsNullOrEmpty(strWorkingDirectory))
            {
                _settings.Output.PrintText(_project.GetTranslation("@_\nErrore nella generazione dei files di compilazione\n"), OutputType.Error);
                _project.RaiseProjectGenerationFailed(e);
                tmrElapsedTime.Stop();
                return false;
            }
            // Genero il file Build: contiene le informazioni per il processo
            PxBuildFileManager buildFile = new PxBuildFileManager();
            buildFile.Verbose = getSettings.Verbose;
            buildFile.VerboseLevel = Convert.ToInt32(getSettings.VerboseLevel);
            buildFile.TipoScheda = _project.CurrentTarget.TypeId;

            buildFile.TargetPath = _project.DestinationDirectory;

            buildFile.ProjectName = _project.Name;
            buildFile.ApplicationPath = strWorkingDirectory;
            buildFile.SystemPath = strWorkingDirectory;
            buildFile.OddAddressCall = Project.OddAddressCall;
            buildFile.UploadData.IsEnabled = false;

            if (_project.ProjectSettings.UploadCodeOnBuild)
            {
                string proj_path = Path.GetDirectoryName(_project.ProjectFile);
                string proj_name = Path.GetFileNameWithoutExtension(_project.ProjectFile);

                // Files matching the project name, .vco, .pxe and .xml are archived, while the
                // listed extensions are left out; a failed archive only prints an error and the
                // build goes on without upload.
                string wildcard = proj_name + @".*|*.vco|*.pxe|*.xml";
                string exc = ".dll|.cs|.bin|.srec|.zip|.bak";
                string dir_cmp = buildFile.TargetPath;

                ArchiveGenerator gen = new ArchiveGenerator();
                _settings.Output.PrintText(_project.GetTranslation("@_Generazione file archivio..."));
                if (false == gen.Generate(proj_name, dir_cmp, proj_path, wildcard, exc))
                {
                    _settings.Output.PrintText(_project.GetTranslation("@_Fallito\n"), OutputType.Error);
                }
                else
                {
                    _settings.Output.PrintText(_project.GetTranslation("@_Ok\n"), OutputType.Normal);

                    buildFile.UploadData.IsEnabled = true;
                    buildFile.UploadData.Filename = gen.DestinationFilename;
                }
            }

            tmrElapsedTime.Stop();
            // The first timing covers only file preparation; the timer is started again by
            // nothing, so the second reading after the build also counts this part.
            double t = System.Math.Round(tmrElapsedTime.Duration, 3);
            string s = _project.GetTranslation("@_Tempo esecuzione(s):") + t.ToString() + "\n";
            _settings.Output.PrintText(s);

            if (!Directory.Exists(buildFile.TargetPath))
            {
                Directory.CreateDirectory(buildFile.TargetPath);
            }

            buildFile.TargetName = _project.CurrentTarget.Name;
            buildFile.CPUType = _project.CurrentTarget.CPUName;
            buildFile.BuildCount = _project.BuildCount;
            buildFile.TipoScheda = _project.CurrentTarget.TypeId;
            buildFile.TargetMemFile = _project.CurrentTarget.MemDataManager.Filename;
            buildFile.IfsCallFile = _project.CurrentTarget.IfsCallFile;
            buildFile.ModificaMem = _project.CurrentTarget.ModifyMem;
            buildFile.MemProg = _project.ProjectSettings.NumProgMem;
            buildFile.MemBl = _project.ProjectSettings.NumBlockMem;
            // MemC is always 0 and ContaPag always 1 in the build file written here.
            buildFile.MemC = 0;
            buildFile.ContaPag = 1;

            // *** CANOPEN DATA
            buildFile.CANOpenProtocollName = (!_project.HWManager.CanOpenManager.Enable) ? "NESSUNO" : "CANOPEN";
            buildFile.CanopenFile = _project.HWManager.CANOpenFile;
            buildFile.nNodi = _project.HWManager.CanOpenManager.CANOpenDataManager.NodesCount;


            // *** ETHERCAT DATA
            buildFile.EthercatProtocollName = (!_project.HWManager.EthercatManager.Enable) ? "NESSUNO" : "ETHERCAT";
            buildFile.EthercatFile = _project.HWManager.EthercatFile;
            buildFile.Tau = _project.ProjectSettings.Tau;
            buildFile.TauTime = _project.ProjectSettings.TaskTime;

            buildFile.ObjectEventsFile = Path.Combine(buildFile.ApplicationPath, _objectEventsFilename);

            // Framework DotNET Data
            buildFile.FrameworkData.Enable = false;
            buildFile.FrameworkData.FrameworkType = "";
            if (_project.ProjectSettings.FrameworkType != FrameworkType.Null)
            {
                // The framework config file is written before its paths are stored in the build
                // file, so an export task finds it in the compile directory.
                GenerateExpFileData();
                buildFile.FrameworkData.Enable = true;
                buildFile.FrameworkData.FrameworkType = _project.ProjectSettings.FrameworkType.ToString();
                buildFile.FrameworkData.ClassName = "";
                buildFile.FrameworkData.CompileDir = CompileDirectory;
                buildFile.FrameworkData.FunctionFile = _project.CurrentTarget.FunctionsFile;
                buildFile.FrameworkData.SolutionName = "";
                buildFile.FrameworkData.TemplateFile = TemplateDotNETExpFile;
                buildFile.FrameworkData.ExportClassNameToUpper = _project.ProjectSettings.FrameworkNameToUpper;
                if (defs != null)
                {
                    buildFile.FrameworkData.FrameworkInstallPath = defs.InstallPath;
                    buildFile.FrameworkData.FrameworkName = defs.Name;
                    buildFile.FrameworkData.FrameworkVersion = defs.Version;
                }
            }

            // Debug Data
            try
            {
                string strBase = _project.CurrentTarget.MemDataManager.GetAddrVars();

                if (!string.IsNullOrEmpty(strBase))
                {
                    try
                    {
                        // A base address that is not a plain decimal integer is ignored, leaving
                        // the default base address.
                        buildFile.DebugData.BaseAddress = Convert.ToInt32(strBase);
                    }
                    catch
                    { }
                }

                // Debug Data
                if (_project.ProjectSettings.DebugCommType == CommunicationType.COM)
                {
                    buildFile.DebugData.ConnectionType = PxBuildDebugData.DebugType.SERIAL.ToString();
                }
                else
                {
                    buildFile.DebugData.ConnectionType = PxBuildDebugData.DebugType.ETHERNET.ToString();
                }

                //*** COM PORT
                if (!string.IsNullOrEmpty(_project.ProjectSettings.DebugCommPort))
                {
                    // "COM3" becomes port 3; a name with other text fails the conversion and ends
                    // the debug block.
                    string port = _project.ProjectSettings.DebugCommPort.Replace("COM", "");
                    buildFile.DebugData.CommPort = Convert.ToInt32(port);
                }
                if (!string.IsNullOrEmpty(_project.ProjectSettings.DebugIpAddress))
                {
                    buildFile.DebugData.IpAddress = _project.ProjectSettings.DebugIpAddress;
                }
                if (_project.CurrentTarget.DebugData != null)
                    buildFile.DebugData.TimeMultiplier = _project.CurrentTarget.DebugData.TimeMultiplier;
                if (_project.CurrentTarget.DebugData != null)
                    buildFile.DebugData.TimeDivider = _project.CurrentTarget.DebugData.TimeDivider;
            }
            catch
            { }

            // Code generation type
            buildFile.CodeType = SyntaxName;

            // Tasks
            buildFile.Tasks.Add("COMPILE");
            buildFile.Tasks.Add("LINK");
            if (buildFile.FrameworkData.Enable)
            {
                buildFile.Tasks.Add("EXPORT");
            }
            if (buildFile.UploadData.IsEnabled)
            {
                buildFile.Tasks.Add("CODE_ON_DEVICE");
            }
            buildFile.Tasks.Add("MONITOR");

            //serialize
            string strCompPath = strWorkingDirectory + Path.DirectorySeparatorChar + _project.Name + ".build";
            buildFile.Save(strCompPath);

            //avvio compilazione e link
            _references.Clear();

            // Compilo il codice e lo salvo dentro una struttura
            PxBuild Builder = new PxBuild();
            // The handlers print builder progress to the output as it runs; the terminated handler
            // also adds compiler warnings to the references.
            Builder.BuildStarting += new BuildStarting(Builder_BuildStarting);
            Builder.BuildMessage += new BuildMessage(Builder_BuildMessage);
            Builder.BuildFailed += new BuildFailed(Builder_BuildFailed);
            Builder.BuildTeminated += new BuildTeminated(Builder_BuildTeminated);

            _settings.Output.PrintText("**************************************************\n", OutputType.Header);
            _settings.Output.PrintText(_project.GetTranslation("@_Avvio compilazione e link\n"), OutputType.Header);
            _settings.Output.PrintText("**************************************************\n", OutputType.Header);

            if (!Builder.Generate(strCompPath))
            {
                foreach (PxBuildError item in Builder.CompilerErrors)
                {
                    // The error text and code are joined before parsing so a reference marker in
                    // either part can be found.
                    string temp = item.Error + item.Code;
                    ELSAVIAReference r = ParseErrorsString(temp);
                    if (r == null)
                    {
                        r = new ELSAVIAReference();
                    }
                    // The text set by the parser is overwritten here; the parsed document, line
                    // and token are what the reference keeps from it.
                    r.Text = item.Error + " (" + item.AddInfo + ")";
                    r.ReferenceType = ReferenceType.rtERROR;

                    _references.Add(r);
                }

                foreach (PxBuildError item in Builder.CompilerWarnings)
                {
                    string temp = item.Error + item.Code;
                    ELSAVIAReference r = ParseErrorsString(temp);
                    if (r == null)
                    {
                        r = new ELSAVIAReference();
                    }
                    r.Text = item.Error + " (" + item.AddInfo + ")";
                    r.ReferenceType = ReferenceType.rtWARNING;

                    _references.Add(r);
                }

                foreach (PxBuildError item in Builder.LinkerErrors)
                {
                    string temp = item.Error + item.Code;
                    ELSAVIAReference r = ParseErrorsString(temp);
                    if (r == null)
                    {
                        r = new ELSAVIAReference();
                    }
                    r.Text = item.Error + " (" + item.AddInfo + ")";
                    r.ReferenceType = ReferenceType.rtERROR;
                    _references.Add(r);
                }

                foreach (PxBuildError item in Builder.LinkerWarnings)
                {
                    string temp = item.Error + item.Code;
                    ELSAVIAReference r = ParseErrorsString(temp);
                    if (r == null)
                    {
                        r = new ELSAVIAReference();
                    }
                    r.Text = item.Error + " (" + item.AddInfo + ")";
                    r.ReferenceType = ReferenceType.rtWARNING;

                    _references.Add(r);
                }

                foreach (PxBuildError item in Builder.MemoryErrors)
                {
                    string temp = item.Error + item.Code;
                    ELSAVIAReference r = ParseErrorsString(temp);
                    if (r == null)
                    {
                        r = new ELSAVIAReference();
                    }
                    r.Text = item.Error + " (" + item.AddInfo + ")";
                    // Memory errors are filed under the linker warning type, not an error type, so
                    // they are counted and listed together with linker warnings.
                    r.ReferenceType = ReferenceType.rtWARNING;

                    _references.Add(r);
                }

                // The count printed below is the total of all references, including warnings and
                // memory errors, not only errors.
                _settings.Output.PrintText(_references.ToString(), OutputType.Error);

                _settings.Output.PrintText(_project.GetTranslation("@_\nErrori nella compilazione ( "), OutputType.Error);     //NOTRANS
                _settings.Output.PrintText(_project.GetTranslation("@_err : "), OutputType.Error);      //NOTRANS
                _settings.Output.PrintText(_references.Count.ToString(), OutputType.Error);   //NOTRANS
                _settings.Output.PrintText(" )\n", OutputType.Error);               //NOTRANS

                _project.RaiseProjectGenerationFailed(e);
                tmrElapsedTime.Stop();

                return false;
            }

            tmrElapsedTime.Stop();
            t = System.Math.Round(tmrElapsedTime.Duration, 3);
            s = "\n" + _project.GetTranslation("@_Tempo esecuzione(s):") + t.ToString() + "\n";
            _settings.Output.PrintText(s);

            // Debug : copia il file dei messaggi dalla posizione master alla posizione di compilazione
            string sourceMsgFile = Path.Combine(ELSAVIAServiceManager.SettingsService.TargetsPath, Project.CurrentTarget.DebugAllarmsFile);
            string destMsgFile = Path.Combine(strWorkingDirectory, Project.CurrentTarget.DebugAllarmsFile);
            try
            {
                File.Copy(sourceMsgFile, destMsgFile, true);
            }
            catch
            {
                s = _project.GetTranslation("@_Errore nella copia del file :") + sourceMsgFile + "\n";
                _settings.Output.PrintText(s, OutputType.Error);
            }

            // Tools esterni da eseguire dopo il termine del build
            ExecPostBuildCommands();


            _settings.Output.PrintText("\n********  " + _project.GetTranslation("@_Operazioni terminate") + "  ********\n", OutputType.Header);      //NOTRANS

            // Exporter warnings
            if (Builder.ExporterWarnings.Count > 0)
            {
                foreach (var item in Builder.ExporterWarnings)
                {
                    ELSAVIAReference r = new ELSAVIAReference();
                    r.Text = "EXPORT : " + item.Error.Trim();
                    r.ReferenceType = ReferenceType.rtWARNING;

                    _references.Add(r);
                }

                _settings.Output.PrintText(_references.ToString(), OutputType.Warning);

                _settings.Output.PrintText(_project.GetTranslation("@_Warning nella compilazione ( "), OutputType.Warning);      //NOTRANS
                _settings.Output.PrintText(_project.GetTranslation("@_warn : "), OutputType.Warning);      //NOTRANS
                _settings.Output.PrintText(_references.Count.ToString(), OutputType.Warning);     //NOTRANS
                _settings.Output.PrintText(" )\n", OutputType.Warning);             //NOTRANS
            }

            if (_errTableGeneration != null)
            {
                string temp = _errTableGeneration.Error + _errTableGeneration.Code;
                ELSAVIAReference r = ParseErrorsString(temp);
                r.Text = _errTableGeneration.Error + " (" + _errTableGeneration.AddInfo + ")";
                r.ReferenceType = ReferenceType.rtWARNING;

                _references.Add(r);

                _settings.Output.PrintText(_references.ToString(), OutputType.Error);

                _settings.Output.PrintText(_project.GetTranslation("@_\nErrori nella compilazione ( "), OutputType.Error);     //NOTRANS
                _settings.Output.PrintText(_project.GetTranslation("@_err : "), OutputType.Error);      //NOTRANS
                _settings.Output.PrintText(_references.Count.ToString(), OutputType.Error);   //NOTRANS
                _settings.Output.PrintText(" )\n", OutputType.Error);               //NOTRANS
            }


            // aggiorno contatore generazioni
            _project.BuildCount++;

            _project.RaiseProjectGenerated(new ELSAVIAProjectManagerEventArgs());

            return true;
        }


        private void Builder_BuildTeminated(object sender, BuildEventArgs e)
        {
            OutputType type = (OutputType)e.MessageType;

            if (!String.IsNullOrEmpty(e.Message))
                _settings.Output.PrintText(e.Message, type);

            if (e.CompilerWarnings == null)
                return;
            // Returning here also skips printing, so references are printed by this handler only
            // when it received compiler warnings.
            if (e.CompilerWarnings.Count <= 0)
                return;

            foreach (PxBuildError item in e.CompilerWarnings)
            {
                string temp = item.Error + item.Code;
                ELSAVIAReference r = ParseErrorsString(temp);
                if (r == null)
                {
                    r = new ELSAVIAReference();
                }
                // Here the text shows the code in brackets, where the error loops in Generate show
                // the additional information.
                r.Text = item.Error + " (" + item.Code + ")";
                r.ReferenceType = ReferenceType.rtWARNING;

                _references.Add(r);
            }

            if (_references.Count > 0)
            {
                _settings.Output.PrintText(_references.ToString(), OutputType.Warning);
            }
        }

        private void Builder_BuildFailed(object sender, BuildEventArgs e)
        {
            OutputType type = (OutputType)e.MessageType;
            _settings.Output.PrintText(e.Message, type);
        }

        private void Builder_BuildMessage(object sender, BuildEventArgs e)
        {
            OutputType type = (OutputType)e.MessageType;
            _settings.Output.PrintText(e.Message, type);
        }

        private void Builder_BuildStarting(object sender, BuildEventArgs e)
        {
            OutputType type = (OutputType)e.MessageType;
            _settings.Output.PrintText(e.Message, type);
        }

        /// <summary>
        /// LORDEZO IVTBCodeGenerator.ParseCodeForFunctions implementation
        /// </summary>
        /// <param name="strings"></param>
        /// <returns></returns>
        public ELSAVIAFunctionsCollection ParseCodeForFunctions(List<string> strings)
        {
            ELSAVIAFunctionsCollection localCollection = new ELSAVIAFunctionsCollection();
            int index = 0;
            int iii = 0;

            // Per ogni riga che è stata acquisita (il codice)
            foreach (string str in strings)
			{
                index++;
				// Leading spaces and tabs are removed so that the definition pattern, anchored at
				// the line start, can match an indented line.
				string strTemp = (string)str.Clone();

				// Inizialmente SICURAMENTE rimuoviamo tutti gli spazi e i tabs dalla linea
				strTemp = strTemp.TrimStart(new char[] { ' ', '\t' });

                // Verifico se il codice è una linea di definizione di funzione
                // Ritorna una collection di graups/matches
                Regex regex = new Regex(regexFunctionDef, RegexOptions.IgnoreCase);
                MatchCollection matches = regex.Matches(strTemp);

				if (matches.Count > 0)
				{
                    // Estraggo il nome della funzione dalla linea di definizione della stessa
                    Regex regFuncParams = new Regex(@"([a-zA-Z0-9\w_]+)", RegexOptions.IgnoreCase);
					// Word matches are taken from the position where the definition starts: the
					// first is "function", the second the name, and the rest the parameter parts
					// and return type.
					MatchCollection matchesFuncParams = regFuncParams.Matches(strTemp, matches[0].Index);

                    // Se il match delle definizione trova almeno due stringhe 
                    // e la funzione non è già in collection, basta controllare il primo match dietro la classe
                    //
                    // La prima stringa è la parola 'Function'
                    // La seconda stringa è il nome della funzione
                    // la terza è un doppione del nome della funzione
                    // Se <> 0 allora è parsata meglio
                    //

                    if (matchesFuncParams.Count > 1 && localCollection.ContainsKey(matchesFuncParams[1].Value) == false)
					{
                        // Aggiungo una funzione alla collection
						ELSAVIAFunction fn = new ELSAVIAFunction();
                        // index is incremented before use, so Line is the zero-based position in
                        // the list.
                        fn.Line = index - 1;
                        fn.Name = matchesFuncParams[1].Value;

                        StringBuilder sbHelp = new StringBuilder();
                        sbHelp.Append(matchesFuncParams[1].Value);
                        sbHelp.Append("(");

                        // I parametri di una funzione vengono individuati dalla regex in part 1, part 2, part3
                        // ritorna un multiplo di 3
                        //
                        // Posso controllare se perlomeno i parametri della funzione sono parsati correttamente, ossia 
                        //
                        if ((matchesFuncParams.Count - 4) % 3 == 0)
                        {
                            // in questo caso ritorna 0
                            // finchè non ci sono parametri resta 0
                            int paramsCount = (matchesFuncParams.Count - 4) / 3;

                            // start-value = 2
                            int j = 2;      // salto il primo 0, il 2, il terzo 0
                            for (iii = 0; iii < paramsCount; iii++)
                            {
                                // The emptiness check uses the loop counter as index, not j, so it
                                // tests the early words, not the parameter being written.
                                if (!string.IsNullOrEmpty(matchesFuncParams[iii].Value))
                                {
                                    // j moves on three words for each parameter, and the return
                                    // type is read from the two words after the last one.
                                    sbHelp.AppendFormat("{0} {1} {2}", matchesFuncParams[j++].Value, matchesFuncParams[j++].Value, matchesFuncParams[j++].Value);
                                    if (iii < paramsCount - 1)
                                        sbHelp.Append(", ");
                                }
                            }
                            sbHelp.Append(")");

                            // Se sono qui non ci sono errori
                            try
                            {
                                sbHelp.AppendFormat("{0} {1}", matchesFuncParams[j++].Value, matchesFuncParams[j++].Value);
                            }
                            catch
                            {
                                sbHelp.Append("?");
                            }
                        }
                        else
                        {
                            // A word count that does not fit the pattern gives a help text with
                            // "??)" instead of parameters.
                            sbHelp.Append("??)");
                        }

                        // Popolo il testo di aiuto nella collection
                        fn.Help = sbHelp.ToString();
                        fn.Code = fn.Name;

                        // The return type is the last word only when there are more than three
                        // words; otherwise ReturnType is left unset.
                        if (matchesFuncParams.Count > 3)
                            fn.ReturnType = matchesFuncParams[matchesFuncParams.Count - 1].Value;

						// Aggiungo funzione alla collection
						localCollection.Add(fn.Name, fn);
					}
				
                }
				
            }

			// Return
			return localCollection;
		}

        /// <summary>
        /// LORDEZO IVTBCodeGenerator.ParseCodeForVariables implementation
        /// </summary>
        /// <param name="strings"></param>
        /// <returns></returns>
        public List<string> ParseCodeForVariables(List<string> strings)
        {
            List<string> list = new List<string>();

            int i = 0;
			bool bExit = false;
            bool bVars = false;

            // Lines are only collected between a line containing "#VarsDef" and one containing
            // "#EndVarsDef"; empty lines are skipped, and several blocks are all read.
            while (!bExit)
            {
                if (i >= strings.Count)
                {
                    bExit = true;
                    continue;
                }

                string line = strings[i];

                // Trovando un campo vars
                if (string.IsNullOrEmpty(line))
                {
                    i++;
                    continue;
                }

                // Attendo il campo delle variabili
                if (bVars == false)
                {
                    if (line.Contains("#VarsDef")) { bVars = true; }
                    i++;
                    continue;
                }

                // Se sono qui, ho trovato il campo #VarsDef
                // Aspetto il campo di fine campo
                if (line.Contains("#EndVarsDef")) { bVars = false; i++; continue; }
                line = line.Trim();

                // Gestione singola riga di campo
                // La definizione di una variabile nel codice viene individuatat utilizzando la seguente regex
                Regex regex = new Regex(@"((\b(bit|static|define)\b\s([\w\s]*))|([\w\s]*))\s(as|AS)\s([\w\s]*)");

                // La regex me la cerco all'interno della stringa
                if (regex.Match(line).Success)
                {
                    list.Add(line);
                }

                // Prendo la prossima riga
                i++;
            }

            return list;
        }

        /// <summary>
        /// LORDEZO IVTBCodeGenerator.IsCommantLine
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        public bool IsCommantLine(string txt)
        {
            if (string.IsNullOrEmpty(txt))
                return false;
            // An empty trim set trims white space, so a comment line may be indented.
            txt = txt.TrimStart(new char[] { });
            if (txt.Length == 0)
                return false;
            // A line is a comment when its first non-blank character is a single quote.
            if (txt[0] == '\'')
                return true;
            return false;
        }

        /// <summary>
        /// LORDEZO IVTBCodeGenerator.IsFunctionLineDefinition
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        public bool IsFunctionLineDefinition(string txt)
        {
            if (string.IsNullOrEmpty(txt))
                return false;

            // Leading white space is removed so an indented definition still matches the anchored
            // pattern.
            string strTemp = txt.TrimStart(new char[] { });

            Regex regex = new Regex(regexFunctionDef, RegexOptions.IgnoreCase);
            MatchCollection matches = regex.Matches(strTemp);

            // Ritorna molteplicità più funzioni con in commento all'interno
            if (matches.Count <= 0)
                return false;

            return true;
        }

        #endregion

        /// <summary>
        /// ExecPreBuildCommands
        /// </summary>
        protected void ExecPreBuildCommands()
        {
        }

        /// <summary>
        /// ExecPostBuildCommands
        /// </summary>
        protected void ExecPostBuildCommands()
        {
        }


        /// <summary>
        /// GenerateExpFileData
        /// </summary>
        protected void GenerateExpFileData()
        {
            StringBuilder sb = new StringBuilder();

            // Project Directory
            sb.AppendFormat("{0}\n", Path.GetDirectoryName(_project.ProjectFile));

            // Framework Generates
            sb.AppendLine(this._project.ProjectSettings.FrameworkName);

            // Files Compiled Path
            sb.AppendLine(this.CompileDirectory);

            // Complete Path of Config File
            string strFile = CompileDirectory + Path.DirectorySeparatorChar + "frmw.cfg";

            if (_project.CurrentTarget != null)
            {
                _project.CurrentTarget.CopyFunctionsFileTo(CompileDirectory);
            }

            // Effettuo la scrittura su disco della stringa da cui la stessa classe libera di default un framework che dovrà completarla
            try
            {
                // Must exist because is a copy
                if (File.Exists(strFile) == true)
                    File.Delete(strFile);

                // Any existing frmw.cfg is deleted first so the file holds only this run's project
                // directory, framework name and compile directory, one per line.
                StreamWriter streamWriter = new StreamWriter(strFile);

                streamWriter.Write(sb.ToString());
                streamWriter.Flush();
                streamWriter.Close();
            }
            catch(System.Exception ex)
            {
                ELSAVIAServiceManager.LoggingService.Error(ex.Message, ex);
                ELSAVIAServiceManager.SettingsService.Output.PrintText(ex.Message);
            }
        }

        /// <summary>
        /// Genera il file finale per la compilazione
        /// </summary>
        private string GenerateFilesToCompile()
        {
            POUToELSAVIAConverter pouConverter = new POUToELSAVIAConverter();
            pouConverter.UseReferences = true;

            string printMsg = "";

            // Data
            string path = CompileDirectory;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            StringBuilder strWriter = new StringBuilder();
            // Header nel file dove vengono inserite più pagine
            strWriter.AppendLine("*** Visual Tool Basic Compiler v.4.0.0 ***   -   by Velrazo srl");

            // Generazione file di riempimento dati Can con dati dinamici
            uint addrBase = BuilderUtils.CalcolaDimHeader(_project.CurrentTarget.StartDataAddr, _project.PagesManager.Count);

            ELSAVIAServiceManager.LoggingService.Info("Dimensione tabella iniziale : " + addrBase.ToString());
            uint addrVO = addrBase;

            // 1st: Can Open
            int addrBuffer = (int)addrVO;
            CANOpenDataGenerator generator = new CANOpenDataGenerator();
            if (Project.HWManager.CanOpenManager.Enable == true)
            {
                generator.LoadCOPFile(Project.HWManager.CANOpenFile);
                generator.CompilerPath = CompileDirectory;
                // The CANopen data fill moves addrBuffer past its own data, and the EtherCAT fill
                // then starts from there, so the order of the two matters.
                generator.RiempiDatiCan(null, Project.HWManager.CanOpenManager.CANOpenDataManager.NodesCount, ref addrBuffer);
            }

            ELSAVIAServiceManager.LoggingService.Info(
                string.Format("Dimensione tabella con CANOpen : {0}", addrBuffer));

            // 2nd Ethercat
            if (Project.HWManager.EthercatManager.Enable == true)
            {
                Project.HWManager.EthercatManager.PxeManager.Load(Project.HWManager.EthercatManager.Filename);
                Project.HWManager.EthercatManager.PxeManager.RiempiDatiEthercat(null, ref addrBuffer);
            }
            addrVO = (uint)addrBuffer;
            // The end of the protocol data is rounded up to an even address, for example 0x1235
            // becomes 0x1236.
            if (addrVO % 2 != 0)
                addrVO++;

            // sia dopo CAN che alla fine di entrambi i protocolli (da mettere prima o dopo Ethercat)
            ELSAVIAServiceManager.LoggingService.Info(
                string.Format("Dimensione tabella con Ethercat : {0}", addrBuffer));

            // Creo la lista degli indirizzi nodo CAN
            List<int> cani = new List<int>();
            // The node list is read even with CANopen disabled, when the generator has loaded no
            // file.
            foreach (Snodo item in generator.Nodi)
                cani.Add(item.ADDNODO);
            Project.HWManager.CanOpenManager.UpdateCanOpenData(cani);

            string strCompileAddr = string.Empty;
            Dictionary<string, string> findList = new Dictionary<string, string>();

            // Generazione delle variabili
            foreach (ELSAVIATargetTask task in Project.CurrentTarget.Tasks.Values)
            {
                // Messaggio Output
                printMsg = _project.GetTranslation("@_Creazione file task") + " " + task.Name + "...";
                ELSAVIAServiceManager.SettingsService.Output.PrintText(printMsg);

                string txtObjHeader = "pagina" + task.TypeId.ToString();

                // Tasks with a negative type id use the task's file name (the name list.cmd gives
                // it); others are named "pagina" plus their id, so two tasks with the same id
                // would give the same key and the add below throws.
                if (task.TypeId < 0)
                {
                    txtObjHeader = task.FileName;
                }

                strCompileAddr = path + Path.DirectorySeparatorChar + txtObjHeader + ".pre";

                // Questo è l'intero formato del file pre
                string strObjText = "#@CODE_VARS#\n";
                strObjText += "BEGIN CODE\n";
                strObjText += string.Empty;

                foreach (ELSAVIATargetTaskSection section in task.Sections.Values)
                {
                    if (section == null)
                        continue;

                    //fill the list of function names
                    string tempProgram = string.Empty;
                    string tempTaskTemplate = string.Empty;
                    string fnHardwareCode = string.Empty;

                    // Prendo il template text della sezione da compilare
                    tempTaskTemplate = _project.CurrentTarget.GetTemplateCode(task.TypeId, section.TypeId);

                    //Canopen
                    tempProgram = Project.HWManager.GetCompileCANCode(task.TypeId, section.TypeId, (int)addrBase);
                    tempProgram = tempProgram.Trim();
                    tempTaskTemplate = tempTaskTemplate.Replace("#@CAN_CODE@#", tempProgram);

                    //Ethercat
                    tempProgram = Project.HWManager.GetCompileEthercatCode(task.TypeId, section.TypeId);
                    tempProgram = tempProgram.Trim();
                    tempTaskTemplate = tempTaskTemplate.Replace("#@ETHERCAT_CODE@#", tempProgram);

                    //Sblocchi di hardware
                    tempProgram = Project.HWManager.GetCompileCode(task.TypeId, section.TypeId);
                    tempProgram = tempProgram.Trim();
                    tempTaskTemplate = tempTaskTemplate.Replace("#@HW_CODE@#", tempProgram);


                    tempProgram = string.Empty;
                    string fnProgm = string.Empty;           // Programs handled in Master.cs
                    string mstEvent = string.Empty;          // Events coded into master

                    // Di seguito devo prendere i codici dei Programs e dei Custom Programs Objects
                    // Generazione codice programmi (su tasks di LORDEZO)
                    foreach (string name in section.ProgramObjects)
                    {
                        ValmeTixPOU pou = _project.POUDocuments.Find(name);
                        if (pou == null)
                            continue;

                        // Gestione progammi inseriti all'interno di effetti di single task section
                        // Master:{ActualizationProgram, Program}
                        if (section.TypeId == ELSAVIATaskSectionKeys.SectionSingleTASKS)
                        {
                            fnProgm += pouConverter.GetELSAVIACode(pou, _settings.CompilerSettings);
                        }
                        else
                        {
                            tempProgram += pouConverter.GetELSAVIACode(pou, _settings.CompilerSettings);
                        }
                    }
                    tempTaskTemplate = tempTaskTemplate.Replace("#@CODE@#", tempProgram);

                    // Generazione codice oggetti
                    tempProgram = string.Empty;

                    // Reference a tutti gli oggetti caricati
                    // Se non esiste l'oggetto personalizzador allora prendo quello base
                    foreach (ELSAVIAObject instObj in Project.EnabledObjects)
                    {
                        // Reference all'oggetto puntato nel progetto
                        ELSAVIAObject refObj = Project.TargetObjectsManager.FindCustomObject(instObj.FileName, instObj.ID);

                        // E' gestita stampa del codice degli effetti dei singoli task suddivisi in stampa delle
                        // sezioni Signle:{ActualizationProgram, Program}, dando la possibilità gestire
                        // gli effetti da inserire all'interno dei relativi programs prima del ProgramExit Tag
                        // mentre gli altri effetti rimangono relegati alla VCB e alle routines firmware

                        // Master:{ActualizationProgram, Program}
                        if (section.TypeId == ELSAVIATaskSectionKeys.SectionSingleTASKS)
                        {
                            // is a Master - ActualizationProgram tag
                            fnProgm += instObj.GetCompileCode(refObj, task.TypeId, section.TypeId, true);
                        }
                        else
                        {
                            // Handling fall back for single task master events
                            // Master - Event Program
                            if (section.TypeId == ELSAVIATaskSectionKeys.SectionMAIN)
                            {
                                mstEvent += instObj.GetCompileCode(refObj, task.TypeId, ELSAVIATaskSectionKeys.SectionACTASKS, false);
                            }
                            tempProgram += instObj.GetCompileCode(refObj, task.TypeId, section.TypeId, false);
                        }
                    }

                    tempTaskTemplate = tempTaskTemplate.Replace("#@MASTER_EVENT_CODE@#", mstEvent);

                    tempTaskTemplate = tempTaskTemplate.Replace("#@OBJS_CODE@#", tempProgram);
                    tempTaskTemplate = tempTaskTemplate.Replace("#@FN_CODE@#", fnProgm);
                    // The hardware code for the single-tasks section is put in every section that
                    // has the placeholder, whatever section is being built.
                    fnHardwareCode = Project.HWManager.GetCompileCode(task.TypeId, ELSAVIATaskSectionKeys.SectionSingleTASKS);
                    tempTaskTemplate = tempTaskTemplate.Replace("#@FN_HW_CODE@#", fnHardwareCode);

                    strObjText += tempTaskTemplate;
                }

                strObjText += "END CODE\n";

                findList.Add(strCompileAddr, strObjText);

                _settings.Output.PrintText(_project.GetTranslation("@_Ok\n"));
            }

            // Generating Variables List
            ELSAVIAServiceManager.SettingsService.Output.PrintText(_project.GetTranslation("@_Generazione lista variabili..."));
            VariablesToELSAVIAConverter varsGenerator = new VariablesToELSAVIAConverter();
            string varsCode = varsGenerator.GetVariablesCode(Project);

            foreach (string key in findList.Keys)
            {
                string temp = findList[key];

                temp = temp.Replace("#@CODE_VARS#", varsCode);

                try
                {
                    // Must exist because is a copy
                    if (File.Exists(key) == true)
                        File.Delete(key);

                    StreamWriter sw = new StreamWriter(key);
                    sw.Write(temp);

                    sw.Flush();
                    sw.Close();
                }
                catch (Exception exc)
                {
                    ELSAVIAServiceManager.LoggingService.Error(exc.Message, exc);
                    ELSAVIAServiceManager.SettingsService.Output.PrintText(exc.Message);
                    return string.Empty;
                }
            }
            ELSAVIAServiceManager.SettingsService.Output.PrintText(_project.GetTranslation("@_Ok\n"));

            // Copy Keywords from Target to CompileDirectory
            ELSAVIAServiceManager.SettingsService.Output.PrintText(_project.GetTranslation("@_Creazione files del target..."));

            string strKeywordSource = _project.CurrentTarget.KeywordsFile;

            // If Ifs is not null or is empty
            if (!string.IsNullOrEmpty(_project.CurrentTarget.IfsCallFile))
                strKeywordSource = _project.CurrentTarget.IfsCallFile;

            string strKeywordsSourcePath = _project.TargetManager.TargetsPath + Path.DirectorySeparatorChar + strKeywordSource;
            string strKeywordsFilePath = CompileDirectory + Path.DirectorySeparatorChar + strKeywordSource;

            try
            {
                File.Copy(strKeywordsSourcePath, strKeywordsFilePath, true);
            }
            catch (Exception exc)
            {
                ELSAVIAServiceManager.LoggingService.Error(exc.Message, exc);
                ELSAVIAServiceManager.SettingsService.Output.PrintText(exc.Message);
                return string.Empty;
            }


            // Creazione del file MEM.CFG
            string data = _project.CurrentTarget.GetMemFileData(addrVO, (uint)Project.ProjectSettings.DynamicMemSize);
            strCompileAddr = path + Path.DirectorySeparatorChar + "mem.cfg";
            try
            {
                // Must exist because is a copy
                if (File.Exists(strCompileAddr) == true)
                    File.Delete(strCompileAddr);


                StreamWriter sw = new StreamWriter(strCompileAddr);
                sw.Write(data);

                sw.Flush();
                sw.Close();
            }
            catch (Exception exc)
            {
                ELSAVIAServiceManager.LoggingService.Error(exc.Message, exc);
                ELSAVIAServiceManager.SettingsService.Output.PrintText(exc.Message);
                return string.Empty;
            }


            data = _project.CurrentTarget.GetMemFileData(0u, (uint)Project.ProjectSettings.DynamicMemSize);
            strCompileAddr = CompileDirectory + Path.DirectorySeparatorChar + _project.CurrentTarget.MemDataManager.Filename;
            try
            {
                // Must exist because is a copy
                if (File.Exists(strCompileAddr) == true)
                    File.Delete(strCompileAddr);


                StreamWriter sw = new StreamWriter(strCompileAddr);
                sw.Write(data);

                sw.Flush();
                sw.Close();
            }
            catch (Exception exc)
            {
                ELSAVIAServiceManager.LoggingService.Error(exc.Message, exc);
                ELSAVIAServiceManager.SettingsService.Output.PrintText(exc.Message);
                return string.Empty;
            }

            _settings.Output.PrintText(_project.GetTranslation("@_Ok\n"));


            // Compilo il file di lista
            strWriter.AppendFormat("{0} ABS\n", "pagina1");
            strWriter.AppendFormat("{0} ABS\n", "taskplc");
            strWriter.AppendFormat("{0} ABS\n", "pagina0");

            strCompileAddr = path + Path.DirectorySeparatorChar + "list.cmd";
            ELSAVIAServiceManager.SettingsService.Output.PrintText(_project.GetTranslation("@_Creazione file lista di compilazione..."));
            try
            {
                // Must exist because is a copy
                if (File.Exists(strCompileAddr) == true)
                    File.Delete(strCompileAddr);

                StreamWriter sw = new StreamWriter(strCompileAddr);
                sw.Write(strWriter.ToString());

                sw.Flush();
                sw.Close();
            }
            catch (Exception exc)
            {
                ELSAVIAServiceManager.LoggingService.Error(exc.Message, exc);
                ELSAVIAServiceManager.SettingsService.Output.PrintText(exc.Message);
                return string.Empty;
            }

            ELSAVIAServiceManager.SettingsService.Output.PrintText(_project.GetTranslation("@_Ok\n"));

            // ---------- 
            // File di Event Handler Tag : Used for User Interface's Function hooking
            // ----------

            // Objects Collect Events
            List<string> objEvents = new List<string>();
            foreach (ELSAVIAObject o in Project.ProjectObjects)
            {
                string[] eventKeys = o.GetCodeEventsNames();
                if (eventKeys != null && eventKeys.Length > 0)
                {
                    objEvents.AddRange(eventKeys);
                }
            }

            // 2) Compilo il file di lista
            StringBuilder sb = new StringBuilder();
            foreach (string s in objEvents)
                sb.AppendLine(s);

            // Output file events
            string evhFile = Path.Combine(path, _objectEventsFilename);

            // Costruisce il file di compilazione
            try
            {
                // The event names are written one per line with no removal of duplicates; the
                // StringBuilder filled above is not written.
                File.WriteAllLines(evhFile, objEvents.ToArray());
            }
            catch (Exception exc)
            {
                ELSAVIAServiceManager.LoggingService.Error(exc.Message, exc);
                ELSAVIAServiceManager.SettingsService.Output.PrintText(exc.Message);
                return string.Empty;
            }

            return path;
        }



        private string GetCompileStringFromDocument(ELSAVIAPageSourceDocument doc, bool decrypt)
        {
            string source = doc.GetCompileCode(decrypt);

            // Remove VarsDef tags
            doc.RemoveVarsDefs(ref source);

            return source;
        }


        #region "Objects Vars Helpers"
        /// <summary>
        /// Create ELSAVIA code for Objects Variables
        /// (Est: #@IDO:                {obj_type_name}[{id}], {obj_type_name}[{id}]..., #@IDOE:)
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private string ExtractObjectsVarsFromDoc(ELSAVIAPageSourceDocument doc)
        {
            return doc.ExtractObjectsVars();
        }

        #endregion


        /// <summary>
        /// Genera il codice per l'elenco delle variabili da compilare
        /// </summary>
        /// <param name="doc">documento sorgente</param>
        /// <returns>stringa codice</returns>
        private string GetCodeVarsStringFromDoc(ELSAVIAPageSourceDocument doc)
        {
            return doc.GetCodeVarsString();
        }

        /// <summary>
        /// Genera il codice per l'elenco delle variabili statiche da compilare
        /// </summary>
        /// <param name="doc">documento sorgente</param>
        /// <returns>stringa codice</returns>
        private string GetCodeStaticVarsStringFromDoc(ELSAVIAPageSourceDocument doc)
        {
            return doc.GetCodeStaticVarsString();
        }

        /// <summary>
        /// Genera il codice per l'elenco delle variabili bit da compilare
        /// </summary>
        /// <param name="doc">documento sorgente</param>
        /// <returns>stringa codice</returns>
        private string GetCodeBitVarsStringFromDoc(ELSAVIAPageSourceDocument doc)
        {
            return doc.GetCodeBitVarsString();
        }

        /// <summary>
        /// Genera il codice per l'elenco delle variabili define da compilare
        /// </summary>
        /// <param name="doc">documento sorgente</param>
        /// <returns>stringa codice</returns>
        private string GetCodeDefineVarsStringFromDoc(ELSAVIAPageSourceDocument doc)
        {
            return doc.GetCodeDefineVarsString();
        }

        /// <summary>
        /// Generates the source code for syntax highlightin
        /// </summary>
        private void GenerateSyntaxXml()
        {
            this._syntaxXml = LORDEZO.CodeGenerator.Resources.ELSAVIACodeGenerator.ELSAVIADefSyntax;
        }

        /// <summary>
        /// Effettua il parse di una stringa ricavata dall'output del compilatore per creare una lista di riferimenti a errori da segnalare
        /// </summary>
        /// <param name="str">Stringa rappresentante una wing list</param>
        /// <returns>lista di riferimenti agli errori</returns>
        private ELSAVIAReference ParseErrorsString(string str)
        {
            ELSAVIAReference r = null;
            string strTemp = str;

            // Controllo se dentro strTemp c'è l'identificativo di riferimento
            if (strTemp.Contains(ELSAVIAReference.RefStringID))
            {
                // Splittiamo con separatore ":" e prendiamo l'ultima stringa
                Regex ss = new Regex(ELSAVIAReference.RefStringID);

                // se trova allora splitto
                if (ss.IsMatch(ELSAVIAReference.RefStringID))
                {
                    // The split is on the marker itself, so test[1] is the text after the first
                    // marker; if the marker ends the string, test[1] is empty and the document
                    // part parsed later is empty too.
                    string[] test = ss.Split(strTemp);

                    // Creazione della stringa con i riferimenti
                    string strRef = str + ELSAVIAReference.RefStringID + test[1];

                    r = new ELSAVIAReference();
                    if (this.SplitReferenceText(strRef, ref r) == true)
                        return r;
                }
            }

            /*
             * Caso di modifica effettuate dentro i files xml, (Programs(LORDEZO code) e Template(Master code))
             * dovrebbero essere generate sempre così indipendentemente se modificate
             * 
             * PC0234.021.PC.INCLUDES.INC(0,0)       E 5        Private declaration cannot be used in programs and functions blocks 
             * MAIN.$main$.$vtbcode$(10,0)           E 5        Private declaration cannot be used in programs and functions blocks 
             * 
             * But i don't want to filter all
             * 
             * PC0234.021.PC.INCLUDES.INC(0,0)       E 5        Private declaration cannot be used in programs and functions blocks
             * 
             */
            if (!string.IsNullOrEmpty(strTemp))
            {
                // Lines starting with "$" or "E" are cut after their last colon so only the
                // message part is kept; any other line is kept whole. An empty input string leaves
                // the result null.
                if (strTemp.IndexOf("$") == 0 || strTemp.IndexOf("E") == 0)
                {
                    int index = strTemp.LastIndexOf(":");
                    strTemp = strTemp.Substring(index + 1);
                    strTemp = strTemp.Trim();
                }

                r = new ELSAVIAReference();
                // When the compiler line carries no reference marker, or the marker split fails,
                // the reference keeps only the message text and has no document, line or token to
                // jump to.
                r.Text = strTemp;
            }

            return r;
        }

        private bool SplitReferenceText(string str, ref ELSAVIAReference r)
        {
            // Split a stringa
            Regex ss = new Regex(ELSAVIAReference.RefStringID);

            // Se non trova allora resetta
            if (!ss.IsMatch(ELSAVIAReference.RefStringID))
                return false;

            // Primo test di split ottiene la stringa
            string[] test = ss.Split(str);

            // Splitto di nuovo per ottenere la testo della reference
            Regex temp = new Regex(":");
            if (temp.IsMatch(":"))
            {
                // Only the text after the last colon of the part before the marker becomes the
                // reference text, so a message like "x:close:File.Close" keeps "File.Close".
                string[] listRef = temp.Split(test[0]);

                r.Text = listRef[listRef.Length - 1].Trim();
            }
            else
            {
                r.Text = test[0];
            }

            Regex doc_ref = new Regex(":");

            if (!doc_ref.IsMatch(":"))
                return false;

            // The text after the marker must hold "document:position"; with no colon in it,
            // doc_refs has one element and reading doc_refs[1] throws.
            string[] doc_refs = doc_ref.Split(test[1]);

            // Salvo il nome del documento e del file
            string docName = doc_refs[0].Trim();
            r.DocName = docName;
            // The file name is always the document name prefixed with "Project.", and the page,
            // master or PLC-task kind below is read from that name.
            r.FileName = "Project." + docName;

            // Gestiamo il riferimento alla linea di errore : Documento file linea offset
            r.DocReference.Parse(doc_refs[1]);

            // Salvo il tipo di reference
            r.ReferenceType = ReferenceType.rtERROR;

            // Se finisce con $main$ è un master tag
            // se finisce con $page$ è una pagina di elsavia
            // se finisce con $taskplc$ è un task plc
            // se finisce con $vtbcode$ è un elsavia code document

            // Cerco il token girando alle collections prioprietà di LORDEZO.Lib dei files
            // esempio : :close:File.Close
            // cerco :File.Close ma solo in ultima posizione

            Regex reg = new Regex(@"\S[A-Za-z0-9_]*");
            // The last word-like token of the message is kept as the token to search for, so in
            // "close:File.Close" it is "Close"; no match leaves Token unchanged.
            MatchCollection tokenFound = reg.Matches(r.Text);
            if(tokenFound.Count > 0)
            {
                r.Token = tokenFound[tokenFound.Count - 1].Value;
            }
            
            // Only the first matching suffix sets the object type; a name matching none keeps the
            // default type of ELSAVIAReference.
            if (r.FileName.Contains(@".$page$") == true)
            {
                r.ReferenceObjectType = ReferenceObjectType.rotPAGE;
            }
            else if (r.FileName.Contains(@".$main$") == true)
            {
                r.ReferenceObjectType = ReferenceObjectType.rotMAIN;
            }
            else if (r.FileName.Contains(@".$taskplc$") == true)
            {
                r.ReferenceObjectType = ReferenceObjectType.rotTASKPLC;
            }

            return true;
        }


        #region "IEldeTroLogger"

        /// <summary>
        /// IEldeTroLogger.WriteLog implementation
        /// </summary>
        /// <param name="id"></param>
        /// <param name="message"></param>
        public void WriteLog(int id, string message)
        {
            this.WriteLog(id, message, null);
        }
        /// <summary>
        /// IEldeTroLogger.WriteLog implementation
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exc"></param>
        public void WriteLog(int id, string message, System.Exception exc)
        {
            // Each branch runs only when the masked value equals that level exactly, so an id
            // combining several level bits reaches none of them.
            if ((_verboseLevel & id) == (int)PxVerbosityLevel.VERBOSITY_INFO)
            {
                ELSAVIAServiceManager.LoggingService.Info(message);
            }
            if ((_verboseLevel & id) == (int)PxVerbosityLevel.VERBOSITY_DEBUG)
            {
                ELSAVIAServiceManager.LoggingService.Debug(message);
            }
            if ((_verboseLevel & id) == (int)PxVerbosityLevel.VERBOSITY_ERROR)
            {
                ELSAVIAServiceManager.LoggingService.Debug(message);

                StringBuilder strBld = new StringBuilder();
                strBld.AppendLine("--- Exception ---");
                strBld.AppendLine(message);
                if (exc != null)
                {
                    strBld.AppendLine("*** Stack ***");
                    strBld.AppendLine(exc.StackTrace);
                }
                strBld.AppendLine("-----------------");

                // Only the last error-level log entry is kept; Generate turns it into one extra
                // reference after a successful build.
                this._errTableGeneration = new PxBuildError(-100, message, "", strBld.ToString(), -1);
            }
        }
        #endregion

        #region [PRIVATE PROPERTIES]


        private ELSAVIASettings _settings;
        private PxCodeCompletionDataCollection _completionKeywordsData;

        /// <summary>
        /// Contiene il liello di verbose per il buildfile
        /// </summary>
        private int _verboseLevel = 0;

        private PxBuildError _errTableGeneration;

        /// <summary>
        /// Conntiene il codice dell'XML syntax di ELSAVIA
        /// </summary>
        private string _syntaxXml = string.Empty;

        ELSAVIAProjectManager _project;

        
        /// <summary>
        /// Dichiariamo un nome HardCoded per il Tag
        /// </summary>
        const string _objectEventsFilename = "ObjectEvents.list";

        #endregion
    }
}
