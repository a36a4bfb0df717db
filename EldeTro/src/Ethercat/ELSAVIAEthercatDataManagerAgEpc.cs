/*
 * Loads an EtherCAT network configuration from an XML file into the inherited Master, Slaves,
 * Cyclic, Inputs and Outputs state, writes edited variable names, DC shift times and master
 * settings back into that XML, and turns the loaded state into a text .pxe file. LoadFile must run
 * first. It resets that state and calls the private section loaders in a fixed order, and each
 * loader reopens the file on its own. The slave loader has to come before the IO loaders, because
 * GetRangeVarInput and GetRangeVarOutput derive the allowed bit windows from the slaves' process
 * data. SaveFile reads the file remembered in Filename and writes to the path it is given.
 * GeneratePxeFile refreshes TAU-derived values through UpdateTAU, builds the text from the slave,
 * init command and IO helpers plus ec_process_data lines for the cyclic frames that fit the bit
 * window, writes it, then saves the source XML again.
 */
using System;
using System.IO;
using System.Xml;
using EldeTro;
using EldeTro.Utils;

namespace EldeTro.Ethercat
{
	/// <summary>
	/// Each load replaces the inherited state it fills, and the private loaders and range helpers
	/// read that state, so one instance holds one configuration at a time.
	/// </summary>
	public class ELSAVIAEthercatDataManagerAgEpc : ELSAVIAEthercatDataManager
	{
        /// <summary>
        /// Smallest byte offset (BitOffs / 8, integer division) among the Input Variable nodes of
        /// the last load, counting variables that the range filter rejects. It is reset to
        /// Int32.MaxValue only when the Inputs list has children, so an empty list keeps the value
        /// from an earlier load.
        /// </summary>
        int StartOffsetInput;
        /// <summary>
        /// Same as StartOffsetInput, for the Outputs list of the process image.
        /// </summary>
        int StartOffsetOutput;
        /// <summary>
        /// Running number given to each init command as IndexInit, shared by master, CoE mailbox
        /// and slave init commands so the numbers keep rising across sections. For example, two
        /// master commands take 1 and 2 and the first mailbox command takes 3. LoadFile resets it
        /// to 1.
        /// </summary>
        int IndexInit=1;

        public ELSAVIAEthercatDataManagerAgEpc() { }

