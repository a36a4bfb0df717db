/*
 * Exercises the POU document views against an in-memory project. Each test builds a project with
 * DocumentViewsTests.NewProject, adds units, then opens them with Init followed by Load on a
 * "Project.<name>.$ld$" or "Project.<name>.$elsavia$" name. The ladder test drives the editor only
 * through ExecCommand and checks the network that lands in the POU and in its SourceCode. The text
 * tests type into the editor control and check that Save or UpdateDocument writes back into the
 * POU. One test follows renames made through the project, and one pumps messages until the parsed
 * functions arrive.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services.Target;
using LORDEZO.DocumentViews.POU;
using LORDEZO.Tests.Core;
using LORDEZO.Tests.DocumentViews;
using ValmeTix.Data;
using ValmeTix.Data.Graphic.LD;
using ValmeTix.Forms.Editors.Graphic;
using ValmeTix.Forms.Editors.Graphic.LD;
using ValmeTix.Forms.Editors.Text.ELSAVIA;
using Xunit;

namespace LORDEZO.Tests.DocumentViews.POU
{
    public class POUViewsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterwards, so the temporary
        /// folders made by the project helpers are removed after every test.
        /// </summary>
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        [Fact]
        public void LDView_ToolbarCommandsAddANetworkWithContactAndCoilToThePOU()
        {
            ELSAVIAProjectManager project = DocumentViewsTests.NewProject("Ladder");
            ValmeTixLDProgram pou = new ValmeTixLDProgram { Name = "Rung" };
            project.POUDocuments.Add(pou);
            // Cleared after the Add so that the final check on Modified proves the toolbar edits
            // marked the project, not the setup.
            project.Modified = false;
            ELSAVIALDPOUView view = new ELSAVIALDPOUView();
            // Init comes first, since Load looks the unit up by name in the project given here.
            view.Init(project);
            Assert.True(view.Load("Project.Rung.$ld$"));
            Assert.IsType<ValmeTixLDEditor>(view.Control);

            // In debug mode the diagram is read-only.
            view.ExecCommand(11, new object[] { 1 });
            view.ExecCommand((int)ValmeTixGraphCommand.AddNetwork, null);
            Assert.Empty(pou.Networks);
            // The same command with 0 undoes the first call, so the edits below reach the diagram.
            view.ExecCommand(11, new object[] { 0 });

            view.ExecCommand((int)ValmeTixGraphCommand.AddNetwork, null);
            view.ExecCommand((int)ValmeTixGraphCommand.Contact, new object[] { "Start" });
            // Contacts go into the network's root in call order, so Stop lands at column 1, after
            // Start.
            view.ExecCommand((int)ValmeTixGraphCommand.Contact, new object[] { "Stop" });
            // ChangeType acts on the element just placed, the Stop contact, which the checks below
            // expect as Negate.
            view.ExecCommand((int)ValmeTixGraphCommand.ChangeType, null);
            view.ExecCommand((int)ValmeTixGraphCommand.Coil, new object[] { "Motor" });

            // Only one network was added, and its Id starts at 1.
            ValmeTixLDNetwork net = Assert.Single(pou.Networks);
            Assert.Equal(1, net.Id);
            Assert.Equal(new[] { "Start", "Stop" }, net.Root.Childs.Cast<ValmeTixLDContact>().Select(c => c.Name).ToArray());
            Assert.Equal(ContactType.Negate, ((ValmeTixLDContact)net.Root.Childs[1]).ContactType);
            Assert.Equal(1, net.Root.Childs[1].Location.Column);
            // The coil goes into the network's outputs, not into Root.Childs, and still links back
            // to its network.
            ValmeTixLDCoil coil = Assert.IsType<ValmeTixLDCoil>(Assert.Single(net.OutputsObjects));
            Assert.Equal("Motor", coil.Name);
            Assert.Same(net, coil.GetParentNetwork());
            Assert.True(project.Modified);

            // The POU's source holds the new network, as the project file stores it.
            ValmeTixLDProgram reloaded = new ValmeTixLDProgram { SourceCode = pou.SourceCode };
            // Parsing SourceCode into a fresh program rebuilds the coil, so the edits were
            // serialised and not only held in objects.
            Assert.Equal("Motor", ((ValmeTixLDCoil)reloaded.Networks.Single().OutputsObjects[0]).Name);

            // Delete removes the selected element: the coil just added.
            view.ExecCommand((int)ValmeTixGraphCommand.Delete, null);
            Assert.Empty(net.OutputsObjects);
        }

        [Fact]
        public void TextView_SavesTheEditedTextIntoThePOU()
        {
            ELSAVIAProjectManager project = DocumentViewsTests.NewProject("Text");
            ValmeTixPOU pou = project.POUDocuments.First();
            pou.SourceCode = "a = 1";
            ELSAVIAPOUView view = new ELSAVIAPOUView();
            view.Init(project);
            // A name with no matching unit makes Load return false rather than throw.
            Assert.False(view.Load("Project.Missing.$elsavia$"));
            Assert.True(view.Load("Project." + pou.Name + ".$elsavia$"));
            Assert.Equal(pou.Name, view.Title);
            PxELSAVIATextEditor editor = (PxELSAVIATextEditor)((PxELSAVIATextCodeEditor)view.Control).EditorControl;
            Assert.Equal("a = 1", editor.Text);

            editor.Text = "a = 2";
            // Typing in the editor leaves the POU untouched; the text reaches SourceCode only when
            // the view saves.
            Assert.Equal("a = 1", pou.SourceCode);
            // The host saves every open document before it writes the project.
            view.Save(string.Empty);
            Assert.Equal("a = 2", pou.SourceCode);
        }

        [Fact]
        public void Views_FollowTheirPOUWhenItIsRenamed()
        {
            ELSAVIAProjectManager project = DocumentViewsTests.NewProject("Rename");
            // RenamePOU takes the section that holds the unit, so both units are listed in this
            // section.
            ELSAVIATargetTaskSection sec = (ELSAVIATargetTaskSection)project.CurrentTarget.Tasks["Main"].Sections["Cycle"];
            ValmeTixPOU text = CoreTestHost.AddPou(project, "PouB", "");
            ValmeTixLDProgram ladder = new ValmeTixLDProgram { Name = "Rung" };
            project.POUDocuments.Add(ladder);
            sec.ProgramObjects.Add("Rung");
            ELSAVIAPOUView textView = new ELSAVIAPOUView();
            textView.Init(project);
            Assert.True(textView.Load("Project.PouB.$elsavia$"));
            ELSAVIALDPOUView ladderView = new ELSAVIALDPOUView();
            ladderView.Init(project);
            Assert.True(ladderView.Load("Project.Rung.$ld$"));
            // The host refreshes the tab when a view says it is modified.
            string tab = null;
            // The handler reads the title at the time of the event, so the later check proves the
            // title had already changed when Modified fired.
            textView.Modified += (s, m) => tab = textView.Title;

            // Renaming one unit moves only the view that holds it: the text view's name and tab
            // follow, the ladder view's stay.
            Assert.True(project.RenamePOU(sec, text, "PouD"));
            Assert.Equal("Project.PouD.$elsavia$", textView.FileName);
            Assert.Equal("PouD", tab);
            Assert.Equal("Project.Rung.$ld$", ladderView.FileName);

            // The reverse case: renaming the ladder unit keeps its $ld$ suffix and leaves the text
            // view alone.
            Assert.True(project.RenamePOU(sec, ladder, "Ladder"));
            Assert.Equal("Project.Ladder.$ld$", ladderView.FileName);
            Assert.Equal("Ladder", ladderView.Title);
            Assert.Equal("Project.PouD.$elsavia$", textView.FileName);
        }

        [Fact]
        public void TextView_WriteBackListsTheFunctionsOfEveryOpenText()
        {
            ELSAVIAProjectManager project = DocumentViewsTests.NewProject("Funcs");
            bool updated = false;
            project.ProjectFunctionsUpdated += (s, e) => updated = true;
            // Two units, PouFoo and PouBar, each hold a function named after its suffix; ToArray
            // runs the lambda at once, so both views hold their text before any write-back starts.
            ELSAVIAPOUView[] views = new[] { "Foo", "Bar" }.Select(fn =>
            {
                ValmeTixPOU pou = CoreTestHost.AddPou(project, "Pou" + fn, "");
                ELSAVIAPOUView view = new ELSAVIAPOUView();
                view.Init(project);
                Assert.True(view.Load("Project." + pou.Name + ".$elsavia$"));
                ((PxELSAVIATextEditor)((PxELSAVIATextCodeEditor)view.Control).EditorControl).Text = "function " + fn + "() as long\r\n" + fn + " = 1\r\nendfunction";
                return view;
            }).ToArray();

            // File > Salva writes back every open POU, one after the other.
            foreach (ELSAVIAPOUView view in views)
                view.UpdateDocument();
            // The parse runs on a worker; the Funzioni panel's event comes on a timer tick.
            for (int i = 0; i < 300 && !updated; i++)
            {
                // Pumping messages lets the timer tick run on this thread; 300 rounds of 10 ms
                // give about three seconds before the check fails.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(updated);
            // Functions is keyed by unit name and then searched by function name; both units must
            // be found, so the second write-back did not drop the first one's result.
            Assert.NotNull(project.Functions["PouFoo"].FindFunction("Foo"));
            Assert.NotNull(project.Functions["PouBar"].FindFunction("Bar"));
        }
    }
}
