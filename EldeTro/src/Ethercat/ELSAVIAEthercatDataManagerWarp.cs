/*
 * Turns an XML network description into the inherited Master, Slaves, Cyclic, Inputs and Outputs
 * model, writes renamed variables and slave shift times back into that XML, and emits a tagged
 * text file built from the model. LoadFile drives the section loaders in a fixed order, and each
 * loader re-reads the file from disk on its own. Slaves must be loaded before inputs and outputs,
 * because GetRangeVarInput and GetRangeVarOutput take their bit ranges from the slaves'
 * ProcessData, and those ranges decide which Variable tags are kept. StartOffsetInput and
 * StartOffsetOutput are set while loading and later subtracted in GeneratePxeFile. IndexInit
 * numbers every init command across the master, mailbox and slave sections in load order, and
 * GeneratePxeFile ends by calling SaveFile on the file LoadFile recorded.
 */
using EldeTro.Utils;
using System;
using System.IO;
using System.Xml;

namespace EldeTro.Ethercat
{
    /// <summary>
    /// Fills and reads state declared in ELSAVIAEthercatDataManager (LastError, Filename, Master,
    /// Slaves, Cyclic, Inputs, Outputs, Provider), so every method here works on that one shared
    /// model rather than on its own copies.
    /// </summary>
    public class ELSAVIAEthercatDataManagerWarp : ELSAVIAEthercatDataManager
    {
        // per i tag <Variable>
        private int StartOffsetInput = 0;

        // per i tag <Variable>
        private int StartOffsetOutput = 0;

        // da 1 a infinito
        int IndexInit = 1;

        /// <summary>
        /// Nothing is set here; the offsets start at 0 and IndexInit at 1 from their initializers,
        /// and LoadFile resets IndexInit again on each load.
        /// </summary>
        public ELSAVIAEthercatDataManagerWarp()
        {
        }

        // -------------------------------------------------------
        // CARICA...
        // -------------------------------------------------------       
        public override bool LoadFile(string filename)
        {
            // Cleared first so a later true return carries no stale message; Filename is cleared
            // too, so a load that throws leaves it empty and SaveFile will then refuse to run.
            LastError = "";

            Filename = string.Empty;

            // The empty-name check comes before the model reset below, so a rejected call leaves
            // the previously loaded Master, Slaves and IO untouched.
            if (string.IsNullOrEmpty(filename))
            {
                LastError = "@_Il file non esiste o risulta corrotto";

                return false;
            }

            // Restarting the counter makes a reload number commands from 1 again; for example,
            // three master init commands get 1, 2 and 3, and the first CoE mailbox command then
            // gets 4.
            IndexInit = 1;

            // Slaves must be cleared because LoadSectionSlave only appends, and a second load
            // would otherwise double the list; Master, Cyclic, Inputs and Outputs are replaced
            // again later by the section loaders.
            Master = new ELSAVIAEthercatMaster();
            Slaves.Clear();
            Cyclic = new ELSAVIAEthercatCyclic();
            Inputs = new ELSAVIAEthercatIO();
            Outputs = new ELSAVIAEthercatIO();

            // RetValue only collects failures, so every section is still attempted after one
            // reports false; a false result means at least one of the four checked loaders failed,
            // not that loading stopped.
            bool RetValue = true;

            // ResetMemory is called on the type, not on an instance, so it clears state shared by
            // all ELSAVIAEthercatIO objects; it has to run before the new Inputs and Outputs are
            // filled and aligned.
            ELSAVIAEthercatIO.ResetMemory();

            try
            {
                XmlDocument doc = new XmlDocument();

                // A malformed file or a missing path throws here and lands in the catch, leaving
                // Filename empty; this parsed document is used only to build Cfg.
                doc.Load(filename);

                ELSAVIAEthercatMasterCfgData Cfg = new ELSAVIAEthercatMasterCfgData();
                Cfg.LoadFromXml(doc);

                // The order matters: LoadSectionInfoMaster creates the Master that
                // LoadSectionInitCmdMaster then adds commands to, and LoadSectionSlave fills
                // Slaves before LoadSectionInputs and LoadSectionOutputs ask it for bit ranges.
                if (!LoadSectionInfoMaster(filename, Cfg))
                {
                    RetValue = false;
                }

                if (!LoadSectionInitCmdMaster(filename))
                {
                    RetValue = false;
                }

                if (!LoadSectionSlave(filename))
                {
                    RetValue = false;
                }

                if (!LoadSectionCyclic(filename))
                {
                    RetValue = false;
                }

                // These two return nothing, so a missing or empty ProcessImage section leaves an
                // empty IO object without turning RetValue false.
                LoadSectionInputs(filename);
                LoadSectionOutputs(filename);

                // StartInit is passed by ref to both AllineateMemory calls, so whatever value the
                // first call leaves in it is the value the second call starts from.
                int StartInit = 0;

                // Per allineare i dadti...
                if (Inputs.Dimension > Outputs.Dimension)
                {
                    // The larger area is aligned first; with Inputs.Dimension 8 and
                    // Outputs.Dimension 4, inputs go first, while equal sizes take the else branch
                    // and put outputs first.
                    Inputs.AllineateMemory("_Temp_Input_var_", ref StartInit);
                    Outputs.AllineateMemory("_Temp_Output_var_", ref StartInit);
                }
                else
                {
                    Outputs.AllineateMemory("_Temp_Output_var_", ref StartInit);
                    Inputs.AllineateMemory("_Temp_Input_var_", ref StartInit);
                }

                // This overwrites any TAU that Cfg.LoadFromXml placed in the config with the
                // Provider's value; UpdateTAU later uses this value during generation.
                Master.Config.TAU = Provider.TAU;

                // Set even when RetValue is false, so SaveFile and GeneratePxeFile can run after a
                // partial load as long as nothing threw.
                Filename = filename;

                return RetValue;
            }
            catch (Exception ex)
            {
                // Covers XML errors and int.Parse failures on non-numeric BitOffs or BitSize
                // values in the IO loaders; the model may be partly filled at this point.
                LastError = ex.Message;

                return false;
            }
        }

