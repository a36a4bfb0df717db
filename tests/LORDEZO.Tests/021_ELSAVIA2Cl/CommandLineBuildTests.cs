using System;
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
            PxCommandLineParser switches = new PxCommandLineParser("ELSAVIA2Cl.exe " + args);
            switches.AddSwitch("Compile", "-c", "");
            switches.AddSwitch("SkipKeyOnError", "-sk", "");
            switches.AddSwitch("Upload", "-u", "");
            switches.Parse();
            ELSAVIACommandLineParser prs = new ELSAVIACommandLineParser();
            SetField(prs, "parser", switches);
            SetField(prs, "_prjFile", switches.Parameters[0]);

            Type outputData = Assembly.LoadFrom(Path.Combine(CoreTestHost.AppDir, "ELSAVIA2Cl.exe")).GetType("ELSAVIA2Cl.OutputData");
            object output = Activator.CreateInstance(outputData, true);
            try
            {
                return (int)outputData.GetMethod("Build").Invoke(output, new object[] { prs });
            }
            finally
            {
                ELSAVIASettings.Instance.Output = CoreTestHost.Output;
            }
        }

        [Fact]
        public void MissingProjectFileGivesExitCode1()
        {
            Assert.Equal(1, Build(Path.Combine(CoreTestHost.NewTempFolder(), "Missing.pxp2") + " -c -sk"));
        }

        [Fact]
        public void ProjectThatCompilesGivesExitCode0AndTheTargetFile()
        {
            string dir = CoreTestHost.NewTempFolder();
            foreach (string f in Directory.GetFiles(Path.Combine(CoreTestHost.AppDir, "020_LORDEZOForms", "Data", "Demo")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));

            Assert.Equal(0, Build(Path.Combine(dir, "Demo.pxp2") + " -c -sk"));
            Assert.True(new FileInfo(Path.Combine(dir, "Demo.bin")).Length > 0);
        }
    }
}