        /// <summary>
        /// Load Source Configuration File (*.xml), all infomation in the file will load in
        /// this class.
        /// </summary>
        /// <param name="filename">Source Configuration File (*.xml)</param>
        /// <returns>true: Load is OK. false: Load Error!</returns>
        public override bool LoadFile(string filename)
        {
            // Filename is cleared first, so an empty path or an exception leaves it empty and
            // SaveFile refuses to run afterwards.
            LastError = "";
            Filename = string.Empty;

            // A null or empty path fails before any configuration object is replaced, so the
            // previous configuration stays in memory even though Filename is already cleared.
            if (string.IsNullOrEmpty(filename))
            {
                LastError = "@_Il file non esiste o risulta corrotto";
                return false;
            }
            // Every piece of state gets a fresh object before parsing. The section loaders later
            // replace Master, Cyclic, Inputs and Outputs with their own instances, but these
            // assignments keep objects from a previous file from surviving when parsing throws
            // midway.
            IndexInit = 1;
            Master = new ELSAVIAEthercatMaster();
            Slaves.Clear();
            Cyclic = new ELSAVIAEthercatCyclic();
            Inputs = new ELSAVIAEthercatIO();
            Outputs = new ELSAVIAEthercatIO();

            bool ret = true;
            // Static reset on ELSAVIAEthercatIO, done before any IO object of this load is filled.
            ELSAVIAEthercatIO.ResetMemory();
            try
            {
                // This document is parsed only for the master config data; each section loader
                // below opens the file again by itself.
                XmlDocument doc = new XmlDocument();
                doc.Load(filename);
                ELSAVIAEthercatMasterCfgData cfg = new ELSAVIAEthercatMasterCfgData();
                cfg.LoadFromXml(doc);
                // Order matters here: LoadSectionSlave fills Slaves, and their process data sets
                // the bit windows that LoadSectionInputs and LoadSectionOutputs use to filter
                // variables. A false from any of the first four loaders makes the result false,
                // but loading continues; the IO loaders report nothing.
                if (!LoadSectionInfoMaster(filename, cfg)) ret = false;
                if (!LoadSectionInitCmdMaster(filename)) ret = false;
                if (!LoadSectionSlave(filename)) ret = false;
                if (!LoadSectionCyclic(filename)) ret = false;
                LoadSectionInputs(filename);
                LoadSectionOutputs(filename);

                // DataID is one counter shared by both AllineateMemory calls through ref, so the
                // second call continues the numbering of the first. The side with the larger
                // Dimension is aligned first. For example, Inputs 12 and Outputs 8 aligns Inputs
                // first, and equal sizes align Outputs first.
                int DataID = 0;

                //Allineo memoria Input ed Output
                if (Inputs.Dimension > Outputs.Dimension)
                {
                    Inputs.AllineateMemory("_Temp_Input_var_", ref DataID);
                    Outputs.AllineateMemory("_Temp_Output_var_",ref DataID);
                }
                else
                {
                    Outputs.AllineateMemory("_Temp_Output_var_", ref DataID);
                    Inputs.AllineateMemory("_Temp_Input_var_",ref DataID);
                }
                //Calcolo TAU
                Master.Config.TAU = Provider.TAU;

                // Filename is stored even when ret is false, so a partly loaded file can still be
                // saved; only an exception or an empty path leaves it empty.
                Filename = filename;
                return ret;
            }
            catch (Exception e)
            {
                // Any XML, file or parse error ends the load with the exception message, and state
                // already replaced stays partly filled.
                LastError = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Update the Filename (Source File Configuration (*.xml) with all information inside this class.
        /// </summary>
        /// <param name="filename">Source Configuration File (*.xml)</param>
        /// <returns>true: save is OK. false: save Error!</returns>
        public override bool SaveFile(string filename)
        {
            // The source document is the file remembered in Filename, not the parameter; the
            // parameter is only where the result is written. Without an earlier LoadFile or
            // SaveFile that set Filename, nothing is written.
            if (string.IsNullOrEmpty(Filename))
            {
                LastError = "@_Nome del file caricato non valido";
                return false;
            }
            if (!File.Exists(Filename))
            {
                LastError = "@_Il file è corrotto o inesistente";
                return false;
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(Filename);
            
            //Salvo le variabili di Input e Output
            XmlNodeList NodeList = doc.GetElementsByTagName("ProcessImage");
            // GetNameNode gives the index of the named node, or -1 when there is none, as the
            // checks in this class rely on.
            int NodeNum = ELSAVIAEthercatUtilities.GetNameNode(NodeList, "ProcessImage");

            if (NodeNum >= 0)
            {
                XmlNodeList ImageNodeList = NodeList[NodeNum].ChildNodes;
                NodeNum = ELSAVIAEthercatUtilities.GetNameNode(ImageNodeList, "Outputs");
                XmlNodeList NodeOut = ImageNodeList[NodeNum].ChildNodes;

                if (NodeOut.Count != 0)
                {
                    int j,Start,End;
                    // Only Variable children are handled; other children of Outputs, such as
                    // ByteSize, are passed over.
                    for (j = 0; j < NodeOut.Count; j++)
                    {
                        int I;
                        if (NodeOut[j].Name == "Variable")
                        {
                            XmlNodeList VariableNodeList = NodeOut[j].ChildNodes;
                            // int.Parse throws on an absent or non-numeric value, and SaveFile has
                            // no catch, so the exception reaches the caller.
                            int BitOffs = int.Parse(ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "BitOffs"));
                            int BitSize = int.Parse(ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "BitSize"));
                            // Start receives the end of the send bit window and End its beginning.
                            // The test keeps variables whose BitOffs + BitSize lies inside the
                            // window, the same filter LoadSectionOutputs used when loading them.
                            // For example, window 0..64 with BitOffs 48 and BitSize 16 gives 64,
                            // which passes.
                            GetRangeVarOutput(out Start,out End);
                            if ((BitSize + BitOffs <= Start) && ((BitSize + BitOffs) >= End))
                            {
                                NodeNum = ELSAVIAEthercatUtilities.GetNameNode(VariableNodeList, "Name");
                                if (NodeNum != -1)
                                {
                                    // The variable is matched by its BitOffs. A result of -1 means
                                    // Outputs doesn't hold it and the XML name stays as it is;
                                    // otherwise the name currently in memory replaces the Name
                                    // text.
                                    I = Outputs.GetIndexByBitOffs(BitOffs);
                                    if(I!= -1)
                                        VariableNodeList[NodeNum].InnerText = Outputs.Variables[I].Name;
                                }
                            }
                        }
                    }
                }
                // Inputs are written back in the same way, filtered by the slaves' receive window
                // instead.
                NodeNum = ELSAVIAEthercatUtilities.GetNameNode(ImageNodeList, "Inputs");

                NodeOut = ImageNodeList[NodeNum].ChildNodes;
                if (NodeOut.Count != 0)
                {
                    int k,Start, End;
                    for (k = 0; k < NodeOut.Count; k++)
                    {
                        int i;
                        if (NodeOut[k].Name == "Variable")
                        {
                            XmlNodeList VariableNodeList = NodeOut[k].ChildNodes;
                            int BitOffs = int.Parse(ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "BitOffs"));
                            int BitSize = int.Parse(ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "BitSize"));
                            GetRangeVarInput(out Start, out End);
                            if ((BitSize + BitOffs <= Start) && ((BitSize + BitOffs) >= End))
                            {
                                NodeNum = ELSAVIAEthercatUtilities.GetNameNode(VariableNodeList, "Name");
                                if (NodeNum != -1)
                                {
                                    i = Inputs.GetIndexByBitOffs(BitOffs);
                                    if (i != -1)
                                        VariableNodeList[NodeNum].InnerText = Inputs.Variables[i].Name;
                                }
                            }
                        }
                    }
                }
            }

            //Salvo i Valori di ShiftTime
            NodeList = doc.GetElementsByTagName("Slave");
            // Slave elements are paired with Slaves by position. This holds because
            // LoadSectionSlave created one entry per Slave element in document order. Only the
            // first ShiftTime under each DC node gets the in-memory value.
            if (NodeList.Count > 0)
            {
                for (int i = 0; i < NodeList.Count; i++)
                {
                    XmlNode node = NodeList[i];
                    NodeNum = ELSAVIAEthercatUtilities.GetNameNode(node.ChildNodes, "DC");
                    if (NodeNum >= 0)
                    {
                        foreach (XmlNode n in node.ChildNodes[NodeNum].ChildNodes)
                        {
                            if (string.Compare(n.Name, "ShiftTime") == 0)
                            {
                                n.InnerText = Slaves[i].DC.ShiftTime;
                                break;
                            }
                        }
                    }
                }
            }
            
            //Salvo cio che viene nel Provider
            Provider.AddMasterConfig(doc, Master.Config);
            // The document is saved to the parameter path, and Filename then points at it, so the
            // next SaveFile or GeneratePxeFile reads this new file as its source.
            doc.Save(filename);
            Filename = filename;
            return true;
        }