        // -------------------------------------------------------
        // SALVA...
        // -------------------------------------------------------
        public override bool SaveFile(string filename)
        {
            // The source read below is the stored Filename from the last load or save, while the
            // filename argument is only the destination, so the two may differ.
            if (string.IsNullOrEmpty(Filename))
            {
                LastError = "@_Nome del file caricato non valido";

                return false;
            }

            // The source must still exist on disk, because the document is rebuilt from it rather
            // than from the model.
            if (!File.Exists(Filename))
            {
                LastError = "@_Il file è corrotto o inesistente";

                return false;
            }

            // Legge il file completo...
            XmlDocument doc = new XmlDocument();
            // This call and the rest of the method have no try block, so XML and parse errors
            // propagate to the caller; GeneratePxeFile's catch handles them when SaveFile is
            // called from there.
            doc.Load(Filename);

            // Controllo se ho capito male la traduzione dal PTxDalle al preprocessore...
            XmlNodeList NodiProcesImage = doc.GetElementsByTagName("ProcessImage");

            // GetElementsByTagName returns matching elements at any depth, and GetNameNode picks
            // the position of the one named ProcessImage in that list, or -1 as the check below
            // expects.
            int CrtIndx = ELSAVIAEthercatUtilities.GetNameNode
            (
                NodiProcesImage,
                "ProcessImage"
            );

            XmlNodeList ChildNodesProcesImage = NodiProcesImage[CrtIndx].ChildNodes;

            // The output and input variable names are patched only when a ProcessImage element was
            // found.
            if (CrtIndx >= 0)
            {
                CrtIndx = ELSAVIAEthercatUtilities.GetNameNode
                (
                    ChildNodesProcesImage,
                    "Outputs"
                );

                XmlNodeList ChildNodesOutputs = ChildNodesProcesImage[CrtIndx].ChildNodes;

                int CalcRangeVarOutMax;
                int CalcRangeVarOutMin;
                int CalcRangeVarInMax;
                int CalcRangeVarInMin;

                // Only children named Variable are processed, so siblings such as ByteSize are
                // passed over.
                if (ChildNodesOutputs.Count != 0)
                {
                    for (int cntOut = 0; cntOut < ChildNodesOutputs.Count; cntOut++)
                    {
                        if (ChildNodesOutputs[cntOut].Name == "Variable")
                        {
                            XmlNodeList CrtNodesVariable = ChildNodesOutputs[cntOut].ChildNodes;

                            // BitOffs and BitSize must be numeric; int.Parse throws
                            // FormatException on anything else, including an empty result.
                            int CrtBitOffs = int.Parse(ELSAVIAEthercatUtilities.GetKeyName
                            (
                                CrtNodesVariable,
                                "BitOffs"
                            ));

                            int CrtBitSize = int.Parse(ELSAVIAEthercatUtilities.GetKeyName
                            (
                                CrtNodesVariable,
                                "BitSize"
                            ));

                            // The range is recomputed from the slaves' SendData on every pass,
                            // using the same test LoadSectionOutputs applied, so only variables
                            // that could have been loaded are matched; with a range of 0 to 64,
                            // BitOffs 48 and BitSize 16 end at bit 64 and pass, while BitOffs 56
                            // ends at 72 and is skipped.
                            GetRangeVarOutput(out CalcRangeVarOutMax, out CalcRangeVarOutMin);

                            if ((CrtBitSize + CrtBitOffs) <= CalcRangeVarOutMax && (CrtBitSize + CrtBitOffs) >= CalcRangeVarOutMin)
                            {
                                CrtIndx = ELSAVIAEthercatUtilities.GetNameNode(CrtNodesVariable, "Name");

                                if (CrtIndx != -1)
                                {
                                    // The bit offset is the key that links the XML tag to the
                                    // loaded variable; when GetIndexByBitOffs finds it, the Name
                                    // text is replaced by the model's current name, which is how
                                    // renames reach the file.
                                    int CrtPosIUndxOut = Outputs.GetIndexByBitOffs(CrtBitOffs);

                                    if (CrtPosIUndxOut != -1)
                                    {
                                        CrtNodesVariable[CrtIndx].InnerText = Outputs.Variables[CrtPosIUndxOut].Name;
                                    }
                                }
                            }
                        }
                    }
                }

                // Repeats the output pass for the Inputs child, reusing the ChildNodesOutputs
                // variable to hold the input list, with ranges taken from each slave's
                // ReceiveData.
                CrtIndx = ELSAVIAEthercatUtilities.GetNameNode
                (
                    ChildNodesProcesImage,
                    "Inputs"
                );

                ChildNodesOutputs = ChildNodesProcesImage[CrtIndx].ChildNodes;

                if (ChildNodesOutputs.Count != 0)
                {
                    for (int cntIn = 0; cntIn < ChildNodesOutputs.Count; cntIn++)
                    {
                        if (ChildNodesOutputs[cntIn].Name == "Variable")
                        {
                            XmlNodeList CrtNodesVariable = ChildNodesOutputs[cntIn].ChildNodes;

                            int CrtBitOffs = int.Parse(ELSAVIAEthercatUtilities.GetKeyName
                            (
                                CrtNodesVariable,
                                "BitOffs"
                            ));

                            int CrtBitSize = int.Parse(ELSAVIAEthercatUtilities.GetKeyName
                            (
                                CrtNodesVariable,
                                "BitSize"
                            ));

                            // Input ranges come from ReceiveData, so a variable whose end bit
                            // falls outside the span of all slaves' Recv areas keeps its existing
                            // Name in the file.
                            GetRangeVarInput(out CalcRangeVarInMax, out CalcRangeVarInMin);

                            if ((CrtBitSize + CrtBitOffs) <= CalcRangeVarInMax && (CrtBitSize + CrtBitOffs) >= CalcRangeVarInMin)
                            {
                                CrtIndx = ELSAVIAEthercatUtilities.GetNameNode(CrtNodesVariable, "Name");

                                if (CrtIndx != -1)
                                {
                                    int CrtPosIUndxIn = Inputs.GetIndexByBitOffs(CrtBitOffs);

                                    if (CrtPosIUndxIn != -1)
                                    {
                                        CrtNodesVariable[CrtIndx].InnerText = Inputs.Variables[CrtPosIUndxIn].Name;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // sezione slaves...
            NodiProcesImage = doc.GetElementsByTagName("Slave");

            // Slave elements are visited in document order, the same order LoadSectionSlave used
            // to create Slaves, which is what lets position cnt in the XML list address
            // Slaves[cnt].
            if (NodiProcesImage.Count > 0)
            {
                for (int cnt = 0; cnt < NodiProcesImage.Count; cnt++)
                {
                    XmlNode CrtNode = NodiProcesImage[cnt];

                    CrtIndx = ELSAVIAEthercatUtilities.GetNameNode
                    (
                        CrtNode.ChildNodes,
                        "DC"
                    );

                    // Only slaves with a DC child are touched, and only the first ShiftTime tag
                    // inside it is replaced with the model value; the loop breaks after that one.
                    if (CrtIndx >= 0)
                    {
                        foreach (XmlNode ChildNode in CrtNode.ChildNodes[CrtIndx].ChildNodes)
                        {
                            if (string.Compare(ChildNode.Name, "ShiftTime") == 0)
                            {
                                ChildNode.InnerText = Slaves[cnt].DC.ShiftTime;

                                break;
                            }
                        }
                    }
                }
            }


            // The document and Master.Config are handed to Provider before writing, so whatever
            // AddMasterConfig changes in the document is included in the saved file.
            Provider.AddMasterConfig(doc, Master.Config);

            // Salva il file appena generato...
            doc.Save(filename);

            // After a successful save the destination becomes the new source, so the next SaveFile
            // or GeneratePxeFile reads from the file just written.
            Filename = filename;

            return true;
        }


        // -------------------------------------------------------
        // GESTIONE CONFIG FILE...
        // -------------------------------------------------------
        public override bool GeneratePxeFile(string filename)
        {
            try
            {
                // This counter is shared by the type and is zeroed before the IoVar built below,
                // so each generation starts from zero and not from a previous run's count.
                ELSAVIAEthercatIO.CountFittVar = 0;

                // Prima aggioriamo i TAU...
                UpdateTAU();

                // Controlla se i dati sono coerienti...
                EcSlaves Slave = new EcSlaves();
                // UpdateTAU must run first, because it rewrites init command Data and DC
                // CycleTime0 values that these generators read; GeneraSlave takes the whole Slaves
                // list.
                Slave.GeneraSlave(Slaves);

                ECInitCmd InitCmd = new ECInitCmd();
                // The commands are handed over in a fixed order: master init commands, then each
                // slave's mailbox commands together with that slave's index, then each slave's
                // init command structures.
                InitCmd.GeneraCmd(Master.InitCmds);

                for (int CnCnt = 0; CnCnt < Slaves.Count; CnCnt++)
                {
                    InitCmd.GeneraCmdMailBox(Slaves[CnCnt].MailBox.InitCmd, CnCnt);
                }

                for (int CnCnt = 0; CnCnt < Slaves.Count; CnCnt++)
                {
                    for (int Cmd = 0; Cmd < Slaves[CnCnt].InitCmds.Count; Cmd++)
                    {
                        InitCmd.GeneraCmd(Slaves[CnCnt].InitCmds[Cmd].InitCmdSlave);
                    }
                }

                // Called once, after every GeneraCmd and GeneraCmdMailBox call, so the init output
                // covers every command passed in above.
                InitCmd.GeneraFileInit();

                // IoVar takes both IO areas and the invert flag; it also supplies PuntOut,
                // PuntInput and the variable lists used later.
                IoVar IoVariable = new IoVar
                (
                    Inputs,
                    Outputs,
                    Provider.InvertVariableList
                );

                string Code = "";
                string EndCode = "";

                int CalcRangeVarOutMax;
                int CalcRangeVarOutMin;
                int CalcRangeVarInMax;
                int CalcRangeVarInMin;

                GetRangeVarOutput(out CalcRangeVarOutMax, out CalcRangeVarOutMin);
                GetRangeVarInput(out CalcRangeVarInMax, out CalcRangeVarInMin);

                int CalcRangeVarMin;

                // The accepted span is the union of both ranges; with outputs from 0 to 64 and
                // inputs from 64 to 128, the span is 0 to 128, and cyclic commands are tested
                // against this combined span.
                if (CalcRangeVarOutMin < CalcRangeVarInMin)
                {
                    CalcRangeVarMin = CalcRangeVarOutMin;
                }
                else
                {
                    CalcRangeVarMin = CalcRangeVarInMin;
                }

                int CalcRangeVarMax;

                if (CalcRangeVarOutMax > CalcRangeVarInMax)
                {
                    CalcRangeVarMax = CalcRangeVarOutMax;
                }
                else
                {
                    CalcRangeVarMax = CalcRangeVarInMax;
                }


                int NumByteInMem;

                // OffsFirst is subtracted from the dimension to get the byte count used for
                // inverted addresses; an empty area counts as 0, and addresses in that area are
                // forced to 0 below.
                if (Inputs.Dimension > 0)
                {
                    NumByteInMem = Inputs.Dimension - Inputs.OffsFirst;
                }
                else
                {
                    NumByteInMem = 0;
                }

                int NumByteOutMem;

                if (Outputs.Dimension > 0)
                {
                    NumByteOutMem = Outputs.Dimension - Outputs.OffsFirst;
                }
                else
                {
                    NumByteOutMem = 0;
                }

                // For each cyclic command, 10 is added to InputOffs, then StartOffsetInput is
                // subtracted to get a byte address relative to the first input variable, and the
                // value is multiplied by 8 for the bit test; with InputOffs 16 and
                // StartOffsetInput 26, RealInputOffs is 0 and the bit start is 208, and a
                // DataLength of 4 adds 32 bits.
                for (int cntCycli = 0; cntCycli < Cyclic.Count; cntCycli++)
                {
                    int TempBitInputOffs = int.Parse(Cyclic[cntCycli].InputOffs) + 10;
                    int RealInputOffs = TempBitInputOffs - StartOffsetInput;
                    TempBitInputOffs = TempBitInputOffs * 8;

                    int BitDataLength = int.Parse(Cyclic[cntCycli].DataLength) * 8;

                    if (TempBitInputOffs >= CalcRangeVarMin && (TempBitInputOffs + BitDataLength) <= CalcRangeVarMax)
                    {
                        // The same bit variable is reused for the output offset, and the input's
                        // BitDataLength is applied to it as well, so both directions must fit the
                        // combined span before a line is emitted.
                        TempBitInputOffs = int.Parse(Cyclic[cntCycli].OutputOffs) + 10;
                        int RealOutputOffs = TempBitInputOffs - StartOffsetOutput;
                        TempBitInputOffs = TempBitInputOffs * 8;

                        if (TempBitInputOffs >= CalcRangeVarMin && (TempBitInputOffs + BitDataLength) <= CalcRangeVarMax)
                        {
                            int AdrOut = 0;
                            int AdrIn = 0;

                            // When the list is inverted, addresses count back from the end of each
                            // area; with NumByteOutMem 20, RealOutputOffs 4 and DataLength 4,
                            // AdrOut is 12, while without inversion it stays 4.
                            if (Provider.InvertVariableList)
                            {
                                AdrOut = NumByteOutMem - RealOutputOffs - int.Parse(Cyclic[cntCycli].DataLength);
                                AdrIn = NumByteInMem - RealInputOffs - int.Parse(Cyclic[cntCycli].DataLength);
                            }
                            else
                            {
                                AdrOut = RealOutputOffs;
                                AdrIn = RealInputOffs;
                            }

                            // An empty area has no meaningful address, so its address is forced to
                            // 0 whatever the offsets gave.
                            if (NumByteInMem == 0)
                            {
                                AdrIn = 0;
                            }
                            if (NumByteOutMem == 0)
                            {
                                AdrOut = 0;
                            }

                            // A negative address leads to one IoVariable._AddInput call for each
                            // missing position, counting up from 0; AdrIn of -3 gives calls with
                            // 0, 1 and 2. The negative value itself is still written into the line
                            // below.
                            if (AdrIn < 0)
                            {
                                int abs = Math.Abs(AdrIn);

                                for (int cnt = 0; cnt < abs; cnt++)
                                {
                                    IoVariable._AddInput(cnt);
                                }
                            }
                            // Same handling for outputs, through IoVariable._AddOut.
                            if (AdrOut < 0)
                            {
                                int abs = Math.Abs(AdrOut);

                                for (int cnt = 0; cnt < abs; cnt++)
                                {
                                    IoVariable._AddOut(cnt);
                                }
                            }

                            // Each accepted command adds one line starting with CRLF, in the form
                            // ec_process_data(Cmd,Addr,DataLength,PuntOut+AdrIn,PuntInput+AdrOut,Cnt);
                            // the pointers are text concatenated with numeric offsets, not
                            // computed values.
                            Code += "\r\nec_process_data(";
                            Code += Cyclic[cntCycli].Cmd + ",";
                            Code += Cyclic[cntCycli].Addr + ",";
                            Code += Cyclic[cntCycli].DataLength + ",";
                            Code += IoVariable.PuntOut + "+" + AdrIn.ToString() + ",";
                            Code += IoVariable.PuntInput + "+" + AdrOut.ToString() + ",";
                            Code += Cyclic[cntCycli].Cnt + ")";
                        }
                    }
                }

                // If no cyclic command fell inside the span (including when the Cyclic section was
                // missing), this exception is caught below and no output file is written.
                if (Code == "")
                {
                    throw new Exception("Section Cyclic NO CODE FOUND.");
                }

                if (Master.Config != null)
                {
                    // The init task block is written only when at least one of the two defaults is
                    // turned off; with both defaults on, EndCode stays empty and nothing is
                    // appended.
                    if (!Master.Config.UseDefaultRepetitionsData || !Master.Config.AutoDCSync)
                    {
                        EndCode += "\r\n#CODE INIT TASK#";

                        if (!Master.Config.UseDefaultRepetitionsData)
                        {
                            // The repetition line carries PDBeforeSafeOp as 1 or 0, then
                            // NumRepetitions and RepetitionTime.
                            EndCode += "\r\nsystem_utility(201,";

                            EndCode += Master.Config.PDBeforeSafeOp ? "1," : "0,";
                            EndCode += Master.Config.NumRepetitions.ToString() + ",";
                            EndCode += Master.Config.RepetitionTime.ToString() + ")";
                        }

                        if (!Master.Config.AutoDCSync)
                        {
                            // Flag packs two options into bits: DCSyncEnabled sets 1 and
                            // AutosetDCTime sets 2, so both give 3 and neither gives 0.
                            int Flag = 0;

                            if (Master.Config.DCSyncEnabled)
                            {
                                Flag |= 0x0001;
                            }

                            if (Master.Config.AutosetDCTime)
                            {
                                Flag |= 0x0002;
                            }

                            EndCode += "\r\nsystem_utility(202,";

                            EndCode += Flag.ToString() + ",";
                            // The shift time is written as the text expression
                            // TAUMICRO*<ShiftTime>*1000, so the multiplication is left to whatever
                            // reads the file.
                            EndCode += "TAUMICRO*" + Master.Config.ShiftTime.ToString() + "*1000,";
                            EndCode += "0)";
                        }

                        EndCode += "\r\n#END CODE INIT TASK#";
                    }
                }

                // The output order is slave configuration, init configuration, the input variable
                // block, the output variable block, the dimension, the cyclic code, and then the
                // optional init task; each marker line ends in CRLF.
                string Out = Slave.GetCfg + InitCmd.GetCfg;

                Out += "#VAR_INPUT#\r\n";

                for (int cntV = 0; cntV < IoVariable.GetVarInput.Count; cntV++)
                {
                    Out += IoVariable.GetVarInput[cntV] + "\r\n";
                }

                Out += "#ENDVAR_INPUT#\r\n";

                Out += "#VAR_OUTPUT#\r\n";

                for (int cntV = 0; cntV < IoVariable.GetVarOut.Count; cntV++)
                {
                    Out += IoVariable.GetVarOut[cntV] + "\r\n";
                }

                Out += "#ENDVAR_OUTPUT#\r\n";



                // -- dimensioni per il freq -
                Out += "#DIMENSION#\r\n";
                // The dimension is the sum of both areas as they stand after the alignment done in
                // LoadFile.
                Out += (Inputs.Dimension + Outputs.Dimension).ToString() + "\r\n";
                Out += "#END_DIMENSION#\r\n";
                // -- dimensioni per il freq -


                Out += "#CODE#" + Code + "\r\n#ENDCODE#";

                if (EndCode != "")
                {
                    Out += EndCode;
                }

                Out += "\r\n";

                // WriteAllText replaces any existing file at the target path.
                File.WriteAllText(filename, Out);

                // Salva Input Output File XML...
                SaveFile(Filename);

                // Reached after SaveFile(Filename) rewrites the loaded XML in place; its bool
                // result is not consulted, so only an exception from it changes this outcome.
                return true;
            }
            catch (Exception ex)
            {
                // The stack trace is appended to the message, so LastError here is multi-line
                // diagnostic text rather than one of the short "@_" messages used elsewhere.
                LastError = "ERROR FOUND:\n" + ex.Message + "\n\n" + ex.StackTrace;

                return false;
            }
        }


        // -------------------------------------------------------
        // GESTIONE SEZIONE INFO MASTER...
        // -------------------------------------------------------
        private bool LoadSectionInfoMaster(string filename, ELSAVIAEthercatMasterCfgData Cfg)
        {

            // Each section loader parses the file again on its own instead of sharing LoadFile's
            // document.
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);

            XmlNodeList mastXmlNodeList = doc.GetElementsByTagName("Master");

            int CrtIndx = ELSAVIAEthercatUtilities.GetNameNode
            (
                mastXmlNodeList,
                "Master"
            );

            // A missing Master stops only this loader; LoadFile records the failure and still runs
            // the other sections.
            if (CrtIndx == -1)
            {
                LastError = "@_Master Section not found....\nImpossible to continue";

                return false;
            }

            XmlNodeList ChildNodes = mastXmlNodeList[CrtIndx].ChildNodes;

            CrtIndx = ELSAVIAEthercatUtilities.GetNameNode
            (
                ChildNodes,
                "Info"
            );

            if (CrtIndx == -1)
            {
                LastError = "@_Master-Info section not found....\nImpossible to continue.";

                return false;
            }

            XmlNodeList ChildNodes2 = ChildNodes[CrtIndx].ChildNodes;

            // GetKeyName reads the text of the named child, and the code elsewhere treats an empty
            // result as an absent tag.
            string Name = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes2, "Name");
            string Destination = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes2, "Destination");
            string Source = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes2, "Source");
            string EtherType = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes2, "EtherType");

            // Controllo ....
            if (string.Compare(EtherType, "a488") != 0)
            {
                LastError = "@_Master-EtherType Section error\nImpossible to continue.";

                return false;
            }

            // Master is replaced only after every check passes, so on failure the Master created
            // in LoadFile stays without this info or Cfg.
            Master = new ELSAVIAEthercatMaster();

            // Config refers to the same Cfg object LoadFile built, so the TAU that LoadFile
            // assigns afterward goes into it.
            Master.Config = Cfg;

            Master.SetInfo(Destination, Source, EtherType, Name);

            return true;
        }

        // -------------------------------------------------------
        // GESTIONE SEZIONE INIT CMD MASTER... (8)...
        // -------------------------------------------------------
        private bool LoadSectionInitCmdMaster(string filename)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);

            XmlNodeList mastXmlNodeList = doc.GetElementsByTagName("Master");

            int CrtIndx = ELSAVIAEthercatUtilities.GetNameNode
            (
                mastXmlNodeList,
                "Master"
            );

            // The index from GetNameNode is used directly here, which relies on
            // LoadSectionInfoMaster having already found a Master element.
            XmlNodeList ChildNodes = mastXmlNodeList[CrtIndx].ChildNodes;

            // Prendo la sezione <InitsCmds>...
            CrtIndx = ELSAVIAEthercatUtilities.GetNameNode
            (
                ChildNodes,
                "InitCmds"
            );

            // A missing or empty InitCmds section returns false, which makes LoadFile return false
            // even though the rest of the file loads.
            if (CrtIndx == -1)
            {
                // ATTENZIONE non è obbligatorio controllare sempre se Indx = -1...
                return false;
            }

            XmlNodeList ChildNodes2 = ChildNodes[CrtIndx].ChildNodes;

            if (ChildNodes2.Count == 0)
            {
                return false;
            }

            // Every child of InitCmds is treated as one command, whatever its tag name.
            for (int cnt = 0; cnt < ChildNodes2.Count; cnt++)
            {
                XmlNodeList ChildNodes3 = ChildNodes2[cnt].ChildNodes;

                ELSAVIAEthercatInitCmd CrtInit = new ELSAVIAEthercatInitCmd();

                // Transition can repeat, so it is collected by scanning every child in document
                // order; the single-valued tags below are read with GetKeyName.
                for (int cnt2 = 0; cnt2 < ChildNodes3.Count; cnt2++)
                {
                    // Transition è l'unico tag presente più di una volta, quindi
                    // l'unico caso in cui utilizzare la funzione "GetNameNode"...
                    if (ChildNodes3[cnt2].Name == "Transition")
                    {
                        CrtInit.AddTransition(ChildNodes3[cnt2].InnerText);
                    }
                }

                // Post-increment: the command takes the current counter, and the shared field
                // moves on for the next command in any section.
                CrtInit.IndexInit = IndexInit++;
                CrtInit.Ado = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Ado");
                CrtInit.Adp = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Adp");
                CrtInit.Addr = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Addr");
                CrtInit.BeforeSlave = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "BeforeSlave");
                CrtInit.Cmd = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Cmd");
                CrtInit.Cnt = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Cnt");
                CrtInit.Ccs = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Ccs");
                CrtInit.Comment = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Comment");
                CrtInit.Data = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Data");
                CrtInit.DataLength = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "DataLength");
                CrtInit.Requires = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Requires");
                CrtInit.Retries = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Retries");

