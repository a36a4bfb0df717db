/*
 * Gives Forms tests their own copy of the Demo sample, loaded by a new project manager made
 * global, so tests can edit and rename without touching Data/Demo.
 */
using System;
using System.IO;
using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Tests.Core;
using Xunit;

namespace LORDEZO.Tests.Forms
{
    /// <summary>
    /// Opens a copy of the sample project in Data/Demo, with the listeners that attach adds.
    /// </summary>
    internal static class FormsTestProject
    {
        public static ELSAVIAProjectManager Open(Action<ELSAVIAProjectManager> attach)
        {
            CoreTestHost.Start();
            string dir = Path.Combine(CoreTestHost.NewTempFolder(), "Demo");
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(Path.Combine(CoreTestHost.AppDir, "LORDEZO.Forms", "Data", "Demo")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));

            ELSAVIAProjectManager project = new ELSAVIAProjectManager();
            ELSAVIAGlobalProject.GlobalProject = project;
            // attach runs before Load, so the listeners it adds see the project being loaded.
            attach(project);
            project.Load(Path.Combine(dir, "Demo.pxp2"));
            Assert.True(project.Opened);
            return project;
        }
    }
}
