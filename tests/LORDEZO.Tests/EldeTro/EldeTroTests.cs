/*
 * Checks the CANopen and EtherCAT parts of EldeTro against sample files. An EDS file is read into
 * its device objects and used to fill a node. A node with one PDO is written as a .cop file, then
 * read back by CANOpenDataGenerator and by the EvvaTo CANOpenManager. An EtherCAT XML
 * configuration is turned into a .pxe file. Inputs come from Data folders beside the test
 * assembly, and outputs go into folders made by TempFolder.New, which Dispose clears.
 */
using System;
using System.IO;
using System.Linq;
using EldeTro;
using EldeTro.CANOpen;
using EldeTro.CANOpen.COP;
using EldeTro.CANOpen.DeviceInfo;
using EldeTro.Ethercat;
using Xunit;

namespace LORDEZO.Tests.EldeTroTests
{
    public class EldeTroTests : IDisposable
    {
        /// <summary>
        /// xUnit disposes the test class after each test, so one test's temporary folders are
        /// deleted before the next test runs.
        /// </summary>
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        /// <summary>
        /// The path is built from the running assembly's base directory, so the sample data must
        /// sit beside the test binaries. For example, DataFile("EldeTro", "SampleIO.eds") gives
        /// &lt;base&gt;/EldeTro/Data/SampleIO.eds.
        /// </summary>
        static string DataFile(string part, string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, part, "Data", name);
        }

        static string TempDir()
        {
            // The folder is made through TempFolder, the same helper whose DeleteAll runs in
            // Dispose.
            return TempFolder.New(Path.GetTempPath(), "eldetro_");
        }

        [Fact]
        public void EdsFileIsReadIntoItsObjectsAndFillsANode()
        {
            // The manager is reached through a static Instance, so the definitions it loads stay
            // visible to later tests in the run. LoadDefs is given the folder that holds
            // SampleIO.eds, not the file itself.
            VTBCANOpenDevicesDefinitionsManager mng = VTBCANOpenDevicesDefinitionsManager.Instance;
            mng.LoadDefs(Path.GetDirectoryName(DataFile("EldeTro", "SampleIO.eds")));

            // Definitions are looked up by file name alone, without the folder.
            VTBCANOpenDeviceFile eds = mng.FindDefinitionsData("SampleIO.eds");
            Assert.NotNull(eds);
            Assert.Equal("Sample Vendor", eds.Vendor);
            // Index and subindex are passed as hex strings, as they are written in the EDS.
            VTBCANOpenDeviceObject input = eds.FindFromData("0x6000", "0x1");
            Assert.Equal(ObjectDataType.odtUCHAR, input.DataType);
            Assert.Equal(ObjectAccesType.oatRO, input.AccessType);
            Assert.Equal(ObjectType.otVAR, input.ObjectType);
            // PDOMapping is the last line of its section, right before the next header
            Assert.True(input.PDOMapping);
            Assert.Equal(2, eds.FindFromData("0x6411", "0x1").ByteDimension);

            ELSAVIAObjectCANOpenNodeData node = new ELSAVIAObjectCANOpenNodeData();
            // CreateFromEds builds a device description from the file path, and
            // SetObjectCANOpenData copies it into the node: the EDS name and the PDOs in the order
            // TX1, TX2, RX1.
            mng.CreateFromEds(DataFile("EldeTro", "SampleIO.eds")).SetObjectCANOpenData(node);
            Assert.Equal("SampleIO.eds", node.EdsFile);
            Assert.Equal(new[] { "TX1", "TX2", "RX1" }, node.PDOs.ConvertAll(p => p.Name).ToArray());
            Assert.All(node.PDOs, p => Assert.Equal(PDOModality.NotConfigured, p.Mode));
        }