                // A non-empty Validate text is taken to mean the tag exists; only then are its
                // Data, DataMask and Timeout children read, otherwise the Validate fields keep
                // their defaults.
                if (ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Validate") != string.Empty)
                {
                    int Indx = ELSAVIAEthercatUtilities.GetNameNode(ChildNodes3, "Validate");

                    XmlNodeList ValidateNx = ChildNodes3[Indx].ChildNodes;

                    CrtInit.ValidateData = ELSAVIAEthercatUtilities.GetKeyName(ValidateNx, "Data");
                    CrtInit.ValidateDataMask = ELSAVIAEthercatUtilities.GetKeyName(ValidateNx, "DataMask");
                    CrtInit.ValidateTimeOut = ELSAVIAEthercatUtilities.GetKeyName(ValidateNx, "Timeout");
                }

                Master.AddInitCmd(CrtInit);
            }

            return true;
        }

        // -------------------------------------------------------
        // GESTIONE SEZIONE SLAVE...
        // -------------------------------------------------------
        private bool LoadSectionSlave(string filename)
        {
            // GetElementsByTagName finds Slave elements at any depth, and their order in this list
            // fixes each slave's index in Slaves for the rest of the program.
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);

            // carica tutti le sezioni "Slave"...
            XmlNodeList CrtList = doc.GetElementsByTagName("Slave");

