/*
 * OnShown loads the project, then either saves it and starts compiling or goes straight to
 * SendAndClose. Compile results arrive through ProjectGenerated or ProjectGenerationFailed, which
 * queue SendAndClose or EndWithError on the UI thread. The form is also the IVTBOutput of the
 * settings service, and every print is marshalled when it comes from another thread. _waitKey is
 * set only by EndWithError and lets the next key press close the window.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Utils;

namespace LORDEZO
{
    /// <summary>
    /// Command-line window (LORDEZO.exe &lt;prj&gt; -c|-u [-sk]), the windowed version of ELSAVIA2Cl:
    /// loads the project, saves and compiles it with -c, sends it to the controller through
    /// Tools/NgProg.exe with -u, shows the output and closes. After a load or build error the upload
    /// is skipped and the window stays open until a key is pressed, unless -sk is given.
    /// </summary>
    public class MainCliForm : Form, IVTBOutput
    {
        private ELSAVIACommandLineParser _parser;
        private ELSAVIAProjectManager _projectMng;
        private TextBox _output;
        /// <summary>
        /// False until EndWithError asks for a key press.
        /// </summary>
        private bool _waitKey;

        public MainCliForm(ELSAVIACommandLineParser parser)
        {
            _parser = parser;

            _output = new TextBox();
            _output.Multiline = true;
            _output.ReadOnly = true;
            _output.ScrollBars = ScrollBars.Both;
            _output.WordWrap = false;
            _output.Dock = DockStyle.Fill;
            _output.Font = new Font(FontFamily.GenericMonospace, 9);
            Controls.Add(_output);

            ClientSize = new Size(640, 400);
            // The form sees keys before the read-only text box does, so OnKeyDown fires even when
            // the box has focus.
            KeyPreview = true;
            Text = Application.ProductName + " - " + Path.GetFileName(_parser.ProjectFile);

            // Settings-service messages go to this window.
            ELSAVIAServiceManager.SettingsService.Output = this;

            _projectMng = new ELSAVIAProjectManager();
            // Other code that reaches the project through ELSAVIAGlobalProject gets this manager.
            ELSAVIAGlobalProject.GlobalProject = _projectMng;
            // Subscribed in the constructor, before OnShown starts compiling, so neither result
            // event can be missed.
            _projectMng.ProjectGenerated += ProjectManager_ProjectGenerated;
            _projectMng.ProjectGenerationFailed += ProjectManager_ProjectGenerationFailed;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Loaded in OnShown rather than the constructor, so the window is already visible and
            // shows what the load prints.
            _projectMng.Load(_parser.ProjectFile);

            if (!_projectMng.Opened)
            {
                EndWithError();
                return;
            }

            // Without -c nothing is compiled and the project goes straight to SendAndClose.
            if (_parser.CompilePrj)
            {
                // The flow goes on in ProjectGenerated or ProjectGenerationFailed.
                _projectMng.Save(string.Empty, false);
                _projectMng.StartCompiling();
                return;
            }

            SendAndClose();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Keys are ignored until EndWithError has set _waitKey.
            if (_waitKey)
                Close();
        }

        private void SendAndClose()
        {
            // Without -u the window simply closes.
            if (_parser.UploadPrj)
                SendProjectData();

            Close();
        }

        private void EndWithError()
        {
            PrintLine("");
            // With -sk the window closes at once instead of waiting for a key.
            if (_parser.SkipKeyOnError)
            {
                Close();
                return;
            }
            PrintLine("Press any key...");
            _waitKey = true;
        }

        /// <summary>
        /// Runs Tools/NgProg.exe with the project's DownloadString and waits for it to end.
        /// </summary>
        private void SendProjectData()
        {
            string cmdl = ELSAVIAServiceManager.SettingsService.ElsaviaToolsPath;
            cmdl = cmdl + Path.DirectorySeparatorChar + "NgProg.exe";

            var process = new ELSAVIAProcessLauncher();
            process.Start(cmdl, _projectMng.DownloadString);
            // Blocks the UI thread until NgProg ends, so Close in SendAndClose runs only after the
            // upload.
            process.WaitForExit();
        }

        private void ProjectManager_ProjectGenerated(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            // Raised on the compiler thread.
            BeginInvoke(new MethodInvoker(SendAndClose));
        }

        private void ProjectManager_ProjectGenerationFailed(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            // Queued on the UI thread like the success path, so EndWithError can touch the form.
            BeginInvoke(new MethodInvoker(EndWithError));
        }

        #region IVTBOutput

        public void Clear()
        {
            // Marshalled like PrintText, since the compiler can call it from its own thread.
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(_output.Clear));
            else
                _output.Clear();
        }

        /// <summary>
        /// The text box fills the window, so showing and hiding the panel have nothing to do.
        /// </summary>
        public void ShowPanel()
        {
        }

        public void HidePanel()
        {
        }

        public void PrintLine(string text)
        {
            PrintLine(text, false, OutputType.Normal);
        }

        public void PrintLine(string text, OutputType typ)
        {
            PrintLine(text, false, typ);
        }

        public void PrintLine(string text, bool append)
        {
            PrintLine(text, append, OutputType.Normal);
        }

        public void PrintLine(string text, bool append, OutputType typ)
        {
            PrintText(text + Environment.NewLine, append, typ);
        }

        public void PrintText(string text)
        {
            PrintText(text, false, OutputType.Normal);
        }

        public void PrintText(string text, OutputType typ)
        {
            PrintText(text, false, typ);
        }

        public void PrintText(string text, bool append)
        {
            PrintText(text, append, OutputType.Normal);
        }

        public void PrintText(string text, bool append, OutputType typ)
        {
            // With append the text starts on a new line: PrintLine("x", true) writes NewLine + "x"
            // + NewLine.
            if (append)
                text = Environment.NewLine + text;

            // The compiler prints from its own thread.
            if (InvokeRequired)
            {
                // BeginInvoke queues the appends, so texts from the compiler thread keep their
                // order among themselves.
                BeginInvoke(new Action<string>(_output.AppendText), text);
                return;
            }
            _output.AppendText(text);
        }

        #endregion
    }
}
