/*
 * Drives PxEtCatConfig's MainCtrl on a copy of the sample EtherCATConfig.xml placed in the test
 * output folder. The first test loads the XML, checks the tree's top-level nodes, renames one
 * output variable and saves, then checks the .pxe sections and the re-saved XML. The second goes
 * through MainForm with bare file names and checks that the .pxe lands beside the source. Folders
 * come from TempFolder, and Dispose deletes them after each test.
 */
using System;
using System.IO;
using System.Windows.Forms;
using EldeTro.Ethercat;
using PxEtCatConfig;
using Xunit;

namespace LORDEZO.Tests.PxEtCatConfigTests
{
    public class MainCtrlTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        /// <summary>
        /// Depth-first search returning the first TreeView under parent, or null when there is
        /// none.
        /// </summary>
        static TreeView FindTree(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                // The search descends into c only when c is not itself a TreeView.
                TreeView tv = c as TreeView ?? FindTree(c);
                if (tv != null)
                    return tv;
            }
            return null;
        }

        [Fact]
        public void ImportedConfigurationIsSavedAsPxe()
        {
            string dir = TempFolder.New(Path.GetTempPath(), "pxetcat_");
            string xml = Path.Combine(dir, "EtherCATConfig.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PxEtCatConfig", "Data", "EtherCATConfig.xml"), xml);

            MainCtrl ctrl = new MainCtrl();
            ctrl.ShowSaveMessage = false;
            // The DC cycle-time bytes checked after saving follow from this TAU of 2.
            ctrl.ExternalTAU = 2.0;
            ctrl.LoadXml(xml);
            // Loading writes nothing into the configuration's folder.
            Assert.Equal(new[] { xml }, Directory.GetFiles(dir));

            TreeView tree = FindTree(ctrl);
            TreeNode[] top = new TreeNode[tree.Nodes.Count];
            tree.Nodes.CopyTo(top, 0);
            // Node names are compared in order, so a change in the tree's layout or order fails
            // here.
            Assert.Equal(new[] { "Master", "Slave", "Slave", "Cyclic", "Inputs", "Outputs" }, Array.ConvertAll(top, n => n.Name));
            // "Outputs" is looked up by key, and the variable is the Tag of its second child node.
            ELSAVIAEthercatVariable speed = (ELSAVIAEthercatVariable)tree.Nodes["Outputs"].Nodes[1].Tag;
            Assert.Equal("Term_2_Drive_Speed", speed.Name);
            // The rename must then appear in both the .pxe and the re-saved XML.
            speed.Name = "Speed_Ref";

            ctrl.SourceFile = Path.Combine(dir, "Saved.xml");
            ctrl.SaveCfg(Path.Combine(dir, "Saved.pxe"));

            string[] lines = File.ReadAllLines(Path.Combine(dir, "Saved.pxe"));
            // Later lines are located relative to the section marker; if the marker were missing
            // IndexOf would return -1 and the wrong lines would be read.
            int slaves = Array.IndexOf(lines, "#SLAVES#");
            Assert.Equal("0xFF,0xFF", lines[slaves + 3]);
            // the drive's DC cycle time follows the TAU of 2 ms
            Assert.Contains("0x80,0x84,0x1E,0x0,", lines[slaves + 2]);
            int init = Array.IndexOf(lines, "#INIT_CMD#");
            Assert.Equal("0xFF,0xFF", lines[init + 5]);
            string pxe = File.ReadAllText(Path.Combine(dir, "Saved.pxe"));
            // The renamed variable replaces Term_2_Drive_Speed in the output block, with CRLF line
            // ends.
            Assert.Contains("#VAR_OUTPUT#\r\nTerm_1_DIO_Outputs As uchar\r\nSpeed_Ref As int\r\n#ENDVAR_OUTPUT#", pxe);
            Assert.Contains("#CODE#\r\nec_process_data(12,65536,3,Term_1_DIO_Outputs()+0,Term_1_DIO_Inputs()+0,6)\r\n#ENDCODE#", pxe);
            // SourceFile was set to Saved.xml, so the save also wrote the XML there, carrying the
            // new name.
            Assert.Contains("<Name>Speed_Ref</Name>", File.ReadAllText(Path.Combine(dir, "Saved.xml")));
        }

        [Fact]
        public void FormGivenFileNamesSavesPxeBesideTheSource()
        {
            // The IDE hands the form the names stored in the project, without their folder.
            string dir = TempFolder.New(Path.GetTempPath(), "pxetcat_");
            string xml = Path.Combine(dir, "Net.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PxEtCatConfig", "Data", "EtherCATConfig.xml"), xml);

            using (PxEtCatConfig.MainForm form = new PxEtCatConfig.MainForm(xml, 2.0, null))
            {
                // Bare names only; the assertion below expects PxeFile to become a full path in
                // the XML's folder.
                form.PxeFile = "Net.pxe";
                form.SourceFile = "Net.xml";
                MainCtrl ctrl = (MainCtrl)form.Controls.Find("mainCtrl", true)[0];
                ctrl.ShowSaveMessage = false;
                // With null, the save relies on the form's PxeFile.
                ctrl.SaveCfg(null);
                Assert.Equal(Path.Combine(dir, "Net.pxe"), form.PxeFile);
            }
            Assert.Contains("#VAR_OUTPUT#", File.ReadAllText(Path.Combine(dir, "Net.pxe")));
        }
    }
}