            // Per crearmi tante sezioni quante ne trovo...
            int CntSlave;

            // All slave objects are created up front so the later passes can address them by list
            // position, and each pass fills only the sections that slave has.
            for (CntSlave = 0; CntSlave < CrtList.Count; CntSlave++)
            {
                Slaves.Add(Provider.CreateSlave());
            }

            int CrtIndx;

            // --------------------------------------
            // Gestisco la sezione Info del singolo slave...
            for (CntSlave = 0; CntSlave < CrtList.Count; CntSlave++)
            {
                // Prendo la sezione del singolo slave...
                XmlNodeList CrtArray = CrtList[CntSlave].ChildNodes;

                // Prendo la sezione <Info>...
                CrtIndx = ELSAVIAEthercatUtilities.GetNameNode(CrtArray, "Info");

                // A slave without Info gets no AddInfoSlave call.
                if (CrtIndx != -1)
                {
                    // Ora mi occupo di prendere la sezione dati...
                    XmlNodeList CrtArray2 = CrtArray[CrtIndx].ChildNodes;

                    // Istanzio la sezione Info...
                    ELSAVIAEthercatInfoSlave Info = new ELSAVIAEthercatInfoSlave();

                    Info.AutoIncAddr = ELSAVIAEthercatUtilities.GetKeyName(CrtArray2, "AutoIncAddr");
                    Info.Name = ELSAVIAEthercatUtilities.GetKeyName(CrtArray2, "Name");
                    Info.PhysAddr = ELSAVIAEthercatUtilities.GetKeyName(CrtArray2, "PhysAddr");
                    Info.Physics = ELSAVIAEthercatUtilities.GetKeyName(CrtArray2, "Physics");
                    Info.ProductCode = ELSAVIAEthercatUtilities.GetKeyName(CrtArray2, "ProductCode");
                    Info.RevisionNo = ELSAVIAEthercatUtilities.GetKeyName(CrtArray2, "RevisionNo");
                    Info.SerialNo = ELSAVIAEthercatUtilities.GetKeyName(CrtArray2, "SerialNo");
                    Info.VendorId = ELSAVIAEthercatUtilities.GetKeyName(CrtArray2, "VendorId");

                    Slaves[CntSlave].AddInfoSlave(Info);
                }
            }