        /// <summary>
        /// A minimal holder for one node: it has no conditions, CANopen configuration is on, and
        /// every condition check passes.
        /// </summary>
        class CANOpenObject : IVTBCANOpenInfo
        {
            public ELSAVIAObjectCANOpenNodeData CANOpenData { get; set; }
            public string[] Conditions { get { return new string[0]; } }
            public bool IsCANOpenCfgEnabled { get { return true; } }
            public bool HasCondition(string[] cond) { return true; }
        }

        class Defines : IPxProtocolProvider
        {
            /// <summary>
            /// Every define string is returned unchanged as its own value.
            /// </summary>
            public string GetDefineValue(string defString) { return defString; }
        }

        [Fact]
        public void CopDataOfOneNodeWithOnePdo()
        {
            ELSAVIAObjectCANOpenNodeData node = new ELSAVIAObjectCANOpenNodeData() { Node = 3 };
            ELSAVIAObjectCANOpenPDO pdo = new ELSAVIAObjectCANOpenPDO() { Id = 1, PdoType = PDOType.RX, Mode = PDOModality.Fast, CobId = 0x203 };
            // Setting both the COB-ID flag and the communication flag is what makes the PCFG read
            // back from the .cop file 0x03.
            pdo.Pcfg.SetFlagState(CANOpenPcfgFlag.Pcfg_COBID, true);
            pdo.Pcfg.SetFlagState(CANOpenPcfgFlag.Pcfg_COMM, true);
            pdo.Pcfg.Comm = 255;
            ELSAVIAObjectCANOpenData map = pdo.Nmap.AddNew();
            map.Name = "AnalogOut1";
            map.Index = "0x6411";
            map.Subindex = "1";
            map.Dimension = 2;
            node.PDOs.Add(pdo);

            ELSAVIAObjectCANOpenManager manager = new ELSAVIAObjectCANOpenManager();
            manager.AddObject(new CANOpenObject() { CANOpenData = node });
            string cop = Path.Combine(TempDir(), "project.cop");
            // The manager writes every node it holds into project.cop in the temp folder.
            manager.CreateCopFile(cop, new Defines());

            CANOpenDataGenerator generator = new CANOpenDataGenerator();
            Assert.True(generator.LoadCOPFile(cop));
            Assert.Equal(1, generator.NNodi);
            Spdo spdo = generator.Nodi[0].Pdo[0];
            Assert.Equal(3, generator.Nodi[0].IDNODO);
            Assert.Equal("RX", spdo.TYPO);
            Assert.Equal(0x203, spdo.COB_ID);
            Assert.Equal("FAST", spdo.MODO.ToUpperInvariant());
            // BYTE is 2 because the only mapped object has Dimension 2. The same object shows up
            // as variable AnalogOut1 of type INT.
            Assert.Equal(2, spdo.BYTE);
            Assert.Equal(0x03, spdo.PCFG);
            Assert.Equal(0x6411, spdo.Mappa[0].IDX);
            Assert.Equal("AnalogOut1", generator.Vvcb[0].nome);
            Assert.Equal("INT", generator.Vvcb[0].tipo);

            // RiempiDatiCan lays the node data out from addr and moves addr past it. Starting at
            // 0x1000, the first node gets ADDNODO 0x1000 and addr ends beyond that.
            int addr = 0x1000;
            generator.RiempiDatiCan(null, generator.NNodi, ref addr);
            Assert.Equal(0x1000, generator.Nodi[0].ADDNODO);
            Assert.True(addr > 0x1000);

            // A copy of the node's PDOs holds the same PDOs.
            ELSAVIAObjectCANOpenPDOCollection copy = new ELSAVIAObjectCANOpenPDOCollection();
            copy.CopyFrom(node.PDOs);
            Assert.Equal(0x203, Assert.Single(copy).CobId);

            // A node's block starts before its first PDO, whatever the number of its PDOs.
            node.PDOs.Add(pdo.Clone());
            addr = 0;
            // addr is passed by ref and starts at 0 here; the node now holds two PDOs.
            manager.CalculateCANOpenAddr(ref addr);
            Assert.Equal(0, node.StartAddr);

            // A variable on the 34th node keeps its node in its page code.
            string[] lines = File.ReadAllLines(cop);
            // Thirty-three NODO lines, numbered 1 to 33, are put in front of the written file, so
            // the original node 3 becomes the 34th node read. The same generator loads the file
            // again, and Vvcb[0] must still be AnalogOut1's entry, now with the new page code.
            File.WriteAllLines(cop, Enumerable.Range(1, 33).Select(n => "NODO," + n).Concat(lines));
            Assert.True(generator.LoadCOPFile(cop));
            Assert.Equal(33000, generator.Vvcb[0].Pag);
            // global:: keeps EvvaTo from resolving to the LORDEZO.Tests.EvvaTo namespace, which an
            // unqualified name would reach first.
            global::EvvaTo.Protocols.CANOpen.CANOpenManager linker = new global::EvvaTo.Protocols.CANOpen.CANOpenManager();
            Assert.True(linker.LoadCOPFile(cop));
            Assert.Equal(33000, linker.Vvcb[0].Pag);
        }

