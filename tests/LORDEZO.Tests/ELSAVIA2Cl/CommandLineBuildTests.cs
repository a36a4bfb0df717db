/*
 * Checks the exit code and output files of ELSAVIA2Cl's command-line build in two ways. One is in
 * process: ELSAVIA2Cl.exe is loaded from the application folder, and OutputData.Build is invoked
 * by reflection with a parser whose private fields are set by hand. The other runs a separate
 * process from a chosen working folder. Each test works in a new temporary folder, and Dispose
 * deletes them all.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Tests.Core;
using Velrazo.Core;
using Xunit;

namespace LORDEZO.Tests.CommandLineBuild
{
    public class CommandLineBuildTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        /// <summary>
        /// Sets a non-public instance field by name. If the name is not found on the target's type,
        /// GetField returns null and the call throws.
        /// </summary>
        static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// ELSAVIA2Cl's OutputData.Build for the command line "ELSAVIA2Cl.exe args". ParseCmdLine
        /// reads the test host's own command line, so the parser is given the state it leaves.
        /// </summary>
        static int Build(string args)
        {
            CoreTestHost.Start();
            // The program name is part of the line, so after Parse the first parameter is the
            // project path, which is stored as _prjFile below.
            PxCommandLineParser switches = new PxCommandLineParser("ELSAVIA2Cl.exe " + args);
            switches.AddSwitch("Compile", "-c", "");
            switches.AddSwitch("SkipKeyOnError", "-sk", "");
            switches.AddSwitch("Upload", "-u", "");
            switches.Parse();
            ELSAVIACommandLineParser prs = new ELSAVIACommandLineParser();
            SetField(prs, "parser", switches);
            SetField(prs, "_prjFile", switches.Parameters[0]);

            Type outputData = Assembly.LoadFrom(Path.Combine(CoreTestHost.AppDir, "ELSAVIA2Cl.exe")).GetType("ELSAVIA2Cl.OutputData");
            // The second argument lets Activator use a non-public constructor of OutputData.
            object output = Activator.CreateInstance(outputData, true);
            try
            {
                return (int)outputData.GetMethod("Build").Invoke(output, new object[] { prs });
            }
            finally
            {
                // Puts the shared settings' Output back to the test host's value whatever Build
                // left in it, even when Build throws.
                ELSAVIASettings.Instance.Output = CoreTestHost.Output;
            }
        }

        [Fact]
        public void MissingProjectFileGivesExitCode1()
        {
            // The folder is new and empty, so the project file cannot exist.
            Assert.Equal(1, Build(Path.Combine(CoreTestHost.NewTempFolder(), "Missing.pxp2") + " -c -sk"));
        }

        /// <summary>
        /// Copies only the top-level files of the demo folder. File.Copy throws if a file of the
        /// same name is already in dir.
        /// </summary>
        static string CopyDemo(string dir)
        {
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(Path.Combine(CoreTestHost.AppDir, "LORDEZO.Forms", "Data", "Demo")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            return dir;
        }

        [Fact]
        public void ProjectThatCompilesGivesExitCode0AndTheTargetFile()
        {
            string dir = CopyDemo(CoreTestHost.NewTempFolder());

            Assert.Equal(0, Build(Path.Combine(dir, "Demo.pxp2") + " -c -sk"));
            Assert.True(new FileInfo(Path.Combine(dir, "Demo.bin")).Length > 0);
        }

        [Fact]
        public void RelativeProjectPathCompilesWithCANopenOn()
        {
            // "ELSAVIA2Cl.exe rel/Demo.pxp2 -c -sk" from the project folder's parent; with CANopen
            // on, the .cop is written beside the project.
            string parent = CoreTestHost.NewTempFolder();
            string hwcfg = Path.Combine(CopyDemo(Path.Combine(parent, "rel")), "Demo.hwcfg");
            // Turns CANopen on by rewriting the element's text from 0 to 1. If that exact text is
            // absent, Replace changes nothing.
            File.WriteAllText(hwcfg, File.ReadAllText(hwcfg).Replace("<EnableCANOpen>0<", "<EnableCANOpen>1<"));
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(CoreTestHost.AppDir, "ELSAVIA2Cl.exe"), "rel/Demo.pxp2 -c -sk");
            // A separate process resolves rel/Demo.pxp2 against the parent folder without changing
            // the test host's current folder.
            start.WorkingDirectory = parent;
            start.UseShellExecute = false;
            using (Process cl = Process.Start(start))
            {
                // Waits at most 120000 ms (two minutes). ExitCode is read only after the process
                // has exited.
                Assert.True(cl.WaitForExit(120000));
                Assert.Equal(0, cl.ExitCode);
            }
            // For example, .../rel/Demo.hwcfg becomes .../rel/Demo.cop.
            Assert.True(File.Exists(hwcfg.Replace(".hwcfg", ".cop")));
        }
    }
}