            // IndexStruct counts only slaves that have ProcessData, so it can trail the slave
            // position; if slaves 0 and 2 have ProcessData and slave 1 does not, slave 2 gets
            // index 1.
            int IndexStruct = 0;

            // --------------------------------------
            // Gestisco la sezione "ProcessData" del singolo slave...
            for (CntSlave = 0; CntSlave < CrtList.Count; CntSlave++)
            {
                // Prendo la sezione del singolo slave...
                XmlNodeList CrtArray = CrtList[CntSlave].ChildNodes;

                // Prendo la sezione <ProcessData>...
                CrtIndx = ELSAVIAEthercatUtilities.GetNameNode(CrtArray, "ProcessData");

                if (CrtIndx != -1)
                {
                    // Ora mi occupo di prendere la sezione dati...
                    XmlNodeList CrtArray2 = CrtArray[CrtIndx].ChildNodes;

                    ELSAVIAEthercatProcessDataSlave ProcessData = new ELSAVIAEthercatProcessDataSlave();

                    // Prendo la sezione <Send>... info...
                    CrtIndx = ELSAVIAEthercatUtilities.GetNameNode(CrtArray2, "Send");

                    // Send becomes the slave's SendData and Recv its ReceiveData; these are what
                    // GetRangeVarOutput and GetRangeVarInput later read.
                    if (CrtIndx != -1)
                    {
                        XmlNodeList CrtArray4 = CrtArray2[CrtIndx].ChildNodes;

                        string CrtBitStart = ELSAVIAEthercatUtilities.GetKeyName(CrtArray4, "BitStart");
                        string CrtBitLength = ELSAVIAEthercatUtilities.GetKeyName(CrtArray4, "BitLength");

                        // BitStart and BitLength are kept as strings here and parsed only later by
                        // the range methods, so a non-numeric value fails when a range is
                        // computed, not at this point.
                        ELSAVIAEthercatSendReceive SendProces = new ELSAVIAEthercatSendReceive(CrtBitStart, CrtBitLength);

                        ProcessData.AddSend(SendProces);
                    }

                    // Prendo la sezione <Recv>... info...
                    CrtIndx = ELSAVIAEthercatUtilities.GetNameNode(CrtArray2, "Recv");

                    if (CrtIndx != -1)
                    {
                        XmlNodeList CrtArray4 = CrtArray2[CrtIndx].ChildNodes;

                        string CrtBitStart = ELSAVIAEthercatUtilities.GetKeyName(CrtArray4, "BitStart");
                        string CrtBitLength = ELSAVIAEthercatUtilities.GetKeyName(CrtArray4, "BitLength");

                        ELSAVIAEthercatSendReceive ReceiveProces = new ELSAVIAEthercatSendReceive(CrtBitStart, CrtBitLength);

                        ProcessData.AddReceive(ReceiveProces);
                    }

                    Slaves[CntSlave].AddProcessData(ProcessData, IndexStruct++);
                }
            }

            // The counter restarts at 0 so the mailbox structures get their own numbering,
            // counting only slaves that have a Mailbox.
            IndexStruct = 0;

            // --------------------------------------
            // Gestisco la sezione "Mailbox" del singolo slave...
            for (CntSlave = 0; CntSlave < CrtList.Count; CntSlave++)
            {
                // Prendo la sezione del singolo slave...
                XmlNodeList CrtArray = CrtList[CntSlave].ChildNodes;

                // Prendo la sezione <Mailbox>...
                CrtIndx = ELSAVIAEthercatUtilities.GetNameNode(CrtArray, "Mailbox");

                if (CrtIndx != -1)
                {
                    // Ora mi occupo di prendere la sezione dati...
                    XmlNodeList CrtArray2 = CrtArray[CrtIndx].ChildNodes;

                    ELSAVIAEthercatMailBoxes MailBoxes = new ELSAVIAEthercatMailBoxes();

                    // Prendo la sezione <Send>... info...
                    CrtIndx = ELSAVIAEthercatUtilities.GetNameNode(CrtArray2, "Send");

                    if (CrtIndx != -1)
                    {
                        XmlNodeList CrtArray4 = CrtArray2[CrtIndx].ChildNodes;

                        // Mailbox areas are read from the Start and Length tags rather than
                        // BitStart and BitLength; the send side has no PollTime and gets "0".
                        string CrtBitStart = ELSAVIAEthercatUtilities.GetKeyName(CrtArray4, "Start");
                        string CrtBitLength = ELSAVIAEthercatUtilities.GetKeyName(CrtArray4, "Length");

                        ELSAVIAEthercatSendReceiveMailBox SendMailBox = new ELSAVIAEthercatSendReceiveMailBox(CrtBitStart, CrtBitLength, "0");

                        MailBoxes.AddSend(SendMailBox);
                    }

                    // Prendo la sezione <Recv>... info...
                    CrtIndx = ELSAVIAEthercatUtilities.GetNameNode(CrtArray2, "Recv");

                    if (CrtIndx != -1)
                    {
                        XmlNodeList CrtArray4 = CrtArray2[CrtIndx].ChildNodes;

                        string CrtBitStart = ELSAVIAEthercatUtilities.GetKeyName(CrtArray4, "Start");
                        string CrtBitLength = ELSAVIAEthercatUtilities.GetKeyName(CrtArray4, "Length");
                        string CrtPollTime = ELSAVIAEthercatUtilities.GetKeyName(CrtArray4, "PollTime");

                        ELSAVIAEthercatSendReceiveMailBox ReceiveMailBox = new ELSAVIAEthercatSendReceiveMailBox(CrtBitStart, CrtBitLength, CrtPollTime);

                        MailBoxes.AddReceive(ReceiveMailBox);
                    }

                    // Protocol starts empty and becomes "CoE" only if one of the Protocol tags,
                    // read in order by GetKeyNames, equals it exactly.
                    MailBoxes.Protocol = "";

                    string[] CrtProtocollList = ELSAVIAEthercatUtilities.GetKeyNames(CrtArray2, "Protocol");

                    for (int cnt = 0; cnt < CrtProtocollList.Length; cnt++)
                    {
                        string CrtProt = CrtProtocollList[cnt];

                        if (CrtProt == "CoE")
                        {
                            // buon sanosa di gestioni nella GUI...
                            MailBoxes.Protocol = CrtProt;

                            break;
                        }
                    }

                    // Per ora ho implementato solo il CoE...
                    if (MailBoxes.Protocol != "CoE" && MailBoxes.Protocol != "")
                    {
                        LastError = "@_Protocol not supported\n" + MailBoxes.Protocol;

                        return false;
                    }

                    // Prendo la sezione del CoE...
                    CrtIndx = ELSAVIAEthercatUtilities.GetNameNode(CrtArray2, "CoE");

                    // CoE init commands continue the shared IndexInit numbering after the master's
                    // commands and after those of earlier slaves.
                    if (CrtIndx != -1)
                    {
                        XmlNodeList CrtArray3 = CrtArray2[CrtIndx].ChildNodes;

                        // Prendo la sezione <InitCmds>...
                        CrtIndx = ELSAVIAEthercatUtilities.GetNameNode(CrtArray3, "InitCmds");

                        if (CrtIndx != -1)
                        {
                            XmlNodeList CrtArray4 = CrtArray3[CrtIndx].ChildNodes;

                            // Mi scorro tutti gli InitCmds...
                            for (int cnt = 0; cnt < CrtArray4.Count; cnt++)
                            {
                                XmlNodeList CrtArray5 = CrtArray4[cnt].ChildNodes;

                                // Ora che ho trovato le sezioni degli InitCmds devo compilarli..
                                ELSAVIAEthercatInitCmdMailBox CrtCmdMailBox = new ELSAVIAEthercatInitCmdMailBox();

                                for (int cnt2 = 0; cnt2 < CrtArray5.Count; cnt2++)
                                {
                                    // Transition è l'unico tag presente più di una volta, quindi
                                    // l'unico caso in cui utilizzare la funzione "GetNameNode"...
                                    if (CrtArray5[cnt2].Name == "Transition")
                                    {
                                        CrtCmdMailBox.AddTransition(CrtArray5[cnt2].InnerText);
                                    }
                                }

                                CrtCmdMailBox.IndexInit = IndexInit++;
                                CrtCmdMailBox.BeforeSlave = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "BeforeSlave");
                                CrtCmdMailBox.Requires = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Requires");
                                CrtCmdMailBox.Ccs = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Ccs");
                                CrtCmdMailBox.Cnt = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Cnt");
                                CrtCmdMailBox.Comment = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Comment");
                                CrtCmdMailBox.Data = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Data");
                                CrtCmdMailBox.DataLength = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "DataLength");
                                CrtCmdMailBox.Index = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Index");
                                CrtCmdMailBox.SubIndex = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "SubIndex");
                                CrtCmdMailBox.Timeout = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Timeout");

                                if (ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Validate") != string.Empty)
                                {
                                    int Indx = ELSAVIAEthercatUtilities.GetNameNode(CrtArray5, "Validate");

                                    XmlNodeList ValidateNx = CrtArray5[Indx].ChildNodes;

                                    CrtCmdMailBox.ValidateData = ELSAVIAEthercatUtilities.GetKeyName(ValidateNx, "Data");
                                    CrtCmdMailBox.ValidateDataMask = ELSAVIAEthercatUtilities.GetKeyName(ValidateNx, "DataMask");
                                    CrtCmdMailBox.ValidateTimeOut = ELSAVIAEthercatUtilities.GetKeyName(ValidateNx, "Timeout");
                                }

                                // Aggiungo l'InitCmds alla mailbox...
                                MailBoxes.AddInitCmd(CrtCmdMailBox);
                            }
                        }
                    }