        [Fact]
        public void PxeFileIsGeneratedFromAnEthercatConfiguration()
        {
            string dir = TempDir();
            string xml = Path.Combine(dir, "EtherCATConfig.xml");
            // Working on a copy keeps the generated .pxe next to its source, inside the temp
            // folder, and out of the sample data.
            File.Copy(DataFile("PxEtCatConfig", "EtherCATConfig.xml"), xml);
            ELSAVIAEthercatDataManager mng = new ELSAVIAEthercatDataManager();
            // LastError is used as the assertion message, so a failed load or generation shows the
            // manager's reason.
            Assert.True(mng.LoadFile(xml), mng.LastError);
            Assert.Equal(2, mng.Slaves.Count);
            Assert.Equal("Term_1_DIO_Outputs", mng.Outputs.Variables[0].Name);

            string pxe = Path.Combine(dir, "EtherCATConfig.pxe");
            Assert.True(mng.GeneratePxeFile(pxe), mng.LastError);
            string[] lines = File.ReadAllLines(pxe);
            // Rows of the slave table are found relative to the #SLAVES# marker.
            int slaves = Array.IndexOf(lines, "#SLAVES#");
            Assert.Equal("0xFF,0xFF", lines[slaves + 3]);
            // the drive's DC cycle time and its cycle-time init command take the provider's TAU (2 ms)
            Assert.Contains("0x80,0x84,0x1E,0x0,", lines[slaves + 2]);
            string text = File.ReadAllText(pxe);
            // The expected text uses CRLF line ends. It lists Term_2_Drive_Speed before
            // Term_1_DIO_Outputs, although Outputs.Variables[0] is Term_1_DIO_Outputs.
            Assert.Contains("#VAR_OUTPUT#\r\nTerm_2_Drive_Speed As int\r\nTerm_1_DIO_Outputs As uchar\r\n#ENDVAR_OUTPUT#", text);
            Assert.Contains("#DIMENSION#\r\n58\r\n", text);
            Assert.Contains("#CODE#\r\nec_process_data(12,65536,3,Term_2_Drive_Speed()+0,Term_2_Drive_Status()+0,6)\r\n#ENDCODE#", text);

            // A slave table made again from other slaves holds those slaves only.
            EcSlaves table = new EcSlaves();
            Assert.True(table.GeneraSlave(mng.Slaves));
            EcSlaves second = new EcSlaves();
            Assert.True(second.GeneraSlave(new ELSAVIAEthercatSlaveCollection { mng.Slaves[1] }));
            // GeneraSlave runs twice on the same table: first with both slaves, then with only the
            // second. The result must equal a fresh table built from that slave alone, so the
            // second call must drop what the first call made.
            Assert.True(table.GeneraSlave(new ELSAVIAEthercatSlaveCollection { mng.Slaves[1] }));
            Assert.Equal(second.GetCfg, table.GetCfg);
        }
    }
}
