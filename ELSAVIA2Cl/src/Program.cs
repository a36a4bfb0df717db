/*
 * Loads a project file named on the command line, optionally compiles it, optionally uploads it
 * through an external tool, and returns a process exit code. Main validates the arguments and then
 * hands the parser to OutputData. OutputData starts the service manager, registers itself as the
 * console output target, and subscribes to project manager events. Build starts compilation and
 * polls a volatile flag until a generation handler clears it. Exit codes are 2 for bad arguments,
 * 1 for a missing file, 2 for an open or generation failure, and 0 otherwise.
 */
using System;
using System.IO;
using System.Threading;
using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Core.Services.Utils;

namespace ELSAVIA2Cl {
    class Program {
        static int Main(string[] args) {

            Console.WriteLine("--------------------------------------");
            Console.WriteLine("- LORDEZO Command line tool 1.0.0.4");
            Console.WriteLine("--------------------------------------");

            var prs = new ELSAVIACommandLineParser();

            // On a parse failure the help text is printed and 2 is returned before any services
            // are initialized.
            if (!prs.ParseCmdLine(args)) {
                Console.WriteLine(prs.GetHelp());
                return 2;
            }

            // The constructor initializes services, so it runs only after the arguments are
            // accepted.
            var output = new OutputData();

            return output.Build(prs);
        }
    }

    /// <summary>
    /// Console implementation of IVTBOutput. OutputType is ignored, and the panel and clear methods
    /// do nothing.
    /// </summary>
    class OutputData : IVTBOutput {
        private ELSAVIACommandLineParser _parser;
        private ELSAVIASettings _settings;
        private ELSAVIAProjectManager _projectMng;
        private int _exitErr;
        /// <summary>
        /// Set just before compiling and cleared by the generated or generation-failed handler. It
        /// is volatile so the wait loop in Build re-reads it on every pass.
        /// </summary>
        private volatile bool _waitCompiled;

        public OutputData() {

            // Must run before SettingsService is read below.
            ELSAVIAServiceManager.Init(AppDomain.CurrentDomain.BaseDirectory);

            InitializeProjectManager();
            _settings = ELSAVIAServiceManager.SettingsService;
            _settings.Output = this;
        }

        public int Build(ELSAVIACommandLineParser prs) {

            _parser = prs;

            // A missing file returns 1 without trying to load it.
            if (!File.Exists(_parser.ProjectFile)) {
                _exitErr = 1;
                return _exitErr;
            }

            LoadProject(_parser.ProjectFile);

            if (!_projectMng.Opened) {
                _exitErr = 2;
                return _exitErr;
            }

            // When CompilePrj is false the flag stays false and the wait loop below is skipped.
            if (_parser.CompilePrj) {
                _waitCompiled = true;
                CompileProject();
            }

            // Sleeps in 100 ms steps with no timeout. The loop ends only when one of the two
            // generation handlers clears the flag.
            while (_waitCompiled) {
                Thread.Sleep(100);
            }
            
            // Both earlier failures have already returned, so a nonzero value here comes only from
            // ProjectManager_ProjectGenerationFailed. A failed compile therefore skips the upload.
            if (_exitErr > 0) {
                PrintLine("");
                // SkipKeyOnError lets unattended runs exit without waiting for a key press.
                if (!prs.SkipKeyOnError) {
                    PrintLine("Press any key...");
                    Console.ReadKey();
                }
                return _exitErr;
            }

            if (_parser.UploadPrj) {
                SendProjectData();
            }

            _exitErr = 0;
            
            // Returns 0 whether or not the upload step ran.
            return 0;
        }

        public void Clear() {
        }

        public void HidePanel() {
        }

        public void PrintLine(string text) {
            PrintLine(text, OutputType.Normal);
        }

        public void PrintLine(string text, OutputType typ) {
            Console.WriteLine(text);
        }

        public void PrintLine(string text, bool append) {
            PrintLine(text, append, OutputType.Normal);
        }

        /// <summary>
        /// With append set, an empty WriteLine runs first, so the text always starts on a fresh
        /// line.
        /// </summary>
        public void PrintLine(string text, bool append, OutputType typ) {
            if (append) {
                Console.WriteLine();
            }
            Console.WriteLine(text);
        }

        public void PrintText(string text) {
            PrintText(text, OutputType.Normal);
        }

        public void PrintText(string text, OutputType typ) {
            Console.Write(text);
        }

        public void PrintText(string text, bool append) {
            PrintText(text, append, OutputType.Normal);
        }

        public void PrintText(string text, bool append, OutputType typ) {
            if (append) {
                Console.WriteLine();
            }
            Console.Write(text);
        }

        public void ShowPanel() {
        }

        private void InitializeProjectManager() {
            _projectMng = new ELSAVIAProjectManager();
            // The manager is published globally before any of its events are hooked.
            ELSAVIAGlobalProject.GlobalProject = _projectMng;
            _projectMng.ProjectLoading += ProjectManager_ProjectLoading;
            _projectMng.ProjectLoadingFail += ProjectManager_ProjectLoadingFail;
            _projectMng.ProjectLoaded += ProjectManager_ProjectLoaded;
            _projectMng.ProjectGenerating += ProjectManager_ProjectGenerating;
            _projectMng.ProjectGenerated += ProjectManager_ProjectGenerated;
            _projectMng.ProjectGenerationFailed += ProjectManager_ProjectGenerationFailed;

        }

        private void LoadProject(string filename) {
            _projectMng.Load(filename);
        }

        /// <summary>
        /// Saves the project first. The result of StartCompiling arrives later through the
        /// generation events.
        /// </summary>
        private void CompileProject() {
            if (!_projectMng.Opened) {
                return;
            }
            _projectMng.Save(string.Empty, false);
            _projectMng.StartCompiling();
        }

        private void SendProjectData() {
            if (_projectMng == null) {
                return;
            }

            if (!_projectMng.Opened) {
                return;
            }

            // Builds the path to NgProg.exe inside the configured tools directory.
            string cmdl = ELSAVIAServiceManager.SettingsService.ElsaviaToolsPath;
            cmdl = cmdl + Path.DirectorySeparatorChar + "NgProg.exe";

            var process = new ELSAVIAProcessLauncher();
            // Starts the tool with the manager's DownloadString and blocks until it exits. Its
            // exit status is not read.
            process.Start(cmdl,  _projectMng.DownloadString);
            process.WaitForExit();
        }



        #region Project manager events

        private void ProjectManager_ProjectLoading(object sender,
            ELSAVIAProjectManagerEventArgs e) {
        }

        private void ProjectManager_ProjectLoadingFail(object sender,
            ELSAVIAProjectManagerEventArgs e) {

        }

        private void ProjectManager_ProjectLoaded(object sender,
            ELSAVIAProjectManagerEventArgs e) {

        }

        private void ProjectManager_ProjectGenerating(object sender,
            ELSAVIAProjectManagerEventArgs e) {

        }

        private void ProjectManager_ProjectGenerated(object sender,
            ELSAVIAProjectManagerEventArgs e) {
            // Releases the wait loop in Build, leaving _exitErr at zero.
            _waitCompiled = false;
        }

        private void ProjectManager_ProjectGenerationFailed(object sender,
            ELSAVIAProjectManagerEventArgs e) {
            // Records the failure before releasing the loop, so Build sees the error code once it
            // stops waiting.
            _exitErr = 2;
            _waitCompiled = false;
        }

        #endregion
    }
}