                    // Each slave with a Mailbox section gets a structure index from the running
                    // counter, whether or not it had a CoE block.
                    Slaves[CntSlave].AddMailBox(MailBoxes, IndexStruct++);
                }
            }

            // --------------------------------------
            // Gestisco la sezione "InitsCmds"...
            // Prendo prima tutti se esistono su tutti gli slave...
            int IndexSlvInitCmd = 0;

            // IndexSlvInitCmd counts only slaves that have InitCmds; each of them first opens its
            // section, then registers each command with its section index and its position within
            // the section, and finally stores the collected structure.
            for (int CntSlv = 0; CntSlv < CrtList.Count; CntSlv++)
            {
                XmlNodeList CrtArray = CrtList[CntSlv].ChildNodes;

                // Prendo la sezione <InitsCmds>...
                CrtIndx = ELSAVIAEthercatUtilities.GetNameNode(CrtArray, "InitCmds");

                if (CrtIndx != -1)
                {
                    // The section has to be added before the AddInitCmd calls below that refer to
                    // it by IndexSlvInitCmd.
                    Slaves[CntSlv].AddSectionInitCmds(IndexSlvInitCmd);

                    XmlNodeList CrtArray4 = CrtArray[CrtIndx].ChildNodes;

                    // Struttura InitCmd per slave
                    ELSAVIAEthercatInitCmdSlave StruInitCmd = new ELSAVIAEthercatInitCmdSlave();

                    // Mi scorro tutti gli InitCmds...
                    for (int cnt = 0; cnt < CrtArray4.Count; cnt++)
                    {
                        XmlNodeList CrtArray5 = CrtArray4[cnt].ChildNodes;

                        // Ora che ho trovato le sezioni degli InitCmds devo compilarli..
                        ELSAVIAEthercatInitCmd CrtCmdSlave = new ELSAVIAEthercatInitCmd();

                        for (int cnt2 = 0; cnt2 < CrtArray5.Count; cnt2++)
                        {
                            // Transition è l'unico tag presente più di una volta, quindi
                            // l'unico caso in cui utilizzare la funzione "GetNameNode"...
                            if (CrtArray5[cnt2].Name == "Transition")
                            {
                                CrtCmdSlave.AddTransition(CrtArray5[cnt2].InnerText);
                            }
                        }

                        CrtCmdSlave.IndexInit = IndexInit++;
                        CrtCmdSlave.Ado = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Ado");
                        CrtCmdSlave.Adp = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Adp");
                        CrtCmdSlave.Addr = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Addr");
                        CrtCmdSlave.Cmd = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Cmd");
                        CrtCmdSlave.Cnt = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Cnt");
                        CrtCmdSlave.Ccs = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Ccs");
                        CrtCmdSlave.Comment = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Comment");
                        CrtCmdSlave.Data = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Data");
                        CrtCmdSlave.DataLength = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "DataLength");
                        CrtCmdSlave.Requires = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Requires");
                        CrtCmdSlave.BeforeSlave = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "BeforeSlave");
                        CrtCmdSlave.Retries = ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Retries");

                        if (ELSAVIAEthercatUtilities.GetKeyName(CrtArray5, "Validate") != string.Empty)
                        {
                            int Indx = ELSAVIAEthercatUtilities.GetNameNode(CrtArray5, "Validate");

                            XmlNodeList ValidateNx = CrtArray5[Indx].ChildNodes;

                            CrtCmdSlave.ValidateData = ELSAVIAEthercatUtilities.GetKeyName(ValidateNx, "Data");
                            CrtCmdSlave.ValidateDataMask = ELSAVIAEthercatUtilities.GetKeyName(ValidateNx, "DataMask");
                            CrtCmdSlave.ValidateTimeOut = ELSAVIAEthercatUtilities.GetKeyName(ValidateNx, "Timeout");
                        }

                        // The same command instance goes into StruInitCmd and to AddInitCmd; no
                        // copy is made here.
                        StruInitCmd.InitCmdSlave.Add(CrtCmdSlave);

                        // IndexSlvInitCmd = indica la sezione di appartenenza, una sezione per ogni slavi...
                        Slaves[CntSlv].AddInitCmd(CrtCmdSlave, IndexSlvInitCmd, cnt);
                    }

                    // Una struttura per ogni slave...
                    Slaves[CntSlv].AddStruInitCmd(StruInitCmd);

                    IndexSlvInitCmd++;
                }
            }

            // --------------------------------------
            // Gestisco la sezione "DC" del singolo slave...
            CrtList = doc.GetElementsByTagName("Slave");

            // Unlike ProcessData and Mailbox, DC is registered with the slave's list position, not
            // with a count of DC sections.
            for (int CntSlave2 = 0; CntSlave2 < CrtList.Count; CntSlave2++)
            {
                // Prendo la sezione del singolo slave...
                XmlNodeList CrtArray = CrtList[CntSlave2].ChildNodes;

                // Prendo la sezione <DC>...
                CrtIndx = ELSAVIAEthercatUtilities.GetNameNode(CrtArray, "DC");

                if (CrtIndx != -1)
                {
                    // Ora mi occupo di prendere la sezione dati...
                    XmlNodeList CrtArray2 = CrtArray[CrtIndx].ChildNodes;

                    ELSAVIAEthercatDCSlave DCSlave = new ELSAVIAEthercatDCSlave();

                    // These stay as text; UpdateTAU later replaces CycleTime0, and SaveFile writes
                    // ShiftTime back into the XML.
                    DCSlave.CycleTime0 = ELSAVIAEthercatUtilities.GetKeyName(CrtArray2, "CycleTime0");
                    DCSlave.CycleTime1 = ELSAVIAEthercatUtilities.GetKeyName(CrtArray2, "CycleTime1");
                    DCSlave.ReferenceClock = ELSAVIAEthercatUtilities.GetKeyName(CrtArray2, "ReferenceClock");
                    DCSlave.ShiftTime = ELSAVIAEthercatUtilities.GetKeyName(CrtArray2, "ShiftTime");

                    Slaves[CntSlave2].AddDC(DCSlave, CntSlave2);
                }
            }

            // Reaching here means true; missing Info, ProcessData, Mailbox, InitCmds or DC
            // sections do not count as failures.
            return true;
        }

        // -------------------------------------------------------
        // GESTIONE SEZIONE CYCLIC...
        // -------------------------------------------------------
        private bool LoadSectionCyclic(string filename)
        {
            // The Provider's instance replaces the Cyclic created in LoadFile, so any cyclic type
            // it supplies is the one that gets filled.
            Cyclic = Provider.CreateCyclic();

            XmlDocument doc = new XmlDocument();
            doc.Load(filename);

            XmlNodeList mastXmlNodeList = doc.GetElementsByTagName("Cyclic");

            int Indx = ELSAVIAEthercatUtilities.GetNameNode
            (
                mastXmlNodeList,
                "Cyclic"
            );

            XmlNodeList ChildNodes = mastXmlNodeList[Indx].ChildNodes;

            // Prendo la sezione <Frame>...
            Indx = ELSAVIAEthercatUtilities.GetNameNode
            (
                ChildNodes,
                "Frame"
            );

            // Without a Frame, or with an empty one, no commands are added and false is returned;
            // GeneratePxeFile then finds no cyclic code and fails.
            if (Indx == -1)
            {
                return false;
            }

            XmlNodeList ChildNodes2 = ChildNodes[Indx].ChildNodes;

            if (ChildNodes2.Count == 0)
            {
                return false;
            }

            // Every child of Frame is one command; State may repeat and is collected by scanning,
            // while the other fields are single tags.
            for (int cnt = 0; cnt < ChildNodes2.Count; cnt++)
            {
                XmlNodeList ChildNodes3 = ChildNodes2[cnt].ChildNodes;

                ELSAVIAEthercatCmdCyclic CrtCyclic = new ELSAVIAEthercatCmdCyclic();

                for (int cnt2 = 0; cnt2 < ChildNodes3.Count; cnt2++)
                {
                    // State è l'unico tag presente più di una volta, quindi
                    // l'unico caso in cui non utilizzare la funzione "GetKeyName"...
                    if (ChildNodes3[cnt2].Name == "State")
                    {
                        CrtCyclic.AddState(ChildNodes3[cnt2].InnerText);
                    }
                }

                // These values stay as strings; GeneratePxeFile parses InputOffs, OutputOffs and
                // DataLength with int.Parse, so non-numeric ones fail during generation rather
                // than here.
                CrtCyclic.Addr = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Addr");
                CrtCyclic.Ado = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Ado");
                CrtCyclic.Adp = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Adp");
                CrtCyclic.Cmd = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Cmd");
                CrtCyclic.Cnt = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Cnt");
                CrtCyclic.Comment = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "Comment");
                CrtCyclic.DataLength = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "DataLength");
                CrtCyclic.InputOffs = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "InputOffs");
                CrtCyclic.OutputOffs = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes3, "OutputOffs");

                Cyclic.AddCyclicStru(CrtCyclic);
            }

            return true;
        }


        // -------------------------------------------------------
        // GESTIONE SEZIONE INPUT...
        // -------------------------------------------------------
        private void LoadSectionInputs(string PathXml)
        {
            // The Provider's IO object replaces the one LoadFile created, and it receives
            // Provider.TempFitt before any variable is added.
            Inputs = Provider.CreateIO();

            Inputs.TempFitt = Provider.TempFitt;

            XmlDocument doc = new XmlDocument();
            doc.Load(PathXml);

            XmlNodeList ChildNodesProcesImage = doc.GetElementsByTagName("ProcessImage");

            int CrtIndx = ELSAVIAEthercatUtilities.GetNameNode
            (
                ChildNodesProcesImage,
                "ProcessImage"
            );

            XmlNodeList ChildNodes = ChildNodesProcesImage[CrtIndx].ChildNodes;

            if (CrtIndx == -1)
            {
                // ATTENZIONE la sezione Inputs è obbligatoria...
                return;
            }

            CrtIndx = ELSAVIAEthercatUtilities.GetNameNode
            (
                ChildNodes,
                "Inputs"
            );

            XmlNodeList ChildNodes2 = ChildNodes[CrtIndx].ChildNodes;

            // An empty Inputs section returns before StartOffsetInput is reset, so it keeps its
            // earlier value (0 on a fresh instance).
            if (ChildNodes2.Count == 0)
            {
                // ATTENZIONE La sezione di ingresso è obbligatoria...
                return;
            }

            // ByteSize is copied as text; the Dimension used elsewhere comes from the IO object,
            // not from this value.
            Inputs.ByteSize = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes2, "ByteSize");

            // int.MaxValue acts as the starting minimum so that the first Variable's byte offset
            // replaces it; it stays int.MaxValue when no Variable child exists.
            StartOffsetInput = int.MaxValue;

            for (int cnt = 0; cnt < ChildNodes2.Count; cnt++)
            {
                if (ChildNodes2[cnt].Name == "Variable")
                {
                    XmlNodeList CrtVarTag = ChildNodes2[cnt].ChildNodes;

                    // Integer division gives the byte that holds the first bit; BitOffs 212 gives
                    // byte 26. Every Variable counts toward the minimum, including ones the range
                    // test below rejects.
                    int CurrentBitOffset = int.Parse(ELSAVIAEthercatUtilities.GetKeyName(CrtVarTag, "BitOffs"));
                    int CrtOffs = CurrentBitOffset / 8;

                    if (CrtOffs < StartOffsetInput)
                    {
                        StartOffsetInput = CrtOffs;
                    }

                    int CurrentBitSize = int.Parse(ELSAVIAEthercatUtilities.GetKeyName(CrtVarTag, "BitSize"));

                    int CrtRangeMax;
                    int CrtRangeMin;

                    GetRangeVarInput(out CrtRangeMax, out CrtRangeMin);

                    // A variable is kept when its end bit (offset plus size) falls within the
                    // receive range; with a range of 0 to 64, offset 32 and size 16 ends at 48 and
                    // is kept, while offset 64 and size 8 ends at 72 and is dropped.
                    if ((CurrentBitSize + CurrentBitOffset) <= CrtRangeMax && (CurrentBitSize + CurrentBitOffset) >= CrtRangeMin)
                    {
                        ELSAVIAEthercatVariable Var = new ELSAVIAEthercatVariable();

                        Var.BitOffs = ELSAVIAEthercatUtilities.GetKeyName(CrtVarTag, "BitOffs");
                        Var.BitSize = ELSAVIAEthercatUtilities.GetKeyName(CrtVarTag, "BitSize");
                        Var.DataType = ELSAVIAEthercatUtilities.GetKeyName(CrtVarTag, "DataType");
                        // The Name text goes through PrendiNomeVar before it is stored, so the
                        // names later written back by SaveFile are the converted ones.
                        Var.Name = ELSAVIAEthercatUtilities.PrendiNomeVar(ELSAVIAEthercatUtilities.GetKeyName(CrtVarTag, "Name"));

                        // AddVariable also receives the range bounds that were used for this
                        // variable.
                        Inputs.AddVariable(Var, CrtRangeMin, CrtRangeMax);
                    }
                }
            }
        }

        // -------------------------------------------------------
        // GESTIONE SEZIONE OUTPUT...
        // -------------------------------------------------------
        private void LoadSectionOutputs(string PathXml)
        {
            // Mirrors LoadSectionInputs for the Outputs section, with ranges taken from the
            // slaves' SendData and the minimum byte kept in StartOffsetOutput.
            Outputs = Provider.CreateIO();

            Outputs.TempFitt = Provider.TempFitt;

            XmlDocument doc = new XmlDocument();

            doc.Load(PathXml);

            XmlNodeList ChildNodesProcesImage = doc.GetElementsByTagName("ProcessImage");

            int CrtIndx = ELSAVIAEthercatUtilities.GetNameNode
            (
                ChildNodesProcesImage,
                "ProcessImage"
            );

            XmlNodeList ChildNodes = ChildNodesProcesImage[CrtIndx].ChildNodes;

            if (CrtIndx == -1)
            {
                // ATTENZIONE la sezione Outputs è obbligatoria...
                return;
            }

            CrtIndx = ELSAVIAEthercatUtilities.GetNameNode
            (
                ChildNodes,
                "Outputs"
            );

            XmlNodeList ChildNodes2 = ChildNodes[CrtIndx].ChildNodes;

            if (ChildNodes2.Count == 0)
            {
                // ATTENZIONE La sezione di uscita è obbligatoria...
                return;
            }

            Outputs.ByteSize = ELSAVIAEthercatUtilities.GetKeyName(ChildNodes2, "ByteSize");

            // This sentinel is replaced by the first Variable's byte offset, and StartOffsetOutput
            // stays at its earlier value if the section returned above.
            StartOffsetOutput = int.MaxValue;

            for (int cnt = 0; cnt < ChildNodes2.Count; cnt++)
            {
                if (ChildNodes2[cnt].Name == "Variable")
                {
                    XmlNodeList CrtVarTag = ChildNodes2[cnt].ChildNodes;

                    int CurrentBitOffset = int.Parse(ELSAVIAEthercatUtilities.GetKeyName(CrtVarTag, "BitOffs"));
                    int CrtOffs = CurrentBitOffset / 8;

                    if (CrtOffs < StartOffsetOutput)
                    {
                        StartOffsetOutput = CrtOffs;
                    }

                    int CurrentBitSize = int.Parse(ELSAVIAEthercatUtilities.GetKeyName(CrtVarTag, "BitSize"));

                    int CrtRangeMax;
                    int CrtRangeMin;

                    GetRangeVarOutput(out CrtRangeMax, out CrtRangeMin);

                    // Same end-bit test as for inputs, applied against the span of all slaves'
                    // Send areas.
                    if ((CurrentBitSize + CurrentBitOffset) <= CrtRangeMax && (CurrentBitSize + CurrentBitOffset) >= CrtRangeMin)
                    {
                        ELSAVIAEthercatVariable Var = new ELSAVIAEthercatVariable();

                        Var.BitOffs = ELSAVIAEthercatUtilities.GetKeyName(CrtVarTag, "BitOffs");
                        Var.BitSize = ELSAVIAEthercatUtilities.GetKeyName(CrtVarTag, "BitSize");
                        Var.DataType = ELSAVIAEthercatUtilities.GetKeyName(CrtVarTag, "DataType");
                        Var.Name = ELSAVIAEthercatUtilities.PrendiNomeVar(ELSAVIAEthercatUtilities.GetKeyName(CrtVarTag, "Name"));

                        Outputs.AddVariable(Var, CrtRangeMin, CrtRangeMax);
                    }
                }
            }
        }

        private void GetRangeVarInput(out int RangeMax, out int RangeMin)
        {
            // The starting values -1 and int.MaxValue mean that when no slave has ReceiveData, no
            // non-negative end bit passes the range tests, so no input variable is loaded and no
            // cyclic command qualifies.
            int crt_rm = -1;
            int crt_ln = int.MaxValue;

            for (int cntSlv = 0; cntSlv < Slaves.Count; cntSlv++)
            {
                if (Slaves[cntSlv].ProcessData.ReceiveData != null)
                {
                    int CrtOffs = int.Parse(Slaves[cntSlv].ProcessData.ReceiveData.BitStart);
                    int CrtLen = int.Parse(Slaves[cntSlv].ProcessData.ReceiveData.BitLength);

                    // The maximum is taken over end bits and the minimum over start bits, so gaps
                    // between slaves are inside the range; receive areas (0,48) and (48,16) give a
                    // maximum of 64 and a minimum of 0.
                    if ((CrtOffs + CrtLen) > crt_rm)
                    {
                        crt_rm = CrtOffs + CrtLen;
                    }

                    if (CrtOffs < crt_ln)
                    {
                        crt_ln = CrtOffs;
                    }
                }
            }

            RangeMax = crt_rm;
            RangeMin = crt_ln;
        }

        /// <summary>
        /// Same computation as GetRangeVarInput, but over each slave's SendData.
        /// </summary>
        private void GetRangeVarOutput(out int RangeMax, out int RangeMin)
        {
            int crt_rm = -1;
            int crt_ln = int.MaxValue;

            for (int cntSlv = 0; cntSlv < Slaves.Count; cntSlv++)
            {
                if (Slaves[cntSlv].ProcessData.SendData != null)
                {
                    int CrtOffs = int.Parse(Slaves[cntSlv].ProcessData.SendData.BitStart);
                    int CrtLen = int.Parse(Slaves[cntSlv].ProcessData.SendData.BitLength);

                    if ((CrtOffs + CrtLen) > crt_rm)
                    {
                        crt_rm = CrtOffs + CrtLen;
                    }

                    if (CrtOffs < crt_ln)
                    {
                        crt_ln = CrtOffs;
                    }
                }
            }

            RangeMax = crt_rm;
            RangeMin = crt_ln;
        }

        private void UpdateTAU()
        {
            // A zero or negative TAU leaves every init command and DC value as loaded.
            if (Master.Config.TAU <= 0)
            {
                return;
            }

            // The product is truncated to an int by the cast; a TAU of 0.002 gives 2000, which is
            // written as decimal text for DC and converted with ValueConverter.Int64ToHexString
            // for init command data.
            int TauMicro = (int)(Master.Config.TAU * 1000000);

            string SyncTimeStr = TauMicro.ToString();
            string TauMicroString = ValueConverter.Int64ToHexString(TauMicro);

            // Servo ma non anche gli init cmds...
            if (Slaves.Count > 0)
            {
                foreach (ELSAVIAEthercatSlave Slave in Slaves)
                {
                    if (Slave.InitCmds.Count > 0)
                    {
                        bool Found = false;

                        // Mi cerco se tra gli init cmds c'è anche il "sync time"...
                        foreach (ELSAVIAEthercatInitCmdSlave InitCmdSlavesStruct in Slave.InitCmds)
                        {
                            foreach (ELSAVIAEthercatInitCmd InitCmdSlave in InitCmdSlavesStruct.InitCmdSlave)
                            {
                                // A command is matched by exact Cmd and Ado text; only the first
                                // match per slave has its Data replaced, since the inner break and
                                // the Found check stop both loops.
                                if ((string.Compare(InitCmdSlave.Cmd, "5") == 0) && (string.Compare(InitCmdSlave.Ado, "2464") == 0))
                                {
                                    InitCmdSlave.Data = TauMicroString;

                                    Found = true;

                                    break;
                                }
                            }

                            if (Found)
                            {
                                break;
                            }
                        }
                    }

                    // Mi cerco se tra le sezioni slave c'è il "DC"...
                    if (Slave.DC != null)
                    {
                        // Every slave with a DC section gets the new CycleTime0, whether or not a
                        // matching init command was found above.
                        Slave.DC.CycleTime0 = SyncTimeStr;
                    }
                }
            }
        }
    }
}