        /// <summary>
        /// Generate a ".pxe" file from existing configuration that will be used by PxPAC to load the configuration
        /// through App in Runtime.
        /// </summary>
        /// <param name="filename">Destination file (*.pxe), 
        /// (it can be equal both "Source file" used in the load and the save operation.)</param>
        public override bool GeneratePxeFile(string filename)
        {
            // All steps, including the closing SaveFile, run inside one try, so any exception
            // returns false with LastError set.
            try
            {
                // Static counter on ELSAVIAEthercatIO reset to zero before any IO text of this
                // generation is built.
                ELSAVIAEthercatIO.CountFittVar = 0;
                // UpdateTAU runs first so that the slave init command data and DC CycleTime0 used
                // below carry the current TAU.
                UpdateTAU();

                string s = "";
                string t = "";

                EcSlaves slaves = new EcSlaves();
                slaves.GeneraSlave(Slaves);

                ECInitCmd InitCmd = new ECInitCmd();
                // Init commands reach the generator in this order: master commands, then each
                // slave's mailbox commands with the slave index, then every slave's own init
                // command groups.
                InitCmd.GeneraCmd(Master.InitCmds);
                for (int i = 0; i < Slaves.Count; i++)
                {
                    InitCmd.GeneraCmdMailBox(Slaves[i].MailBox.InitCmd, i);
                }
                for (int i = 0; i < Slaves.Count; i++)
                {
                    for (int j = 0; j < Slaves[i].InitCmds.Count; j++)
                    {
                        InitCmd.GeneraCmd(Slaves[i].InitCmds[j].InitCmdSlave);
                    }
                }
                InitCmd.GeneraFileInit();

                // IoVar supplies the variable lines read later through GetVarInput and GetVarOut,
                // and the PuntOut and PuntInput texts used in each cyclic call.
                IoVar g = new IoVar(Inputs, Outputs,Provider.InvertVariableList);

                string code = "";

                int StartRangeOut, EndRangeOut;
                int StartRangeInp, EndRangeInp;

                // Each GetRange call returns (max, min), so EndRangeOut and EndRangeInp hold the
                // start of each window.
                GetRangeVarOutput(out StartRangeOut, out EndRangeOut);
                GetRangeVarInput(out StartRangeInp, out EndRangeInp);

                int StartRange;
                int EndRange;

                // StartRange takes the lower window start and EndRange the higher window end,
                // which gives one bit window spanning both send and receive data. For example,
                // send 0..64 and receive 64..96 give 0..96.
                if (EndRangeOut < EndRangeInp)
                    StartRange = EndRangeOut;
                else
                    StartRange = EndRangeInp;

                if (StartRangeOut > StartRangeInp)
                    EndRange = StartRangeOut;
                else
                    EndRange = StartRangeInp;

                int OffsetIn;
                int OffsetOut;

                if (Inputs.Dimension <= 0) 
                    OffsetOut = 0;
                else 
                    OffsetOut = (Inputs.Dimension - Inputs.OffsFirst); //Elimino il ritardo
                
                if (Outputs.Dimension <= 0) 
                    OffsetIn = 0;
                else
                    OffsetIn = (Outputs.Dimension - Outputs.OffsFirst);//Elimino il ritardo                
                
                // A frame is emitted only when both its input and output areas fit the window.
                // Each offset has 10 added and is then multiplied by 8 into bits, and DataLength
                // times 8 is the length in bits. For example, InputOffs 16 and DataLength 4 give
                // 208..240, which is kept only if StartRange <= 208 and 240 <= EndRange.
                for (int i = 0; i < Cyclic.Count; i++)
                {
                    int Start=int.Parse(Cyclic[i].InputOffs)+10;
                    Start = Start * 8;
                    int End=int.Parse(Cyclic[i].DataLength)*8;
                    if ((Start >= StartRange) && (((Start + End) <= EndRange)))
                    {
                        // The same bit length, from DataLength, is checked against the output
                        // offset.
                        Start = int.Parse(Cyclic[i].OutputOffs) + 10;
                        Start = Start * 8;
                        if ((Start >= StartRange) && (((Start + End) <= EndRange)))
                        {
                            int DeltaOut = 0;
                            int DeltaInput = 0;

                            if (OffsetOut == 0) DeltaInput = 0;
                            if (OffsetIn == 0) DeltaOut = 0;

                            if (DeltaInput < 0)
                            {
                                int Delta = Math.Abs(DeltaInput);
                                for (int k = 0; k < Delta; k++)
                                {
                                    g._AddInput(k);
                                }
                            }
                            if (DeltaOut < 0)
                            {
                                int Delta = Math.Abs(DeltaOut);
                                for (int k = 0; k < Delta; k++)
                                {
                                    g._AddOut(k);
                                }
                            }

                            // Each kept frame adds one line,
                            // ec_process_data(Cmd,Addr,DataLength,PuntOut+N,PuntInput+N,Cnt), with
                            // the field values copied as text from the Cyclic entry.
                            code += "\r\nec_process_data(";
                            code = code + Cyclic[i].Cmd + ",";
                            code = code + Cyclic[i].Addr + ",";
                            code = code + Cyclic[i].DataLength + ",";
                            code = code + g.PuntOut + "+" + DeltaInput.ToString() + ",";
                            code = code + g.PuntInput + "+" + DeltaOut.ToString() + ",";
                            code = code + Cyclic[i].Cnt + ")";
                        }
                    }
                }


                // When no frame fits, generation stops here through the catch below, before any
                // file is written.
                if (code == "")
                    throw new Exception("Section Cyclic NO CODE FOUND.");

                //CodeInit
                if (Master.Config != null)
                {
                    // The init task block appears only when default repetitions or automatic DC
                    // sync is switched off, and it holds one system_utility call for each such
                    // setting.
                    if ((!Master.Config.UseDefaultRepetitionsData) || (!Master.Config.AutoDCSync))
                    {
                        t += "\r\n#CODE INIT TASK#";
                        if (!Master.Config.UseDefaultRepetitionsData)
                        {
                            t += "\r\nsystem_utility(201,";
                            // The second argument is 1 when PDBeforeSafeOp is set and 0 otherwise.
                            t += !Master.Config.PDBeforeSafeOp ? "0," : "1,";
                            t = t + Master.Config.NumRepetitions.ToString() + ",";
                            t = t + Master.Config.RepetitionTime.ToString() + ")";
                        }
                        if (!Master.Config.AutoDCSync)
                        {
                            // v packs two flags: bit 0 for DCSyncEnabled and bit 1 for
                            // AutosetDCTime. Both set give 3, and only the second gives 2.
                            int v = 0;
                            if (Master.Config.DCSyncEnabled)
                                v |= 0x1;
                            if (Master.Config.AutosetDCTime)
                                v |= 0x2;

                            t += "\r\nsystem_utility(202,";
                            t = t + v.ToString() + ",";
                            // The shift argument is written as the expression
                            // TAUMICRO*<ShiftTime>*1000, not as a computed number.
                            t = t + "TAUMICRO*" + Master.Config.ShiftTime.ToString() + "*1000,";
                            t += "0)";
                        }
                        t += "\r\n#END CODE INIT TASK#";
                    }
                }


                //Code in
                s = slaves.GetCfg + InitCmd.GetCfg;
                // The output layout, in order, is: slave and init command config, input variable
                // lines, output variable lines, the total Dimension, the cyclic code, then the
                // optional init task block. Each section sits between # markers and each line ends
                // with CRLF.
                s += "#VAR_INPUT#\r\n";
                for (int j = 0; j < g.GetVarInput.Count; j++)
                {
                    s = s + g.GetVarInput[j] + "\r\n";
                }
                s += "#ENDVAR_INPUT#\r\n";

                s += "#VAR_OUTPUT#\r\n";
                for (int j = 0; j < g.GetVarOut.Count; j++)
                {
                    s = s + g.GetVarOut[j] + "\r\n";
                }
                s += "#ENDVAR_OUTPUT#\r\n";
                s += "#DIMENSION#\r\n";
                // The sum of both Dimension values; for example, 12 and 8 write 20.
                s = s + (Inputs.Dimension + Outputs.Dimension).ToString() + "\r\n";
                s += "#END_DIMENSION#\r\n";

                //Code Cyclic
                s = s + "#CODE#" + code + "\r\n#ENDCODE#";

                //Code init Task
                if (!string.IsNullOrEmpty(t))
                    s += t;
                s += "\r\n";

                // File.WriteAllText replaces any existing file at this path.
                File.WriteAllText(filename, s);

                // Save the Source File
                SaveFile(Filename);

                // The source XML was just saved back to Filename, and its boolean result is
                // ignored. A SaveFile that returns false still lets this method return true, while
                // one that throws is caught below after the .pxe file already exists.
                return true;
            }
            catch (Exception e)
            {
                // The message includes the stack trace for display; nothing written before the
                // failure is removed.
                LastError = "ERROR FOUND:" + "\n" + e.Message + "\n\n" + e.StackTrace;
                return false;
            }
        }

