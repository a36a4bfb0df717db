/*
 * Checks the project tree panel on the Demo sample, with the panel given the project before it
 * loads. The tests reach the tree through ProjectItemDoubleClick: OpenVariablesNode raises it, and
 * the node it carries leads to its TreeView. The first test walks the root's sections down to the
 * Cycle section of task Main and checks the references kept in node tags. The second renames nodes
 * through the in-place edit box and adds an LD unit while a section is selected.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Forms.Panels;
using ValmeTix.Data.Graphic.LD;
using Xunit;

namespace LORDEZO.Tests.Forms
{
    public class ProjectPanelTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        /// <summary>
        /// Only the direct children's captions, in tree order.
        /// </summary>
        private static string[] Texts(TreeNode node)
        {
            return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void LoadedProject_FillsTheTreeAndOpensItsNodes()
        {
            ELSAVIAProjectPanel panel = new ELSAVIAProjectPanel();
            ELSAVIAProjectManager project = FormsTestProject.Open(p => panel.Project = p);

            TreeNode opened = null;
            panel.ProjectItemDoubleClick += (s, e) => opened = e.Node;
            // The handler above stores the node, so opened is set by the time it is read.
            panel.OpenVariablesNode();
            ELSAVIAReference variables = (ELSAVIAReference)opened.Tag;
            Assert.Equal("Project.$var$", variables.FileName);
            Assert.Equal(ManagerType.mtVARIABLES, variables.ManagerType);

            TreeNode root = opened.TreeView.Nodes[0];
            Assert.Equal(new[] { "Impostazioni", "Variabili", "Strutture", "Configurazione HW", "Istanze oggetti", "Tasks", "File Esterni" }, Texts(root));
            // Index 5 is Tasks, following the order asserted just above.
            TreeNode tasks = root.Nodes[5];
            TreeNode main = tasks.Nodes.Cast<TreeNode>().Single(n => n.Text == "Main");
            TreeNode cycle = main.Nodes.Cast<TreeNode>().Single(n => n.Text == "Cycle");
            Assert.Equal(new[] { "Main_Cycle", "Counter" }, Texts(cycle));
            // Index 1 is Counter, after Main_Cycle; a POU reference keeps the POU object itself as
            // Tag.
            ELSAVIAReference counter = (ELSAVIAReference)cycle.Nodes[1].Tag;
            Assert.Equal(ReferenceObjectType.rotPOU, counter.ReferenceObjectType);
            Assert.Equal("Project.Counter.$elsavia$", counter.FileName);
            Assert.Same(project.POUDocuments.Find("Counter"), counter.Tag);
            Assert.Equal(new[] { "notes.txt" }, Texts(root.Nodes[6]));

            // Raises the same event, so the handler set earlier now holds the structures node.
            panel.OpenStructuresNode();
            Assert.Equal("Project.$struct$", ((ELSAVIAReference)opened.Tag).FileName);
        }

        /// <summary>
        /// Edits a label as a user would: BeginEdit puts a TextBox inside the TreeView, the name is
        /// typed into it, and EndEdit(false) commits the edit rather than cancelling it. The box
        /// must be visible, so the tree has to be shown before this is called.
        /// </summary>
        private static void Rename(TreeNode node, string name)
        {
            node.TreeView.SelectedNode = node;
            node.BeginEdit();
            TextBox box = node.TreeView.Controls.OfType<TextBox>().Single();
            Assert.True(box.Visible);
            box.Text = name;
            node.EndEdit(false);
        }

        [Fact]
        public void RenamingAProgramNode_ShowsTheEditBoxAndRenamesTheUnit()
        {
            ELSAVIAProjectPanel panel = new ELSAVIAProjectPanel();
            ELSAVIAProjectManager project = FormsTestProject.Open(p => panel.Project = p);
            TreeNode opened = null;
            panel.ProjectItemDoubleClick += (s, e) => opened = e.Node;
            panel.OpenVariablesNode();
            TreeView tree = opened.TreeView;
            TreeNode cycle = tree.Nodes[0].Nodes[5].Nodes.Cast<TreeNode>().Single(n => n.Text == "Main").Nodes.Cast<TreeNode>().Single(n => n.Text == "Cycle");
            TreeNode counter = cycle.Nodes[1];

            // Shown first, as Rename checks that the edit box is visible.
            panel.Show();
            Rename(counter, "Counter2");
            Assert.Equal("Counter2", counter.Text);
            Assert.NotNull(project.POUDocuments.Find("Counter2"));
            Assert.Equal("Project.Counter2.$elsavia$", ((ELSAVIAReference)counter.Tag).FileName);

            // A new LD unit goes into the selected section, with the loaded units' menu (Rinomina,
            // Elimina); renamed, it keeps the LD file name.
            tree.SelectedNode = cycle;
            // Adding to POUDocuments is enough: the panel places the new node third under the
            // selected Cycle and raises ProjectItemDoubleClick for it, which is why opened is now
            // that node.
            project.POUDocuments.Add(new ValmeTixLDProgram { Name = "Lamp" });
            TreeNode lamp = cycle.Nodes[2];
            Assert.Same(lamp, opened);
            Assert.NotNull(lamp.ContextMenuStrip);
            Assert.Same(counter.ContextMenuStrip, lamp.ContextMenuStrip);
            Rename(lamp, "Lamp2");
            panel.Close();
            Assert.Equal("Project.Lamp2.$ld$", ((ELSAVIAReference)lamp.Tag).FileName);
        }
    }
}
