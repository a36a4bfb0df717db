/*
 * Checks that a project-wide search finds every use of a variable inside a program's source. The
 * project comes from CoreTestHost, the results go to a list provider, and the search dialog is
 * confirmed through the WinForms idle event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Finder;
using LORDEZO.Core.Project;
using Xunit;

namespace LORDEZO.Tests.Core
{
    public class FindManagerTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        /// <summary>
        /// Collects the references that the finder reports, in the order it reports them.
        /// </summary>
        private class FindList : IVTBFindProvider
        {
            public readonly List<ELSAVIAReference> References = new List<ELSAVIAReference>();
            public void AddReference(ELSAVIAReference re) { References.Add(re); }
            public void Clear() { References.Clear(); }
        }

        [Fact]
        public void FindsVariableInPou()
        {
            ELSAVIAProjectManager project = CoreTestHost.CreateProject("FindIn", "NGQ");
            CoreTestHost.AddPou(project, "Counter", "x = 1\nspeed = speed + 1\n");
            FindList list = new FindList();
            ELSAVIAFindManager finder = new ELSAVIAFindManager();
            finder.Project = project;
            finder.Provider = list;

            // The search dialog is confirmed as a user would, with its accept button.
            EventHandler confirm = null;
            // The handler is declared first so it can unsubscribe itself. It does nothing until
            // the dialog is open, then clicks accept once.
            confirm = (s, e) =>
            {
                ELSAVIAFindInProjectForm form = Application.OpenForms.OfType<ELSAVIAFindInProjectForm>().FirstOrDefault();
                if (form == null)
                    return;
                Application.Idle -= confirm;
                form.AcceptButton.PerformClick();
            };
            Application.Idle += confirm;
            finder.FindInProject("speed");

            // "speed" appears twice on the second source line, so two references with Row 1 are
            // expected, rows counting from zero. The filter leaves out hits outside the Counter
            // program.
            List<ELSAVIAReference> inPou = list.References.Where(r => r.FileName.StartsWith("Project.Counter")).ToList();
            Assert.Equal(2, inPou.Count);
            Assert.All(inPou, r => Assert.Equal(ReferenceObjectType.rotPOU, r.ReferenceObjectType));
            Assert.All(inPou, r => Assert.Equal(1, r.DocReference.Row));
        }
    }
}
