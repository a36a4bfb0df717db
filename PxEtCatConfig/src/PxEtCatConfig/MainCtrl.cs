/*
 * Turns an EtherCAT XML configuration into an editable tree of master, slave, cyclic and
 * process-image data, and saves it back as a PxE text file plus an updated XML file. LoadXml fills
 * the shared model fields (MyMaster, MySlaves, MyCyclicC, MyInputs, MyOutputs) section by section,
 * and later sections depend on earlier ones: the master must exist before its init commands, and
 * the slaves' process data sets the bit ranges used to filter variables. Tree selection events
 * move edits from the pager pages into the model. InternalSaveCfg validates names, generates the
 * PxE text, then rewrites the XML through ModifyXmlData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using PxEtCatConfig.Editors;
using EldeTro.Ethercat;
using EldeTro.Utils;

namespace PxEtCatConfig
{
    public partial class MainCtrl : UserControl
    {
        #region Fields

        /// <summary>
        /// Name prefix constant; nothing in this class reads it.
        /// </summary>
        internal const string TEMP_FITT = "_TempAr_ETH_Var_";

        internal int CountFittVar;
        /// <summary>
        /// Smallest byte offset (BitOffs / 8) among input Variable elements, set by
        /// LoadSectionInputs. InternalSaveCfg subtracts it to make cyclic offsets relative. The
        /// minimum covers every Variable element, including those later dropped by the range
        /// filter. Example: BitOffs 83 and 96 give bytes 10 and 12, so it becomes 10.
        /// </summary>
        internal int StartOffsetInput;
        /// <summary>
        /// Output counterpart of StartOffsetInput, set by LoadSectionOutputs with the same rule.
        /// </summary>
        internal int StartOffsetOutput;

        /// <summary>
        /// One instance of each editor page exists for the control's lifetime. InitializePages
        /// registers them with pxPager, and selection handlers only swap their Data and make one
        /// current.
        /// </summary>
        private readonly NullPage _nullPage = new NullPage();
        private readonly VariablePage _varPage = new VariablePage();
        private readonly InitCmdPage _initCmdPage = new InitCmdPage();
        private readonly MasterPage _masterPage = new MasterPage();
        private readonly DCPage _dcPage = new DCPage();

        private readonly PxEtCatSettings _settings;
        /// <summary>
        /// True while there are no unsaved edits. UpdateNodeData clears it on edits, and LoadXml
        /// clears it when no SourceFile is known. A successful InternalSaveCfg sets it again.
        /// RequestClosing reads it.
        /// </summary>
        private bool CfgSave = true;
        /// <summary>
        /// Running counter passed by ref to both AllineateMemory calls. LoadXml never resets it, so
        /// its value carries over from earlier loads.
        /// </summary>
        private int ProgCount;
        /// <summary>
        /// Sequence number handed out to init commands in load order: master commands first, then
        /// slave mailbox commands, then slave init commands. LoadXml restarts it at 1.
        /// </summary>
        private int IndexInit;
        private MasterCs MyMaster;
        /// <summary>
        /// Indexed in the same order as the Slave elements of the XML. LoadSectionSlave and
        /// ModifyXmlData both rely on position i in the collection matching the i-th Slave element.
        /// </summary>
        private ELSAVIAEthercatSlaveCollection MySlaves = new ELSAVIAEthercatSlaveCollection();
        private CyclicCs MyCyclicC;

        private IOcs MyInputs;
        private IOcs MyOutputs;

        /// <summary>
        /// Node whose data the current page is editing. ActualConfig_BeforeSelect writes it back
        /// before the selection moves.
        /// </summary>
        private TreeNode prevNode;

        #endregion

        #region Client Visible Commands

        /// <summary>
        /// Settings are taken first and the pages are registered only after InitializeComponent,
        /// because InitializePages needs pxPager to exist.
        /// </summary>
        public MainCtrl()
        {
            _settings = PxEtCatSettings.Instance;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            InitializePages();
            pxPager.ApplyDataOnChange = true;
            ShowSaveMessage = true;
        }

        public IPxEtCatProvider Provider { get; set; }

        /// <summary>
        /// Gets or sets path of the PxE File
        /// </summary>
        public string PxeFile { get; set; }

        public string SourceFile { get; set; }

        public double ExternalTAU
        {
            get { return _settings.TAU; }
            set { _settings.ELSAVIATau = value; }
        }

        public bool ShowSaveMessage { get; set; }

        /// <summary>
        /// Uses its own dialog rather than the designer's OpenXml. Returns the chosen path after
        /// loading it, or an empty string if the user cancels, in which case nothing is loaded.
        /// </summary>
        public string ImportCfg()
        {
            string res = string.Empty;
            var OpenXmlF = new OpenFileDialog();
            OpenXmlF.Filter = "File XML (*.xml)|*.xml";
            OpenXmlF.Title = "Load XML file";

            if (OpenXmlF.ShowDialog() == DialogResult.OK)
            {
                LoadXml(OpenXmlF.FileName);
                res = OpenXmlF.FileName;
            }
            return res;
        }

        /// <summary>
        /// A null or empty argument keeps the current PxeFile, and InternalSaveCfg then derives one
        /// from SourceFile if PxeFile is still empty.
        /// </summary>
        public void SaveCfg(string str)
        {
            if (!string.IsNullOrEmpty(str))
                PxeFile = str;
            InternalSaveCfg();
        }

        #endregion

        /// <summary>
        /// Page order here is only registration order. The null page is shown first so nothing is
        /// edited before a node is selected.
        /// </summary>
        protected void InitializePages()
        {
            pxPager.AddPage(_nullPage);
            pxPager.AddPage(_varPage);
            pxPager.AddPage(_masterPage);
            pxPager.AddPage(_initCmdPage);
            pxPager.AddPage(_dcPage);

            pxPager.ShowPage(_nullPage.Name);
        }

        /// <summary>
        /// Scans every slave's Recv process data and returns the highest end bit (BitStart +
        /// BitLength) and the lowest start bit. Example: slaves at 0/16 and 16/32 give max 48 and
        /// min 0. With no receive data the result stays -1 and int.MaxValue, so no variable can
        /// pass the range test that callers apply. Non-numeric strings make int.Parse throw.
        /// </summary>
        private void GetRangeVarInput(out int RangeMax, out int RangeMin)
        {
            var rmax = -1;
            var rmin = int.MaxValue;
            for (var i = 0; i < MySlaves.Count; i++)
            {
                if (MySlaves[i].ProcessData.ReceiveData != null)
                {
                    var nStart = int.Parse(MySlaves[i].ProcessData.ReceiveData.BitStart);
                    var len = int.Parse(MySlaves[i].ProcessData.ReceiveData.BitLength);

                    if ((nStart + len) > rmax)
                        rmax = nStart + len;
                    if (nStart < rmin)
                        rmin = nStart;
                }
            }

            RangeMax = rmax;
            RangeMin = rmin;
        }

        /// <summary>
        /// Same scan as GetRangeVarInput, but over each slave's Send process data. It feeds the
        /// output variable filter and the save code.
        /// </summary>
        private void GetRangeVarOutput(out int RangeMax, out int RangeMin)
        {
            var rmax = -1;
            var rmin = int.MaxValue;
            for (var i = 0; i < MySlaves.Count; i++)
            {
                if (MySlaves[i].ProcessData.SendData != null)
                {
                    var nStart = int.Parse(MySlaves[i].ProcessData.SendData.BitStart);
                    var len = int.Parse(MySlaves[i].ProcessData.SendData.BitLength);

                    if ((nStart + len) > rmax)
                        rmax = nStart + len;
                    if (nStart < rmin)
                        rmin = nStart;
                }
            }

            RangeMax = rmax;
            RangeMin = rmin;
        }

        /// <summary>
        /// Loading discards the previous model and tree and rebuilds both from the file at Path.
        /// </summary>
        public void LoadXml(string Path)
        {
            // The file is first passed through ELSAVIAEthercatDataManager, which loads it and
            // writes an XML and a PxE copy into a random temp directory that is then deleted. This
            // part is outside the try below, so a failure here reaches the caller instead of
            // Provider.
            var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            System.IO.Directory.CreateDirectory(dir);
            ELSAVIAEthercatDataManager dataManager = new ELSAVIAEthercatDataManager();
            dataManager.LoadFile(Path);
            dataManager.SaveFile(System.IO.Path.Combine(dir, "Test.xml"));
            dataManager.GeneratePxeFile(System.IO.Path.Combine(dir, "Test.pxe"));
            System.IO.Directory.Delete(dir, true);

            // With no known XML destination, the loaded data counts as unsaved, so RequestClosing
            // will ask before exit.
            if (string.IsNullOrEmpty(SourceFile))
                CfgSave = false;

            // Remembered path that ModifyXmlData reopens on save as the template for the rewritten
            // XML.
            _settings.LastPathXml = Path;
            ActualConfig.Nodes.Clear();
            IndexInit = 1;

            MyMaster = null;
            MySlaves.Clear();
            MyCyclicC = null;

            MyInputs = null;
            MyOutputs = null;

            try
            {
                var doc = new XmlDocument();
                doc.Load(Path);

                //Info Master
                var cfg = new ELSAVIAEthercatMasterCfgData();
                // The same cfg object is passed to MasterCs and set as the master page's data, so
                // edits on that page reach the model without copying.
                cfg.LoadFromXml(doc);

                LoadSectionInfoMaster(Path, cfg);
                _masterPage.Data = cfg;

                // Must follow LoadSectionInfoMaster, because it adds commands to MyMaster, which
                // is created there.
                LoadSectionInitCmdMaster(Path);

                //Info Slave
                LoadSectionSlave(Path);

                //Info Cyclic
                LoadSectionCyclic(Path);

                //Info Variable
                LoadSectionInputs(Path);
                // Inputs and outputs are read after LoadSectionSlave because their filters use the
                // slaves' Send/Recv bit ranges.
                LoadSectionOutputs(Path);

                // Memory is reset before alignment. Whichever list has the larger Dimension is
                // aligned first, and both calls share ProgCount.
                ELSAVIAEthercatIO.ResetMemory();

                //Setup Variable
                if (MyInputs.Dimension > MyOutputs.Dimension)
                {
                    MyInputs.AllineateMemory("_Temp_Input_var_", ref ProgCount);
                    MyOutputs.AllineateMemory("_Temp_Output_var_", ref ProgCount);
                }
                else
                {
                    MyOutputs.AllineateMemory("_Temp_Output_var_", ref ProgCount);
                    MyInputs.AllineateMemory("_Temp_Input_var_", ref ProgCount);
                }

                // The master takes the TAU from settings, overriding any value the loaded XML set.
                MyMaster.Config.TAU = _settings.TAU;
            }
            catch (Exception ex)
            {
                // Any load error is shown through Provider when one is set and otherwise
                // swallowed. The model may be left partly built, and the null page is still shown.
                if (Provider != null)
                    Provider.ShowErrorMessage(ex.Message, ex);
            }
            pxPager.CurrentPage = _nullPage;
        }

        /// <summary>
        /// Builds MyInputs from the Variable children of ProcessImage/Inputs. The number 13 matches
        /// the "Inputs.png" index in imageList1.
        /// </summary>
        private void LoadSectionInputs(string PathXml)
        {
            MyInputs = new IOcs(this, "Inputs", 13);

            // Each section loader reparses the file independently, so the sections share nothing
            // but the path.
            var doc = new XmlDocument();
            doc.Load(PathXml);
            var IndexI = 0;
            var Nodes = doc.GetElementsByTagName("ProcessImage");
            var Indice = GetNameNode(Nodes, "ProcessImage");
            var Xi = Nodes[Indice].ChildNodes;
            if (Indice == -1)
                return;

            Indice = GetNameNode(Xi, "Inputs");
            var I = Xi[Indice].ChildNodes;
            if (I.Count == 0)
                return;

            // ByteSize is the text of the first ByteSize child, or empty if there is none.
            MyInputs.ByteSize = GetKeyName(I, "ByteSize");
            // Reset so the loop keeps the minimum. If no Variable elements exist it stays
            // int.MaxValue.
            StartOffsetInput = int.MaxValue;

            for (var i = 0; i < I.Count; i++)
            {
                if (I[i].Name == "Variable")
                {
                    var Iii = I[i].ChildNodes;

                    var BitOffs = int.Parse(GetKeyName(Iii, "BitOffs"));

                    // Integer division turns a bit offset into a byte: BitOffs 83 gives byte 10.
                    IndexI = BitOffs / 8;
                    if (IndexI < StartOffsetInput)
                        StartOffsetInput = IndexI;

                    var BitSize = int.Parse(GetKeyName(Iii, "BitSize"));

                    int RangeVarMax;
                    int RangeVarMin;
                    // The range depends only on MySlaves, so every iteration gets the same result.
                    GetRangeVarInput(out RangeVarMax, out RangeVarMin);
                    // A variable is kept only if its end bit (offset + size) lies inside [min
                    // start, max end] of the slaves' receive data. Example: range 0..48, BitOffs
                    // 40 and BitSize 16 give an end of 56, so it is skipped.
                    if ((BitSize + BitOffs) <= RangeVarMax && (BitSize + BitOffs) >= RangeVarMin)
                    {
                        var tmp = new ELSAVIAEthercatVariable();
                        tmp.BitOffs = GetKeyName(Iii, "BitOffs");
                        tmp.BitSize = GetKeyName(Iii, "BitSize");
                        tmp.DataType = GetKeyName(Iii, "DataType");
                        // Names are cleaned with PrendiNomeVar before being stored.
                        tmp.Name = PrendiNomeVar(GetKeyName(Iii, "Name"));
                        MyInputs.AddVar(tmp, RangeVarMin, RangeVarMax);
                    }
                }
            }
        }

        /// <summary>
        /// Makes an identifier from a display name: spaces and dots become underscores, and
        /// parentheses and slashes are dropped. Example: "Channel 1 (In).Value/x" becomes
        /// "Channel_1_In_Valuex".
        /// </summary>
        private string PrendiNomeVar(string Var)
        {
            Var = Var.Replace(" ", "_");
            Var = Var.Replace("(", "");
            Var = Var.Replace(")", "");
            Var = Var.Replace("/", "");
            Var = Var.Replace(".", "_");

            return Var;
        }

        /// <summary>
        /// Output counterpart of LoadSectionInputs. It reads ProcessImage/Outputs, filters against
        /// the slaves' Send ranges, and uses image index 14 ("Outputs.png").
        /// </summary>
        private void LoadSectionOutputs(string PathXml)
        {
            MyOutputs = new IOcs(this, "Outputs", 14);

            var doc = new XmlDocument();
            doc.Load(PathXml);
            int IndexO = 0;
            var Nodes = doc.GetElementsByTagName("ProcessImage");
            var Indice = GetNameNode(Nodes, "ProcessImage");
            var Xi = Nodes[Indice].ChildNodes;
            if (Indice == -1)
                return;

            Indice = GetNameNode(Xi, "Outputs");
            var Outputs = Xi[Indice].ChildNodes;
            if (Outputs.Count == 0)
                return;

            MyOutputs.ByteSize = GetKeyName(Outputs, "ByteSize");
            StartOffsetOutput = int.MaxValue;

            for (var i = 0; i < Outputs.Count; i++)
            {
                if (Outputs[i].Name == "Variable")
                {
                    var Oi = Outputs[i].ChildNodes;

                    var BitOffs = int.Parse(GetKeyName(Oi, "BitOffs"));

                    IndexO = BitOffs / 8;
                    if (IndexO < StartOffsetOutput)
                        StartOffsetOutput = IndexO;

                    var BitSize = int.Parse(GetKeyName(Oi, "BitSize"));

                    int RangeVarMax;
                    int RangeVarMin;
                    GetRangeVarOutput(out RangeVarMax, out RangeVarMin);
                    if ((BitSize + BitOffs) <= RangeVarMax && (BitSize + BitOffs) >= RangeVarMin)
                    {
                        var tmp = new ELSAVIAEthercatVariable();
                        tmp.BitOffs = GetKeyName(Oi, "BitOffs");
                        tmp.BitSize = GetKeyName(Oi, "BitSize");
                        tmp.DataType = GetKeyName(Oi, "DataType");
                        tmp.Name = PrendiNomeVar(GetKeyName(Oi, "Name"));
                        MyOutputs.AddVar(tmp, RangeVarMin, RangeVarMax);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the edited state into a copy of the source XML. Each kept Variable's Name is
        /// replaced by the current name found through its BitOffs. Each slave's DC ShiftTime is
        /// refreshed, and the master page config is appended before saving to PathXmlDest.
        /// </summary>
        private void ModifyXmlData(string PathXmlSource, string PathXmlDest)
        {
            var doc = new XmlDocument();

            doc.Load(PathXmlSource);
            var Nodes = doc.GetElementsByTagName("ProcessImage");
            var Indice = GetNameNode(Nodes, "ProcessImage");
            var Xi = Nodes[Indice].ChildNodes;
            if (Indice >= 0)
            {
                //Section Outputs
                Indice = GetNameNode(Xi, "Outputs");
                var Outputs = Xi[Indice].ChildNodes;
                {
                    if (Outputs.Count != 0)
                    {
                        for (var i = 0; i < Outputs.Count; i++)
                        {
                            if (Outputs[i].Name == "Variable")
                            {
                                var Oi = Outputs[i].ChildNodes;
                                var BitOffs = int.Parse(GetKeyName(Oi, "BitOffs"));
                                var BitSize = int.Parse(GetKeyName(Oi, "BitSize"));

                                int RangeVarMax;
                                int RangeVarMin;
                                GetRangeVarOutput(out RangeVarMax, out RangeVarMin);
                                // The same range filter as loading, so the same set of variables
                                // gets looked up.
                                if ((BitSize + BitOffs) <= RangeVarMax && (BitSize + BitOffs) >= RangeVarMin)
                                {
                                    Indice = GetNameNode(Oi, "Name");
                                    if (Indice != -1)
                                    {
                                        // Variables are matched by BitOffs, not by position, so
                                        // the lookup does not depend on the order of the XML
                                        // elements. A -1 result leaves the name unchanged.
                                        var k = MyOutputs.GetIndexByBitOffs(BitOffs);
                                        if (k != -1)
                                            Oi[Indice].InnerText = MyOutputs.Variables[k].Name;
                                    }
                                }
                            }
                        }
                    }
                }

                //Section Inputs
                Indice = GetNameNode(Xi, "Inputs");
                // The Outputs variable is reused here for the Inputs section; the range and lookup
                // switch to the input side.
                Outputs = Xi[Indice].ChildNodes;
                {
                    if (Outputs.Count != 0)
                    {
                        for (var i = 0; i < Outputs.Count; i++)
                        {
                            if (Outputs[i].Name == "Variable")
                            {
                                var Oi = Outputs[i].ChildNodes;
                                var BitOffs = int.Parse(GetKeyName(Oi, "BitOffs"));
                                var BitSize = int.Parse(GetKeyName(Oi, "BitSize"));

                                int RangeVarMax;
                                int RangeVarMin;
                                GetRangeVarInput(out RangeVarMax, out RangeVarMin);
                                if ((BitSize + BitOffs) <= RangeVarMax && (BitSize + BitOffs) >= RangeVarMin)
                                {
                                    Indice = GetNameNode(Oi, "Name");
                                    if (Indice != -1)
                                    {
                                        var k = MyInputs.GetIndexByBitOffs(BitOffs);
                                        if (k != -1)
                                            Oi[Indice].InnerText = MyInputs.Variables[k].Name;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //Update Slave
            Nodes = doc.GetElementsByTagName("Slave");

            if (Nodes.Count > 0)
            {
                // Slave element i is paired with MySlaves[i], which holds because LoadSectionSlave
                // created the collection in the same element order. Only the first ShiftTime
                // inside a DC element is rewritten.
                for (var i = 0; i < Nodes.Count; i++)
                {
                    var node = Nodes[i];

                    Indice = GetNameNode(node.ChildNodes, "DC");
                    if (Indice >= 0)
                    {
                        foreach (XmlNode sub in node.ChildNodes[Indice].ChildNodes)
                        {
                            if (string.Compare(sub.Name, "ShiftTime") == 0)
                            {
                                sub.InnerText = MySlaves[i].DC.ShiftTime;
                                break;
                            }
                        }
                    }
                }
            }

            // Master settings go in last, after all node edits.
            AddMasterConfig(doc);

            doc.Save(PathXmlDest);
        }

        protected void AddMasterConfig(XmlDocument doc)
        {
            // The master settings are written only into a document that has content and when the
            // master page holds a ELSAVIAEthercatMasterCfgData.
            if (doc == null)
                return;

            if (doc.FirstChild == null)
                return;

            // The as-cast yields null when the page holds data of another type, and then nothing
            // is written.
            var cfg = _masterPage.Data as ELSAVIAEthercatMasterCfgData;
            if (cfg != null)
                cfg.SaveToxml(doc);
        }

        /// <summary>
        /// Each child of Cyclic/Frame becomes one cyclic command. Every State child is added, while
        /// the other fields take the first matching child's text, or empty if none.
        /// </summary>
        private void LoadSectionCyclic(string PathXml)
        {
            MyCyclicC = new CyclicCs(this);
            var doc = new XmlDocument();
            doc.Load(PathXml);
            var Nodes = doc.GetElementsByTagName("Cyclic");
            var Indice = GetNameNode(Nodes, "Cyclic");
            var Xi = Nodes[Indice].ChildNodes;
            Indice = GetNameNode(Xi, "Frame");
            if (Indice == -1)
                return;

            var F = Xi[Indice].ChildNodes;
            if (F.Count == 0)
                return;

            for (var i = 0; i < F.Count; i++)
            {
                var Iii = F[i].ChildNodes;
                var tmp = new ELSAVIAEthercatCmdCyclic();

                for (var j = 0; j < Iii.Count; j++)
                {
                    if (Iii[j].Name == "State")
                        tmp.AddState(Iii[j].InnerText);
                }

                tmp.Addr = GetKeyName(Iii, "Addr");
                tmp.Ado = GetKeyName(Iii, "Ado");
                tmp.Adp = GetKeyName(Iii, "Adp");
                tmp.Cmd = GetKeyName(Iii, "Cmd");
                tmp.Cnt = GetKeyName(Iii, "Cnt");
                tmp.Comment = GetKeyName(Iii, "Comment");
                tmp.DataLength = GetKeyName(Iii, "DataLength");
                tmp.InputOffs = GetKeyName(Iii, "InputOffs");
                tmp.OutputOffs = GetKeyName(Iii, "OutputOffs");
                MyCyclicC.AddCyclicStru(tmp);
            }
        }

        /// <summary>
        /// Reads every Slave element in several passes (info, process data, mailbox, init commands,
        /// DC). Placeholders are created first so each pass can address MySlaves[i] by element
        /// position.
        /// </summary>
        private void LoadSectionSlave(string PathXml)
        {
            var doc = new XmlDocument();
            doc.Load(PathXml);
            var Nodes = doc.GetElementsByTagName("Slave");
            int IndexP;

            for (var i = 0; i < Nodes.Count; i++)
                MySlaves.Add(new SlaveCs(this));

            //INFO
            for (var i = 0; i < Nodes.Count; i++)
            {
                var X = Nodes[i].ChildNodes;
                var Indice = GetNameNode(X, "Info");
                if (Indice != -1)
                {
                    var Xi = X[Indice].ChildNodes;
                    var tmp = new ELSAVIAEthercatInfoSlave();
                    tmp.AutoIncAddr = GetKeyName(Xi, "AutoIncAddr");
                    tmp.Name = GetKeyName(Xi, "Name");
                    tmp.PhysAddr = GetKeyName(Xi, "PhysAddr");
                    tmp.Physics = GetKeyName(Xi, "Physics");
                    tmp.ProductCode = GetKeyName(Xi, "ProductCode");
                    tmp.RevisionNo = GetKeyName(Xi, "RevisionNo");
                    tmp.SerialNo = GetKeyName(Xi, "SerialNo");
                    tmp.VendorId = GetKeyName(Xi, "VendorId");
                    MySlaves[i].AddInfoSlave(tmp);
                }
            }

            //PROCESSDATA
            IndexP = 0;
            for (var i = 0; i < Nodes.Count; i++)
            {
                var X = Nodes[i].ChildNodes;
                var Indice = GetNameNode(X, "ProcessData");
                if (Indice != -1)
                {
                    var Xi = X[Indice].ChildNodes;
                    var tmp = new ELSAVIAEthercatProcessDataSlave();

                    Indice = GetNameNode(Xi, "Send");
                    if (Indice != -1)
                    {
                        var Xii = Xi[Indice].ChildNodes;
                        var st = GetKeyName(Xii, "BitStart");
                        var len = GetKeyName(Xii, "BitLength");
                        var SendData = new ELSAVIAEthercatSendReceive(st, len);
                        tmp.AddSend(SendData);
                    }

                    Indice = GetNameNode(Xi, "Recv");
                    if (Indice != -1)
                    {
                        var Xii = Xi[Indice].ChildNodes;

                        var st = GetKeyName(Xii, "BitStart");
                        var len = GetKeyName(Xii, "BitLength");

                        var RecvData = new ELSAVIAEthercatSendReceive(st, len);
                        tmp.AddReceive(RecvData);
                    }

                    // Send data becomes the slave's SendData and Recv becomes ReceiveData, which
                    // are the values the range scans read.
                    MySlaves[i].AddProcessData(tmp, IndexP++);
                }
            }

            //MAILBOX
            IndexP = 0;
            for (var i = 0; i < Nodes.Count; i++)
            {
                var X = Nodes[i].ChildNodes;
                var Indice = GetNameNode(X, "Mailbox");
                if (Indice != -1)
                {
                    var Xi = X[Indice].ChildNodes;
                    var tmp = new ELSAVIAEthercatMailBoxes();

                    Indice = GetNameNode(Xi, "Send");
                    if (Indice != -1)
                    {
                        var Xii = Xi[Indice].ChildNodes;
                        var st = GetKeyName(Xii, "Start");
                        var len = GetKeyName(Xii, "Length");
                        // A mailbox send entry has no PollTime, so "0" is passed in its place.
                        var SendData = new ELSAVIAEthercatSendReceiveMailBox(st, len, "0");
                        tmp.AddSend(SendData);
                    }

                    Indice = GetNameNode(Xi, "Recv");
                    if (Indice != -1)
                    {
                        var Xii = Xi[Indice].ChildNodes;

                        var st = GetKeyName(Xii, "Start");
                        var len = GetKeyName(Xii, "Length");
                        var pol = GetKeyName(Xii, "PollTime");

                        var RecvData = new ELSAVIAEthercatSendReceiveMailBox(st, len, pol);
                        tmp.AddReceive(RecvData);
                    }

                    tmp.Protocol = GetKeyName(Xi, "Protocol");
                    // Any protocol other than CoE, or empty, only triggers a warning. Loading
                    // continues, and CoE init commands are still read if present.
                    if ((tmp.Protocol != "CoE") && (tmp.Protocol != ""))
                        MessageBox.Show("Protocol not supported\n" + tmp.Protocol, "PxEtCatConfig", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    Indice = GetNameNode(Xi, "CoE");
                    if (Indice != -1)
                    {
                        var Xii = Xi[Indice].ChildNodes;
                        Indice = GetNameNode(Xii, "InitCmds");
                        if (Indice != -1)
                        {
                            var MasterInitCmd = Xii[Indice].ChildNodes;
                            for (var j = 0; j < MasterInitCmd.Count; j++)
                            {
                                var initcmds = MasterInitCmd[j].ChildNodes;
                                var InitCmd = new ELSAVIAEthercatInitCmdMailBox();

                                for (var k = 0; k < initcmds.Count; k++)
                                    if (initcmds[k].Name == "Transition")
                                        InitCmd.AddTransition(initcmds[k].InnerText);

                                // Mailbox init commands share the IndexInit sequence with the
                                // master and slave commands.
                                InitCmd.IndexInit = IndexInit++;
                                InitCmd.BeforeSlave = GetKeyName(initcmds, "BeforeSlave");
                                InitCmd.Requires = GetKeyName(initcmds, "Requires");
                                InitCmd.Ccs = GetKeyName(initcmds, "Ccs");
                                InitCmd.Cnt = GetKeyName(initcmds, "Cnt");
                                InitCmd.Comment = GetKeyName(initcmds, "Comment");
                                InitCmd.Data = GetKeyName(initcmds, "Data");
                                InitCmd.DataLength = GetKeyName(initcmds, "DataLength");
                                InitCmd.Index = GetKeyName(initcmds, "Index");
                                InitCmd.SubIndex = GetKeyName(initcmds, "SubIndex");
                                InitCmd.Timeout = GetKeyName(initcmds, "Timeout");

                                // A Validate element is read only when its inner text is
                                // non-empty. An empty Validate element leaves the validate fields
                                // unset.
                                if (GetKeyName(initcmds, "Validate") != string.Empty)
                                {
                                    var ValNode = GetNameNode(initcmds, "Validate");
                                    var valid = initcmds[ValNode].ChildNodes;
                                    InitCmd.ValidateData = GetKeyName(valid, "Data");
                                    InitCmd.ValidateDataMask = GetKeyName(valid, "DataMask");
                                    InitCmd.ValidateTimeOut = GetKeyName(valid, "Timeout");
                                }

                                tmp.AddInitCmd(InitCmd);
                            }
                        }
                    }
                    MySlaves[i].AddMailBox(tmp, IndexP++);
                }
            }

            //COMMANDS
            IndexP = 0;
            for (var i = 0; i < Nodes.Count; i++)
            {
                var X = Nodes[i].ChildNodes;
                var Indice = GetNameNode(X, "InitCmds");
                if (Indice != -1)
                {
                    // The section index is registered before its commands, and each command is
                    // added both to the slave (with section and position) and to tmpI, which is
                    // stored afterwards.
                    MySlaves[i].AddSectionInitCmds(IndexP);
                    var Xi = X[Indice].ChildNodes;
                    var tmpI = new ELSAVIAEthercatInitCmdSlave();

                    for (var j = 0; j < Xi.Count; j++)
                    {
                        var Xii = Xi[j].ChildNodes;
                        var tmp = new ELSAVIAEthercatInitCmd();

                        for (var k = 0; k < Xii.Count; k++)
                            if (Xii[k].Name == "Transition")
                                tmp.AddTransition(Xii[k].InnerText);

                        tmp.IndexInit = IndexInit++;
                        tmp.Ado = GetKeyName(Xii, "Ado");
                        tmp.Adp = GetKeyName(Xii, "Adp");
                        tmp.Addr = GetKeyName(Xii, "Addr");
                        tmp.Cmd = GetKeyName(Xii, "Cmd");
                        tmp.Cnt = GetKeyName(Xii, "Cnt");
                        tmp.Ccs = GetKeyName(Xii, "Ccs");
                        tmp.Comment = GetKeyName(Xii, "Comment");
                        tmp.Data = GetKeyName(Xii, "Data");
                        tmp.DataLength = GetKeyName(Xii, "DataLength");
                        tmp.Requires = GetKeyName(Xii, "Requires");
                        tmp.BeforeSlave = GetKeyName(Xii, "BeforeSlave");
                        tmp.Retries = GetKeyName(Xii, "Retries");

                        if (GetKeyName(Xii, "Validate") != string.Empty)
                        {
                            var ValNode = GetNameNode(Xii, "Validate");
                            var valid = Xii[ValNode].ChildNodes;
                            tmp.ValidateData = GetKeyName(valid, "Data");
                            tmp.ValidateDataMask = GetKeyName(valid, "DataMask");
                            tmp.ValidateTimeOut = GetKeyName(valid, "Timeout");
                        }

                        tmpI.InitCmdSlave.Add(tmp);
                        MySlaves[i].AddInitCmd(tmp, IndexP, j);
                    }

                    MySlaves[i].AddStruInitCmd(tmpI);
                    IndexP++;
                }
            }

            //DC
            Nodes = doc.GetElementsByTagName("Slave");

            for (var i = 0; i < Nodes.Count; i++)
            {
                var X = Nodes[i].ChildNodes;
                var Indice = GetNameNode(X, "DC");
                if (Indice != -1)
                {
                    var Xi = X[Indice].ChildNodes;
                    var tmp = new ELSAVIAEthercatDCSlave();
                    tmp.CycleTime0 = GetKeyName(Xi, "CycleTime0");
                    tmp.CycleTime1 = GetKeyName(Xi, "CycleTime1");
                    tmp.ReferenceClock = GetKeyName(Xi, "ReferenceClock");
                    tmp.ShiftTime = GetKeyName(Xi, "ShiftTime");
                    // DC data is stored using the element position i, not a separate counter.
                    MySlaves[i].AddDC(tmp, i);
                }
            }
        }

        /// <summary>
        /// Adds every child of Master/InitCmds to MyMaster. A missing or empty InitCmds element
        /// adds nothing.
        /// </summary>
        private void LoadSectionInitCmdMaster(string PathXml)
        {
            var doc = new XmlDocument();
            doc.Load(PathXml);
            var Nodes = doc.GetElementsByTagName("Master");
            var Indice = GetNameNode(Nodes, "Master");
            var Xi = Nodes[Indice].ChildNodes;
            Indice = GetNameNode(Xi, "InitCmds");
            if (Indice == -1)
                return;

            var MasterInitCmd = Xi[Indice].ChildNodes;
            if (MasterInitCmd.Count == 0)
                return;

            for (var i = 0; i < MasterInitCmd.Count; i++)
            {
                var Ii = MasterInitCmd[i].ChildNodes;
                var tmp = new ELSAVIAEthercatInitCmd();

                for (var j = 0; j < Ii.Count; j++)
                    if (Ii[j].Name == "Transition")
                        tmp.AddTransition(Ii[j].InnerText);

                tmp.IndexInit = IndexInit++;
                tmp.Ado = GetKeyName(Ii, "Ado");
                tmp.Adp = GetKeyName(Ii, "Adp");
                tmp.Addr = GetKeyName(Ii, "Addr");
                tmp.BeforeSlave = GetKeyName(Ii, "BeforeSlave");
                tmp.Cmd = GetKeyName(Ii, "Cmd");
                tmp.Cnt = GetKeyName(Ii, "Cnt");
                tmp.Ccs = GetKeyName(Ii, "Ccs");
                tmp.Comment = GetKeyName(Ii, "Comment");
                tmp.Data = GetKeyName(Ii, "Data");
                tmp.DataLength = GetKeyName(Ii, "DataLength");
                tmp.Requires = GetKeyName(Ii, "Requires");
                tmp.Retries = GetKeyName(Ii, "Retries");

                if (GetKeyName(Ii, "Validate") != string.Empty)
                {
                    var ValNode = GetNameNode(Ii, "Validate");
                    var valid = Ii[ValNode].ChildNodes;
                    tmp.ValidateData = GetKeyName(valid, "Data");
                    tmp.ValidateDataMask = GetKeyName(valid, "DataMask");
                    tmp.ValidateTimeOut = GetKeyName(valid, "Timeout");
                }

                MyMaster.AddInitCmd(tmp);
            }
        }

        /// <summary>
        /// Checks for Master, Master/Info and EtherType "a488". On any failure it shows an error,
        /// closes the top-level form and returns without creating MyMaster. Otherwise it builds
        /// MyMaster around cfg with the Info fields.
        /// </summary>
        private void LoadSectionInfoMaster(string PathXml, ELSAVIAEthercatMasterCfgData cfg)
        {
            var doc = new XmlDocument();
            doc.Load(PathXml);
            var Nodes = doc.GetElementsByTagName("Master");
            var Indice = GetNameNode(Nodes, "Master");
            if (Indice == -1)
            {
                MessageBox.Show("Master Section not found....\nImpossible to continue", "PxEtCatConfig", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ((Form)TopLevelControl).Close();
                return;
            }
            var Xi = Nodes[Indice].ChildNodes;
            Indice = GetNameNode(Xi, "Info");
            if (Indice == -1)
            {
                MessageBox.Show("Master-Info section not found....\nImpossible to continue.", "PxEtCatConfig", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ((Form)TopLevelControl).Close();
                return;
            }

            var Ii = Xi[Indice].ChildNodes;
            var Name = GetKeyName(Ii, "Name");
            var Destination = GetKeyName(Ii, "Destination");
            var Source = GetKeyName(Ii, "Source");
            var EtherType = GetKeyName(Ii, "EtherType");

            if (EtherType != "a488")
            {
                MessageBox.Show("Master-EtherType Section error\nImpossible to continue.", "PxEtCatConfig", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ((Form)TopLevelControl).Close();
                return;
            }

            MyMaster = new MasterCs(this, cfg);
            MyMaster.AddInfo(Destination, Source, EtherType, Name);
        }

        /// <summary>
        /// Returns the inner text of the first child with that exact name, or an empty string when
        /// none matches. A present but empty element and an absent one look the same.
        /// </summary>
        private string GetKeyName(XmlNodeList Nodes, string Key)
        {
            for (var i = 0; i < Nodes.Count; i++)
                if (Nodes[i].Name == Key)
                    return Nodes[i].InnerText;

            return string.Empty;
        }

        private void ActualConfig_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }

        /// <summary>
        /// Cuts at the last dot. The loop stops before index 0, so a leading dot is never removed.
        /// Example: "cfg.v1.xml" becomes "cfg.v1", and ".xml" stays ".xml".
        /// </summary>
        public string RemoveExtension(string Path)
        {
            int i;
            for (i = Path.Length - 1; i > 0; i--)
            {
                if (Path[i] == '.')
                {
                    Path = Path.Remove(i);
                    return Path;
                }
            }
            return Path;
        }

        /// <summary>
        /// Stops at the first problem and shows it with 1-based positions. Outputs are checked for
        /// empty names, repeats among earlier outputs and any clash with an input. Inputs are then
        /// checked for empty names and repeats, since input–output clashes were already found.
        /// Example: outputs "A","A" report output 2 duplicated with output 1.
        /// </summary>
        private bool TestVar()
        {
            IList<string> InputName = new List<string>();
            IList<string> OutputName = new List<string>();

            for (var i = 0; i < MyOutputs.Variables.Count; i++)
            {
                if (MyOutputs.Variables[i].Name == "")
                {
                    MessageBox.Show("The Output Variable [" + (i + 1) + "] do not has a correct name..", "PxEtCatConfig", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                for (var j = 0; j < OutputName.Count; j++)
                {
                    if (OutputName[j] == MyOutputs.Variables[i].Name)
                    {
                        MessageBox.Show("The Output Variable [" + (i + 1) + "]\nHas the Name (" + OutputName[j] + ") Duplicated with Output N." + (j + 1), "PxEtCatConfig", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }

                for (var j = 0; j < MyInputs.Variables.Count; j++)
                {
                    if (MyInputs.Variables[j].Name == MyOutputs.Variables[i].Name)
                    {
                        MessageBox.Show("The Output Variable [" + (i + 1) + "]\nHas the Name (" + MyOutputs.Variables[i].Name + ") Duplicated with Input N." + (j + 1), "PxEtCatConfig", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }

                OutputName.Add(MyOutputs.Variables[i].Name);
            }
            for (var i = 0; i < MyInputs.Variables.Count; i++)
            {
                if (MyInputs.Variables[i].Name == "")
                {
                    MessageBox.Show("The Input Variable [" + (i + 1) + "] do not has a correct name..", "PxEtCatConfig", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                for (var j = 0; j < InputName.Count; j++)
                {
                    if (InputName[j] == MyInputs.Variables[i].Name)
                    {
                        MessageBox.Show("The Input Variable [" + (i + 1) + "]\nHas the Name  (" + InputName[j] + ")  Duplicated with Input N." + (j + 1), "PxEtCatConfig", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }

                InputName.Add(MyInputs.Variables[i].Name);
            }
            return true;
        }

        /// <summary>
        /// Saves only with a loaded tree and valid names. It first applies the open page's edits,
        /// asks for an XML path if none is known, and writes the PxE text before the XML. CfgSave
        /// is set only if both writes succeed.
        /// </summary>
        public void InternalSaveCfg()
        {
            if (pxPager.CurrentPage != null)
                pxPager.CurrentPage.ApplyChanges();

            // Nothing is loaded yet, so it returns without any message.
            if (ActualConfig.Nodes.Count == 0)
                return;

            if (!TestVar())
                return;

            if (string.IsNullOrEmpty(SourceFile))
            {
                SaveFile.Filter = "File XML (*.xml)|*.xml";
                SaveFile.Title = "Save the XML configuration";
                if (SaveFile.ShowDialog() != DialogResult.OK)
                    return;
                SourceFile = SaveFile.FileName;
            }
            // Without a PxE path (the program started on its own), the PxE file goes beside the XML.
            if (string.IsNullOrEmpty(PxeFile))
                PxeFile = RemoveExtension(SourceFile) + ".pxe";

            try
            {
                // Runs before generation so the cycle time written into slave init commands and DC
                // data is current.
                UpdateTAU();

                var pSalves = new EcSlaves();
                pSalves.GeneraSlave(MySlaves);

                // Commands are emitted in a fixed order: master init commands, then each slave's
                // mailbox commands by slave index, then each slave's init command lists.
                var pMasterInitCmd = new ECInitCmd();
                pMasterInitCmd.GeneraCmd(MyMaster.InitCmds);

                for (var i = 0; i < MySlaves.Count; i++)
                    pMasterInitCmd.GeneraCmdMailBox(MySlaves[i].MailBox.InitCmd, i);

                for (var i = 0; i < MySlaves.Count; i++)
                    for (var j = 0; j < MySlaves[i].InitCmds.Count; j++)
                        pMasterInitCmd.GeneraCmd(MySlaves[i].InitCmds[j].InitCmdSlave);

                pMasterInitCmd.GeneraFileInit();

                var ioVar = new IoVar(MyInputs, MyOutputs, Provider);
                var res = string.Empty;
                var task = string.Empty;
                var initTask = string.Empty;

                int RangeOutputMax;
                int RangeOutputMin;

                int RangeInputMax;
                int RangeInputMin;

                GetRangeVarOutput(out RangeOutputMax, out RangeOutputMin);
                GetRangeVarInput(out RangeInputMin, out RangeInputMax);

                int rmin;
                if (RangeOutputMin < RangeInputMax)
                    rmin = RangeOutputMin;
                else
                    rmin = RangeInputMax;

                int rmax;
                if (RangeOutputMax > RangeInputMin)
                    rmax = RangeOutputMax;
                else
                    rmax = RangeInputMin;

                // Number of input bytes after the first offset, or 0 when there are none. The
                // inverted layout below mirrors positions within this count.
                int CountInput;
                if (MyInputs.Dimension <= 0)
                    CountInput = 0;
                else
                    CountInput = MyInputs.Dimension - MyInputs.OffsFirst;

                int CountOutput;
                if (MyOutputs.Dimension <= 0)
                    CountOutput = 0;
                else
                    CountOutput = MyOutputs.Dimension - MyOutputs.OffsFirst;

                //CyclicCs

                for (var i = 0; i < MyCyclicC.Cyclic.Count; i++)
                {
                    // The byte offset from the cyclic command is shifted by 10 and made relative
                    // to StartOffsetInput. It is then converted to bits for the range check.
                    // Example: InputOffs 4 gives byte 14 and bit 112.
                    var Off = int.Parse(MyCyclicC.Cyclic[i].InputOffs) + 10;

                    var PointInput = Off - StartOffsetInput;
                    Off *= 8;

                    // The data length is checked in bits against the same bounds as the offsets.
                    var lenDataBit = int.Parse(MyCyclicC.Cyclic[i].DataLength) * 8;

                    if (Off >= rmin && (Off + lenDataBit) <= rmax)
                    {
                        Off = int.Parse(MyCyclicC.Cyclic[i].OutputOffs) + 10;

                        var PointOutput = Off - StartOffsetOutput;
                        Off *= 8;

                        if (Off >= rmin && (Off + lenDataBit) <= rmax)
                        {
                            int TempOut;
                            int TempInput;

                            // The inverted layout counts from the far end: Count − point − length.
                            // Example: CountInput 20, PointInput 4, DataLength 2 give 14.
                            if (Provider != null && Provider.InvertVariableList)
                            {
                                TempOut = CountOutput - PointOutput - int.Parse(MyCyclicC.Cyclic[i].DataLength);
                                TempInput = CountInput - PointInput - int.Parse(MyCyclicC.Cyclic[i].DataLength);
                            }
                            else
                            {
                                TempOut = PointOutput;
                                TempInput = PointInput;
                            }

                            if (CountInput == 0)
                                TempInput = 0;
                            if (CountOutput == 0)
                                TempOut = 0;

                            // A negative position adds that many input entries to ioVar, numbered
                            // 0 to p−1.
                            if (TempInput < 0)
                            {
                                var p = Math.Abs(TempInput);
                                for (var m = 0; m < p; m++)
                                    ioVar._AddInput(m);
                            }

                            if (TempOut < 0)
                            {
                                var pp = Math.Abs(TempOut);
                                for (var m = 0; m < pp; m++)
                                    ioVar._AddOut(m);
                            }

                            // Each accepted cyclic command appends one ec_process_data line with
                            // its command, address, data length, the two pointer-plus-offset
                            // expressions and its count.
                            task += "\r\nec_process_data(";
                            task += MyCyclicC.Cyclic[i].Cmd + ",";
                            task += MyCyclicC.Cyclic[i].Addr + ",";
                            task += MyCyclicC.Cyclic[i].DataLength + ",";
                            task += ioVar.PuntOut + "+" + TempInput + ",";
                            task += ioVar.PuntInput + "+" + TempOut + ",";
                            task += MyCyclicC.Cyclic[i].Cnt + ")";
                        }
                    }
                }

                // With no accepted cyclic command, the exception lands in the catch below, so no
                // PxE or XML file is written.
                if (task == "")
                    throw new Exception("Section Cyclic NO CODE FOUND.");

                //MASTER

                if (MyMaster.Config != null)
                {
                    // The init task block is emitted only when at least one master option departs
                    // from its default: custom repetitions or manual DC sync.
                    if (!MyMaster.Config.UseDefaultRepetitionsData
                        || !MyMaster.Config.AutoDCSync)
                    {
                        //apertura section
                        initTask += "\r\n#CODE INIT TASK#";

                        if (!MyMaster.Config.UseDefaultRepetitionsData)
                        {
                            initTask += "\r\nsystem_utility(201,";
                            initTask += (!MyMaster.Config.PDBeforeSafeOp ? "0," : "1,");
                            initTask += MyMaster.Config.NumRepetitions + ",";
                            initTask += MyMaster.Config.RepetitionTime + ")";
                        }

                        if (!MyMaster.Config.AutoDCSync)
                        {
                            //byte del command
                            var flag = 0;
                            // Bit 0 is DC sync enabled and bit 1 is autoset DC time. Both set
                            // gives 3.
                            if (MyMaster.Config.DCSyncEnabled)
                                flag |= 0x01;

                            if (MyMaster.Config.AutosetDCTime)
                                flag |= 0x02;

                            initTask += "\r\nsystem_utility(202,";
                            initTask += flag + ",";
                            initTask += "TAUMICRO*" + MyMaster.Config.ShiftTime + "*1000,";
                            initTask += "0)";
                        }

                        //chiusura section
                        initTask += "\r\n#END CODE INIT TASK#";
                    }
                }

                //section ethercat
                res = pSalves.GetCfg + pMasterInitCmd.GetCfg;

                //section input
                res += "#VAR_INPUT#\r\n";
                for (var i = 0; i < ioVar.GetVarInput.Count; i++)
                    res += ioVar.GetVarInput[i] + "\r\n";
                res += "#ENDVAR_INPUT#\r\n";

                //section output
                res += "#VAR_OUTPUT#\r\n";
                for (var i = 0; i < ioVar.GetVarOut.Count; i++)
                    res += ioVar.GetVarOut[i] + "\r\n";
                res += "#ENDVAR_OUTPUT#\r\n";

                //section dimension
                res += "#DIMENSION#\r\n";
                res += (MyInputs.Dimension + MyOutputs.Dimension) + "\r\n";
                res += "#END_DIMENSION#\r\n";

                res += "#CODE#" + task + "\r\n" + "#ENDCODE#";
                if (!string.IsNullOrEmpty(initTask))
                    res += initTask;

                res += "\r\n";

                // The PxE is written before the XML, so a failure in ModifyXmlData can leave a new
                // PxE beside an old XML, with CfgSave unchanged.
                System.IO.File.WriteAllText(PxeFile, res);

                //write xml file
                ModifyXmlData(_settings.LastPathXml, SourceFile);

                if (ShowSaveMessage)
                    MessageBox.Show("Configuration Saved\nFile PxE : " + PxeFile + "\nFile Xml : " + SourceFile, "PxEtCatConfig", MessageBoxButtons.OK, MessageBoxIcon.Information);

                CfgSave = true;
            }
            catch (Exception t1)
            {
                MessageBox.Show("ERROR FOUND:\n" + t1.Message + "\n\n" + t1.StackTrace, "PxEtCatConfig", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns false when the user answers No. It asks if edits are unsaved, or if the data
        /// counts as saved but no PxE file exists at PxeFile. The two conditions exclude each
        /// other, so the user gets at most one question.
        /// </summary>
        public bool RequestClosing()
        {
            var fl = true;
            if (!CfgSave)
                if (MessageBox.Show("Configuration not saved..\nDo you want exit from application???", "PxEtCatConfig", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    fl = false;

            if ((CfgSave == true && (!System.IO.File.Exists(PxeFile))))
                if (MessageBox.Show("Configuration not saved..\nDo you want exit from application???", "PxEtCatConfig", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    fl = false;
            return fl;
        }

        #region perNodi

        #region NodeDeclaration

        /// <summary>
        /// Flushes the page edits into the model before the selection changes and the page gets new
        /// data.
        /// </summary>
        private void ActualConfig_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (prevNode != null)
                UpdateNodeData(prevNode);
        }

        /// <summary>
        /// Picks the editor page by the type of the node's Tag. A node without a Tag falls back to
        /// its parent's Tag, and prevNode then points at the parent. If no Tag is found the null
        /// page is shown. A Tag of any other type leaves the current page as it was.
        /// </summary>
        private void ActualConfig_AfterSelect(object sender, TreeViewEventArgs e)
        {
            prevNode = null;
            if (e.Node == null)
            {
                pxPager.CurrentPage = _nullPage;
                return;
            }

            prevNode = e.Node;
            var aux = e.Node.Tag;
            if (aux == null)
            {
                if (e.Node.Parent == null)
                {
                    pxPager.CurrentPage = _nullPage;
                    return;
                }
                aux = e.Node.Parent.Tag;
                prevNode = e.Node.Parent;
            }

            if (aux == null)
            {
                pxPager.CurrentPage = _nullPage;
                prevNode = null;
                return;
            }

            if (aux is ELSAVIAEthercatVariable)
            {
                _varPage.Data = aux;
                pxPager.CurrentPage = _varPage;
                return;
            }

            if (aux is ELSAVIAEthercatDCSlave)
            {
                _dcPage.Data = aux;
                pxPager.CurrentPage = _dcPage;
                return;
            }

            if (aux is ELSAVIAEthercatMasterCfgData)
            {
                _masterPage.Data = aux;
                pxPager.CurrentPage = _masterPage;
                return;
            }

            if (aux is ELSAVIAEthercatInitCmd)
            {
                _initCmdPage.Data = aux;
                pxPager.CurrentPage = _initCmdPage;
                return;
            }
        }

        #endregion

        /// <summary>
        /// Index of the first child with that exact name, or -1 if none.
        /// </summary>
        private int GetNameNode(XmlNodeList Nodes, string Field)
        {
            for (var i = 0; i < Nodes.Count; i++)
                if (Nodes[i].Name == Field)
                    return i;

            return -1;
        }

        /// <summary>
        /// A leaf node is resolved to its parent, whose Tag carries the data. Variables are updated
        /// in the list that contains them (inputs if present, otherwise outputs). DC data is
        /// updated on the slave that holds the same object. Either case marks the configuration
        /// unsaved even if nothing changed. Other tags only get the page edits applied.
        /// </summary>
        private void UpdateNodeData(TreeNode tn)
        {
            if (pxPager.CurrentPage != null)
                pxPager.CurrentPage.ApplyChanges();

            var SourceNode = tn;
            if (tn.Nodes.Count <= 0)
                SourceNode = tn.Parent;

            if (SourceNode == null)
                return;

            if (SourceNode.Tag is ELSAVIAEthercatVariable)
            {
                var tmp = SourceNode.Tag as ELSAVIAEthercatVariable;
                if (MyInputs.Variables.Contains(tmp))
                    MyInputs.UpdateNodeData(SourceNode);
                else
                    MyOutputs.UpdateNodeData(SourceNode);

                CfgSave = false;
                return;
            }

            if (SourceNode.Tag is ELSAVIAEthercatDCSlave)
            {
                var tmp = SourceNode.Tag as ELSAVIAEthercatDCSlave;
                foreach (SlaveCs s in MySlaves)
                {
                    if (s.DC == tmp)
                    {
                        s.UpdateDCNode(SourceNode);
                        break;
                    }
                }

                CfgSave = false;
                return;
            }
        }

        #endregion

        /// <summary>
        /// Copies the master TAU into the slaves. For each slave, the first init command with Cmd
        /// "5" and Ado "2464" gets the hex cycle value as Data, and the DC CycleTime0 gets the
        /// decimal value. A TAU of zero or less changes nothing. Example: TAU 0.5 gives 500000.
        /// </summary>
        private void UpdateTAU()
        {
            if (MyMaster.Config.TAU <= 0)
                return;

            var cycle_val = (int)(MyMaster.Config.TAU * 1000000);
            var cycleValString = cycle_val.ToString();
            var hexCycle = ValueConverter.Int64ToHexString(cycle_val);

            if (MySlaves.Count > 0)
            {
                foreach (SlaveCs slave in MySlaves)
                {
                    if (slave.InitCmds.Count > 0)
                    {
                        var found = false;
                        foreach (ELSAVIAEthercatInitCmdSlave inittList in slave.InitCmds)
                        {
                            foreach (ELSAVIAEthercatInitCmd cmd in inittList.InitCmdSlave)
                            {
                                // Only the first matching command per slave is changed. The found
                                // flag ends the search over that slave's lists as well.
                                if (cmd.Cmd == "5" && cmd.Ado == "2464")
                                {
                                    cmd.Data = hexCycle;
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                                break;
                        }
                    }

                    if (slave.DC != null)
                    {
                        slave.DC.CycleTime0 = cycleValString;
                    }
                }
            }
        }
    }
}