        /// <summary>
        /// Reads the Info child of the Master element and builds a new Master around cfg. It fails
        /// with LastError when Master or Info is absent or when EtherType is not exactly the text
        /// a488. On failure, Master keeps the fresh object LoadFile made, without cfg.
        /// </summary>
        bool LoadSectionInfoMaster(string filename, ELSAVIAEthercatMasterCfgData cfg)
        {
            //Carico la Parte di Master
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);

            XmlNodeList NodeList = doc.GetElementsByTagName("Master");
            int NodeNum = ELSAVIAEthercatUtilities.GetNameNode(NodeList, "Master");
            if (NodeNum == -1)
            {
                LastError = "@_Master Section not found....\nImpossible to continue";
                return false;
            }

            XmlNodeList MasterNodeList = NodeList[NodeNum].ChildNodes;
            NodeNum = ELSAVIAEthercatUtilities.GetNameNode(MasterNodeList, "Info");
            if (NodeNum == -1)
            {
                LastError = "@_Master-Info section not found....\nImpossible to continue.";
                return false;
            }
            XmlNodeList InfoMasterNodeList = MasterNodeList[NodeNum].ChildNodes;
            string user = ELSAVIAEthercatUtilities.GetKeyName(InfoMasterNodeList, "Name");
            string DestinationMAC = ELSAVIAEthercatUtilities.GetKeyName(InfoMasterNodeList, "Destination");
            string SourceMAC = ELSAVIAEthercatUtilities.GetKeyName(InfoMasterNodeList, "Source");
            string EtherType = ELSAVIAEthercatUtilities.GetKeyName(InfoMasterNodeList, "EtherType");
            // This is a plain ordinal string comparison, so a different case or extra characters
            // make it fail.
            if (EtherType != "a488")
            {
                LastError = "@_Master-EtherType Section error\nImpossible to continue.";
                return false;
            }
            // This replaces the Master created in LoadFile, so the init commands loaded afterwards
            // attach to this one.
            Master = new ELSAVIAEthercatMaster();
            Master.Config = cfg;
            Master.SetInfo(DestinationMAC, SourceMAC, EtherType, user);
            return true;
        }
        //Carico la sezione Init della classe Master
        bool LoadSectionInitCmdMaster(string filename)
        {
            // Returns false when InitCmds is absent or has no children, and LoadFile only records
            // that in its result. Every child of InitCmds is read as one command.
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            XmlNodeList NodeList = doc.GetElementsByTagName("Master");
            int NodeNum = ELSAVIAEthercatUtilities.GetNameNode(NodeList, "Master");
            XmlNodeList MasterNodeList = NodeList[NodeNum].ChildNodes;
            NodeNum = ELSAVIAEthercatUtilities.GetNameNode(MasterNodeList, "InitCmds");
            if (NodeNum == -1)
            {
                return false;
            }
            XmlNodeList InitNodeList =MasterNodeList[NodeNum].ChildNodes;
            if (InitNodeList.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < InitNodeList.Count; i++)
            {
                XmlNodeList InitCmdNodeList = InitNodeList[i].ChildNodes;
                ELSAVIAEthercatInitCmd  InitCmd = new ELSAVIAEthercatInitCmd();
                // Transition may repeat, so all Transition children are collected before the
                // single-valued fields are read.
                for (int j = 0; j < InitCmdNodeList.Count; j++)
                {
                    if (InitCmdNodeList[j].Name == "Transition")
                        InitCmd.AddTransition(InitCmdNodeList[j].InnerText);
                }
                // Post-increment: the command takes the current IndexInit, and the field moves on
                // for the next command in any section.
                InitCmd.IndexInit = IndexInit++;
                InitCmd.Ado = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Ado");
                InitCmd.Adp = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Adp");
                InitCmd.Addr = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Addr");
                InitCmd.BeforeSlave = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "BeforeSlave");
                InitCmd.Cmd = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Cmd");
                InitCmd.Cnt = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Cnt");
                InitCmd.Ccs = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Ccs");
                InitCmd.Comment = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Comment");
                InitCmd.Data= ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Data");
                InitCmd.DataLength = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "DataLength");
                InitCmd.Requires = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Requires");
                InitCmd.Retries= ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Retries");
                // Validate details are read only when the Validate lookup gives non-empty text.
                // Its Data, DataMask and Timeout children then fill the Validate fields; otherwise
                // those fields stay unset.
                if (ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Validate") != string.Empty)
                {
                    int pos = ELSAVIAEthercatUtilities.GetNameNode(InitCmdNodeList, "Validate");
                    XmlNodeList NodeValidate=InitCmdNodeList[pos].ChildNodes;
                    InitCmd.ValidateData= ELSAVIAEthercatUtilities.GetKeyName(NodeValidate, "Data");
                    InitCmd.ValidateDataMask= ELSAVIAEthercatUtilities.GetKeyName(NodeValidate, "DataMask");
                    InitCmd.ValidateTimeOut= ELSAVIAEthercatUtilities.GetKeyName(NodeValidate, "Timeout");
                }
                Master.AddInitCmd(InitCmd);
            }
            return true;
        }
        //Carica la sezione Slaves
        bool LoadSectionSlave(string filename)
        {
            // Runs six passes over the same Slave element list: create, Info, ProcessData,
            // Mailbox, InitCmds and DC. It returns false only for an unsupported mailbox protocol.
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            XmlNodeList NodeList = doc.GetElementsByTagName("Slave");
            int NodeNum;
            // One slave is created per Slave element first, so every later pass can index Slaves
            // by element position.
            for (NodeNum = 0; NodeNum < NodeList.Count; NodeNum++)
            {
                Slaves.Add(Provider.CreateSlave());
            }

            for (NodeNum = 0; NodeNum < NodeList.Count; NodeNum++)
            {
                XmlNodeList SlaveNodeList = NodeList[NodeNum].ChildNodes;
                int pos=ELSAVIAEthercatUtilities.GetNameNode(SlaveNodeList, "Info");
                if (pos != -1)
                {
                    XmlNodeList InfoSlaveNodeList = SlaveNodeList[pos].ChildNodes;
                    ELSAVIAEthercatInfoSlave InfoSlave = new ELSAVIAEthercatInfoSlave();
                    InfoSlave.AutoIncAddr = ELSAVIAEthercatUtilities.GetKeyName(InfoSlaveNodeList, "AutoIncAddr");
                    InfoSlave.Name = ELSAVIAEthercatUtilities.GetKeyName(InfoSlaveNodeList, "Name");
                    InfoSlave.PhysAddr= ELSAVIAEthercatUtilities.GetKeyName(InfoSlaveNodeList, "PhysAddr");
                    InfoSlave.Physics= ELSAVIAEthercatUtilities.GetKeyName(InfoSlaveNodeList, "Physics");
                    InfoSlave.ProductCode= ELSAVIAEthercatUtilities.GetKeyName(InfoSlaveNodeList, "ProductCode");
                    InfoSlave.RevisionNo= ELSAVIAEthercatUtilities.GetKeyName(InfoSlaveNodeList, "RevisionNo");
                    InfoSlave.SerialNo= ELSAVIAEthercatUtilities.GetKeyName(InfoSlaveNodeList, "SerialNo");
                    InfoSlave.VendorId= ELSAVIAEthercatUtilities.GetKeyName(InfoSlaveNodeList, "VendorId");
                    Slaves[NodeNum].AddInfoSlave(InfoSlave);
                }
            }

            // j counts only the slaves that have a ProcessData section, so it can differ from
            // NodeNum. For example, if the first slave lacks one, the second slave is added with
            // index 0.
            int j = 0;
            for (NodeNum = 0; NodeNum < NodeList.Count; NodeNum++)
            {
                XmlNodeList SlaveNodeList = NodeList[NodeNum].ChildNodes;
                int pos = ELSAVIAEthercatUtilities.GetNameNode(SlaveNodeList, "ProcessData");
                if (pos != -1)
                {
                    XmlNodeList NodeListProfData = SlaveNodeList[pos].ChildNodes;
                    ELSAVIAEthercatProcessDataSlave profData = new ELSAVIAEthercatProcessDataSlave();
                    // Send and Recv each give BitStart and BitLength. GetRangeVarOutput and
                    // GetRangeVarInput later parse these to build the IO bit windows.
                    pos = ELSAVIAEthercatUtilities.GetNameNode(NodeListProfData, "Send");
                    if (pos != -1)
                    {
                        XmlNodeList data = NodeListProfData[pos].ChildNodes;
                        string BitStart = ELSAVIAEthercatUtilities.GetKeyName(data, "BitStart");
                        string BitLenght = ELSAVIAEthercatUtilities.GetKeyName(data, "BitLength");
                        ELSAVIAEthercatSendReceive send = new ELSAVIAEthercatSendReceive(BitStart, BitLenght);
                        profData.AddSend(send);
                    }
                    pos = ELSAVIAEthercatUtilities.GetNameNode(NodeListProfData, "Recv");
                    if (pos != -1)
                    {
                        XmlNodeList data = NodeListProfData[pos].ChildNodes;
                        string BitStart = ELSAVIAEthercatUtilities.GetKeyName(data, "BitStart");
                        string BitLenght = ELSAVIAEthercatUtilities.GetKeyName(data, "BitLength");
                        ELSAVIAEthercatSendReceive recv = new ELSAVIAEthercatSendReceive(BitStart, BitLenght);
                        profData.AddReceive(recv);
                    }
                    Slaves[NodeNum].AddProcessData(profData, j++);
                }
            }

            // Mailboxes get their own counter, which again counts only the slaves that have one.
            j = 0;
            for (NodeNum = 0; NodeNum < NodeList.Count; NodeNum++)
            {
                XmlNodeList SlaveNodeList = NodeList[NodeNum].ChildNodes;
                int pos = ELSAVIAEthercatUtilities.GetNameNode(SlaveNodeList, "Mailbox");
                if (pos != -1)
                {
                    XmlNodeList MailBoxNodeList = SlaveNodeList[pos].ChildNodes;
                    ELSAVIAEthercatMailBoxes MailBox = new ELSAVIAEthercatMailBoxes();
                    pos = ELSAVIAEthercatUtilities.GetNameNode(MailBoxNodeList, "Send");
                    if (pos != -1)
                    {
                        XmlNodeList listSendData = MailBoxNodeList[pos].ChildNodes;
                        string BitStart = ELSAVIAEthercatUtilities.GetKeyName(listSendData, "Start");
                        string BitLenght = ELSAVIAEthercatUtilities.GetKeyName(listSendData, "Length");
                        // Send entries take a fixed PollTime of 0; only Recv reads PollTime from
                        // the XML.
                        ELSAVIAEthercatSendReceiveMailBox send = new ELSAVIAEthercatSendReceiveMailBox(BitStart, BitLenght, "0");
                        MailBox.AddSend(send);
                    }
                    pos = ELSAVIAEthercatUtilities.GetNameNode(MailBoxNodeList, "Recv");
                    if (pos != -1)
                    {
                        XmlNodeList listRecvData = MailBoxNodeList[pos].ChildNodes;
                        string BitStart = ELSAVIAEthercatUtilities.GetKeyName(listRecvData, "Start");
                        string BitLenght = ELSAVIAEthercatUtilities.GetKeyName(listRecvData, "Length");
                        string PollTime = ELSAVIAEthercatUtilities.GetKeyName(listRecvData, "PollTime");
                        ELSAVIAEthercatSendReceiveMailBox recv = new ELSAVIAEthercatSendReceiveMailBox(BitStart, BitLenght, PollTime);
                        MailBox.AddReceive(recv);
                    }
                    // Protocol becomes CoE only when some Protocol entry is exactly CoE; otherwise
                    // it stays empty.
                    MailBox.Protocol = "";
                    string[] s = ELSAVIAEthercatUtilities.GetKeyNames(MailBoxNodeList, "Protocol");
                    foreach (string str in s)
                    {
                        if (str == "CoE")
                        {
                            MailBox.Protocol = str;
                            break;
                        }
                    }

                    if ((MailBox.Protocol != "CoE") && (MailBox.Protocol!=""))
                    {
                        LastError = "@_Protocol not supported\n" + MailBox.Protocol;
                        return false;
                    }

                    // CoE init commands are read into the mailbox, and each one takes the next
                    // IndexInit after the master commands.
                    pos = ELSAVIAEthercatUtilities.GetNameNode(MailBoxNodeList, "CoE");
                    if (pos != -1)
                    {
                        XmlNodeList NodeCoE = MailBoxNodeList[pos].ChildNodes;
                        pos = ELSAVIAEthercatUtilities.GetNameNode(NodeCoE, "InitCmds");
                        if (pos != -1)
                        {
                            XmlNodeList InitNodeList = NodeCoE[pos].ChildNodes;
                            for (int i = 0; i < InitNodeList.Count; i++)
                            {
                                XmlNodeList InitCmdNodeList = InitNodeList[i].ChildNodes;
                                ELSAVIAEthercatInitCmdMailBox InitCmd = new ELSAVIAEthercatInitCmdMailBox();
                                for (int k = 0; k < InitCmdNodeList.Count; k++)
                                {
                                    if (InitCmdNodeList[k].Name == "Transition")
                                        InitCmd.AddTransition(InitCmdNodeList[k].InnerText);
                                }
                                InitCmd.IndexInit = IndexInit++;
                                InitCmd.BeforeSlave = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "BeforeSlave");
                                InitCmd.Requires = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Requires");
                                InitCmd.Ccs = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Ccs");
                                InitCmd.Cnt = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Cnt");
                                InitCmd.Comment = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Comment");
                                InitCmd.Data = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Data");
                                InitCmd.DataLength = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "DataLength");
                                InitCmd.Index = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Index");
                                InitCmd.SubIndex = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "SubIndex");
                                InitCmd.Timeout = ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Timeout");

                                if (ELSAVIAEthercatUtilities.GetKeyName(InitCmdNodeList, "Validate") != string.Empty)
                                {
                                    int posVal = ELSAVIAEthercatUtilities.GetNameNode(InitCmdNodeList, "Validate");
                                    XmlNodeList NodeValidate = InitCmdNodeList[posVal].ChildNodes;
                                    InitCmd.ValidateData = ELSAVIAEthercatUtilities.GetKeyName(NodeValidate, "Data");
                                    InitCmd.ValidateDataMask = ELSAVIAEthercatUtilities.GetKeyName(NodeValidate, "DataMask");
                                    InitCmd.ValidateTimeOut = ELSAVIAEthercatUtilities.GetKeyName(NodeValidate, "Timeout");
                                }
                                MailBox.AddInitCmd(InitCmd);
                            }
                        }
                    }
                    Slaves[NodeNum].AddMailBox(MailBox, j++);
                }
            }

            // A third counter, for slaves with an InitCmds section. Each command goes both into
            // the InitCmdSlave group and to AddInitCmd with section j and position k, and the
            // group is then stored whole for GeneratePxeFile and UpdateTAU.
            j = 0;
            for (int i = 0; i < NodeList.Count; i++)
            {
                XmlNodeList SlaveNodelist = NodeList[i].ChildNodes;
                int pos = ELSAVIAEthercatUtilities.GetNameNode(SlaveNodelist, "InitCmds");
                if (pos!= -1)
                {
                    Slaves[i].AddSectionInitCmds(j);
                    XmlNodeList initCmdsNodeList = SlaveNodelist[pos].ChildNodes;
                    
                    ELSAVIAEthercatInitCmdSlave InitCmdSlave = new ELSAVIAEthercatInitCmdSlave();
                    for(int k = 0; k < initCmdsNodeList.Count; k++)
                    {
                        XmlNodeList initCmdNodeList = initCmdsNodeList[k].ChildNodes;
                        ELSAVIAEthercatInitCmd InitCmd = new ELSAVIAEthercatInitCmd();
                        for (int z = 0; z < initCmdNodeList.Count; z++)
                        {
                            if (initCmdNodeList[z].Name == "Transition")
                                InitCmd.AddTransition(initCmdNodeList[z].InnerText);
                        }
                        InitCmd.IndexInit = IndexInit++;
                        InitCmd.Ado = ELSAVIAEthercatUtilities.GetKeyName(initCmdNodeList, "Ado");
                        InitCmd.Adp = ELSAVIAEthercatUtilities.GetKeyName(initCmdNodeList, "Adp");
                        InitCmd.Addr = ELSAVIAEthercatUtilities.GetKeyName(initCmdNodeList, "Addr");
                        InitCmd.Cmd= ELSAVIAEthercatUtilities.GetKeyName(initCmdNodeList, "Cmd");
                        InitCmd.Cnt= ELSAVIAEthercatUtilities.GetKeyName(initCmdNodeList, "Cnt");
                        InitCmd.Ccs= ELSAVIAEthercatUtilities.GetKeyName(initCmdNodeList, "Ccs");
                        InitCmd.Comment= ELSAVIAEthercatUtilities.GetKeyName(initCmdNodeList, "Comment");
                        InitCmd.Data= ELSAVIAEthercatUtilities.GetKeyName(initCmdNodeList, "Data");
                        InitCmd.DataLength= ELSAVIAEthercatUtilities.GetKeyName(initCmdNodeList, "DataLength");
                        InitCmd.Requires= ELSAVIAEthercatUtilities.GetKeyName(initCmdNodeList, "Requires");
                        InitCmd.BeforeSlave = ELSAVIAEthercatUtilities.GetKeyName(initCmdNodeList, "BeforeSlave");
                        InitCmd.Retries= ELSAVIAEthercatUtilities.GetKeyName(initCmdNodeList, "Retries");
                        if (ELSAVIAEthercatUtilities.GetKeyName(initCmdNodeList, "Validate") != string.Empty)
                        {
                            int posVal = ELSAVIAEthercatUtilities.GetNameNode(initCmdNodeList, "Validate");
                            XmlNodeList Validtedata = initCmdNodeList[posVal].ChildNodes;
                            InitCmd.ValidateData = ELSAVIAEthercatUtilities.GetKeyName(Validtedata, "Data");
                            InitCmd.ValidateDataMask = ELSAVIAEthercatUtilities.GetKeyName(Validtedata, "DataMask");
                            InitCmd.ValidateTimeOut = ELSAVIAEthercatUtilities.GetKeyName(Validtedata, "Timeout");
                        }
                        InitCmdSlave.InitCmdSlave.Add(InitCmd);
                        Slaves[i].AddInitCmd(InitCmd, j, k);
                    }
                    Slaves[i].AddStruInitCmd(InitCmdSlave);
                    j++;
                }
            }

            //Carico la Sezione DC
            NodeList = doc.GetElementsByTagName("Slave");
            // DC data is stored with the element position i itself, unlike the counted sections
            // above. The ShiftTime loaded here is what SaveFile writes back, and CycleTime0 is
            // what UpdateTAU overwrites.
            for (int i = 0; i < NodeList.Count; i++)
            {
                XmlNodeList SlaveNodeList = NodeList[i].ChildNodes;
                int pos = ELSAVIAEthercatUtilities.GetNameNode(SlaveNodeList, "DC");
                if (pos != -1)
                {
                    XmlNodeList DcNodeList = SlaveNodeList[pos].ChildNodes;
                    ELSAVIAEthercatDCSlave DC = new ELSAVIAEthercatDCSlave();

                    DC.CycleTime0 = ELSAVIAEthercatUtilities.GetKeyName(DcNodeList, "CycleTime0");
                    DC.CycleTime1 = ELSAVIAEthercatUtilities.GetKeyName(DcNodeList, "CycleTime1");
                    DC.ReferenceClock = ELSAVIAEthercatUtilities.GetKeyName(DcNodeList, "ReferenceClock");
                    DC.ShiftTime = ELSAVIAEthercatUtilities.GetKeyName(DcNodeList, "ShiftTime");

                    Slaves[i].AddDC(DC, i);

                }
            }

            return true;
        }
        /// <summary>
        /// Replaces Cyclic with a Provider-made instance and adds one entry per child of the Frame
        /// node. It returns false when Frame is absent or empty, which leaves Cyclic empty;
        /// GeneratePxeFile then fails with no code found.
        /// </summary>
        bool LoadSectionCyclic(string filename)
        {
            Cyclic = Provider.CreateCyclic();
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            XmlNodeList NodeList = doc.GetElementsByTagName("Cyclic");
            int NodeNum = ELSAVIAEthercatUtilities.GetNameNode(NodeList, "Cyclic");
            XmlNodeList CyclicNodeList = NodeList[NodeNum].ChildNodes;
            NodeNum = ELSAVIAEthercatUtilities.GetNameNode(CyclicNodeList, "Frame");
            if (NodeNum == -1)
            {
                return false;
            }
            XmlNodeList FrameNodeList = CyclicNodeList[NodeNum].ChildNodes;
            if (FrameNodeList.Count == 0)
            {
                return false;
            }
            for (int j = 0; j < FrameNodeList.Count; j++)
            {
                XmlNodeList nodeList = FrameNodeList[j].ChildNodes;
                ELSAVIAEthercatCmdCyclic cyclic = new ELSAVIAEthercatCmdCyclic();
                for (int i = 0; i < nodeList.Count; i++)
                {
                    // State may repeat, so all State children are collected.
                    if (nodeList[i].Name == "State")
                        cyclic.AddState(nodeList[i].InnerText);
                }
                cyclic.Addr = ELSAVIAEthercatUtilities.GetKeyName(nodeList, "Addr");
                cyclic.Ado = ELSAVIAEthercatUtilities.GetKeyName(nodeList, "Ado");
                cyclic.Adp = ELSAVIAEthercatUtilities.GetKeyName(nodeList, "Adp");
                cyclic.Cmd = ELSAVIAEthercatUtilities.GetKeyName(nodeList, "Cmd");
                cyclic.Cnt = ELSAVIAEthercatUtilities.GetKeyName(nodeList, "Cnt");
                cyclic.Comment = ELSAVIAEthercatUtilities.GetKeyName(nodeList, "Comment");
                cyclic.DataLength = ELSAVIAEthercatUtilities.GetKeyName(nodeList, "DataLength");
                // InputOffs, OutputOffs and DataLength stay text here; GeneratePxeFile parses them
                // as integers to test each frame against the bit window.
                cyclic.InputOffs = ELSAVIAEthercatUtilities.GetKeyName(nodeList, "InputOffs");
                cyclic.OutputOffs = ELSAVIAEthercatUtilities.GetKeyName(nodeList, "OutputOffs");
                Cyclic.AddCyclicStru(cyclic);
            }
            return true;
        }
        // Carico la sezione Input
        void LoadSectionInputs(string PathXml)
        {
            // quindi nell'array sara' possibile trovare l'input o l'output in quanto richiesto. dati presenti nella configurazione
            // verranno copiati in un array tipo per poter
            // ogni slave avra' il suo InputArray o OutputArray, quindi bisognera' inserire il nuovo indice nella classe successiva a questo...

            Inputs = Provider.CreateIO();
            // Inputs is replaced before any check, so a file without ProcessImage, or with an
            // empty Inputs list, ends with empty Inputs.
            Inputs.TempFitt = Provider.TempFitt;

            XmlDocument doc = new XmlDocument();
            doc.Load(PathXml);
            XmlNodeList NodeList = doc.GetElementsByTagName("ProcessImage");
            int NodeNum = ELSAVIAEthercatUtilities.GetNameNode(NodeList, "ProcessImage");
            if (NodeNum == -1) return;
            XmlNodeList ImageNodeList = NodeList[NodeNum].ChildNodes;
            NodeNum = ELSAVIAEthercatUtilities.GetNameNode(ImageNodeList, "Inputs");
            XmlNodeList InputsNodeList = ImageNodeList[NodeNum].ChildNodes;
            if (InputsNodeList.Count == 0) return;

            Inputs.ByteSize = ELSAVIAEthercatUtilities.GetKeyName(InputsNodeList, "ByteSize");
            // Set to the largest int so that the first variable sets the minimum.
            StartOffsetInput = Int32.MaxValue;
            int Start,End,test; 
            
            for (int i = 0; i < InputsNodeList.Count; i++)
            {
                if (InputsNodeList[i].Name == "Variable")
                {
                    XmlNodeList VariableNodeList = InputsNodeList[i].ChildNodes;
                    // The byte offset is taken from every Variable, before the range filter. For
                    // example, BitOffs 130 gives 16 by integer division.
                    int StartOffs = int.Parse(ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "BitOffs"));
                    test = StartOffs / 8;
                    if (test < StartOffsetInput) 
                        StartOffsetInput = test;

                    int BitSize = int.Parse(ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "BitSize"));
                    // The out order is (max, min), so End gets the window end and Start its
                    // beginning. A variable is kept when BitOffs + BitSize falls in that window;
                    // only its end position is tested. For example, with receive window 100..164,
                    // BitOffs 120 and BitSize 16 give 136 and are kept, while BitOffs 90 and
                    // BitSize 8 give 98 and are dropped.
                    GetRangeVarInput(out End, out Start);

                    if ((BitSize + StartOffs <= End) && ((BitSize + StartOffs) >= Start))
                    {
                        ELSAVIAEthercatVariable var = new ELSAVIAEthercatVariable();
                        var.BitOffs = ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "BitOffs");
                        var.BitSize = ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "BitSize");
                        var.DataType = ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "DataType");
                        // The stored name is the XML Name passed through PrendiNomeVar, and
                        // AddVariable receives the window as (min, max).
                        var.Name = ELSAVIAEthercatUtilities.PrendiNomeVar(ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "Name"));
                        Inputs.AddVariable(var, Start, End);
                    }

                }
            }        
        }
        /// <summary>
        /// Mirror of LoadSectionInputs for the Outputs list, filtered by the slaves' send window
        /// instead of the receive window.
        /// </summary>
        void LoadSectionOutputs(string PathXml)
        {
            Outputs = Provider.CreateIO();
            Outputs.TempFitt = Provider.TempFitt;

            XmlDocument doc = new XmlDocument();
            doc.Load(PathXml);

            XmlNodeList NodeList = doc.GetElementsByTagName("ProcessImage");
            int NodeNum = ELSAVIAEthercatUtilities.GetNameNode(NodeList, "ProcessImage");
            if (NodeNum == -1) return;
            XmlNodeList ProcessNodeList = NodeList[NodeNum].ChildNodes;

            NodeNum = ELSAVIAEthercatUtilities.GetNameNode(ProcessNodeList, "Outputs");
            XmlNodeList OutputNodeList = ProcessNodeList[NodeNum].ChildNodes;
            if (OutputNodeList.Count == 0) return;

            Outputs.ByteSize = ELSAVIAEthercatUtilities.GetKeyName(OutputNodeList, "ByteSize");

            StartOffsetOutput = Int32.MaxValue;
            int Start, End, test;
            
            for (int i = 0; i < OutputNodeList.Count; i++)
            {
                if (OutputNodeList[i].Name == "Variable")
                {
                    XmlNodeList VariableNodeList = OutputNodeList[i].ChildNodes;
                    int StartOffs = int.Parse(ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "BitOffs"));
                    test = StartOffs / 8;
                    if (test < StartOffsetOutput) StartOffsetOutput = test;

                    //Controllo BitSize se superiore a BitOfsett.
                    int BitSize = int.Parse(ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "BitSize"));
                    // Here Start receives the window end and End its beginning, the reverse of the
                    // input loader's names. The test and the (min, max) passed to AddVariable come
                    // out the same.
                    GetRangeVarOutput(out Start, out End);

                    if ((BitSize + StartOffs <= Start) && ((BitSize + StartOffs) >= End))
                    {
                        ELSAVIAEthercatVariable var = new ELSAVIAEthercatVariable();
                        var.BitOffs = ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "BitOffs");
                        var.BitSize = ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "BitSize");
                        var.DataType = ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "DataType");
                        var.Name = ELSAVIAEthercatUtilities.PrendiNomeVar(ELSAVIAEthercatUtilities.GetKeyName(VariableNodeList, "Name"));
                        Outputs.AddVariable(var, End, Start);
                    }
                }
            }
        }

        /// <summary>
        /// Scans every slave's receive process data: RangeMax is the highest BitStart + BitLength
        /// and RangeMin the lowest BitStart, and gaps between areas fall inside the window. For
        /// example, areas 0+48 and 48+16 give max 64 and min 0. With no receive data the result is
        /// -1 and Int32.MaxValue, a window no variable end can fit, so every input variable is
        /// filtered out.
        /// </summary>
        void GetRangeVarInput(out int RangeMax, out int RangeMin)
        {
            int max = -1;
            int min = Int32.MaxValue;

            for (int i = 0; i < Slaves.Count; i++)
            {
                if (Slaves[i].ProcessData.ReceiveData != null)
                {
                    // int.Parse throws on non-numeric BitStart or BitLength text loaded from the
                    // XML.
                    int PosStart = int.Parse(Slaves[i].ProcessData.ReceiveData.BitStart);
                    int Size = int.Parse(Slaves[i].ProcessData.ReceiveData.BitLength);
                    if ((PosStart + Size) > max) max = PosStart + Size;
                    if (PosStart < min) min = PosStart;
                }
            }
            RangeMax = max;
            RangeMin = min;
        }
		/// <summary>
		/// Same scan over the send process data, used for outputs.
		/// </summary>
		void GetRangeVarOutput(out int RangeMax, out int RangeMin)
		{
            int max = -1;
            int min = Int32.MaxValue;

            for (int i = 0; i < Slaves.Count; i++)
            {
                if (Slaves[i].ProcessData.SendData!=null)
                {
                    int PosStart = int.Parse(Slaves[i].ProcessData.SendData.BitStart);
                    int Size = int.Parse(Slaves[i].ProcessData.SendData.BitLength);
                    if ((PosStart + Size) > max) max = PosStart + Size;
                    if (PosStart < min) min = PosStart;
                }
            }
            RangeMax = max;
            RangeMin = min;
        }

        /// <summary>
        /// Writes the current TAU into each slave as a whole number. Hex text goes into the data of
        /// the first init command whose Cmd is 5 and Ado is 2464, and decimal text goes into
        /// DC.CycleTime0. A TAU of zero or below changes nothing.
        /// </summary>
        private void UpdateTAU()
        {
            if (Master.Config.TAU <= 0)
                return;

            // Multiplied by one million and truncated toward zero; for example, TAU 0.001 gives
            // 1000.
            int t_micro = (int)(Master.Config.TAU * 1e6);
            string t_dec = t_micro.ToString();
            string t_hex = ValueConverter.Int64ToHexString(t_micro);

            if (Slaves.Count > 0)
            {
                foreach (ELSAVIAEthercatSlave slave in Slaves)
                {
                    if (slave.InitCmds.Count > 0)
                    {
                        // found stops the search across all groups of a slave once a command
                        // matches, so only the first match per slave changes. Slaves without a
                        // match keep their data.
                        bool found = false;
                        foreach (ELSAVIAEthercatInitCmdSlave cmds in slave.InitCmds)
                        {
                            foreach (ELSAVIAEthercatInitCmd cmd in cmds.InitCmdSlave)
                            {
                                if ((cmd.Cmd == "5") && (cmd.Ado == "2464"))
                                {
                                    cmd.Data = t_hex;
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                                break;
                        }
                    }

                    // DC is updated for every slave that has DC data, whether or not a command
                    // matched.
                    if (slave.DC != null)
                    {
                        slave.DC.CycleTime0 = t_dec;
                    }
                }
            }
        }

    }
   
}
