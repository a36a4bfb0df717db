using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Wizard;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Target;
using ValmeTix.Data;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.Tests.Core
{
    /// <summary>
    /// Starts the IDE services once, with the test output folder as the program folder (it holds
    /// the Targets and settings that LORDEZO.Core ships, and the code generator in Plugins/). Under the test host the program folder
    /// would be the host's own, so the settings' folder fields are pointed here first.
    /// </summary>
    internal static class CoreTestHost
    {
        private static readonly object _lock = new object();
        private static bool _started;

        public static readonly TestOutput Output = new TestOutput();

        public static string AppDir
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        public static void Start()
        {
            lock (_lock)
            {
                if (_started)
                    return;
                ELSAVIASettings settings = ELSAVIASettings.Instance;
                SetField(settings, "_appPath", AppDir);
                SetField(settings, "_targetsPath", Path.Combine(AppDir, "Targets"));
                SetField(settings, "_templatesPath", Path.Combine(AppDir, "Templates"));
                SetField(settings, "_librariesPath", Path.Combine(AppDir, "Libraries"));
                Directory.CreateDirectory(Path.Combine(AppDir, "Objects"));
                ELSAVIAServiceManager.Init(AppDir);
                settings.Output = Output;
                _started = true;
            }
        }

        /// <summary>
        /// A new project for the target, created as the new-project wizard creates it.
        /// </summary>
        public static ELSAVIAProjectManager CreateProject(string name, string target)
        {
            Start();
            ELSAVIAProjectManager project = new ELSAVIAProjectManager();
            ELSAVIAGlobalProject.GlobalProject = project;
            ELSAVIAWizardData data = ELSAVIAWizardData.Instance;
            data.FromTemplate = false;
            data.ProjectPath = NewTempFolder();
            data.ProjectName = name;
            data.Target = ELSAVIATargetManager.Instance.TargetsDefinitions[target];
            project.Create(data);
            return project;
        }

        /// <summary>
        /// Adds a text program to the main task's cycle section.
        /// </summary>
        public static ValmeTixPOU AddPou(ELSAVIAProjectManager project, string name, string source)
        {
            ValmeTixPOU pou = ValmeTixPOUFactory.CreatePOU(ValmeTixPOUType.Program, ValmeTixPOUSourceType.ELSAVIA);
            project.POUDocuments.Add(pou);
            pou.Name = name;
            pou.SourceCode = source;
            ((ELSAVIATargetTaskSection)project.CurrentTarget.Tasks["Main"].Sections["Cycle"]).ProgramObjects.Add(name);
            return pou;
        }

        public static string NewTempFolder()
        {
            return TempFolder.New(Path.Combine(AppDir, "TestProjects"), "");
        }

        private static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }

    /// <summary>
    /// Output panel of the tests: keeps the text the IDE prints.
    /// </summary>
    internal class TestOutput : IVTBOutput
    {
        public readonly List<string> Lines = new List<string>();

        public void Clear() { }
        public void PrintText(string text) { Lines.Add(text); }
        public void PrintText(string text, OutputType typ) { Lines.Add(text); }
        public void PrintText(string text, bool append) { Lines.Add(text); }
        public void PrintText(string text, bool append, OutputType typ) { Lines.Add(text); }
        public void PrintLine(string text) { Lines.Add(text); }
        public void PrintLine(string text, OutputType typ) { Lines.Add(text); }
        public void PrintLine(string text, bool append) { Lines.Add(text); }
        public void PrintLine(string text, bool append, OutputType typ) { Lines.Add(text); }
        public void ShowPanel() { }
        public void HidePanel() { }
    }
}
