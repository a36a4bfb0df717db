/*
 * Keeps a target's hardware configuration and moves it between a .hwcfg XML file, the CPU item
 * records, the limits record and two bus managers, one for CANopen and one for EtherCAT. Load
 * reads the file into these. Save writes them back and then generates the .cop file. SetNamedData
 * and GetNamedData carry single CPU item values into and out of the managers' settings. Project
 * should be set first, since paths, variable lists, define text and Save read from it. The CPU
 * record and limits must exist, for example from UpdateFromTemplate, before Load can fill them.
 * CAN and EtherCAT code and the define text are produced only when the matching manager is
 * enabled.
 */
using Velrazo.Core.Xml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using LORDEZO.Core.HWConfig.CAN;
using LORDEZO.Core.HWConfig.Ethercat;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Protocolls;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Core.Services.Target;

namespace LORDEZO.Core.HWConfig
{
    public class VTBHWConfigManager : ELSAVIATargetHWManager, EldeTro.IPxProtocolProvider
    {
        #region CANesteso
        /// <summary>
        /// The CANopen manager that the CAN properties, SetNamedData and GetNamedData all read and
        /// write; replacing it through CanOpenManager also changes what CANOpenFile and EdsPath
        /// return.
        /// </summary>
        private VTBHWCanOpenManager _canOpenManager = new VTBHWCanOpenManager();
        /// <summary>
        /// Extensions used to derive companion file names from a base name, e.g. "machine.hwcfg"
        /// leads to "machine.cop", "machine.pxe" and "machine.xml".
        /// </summary>
        public const String HwcfgFileExt = ".hwcfg";
        public const String CANOpenFileExt = ".cop";
        public const String EthercatFileExt = ".pxe";
        public const String EthercatSourceFileExt = ".xml";
        private ByteList _thCanOpen = new ByteList();
        /// <summary>
        /// One entry per EtherCAT output/source file pair, each tied to a build condition; Load and
        /// SetDefaultValues add a default entry when none is given.
        /// </summary>
        private VTBHWEthercatFileInfosCollection _ethercatFilesInfo = new VTBHWEthercatFileInfosCollection();
        private VTBHWEthercatManager _ethercatManager = new VTBHWEthercatManager();

        public string ProjectPath
        {
            get
            {
                // With no project there is no directory to report, so an empty string is returned
                // instead of reading ProjectFile.
                if (_project == null) return string.Empty;
                return System.IO.Path.GetDirectoryName(_project.ProjectFile);    
            }
        }
        private ELSAVIAProjectManager _project = null;
        public ELSAVIAProjectManager Project
        {
            get { return (_project); }
            set 
            {
                // Setting the project also hands it to the CANopen manager and points its EDS and
                // library folders under the application's CANOpen folder; only the Lib folder is
                // created when missing.
                _project = value;
                CanOpenManager.Project = value;
                ELSAVIASettings settings = ELSAVIAServiceManager.SettingsService;
                CanOpenManager.EdsPath = settings.AppPath + System.IO.Path.DirectorySeparatorChar + "CANOpen" + System.IO.Path.DirectorySeparatorChar + "EDS";

                CanOpenManager.LibPath = settings.AppPath + System.IO.Path.DirectorySeparatorChar + "CANOpen" + System.IO.Path.DirectorySeparatorChar + "Lib";
                if (System.IO.Directory.Exists(CanOpenManager.LibPath) == false)
                    System.IO.Directory.CreateDirectory(CanOpenManager.LibPath);
            }
        }
        public void UpdateFromTemplate(ELSAVIATargetHWManager thw)
        {
            // Clones of the CPU record, limits and codes are stored, while the variables are taken
            // as the template returns them, without a Clone call.
            AddCPURecord((ELSAVIATargetHWCpu)thw.CPURecord.Clone());
            AddLimitRecord(thw.Limits.Clone());
            _vars = thw.Variables;
            _codes = thw.Codes.Clone();
        }

        public void AddLimitRecord(ELSAVIATargetHwLimits rec)
        {
            // A null record leaves the current limits in place.
            if (rec == null)
                return;
            _limits = rec;           
        }

        public void AddCPURecord(ELSAVIATargetHWCpu rec)
        {
            // As with AddLimitRecord, null keeps the current CPU record.
            if (rec == null) return;
            _cpuRecord = rec;
        }

        public void UpdateDefaultValues()
        {
            // Walks each CPU item's children and pushes their default values into the managers
            // through SetNamedData; the items' own Value fields are not changed, and names
            // SetNamedData does not handle are ignored.
            foreach (ELSAVIATargetHWItem item in CPURecord)
            {
                foreach (ELSAVIATargetHWItem item1 in item)
                {
                    SetNamedData(item1.Name, item1.DefValue);
                }
            }
        }

        public ELSAVIATargetHWExpansion AddExpansionRecord(ELSAVIATargetHWExpansion rec)
        {
            if (rec == null)
                return (null);
            // Ids follow insertion order: the id is the count before adding, so the first
            // expansion gets "0", the second "1".
            rec.Id = (Expansions.Count).ToString();
            Expansions.Add(rec);
            return (rec);
        }

        public override void Clear()
        {
            // Besides base.Clear, empties both bus managers and the EtherCAT file list, so a
            // following Load or SetDefaultValues starts with no file entries.
            base.Clear();
            _canOpenManager.Clear();
            _ethercatManager.Clear();
            _ethercatFilesInfo.Clear();
        }

        public void CreateFile(String path)
        {
            // Writes an XML declaration and one empty HWConfiguration element; Load can read this
            // since it finds sections by tag name and does not check the root.
            PxXmlOutput output = new PxXmlOutput();
            output.XmlDeclaration().Node("HWConfiguration");
            output.GetXmlDocument().Save(path);
        }
        public void Load(String path, String version)
        {
            // Delegates to Load(path).
            Load(path);
        }

        /// <summary>
        /// Carica HW e CANOpen
        /// </summary>
        public void Load(String path)
        {
            // A missing file is reported through the localized message, the log and the settings'
            // output, and nothing is changed.
            if (File.Exists(path) == false)
            {
                String strError = ELSAVIAServiceManager.LocaleService["@_File '"] + path + ELSAVIAServiceManager.LocaleService["@_' insistente"];
                ELSAVIAServiceManager.LoggingService.Error(strError);
                ELSAVIAServiceManager.SettingsService.Output.PrintLine(strError);
                return;
            }
            XmlDocument doc = new XmlDocument();
            // Any exception from here on is only logged as a warning, so a malformed file can
            // leave the configuration partly loaded, for instance limits read but no EtherCAT
            // entry set.
            try
            {
                doc.Load(path);
                XmlNodeList nodes = doc.GetElementsByTagName("Limits");
                // Limits and CPU sections are read only when exactly one element with that tag
                // exists anywhere in the document; none or several leave the current values.
                if (nodes.Count == 1)
                {
                    LoadLimits(nodes[0].ChildNodes);
                }
                nodes = doc.GetElementsByTagName("CPU");
                if (nodes.Count == 1)
                {
                    LoadCPUData(nodes[0].ChildNodes);
                }

                //---------------------------------------------------- CAN BUS ------------------------------------------------
                nodes = doc.GetElementsByTagName("CANOpen");
                if (nodes.Count == 1)
                {
                    // Each CANopen setting falls back to a fixed value when its text does not
                    // convert: disabled for Protocollo and Sync, 500000 for BaudRate, 0 for
                    // GestioneErrori and SlowPx; settings whose element is absent keep their
                    // earlier values.
                    foreach (XmlNode node in nodes[0].ChildNodes)
                    {
                        if (node.Name == "Protocollo")
                        {
                            try
                            {
                                // Convert.ToBoolean on a string accepts only "True" or "False"
                                // text, case-insensitive, so a "1" ends in the catch and disables
                                // CANopen.
                                CanOpenManager.Enable = Convert.ToBoolean(node.InnerText);
                            }
                            catch
                            {
                                CanOpenManager.Enable = false;
                            }
                        }
                        else if (node.Name == "BaudRate")
                        {
                            try
                            {
                                CanOpenManager.CanBaudRate = System.Convert.ToInt32(node.InnerText);
                            }
                            catch
                            {
                                CanOpenManager.CanBaudRate = 500000;
                            }
                        }
                        else if (node.Name == "GestioneErrori")
                        {
                            try
                            {
                                CanOpenManager.CanErrManage = System.Convert.ToInt32(node.InnerText);
                            }
                            catch
                            {
                                CanOpenManager.CanErrManage = 0;
                            }
                        }
                        else if (node.Name == "SlowPx")
                        {
                            try
                            {
                                CanOpenManager.SlowPx = System.Convert.ToInt32(node.InnerText);
                            }
                            catch
                            {
                                CanOpenManager.SlowPx = 0;
                            }
                        }
                        else if (node.Name == "Sync")
                        {
                            try
                            {
                                CanOpenManager.Sync = Convert.ToBoolean(node.InnerText);
                            }
                            catch
                            {
                                CanOpenManager.Sync = false;
                            }
                        }
                    }
                }
                // The .cop name always follows the configuration file, e.g. "dir/machine.hwcfg"
                // gives "dir/machine.cop", whatever the CANOpen section holds; being a full path,
                // Path.Combine in CreateCOPFile returns it unchanged.
                CANOpenFile = Path.GetDirectoryName(path) + System.IO.Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(path) + CANOpenFileExt;

                //------------------------------------------------- ETHERCAT --------------------------------------------------
                nodes = doc.GetElementsByTagName("Ethercat");
                // Becomes true only when a Files element yields at least one entry; otherwise a
                // default entry named after the configuration file is added below.
                bool isOpen = false;
                if (nodes.Count == 1)
                {
                    foreach (XmlNode node in nodes[0].ChildNodes)
                    {
                        if (node.Name == "EnableEthercat")
                        {
                            try
                            {
                                int i = System.Convert.ToInt32(node.InnerText);
                                // Any nonzero integer enables EtherCAT; text that is not an
                                // integer disables it.
                                EthercatManager.Enable = i != 0 ? true : false;
                            }
                            catch
                            {
                                EthercatManager.Enable = false;
                            }
                        }

                        else if (node.Name == "Files")
                        {
                            _ethercatFilesInfo.Fromxml(node);
                            if (_ethercatFilesInfo.Count > 0)
                                isOpen = true;
                        }
                    }
                }
                else
                {
                    // With no single Ethercat element EtherCAT is switched off, while a present
                    // element without EnableEthercat leaves the flag as it was.
                    EthercatManager.Enable = (false);
                }

                if (isOpen == false)
                {
                    // Default entry for the empty build condition, e.g. "machine.hwcfg" gives
                    // "machine.pxe" and "machine.xml"; the names are relative and the directory is
                    // added below. It is appended to the current list, which Load itself does not
                    // empty.
                    VTBHWEthercatFileInfo fileInfo = new VTBHWEthercatFileInfo();
                    fileInfo.Filename = Path.GetFileNameWithoutExtension(path) + EthercatFileExt;
                    fileInfo.SourceFile = Path.GetFileNameWithoutExtension(path) + EthercatSourceFileExt;
                    fileInfo.BuildCondition = "";
                    EthercatFilesInfo.Add(fileInfo);
                }

                // The first entry sets the manager's file names in the configuration file's
                // directory; the EthercatFile getter can still return another entry's file when
                // the current build configuration matches one.
                EthercatFile = Path.GetDirectoryName(path) + System.IO.Path.DirectorySeparatorChar + EthercatFilesInfo[0].Filename;
                EthercatManager.SourceFilename = Path.GetDirectoryName(path) + System.IO.Path.DirectorySeparatorChar + EthercatFilesInfo[0].SourceFile;
            }
            catch (Exception ex)
            {
                ELSAVIAServiceManager.LoggingService.Warn(ex.Message, ex);
            }

        }

        protected void LoadLimits(XmlNodeList nodes)
        {
            // Needs a limits record from AddLimitRecord or UpdateFromTemplate; without one the
            // section is skipped.
            if (_limits == null)
                return;
            if (nodes == null)
                return;
            if (nodes.Count <= 0)
                return;

            foreach (XmlNode node in nodes)
            {
                if (node.HasChildNodes)
                {
                    // Only the CANOpenPDO group is read; a Number or MaxNumber that does not
                    // convert keeps the previous value.
                    if (node.Name == "CANOpenPDO")
                    {
                        foreach (XmlNode daten in node.ChildNodes)
                        {
                            if (daten.Name == "Number")
                            {
                                try
                                {
                                    _limits.CANOpenPDONumber = System.Convert.ToInt32(daten.InnerText);
                                }
                                catch
                                {
                                    continue;
                                }
                            }
                            else if (daten.Name == "MaxNumber")
                            {
                                try
                                {
                                    _limits.CANOpenPDOMaxNumber = System.Convert.ToInt32(daten.InnerText);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
        }

        protected void LoadCPUData(XmlNodeList nodes)
        {
            // Values are stored only into items that already exist in the CPU record, so it must
            // be set before Load.
            if (_cpuRecord == null)
                return;
            if (nodes == null)
                return;
            if (nodes.Count <= 0)
                return;
            foreach (XmlNode node in nodes)
            {
                if (node.HasChildNodes)
                {
                    foreach (XmlNode daten in node.ChildNodes)
                    {
                        // Each element two levels below CPU is matched by its group's name and its
                        // own name. SetNamedData applies it to the managers first, then the raw
                        // text is kept as the item's value, so "abc" for EnableCANOpen disables
                        // CANopen but is stored as "abc".
                        ELSAVIATargetHWItem item = _cpuRecord.FindItem(node.Name, daten.Name);
                        if (item != null)
                        {
                            SetNamedData(item.Name, daten.InnerText);
                            item.Value = daten.InnerText;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes Limits, then CPU, then an empty Espansioni element, saves the file, and writes
        /// the .cop file next to it for the current build configuration. Any exception, including
        /// one from a missing Project, is logged as an error and the remaining steps are skipped.
        /// </summary>
        public void Save(String path, bool isSaveAs)
        {
            try
            {
                PxXmlOutput output = new PxXmlOutput();
                // Load finds sections by tag name, so files with this root and with the
                // HWConfiguration root of CreateFile are both read.
                output.Node("ConfigurazioneHW").Within();

                output.Node("Limits").Within();
                // The Limits element is always written but stays empty when there is no limits
                // record; Load then keeps the current limits.
                if (Limits != null)      // Dati impostati nel caricamento
                {
                    output.Node("CANOpenPDO").Within();
                        output.Node("Number").InnerText(Limits.CANOpenPDONumber.ToString());
                        output.Node("MaxNumber").InnerText(Limits.CANOpenPDOMaxNumber.ToString());
                    output.EndWithin();                   
                }
                output.EndWithin();               

                output.Node("CPU").Within();
                if (CPURecord != null)  // Dati impostati nel caricamento
                {
                    foreach (ELSAVIATargetHWItem item in CPURecord)
                    {
                        // Each top-level item writes its own value; its children, if any, are
                        // written inside it.
                        output.Node(item.Name).InnerText(item.Value);
                        if (item.Count > 0)
                        {
                            output.Within();
                            {
                                foreach (ELSAVIATargetHWItem itemN in item)
                                {
                                    // Refreshes the child's value from the live manager state
                                    // before writing, so settings changed through the managers are
                                    // saved; children GetNamedData does not handle keep their
                                    // stored value.
                                    GetNamedData(itemN.Name, itemN);
                                    // Imposto i valori di default agl campi vuoti
                                    if (String.IsNullOrEmpty(itemN.Value) == false)
                                    {
                                        output.Node(itemN.Name).InnerText(itemN.Value);
                                    }
                                    else
                                    {
                                        output.Node(itemN.Name).InnerText(itemN.DefValue);
                                    }
                                }
                                // The EtherCAT file list goes inside the Ethercat CPU item beside
                                // its children; Load looks for a Files child under the Ethercat
                                // element.
                                if (item.Name == "Ethercat")
                                {
                                    EthercatFilesInfo.ToXml(output);
                                }
                            }
                            output.EndWithin();
                        }
                    }
                }
                output.EndWithin();

                output.Node("Espansioni");
                // Salvataggio file
                output.GetXmlDocument().Save(path);

                ELSAVIAProjectConfiguration config = Project.CurrentConfiguration;
                // The .cop file is created in the saved file's directory using the build
                // conditions of the current configuration.
                CreateCOPFile(Path.GetDirectoryName(path), config.Conditions.ConditionsList);
            }
            catch (Exception ex)
            {
                ELSAVIAServiceManager.LoggingService.Error(ex.Message, ex);
            }
        }


        #region CANOpen
        /// <summary>
        /// Nome del file che contiene le informazioni dell'estrazione delle informazioni della CAN
        /// </summary>
        public String CANOpenFile
        {
            set
            {
                // Stored in the CANopen manager, so replacing CanOpenManager also replaces this
                // name.
                _canOpenManager.CANOpenFile = value;
            }
            get
            {
                return (_canOpenManager.CANOpenFile);
            }
        }

        public String EdsPath
        {
            set
            {
                _canOpenManager.EdsPath = value;
            }
            get
            {
                return (_canOpenManager.EdsPath);
            }
        }

        public VTBHWCanOpenManager CanOpenManager
        {
            get
            {
                return (_canOpenManager);
            }
            set
            {
                _canOpenManager = value;
            }
        }

        public VTBVCBVariablesCollection CanOpenVariables
        {
            get
            {
                // Builds one list of the mapped objects of every CANopen node's PDOs; _project
                // must be set, and an empty list is returned when it has no current target.
                IVTBTarget target = _project.CurrentTarget;
                VTBVCBVariablesCollection varsL = new VTBVCBVariablesCollection();
                if (target == null)
                    return (varsL);

                //----------------------------------------------
                VTBVCBVariablesCollection varsTemp = new VTBVCBVariablesCollection();
                int sizePdo = 0;
                // Counts filler entries across all nodes and PDOs, so their names run ?void1,
                // ?void2 and so on.
                int variabilePdo = 1;
                foreach (EldeTro.CANOpen.ELSAVIAObjectCANOpenNodeData node in CanOpenManager.CANOpenDataManager.GetNodesData())
                {
                    foreach (EldeTro.CANOpen.ELSAVIAObjectCANOpenPDO pdo in node.PDOs)
                    {
                        // Virtual TX PDOs contribute no variables.
                        if (pdo.Mode == EldeTro.CANOpen.PDOModality.VirtualTXS ||
                            pdo.Mode == EldeTro.CANOpen.PDOModality.VirtualTXI ||
                            pdo.Mode == EldeTro.CANOpen.PDOModality.VirtualTXC)
                            continue;

                        varsTemp.Clear();
                        sizePdo = 0;
                        foreach (EldeTro.CANOpen.ELSAVIAObjectCANOpenData data in pdo.Nmap)
                        {
                            VTBVCBVariable variable = new VTBVCBVariable();
                            variable.Name = data.Name;
                            variable.VarDim = data.Dimension;
                            // The target picks the variable type that fits the mapped object's
                            // size in bytes.
                            variable.VarType = target.GetTypeFromBytesDimension(variable.VarDim);
                            varsTemp.Add(variable);
                            sizePdo += variable.VarDim;
                        }
                        // With InvertVCBList the mapped objects are reversed and the filler below
                        // goes first instead of last.
                        if (Project.CurrentTarget.InvertVCBList)
                            varsTemp.Reverse();
                        // E.g. two mapped objects of 2 and 4 bytes give sizePdo 6, so one filler
                        // "?voidN(2)" pads the PDO to 8 bytes; the filler's VarDim is 1 and the
                        // missing byte count is only in its name. PDOs with no mapping or with 8
                        // or more bytes get no filler.
                        if (pdo.Nmap.Count > 0 && sizePdo < 8)
                        {
                            //Esiste un mapping, ma la dimensione del pdo è inferiore a 8
                            //e esiste un pdo virtuale per il completamento
                            VTBVCBVariable variable = new VTBVCBVariable();
                            variable.VarDim = 1;
                            var dimension = 8 - sizePdo;
                            variable.Name = "?void" + variabilePdo.ToString() + "(" + dimension.ToString() + ")";
                            variable.VarType = target.GetTypeFromBytesDimension(1);
                            if (Project.CurrentTarget.InvertVCBList) varsTemp.Insert(0, variable);
                            else varsTemp.Add(variable);
                            variabilePdo++;
                        }
                        varsL.AddRange(varsTemp);
                    }
                }
                return varsL;
            }
        }

        public int UpdateCanOpenData(ref int startAddr)
        {
            return 0;
        }

        /// <summary>
        /// Crea file COP per la compilazione della CAN
        /// </summary>
        public void CreateCOPFile(String path, string[] conditions)
        {
            // Path.Combine returns CANOpenFile alone when it is already rooted, as after Load; the
            // directory argument only applies when the name is relative.
            string file = Path.Combine(path, CANOpenFile);
            // Conditions must be set on the data manager before CreateCopFile, which also receives
            // this manager.
            CanOpenManager.CANOpenDataManager.Conditions = conditions;
            CanOpenManager.CANOpenDataManager.CreateCopFile(file, this);
        }

        #endregion

        #region Ethercat


        /// <summary>
        /// The same list instance is used throughout; Clear empties it but does not replace it.
        /// </summary>
        public VTBHWEthercatFileInfosCollection EthercatFilesInfo => _ethercatFilesInfo;

        public VTBHWEthercatManager EthercatManager
        {
            get
            {
                return _ethercatManager;
            }
            set
            {
                _ethercatManager = value;
            }
        }

        public string EthercatSourceFile
        {
            get
            {
                return _ethercatManager.SourceFilename;
            }
            set
            {
                _ethercatManager.SourceFilename = value;
            }
        }

        public string EthercatFile
        {
            get
            {
                // Falls back to the manager's own file name when there are no list entries, no
                // current configuration in the global project, or no entry for that
                // configuration's name; otherwise the matching entry's file under
                // Project.ProjectPath is returned. The setter only changes the manager's file
                // name, so reading back can give a different path.
                if (EthercatFilesInfo == null)
                {
                    return _ethercatManager.Filename;
                }
                if (EthercatFilesInfo.Count <= 0)
                {
                    return (_ethercatManager.Filename);
                }

                ELSAVIAProjectConfiguration buildCondition = ELSAVIAGlobalProject.GlobalProject.CurrentConfiguration;
                if (buildCondition == null)
                {
                    return (_ethercatManager.Filename);
                }
                VTBHWEthercatFileInfo info = EthercatFilesInfo.FindFromBuildCondition(buildCondition.Name);
                if (info == null)
                {
                    return (_ethercatManager.Filename);
                }

                return Path.Combine(Project.ProjectPath, info.Filename);
            }
            set
            {
                _ethercatManager.Filename = value;
            }
        }

        public VTBVCBVariablesCollection EthercatVariables
        {
            get
            {
                IVTBTarget target = _project.CurrentTarget;
                VTBVCBVariablesCollection vars = new VTBVCBVariablesCollection();
                // EtherCAT disabled gives an empty list; otherwise PxeManager builds the list for
                // the current target.
                if (EthercatManager.Enable == false)
                    return (vars);

                vars = EthercatManager.PxeManager.GetVariables(Project.CurrentTarget);
                return vars;
            }
        }

        public void SetBuildCondition(string name)
        {
            // Points the EtherCAT source and output files at the entry for the given build
            // condition, under the global project's path; a name with no entry leaves both
            // unchanged.
            if (EthercatFilesInfo == null)
                return;
            VTBHWEthercatFileInfo info = EthercatFilesInfo.FindFromBuildCondition(name);
            if (info == null)
                return;
            string path = ELSAVIAGlobalProject.GlobalProject.ProjectPath;
            EthercatSourceFile = Path.Combine(path, info.SourceFile);
            EthercatFile = Path.Combine(path, info.Filename);
        }
        #endregion

        /// <summary>
        /// Applies one CPU item value to the managers by name and returns the converted value as
        /// text, e.g. "5" for EnableEthercat enables EtherCAT and returns "5"; unknown names change
        /// nothing and return null.
        /// </summary>
        public string SetNamedData(String name, object v)
        {
            String strValue = String.Empty;
            switch (name)
            {
                case "EnableEthercat":
                    {
                        int i;
                        try
                        {
                            // Convert.ToInt32(object) gives 0 for null and throws on text that is
                            // not an integer; both end up disabling EtherCAT.
                            i = System.Convert.ToInt32(v);
                        }
                        catch
                        {
                            i = 0;
                        }
                        strValue = i.ToString();
                        EthercatManager.Enable = i != 0 ? true : false;
                        break;
                    }
                case "EnableCANOpen":
                    {
                        int i;
                        try
                        {
                            // A null v throws on ToString and ends in the catch as 0, while an
                            // empty string keeps the current enable state and returns it as "1" or
                            // "0".
                            String strData = v.ToString();
                            if (String.IsNullOrEmpty(strData) == false)
                                i = System.Convert.ToInt32(strData);
                            else
                            {
                                if (_canOpenManager.Enable == false)
                                    i = 0;
                                else
                                    i = 1;
                            }
                        }
                        catch
                        {
                            i = 0;
                        }
                        strValue = i.ToString();
                        _canOpenManager.Enable = i != 0 ? true : false;
                        break;
                    }
                case "BaudRateCANOpen":
                    {
                        int i;
                        try
                        {
                            i = System.Convert.ToInt32(v);
                        }
                        catch
                        {
                            // A baud rate that does not convert falls back to 500000, the same
                            // default Load uses.
                            i = 500000;
                        }
                        strValue = i.ToString();
                        _canOpenManager.CanBaudRate = System.Convert.ToInt32(i);
                        break;
                    }
                case "SyncCANOpen":
                    {
                        int i;
                        try
                        {
                            i = System.Convert.ToInt32(v);
                        }
                        catch
                        {
                            // Unlike the other settings, a value that does not convert turns sync
                            // on.
                            i = 1;
                        }
                        strValue = i.ToString();
                        _canOpenManager.Sync = i != 0 ? true : false;
                        break;
                    }
                case "SlowPxCANOpen":
                    {
                        int i;
                        try
                        {
                            i = System.Convert.ToInt32(v);
                        }
                        catch
                        {
                            i = 0;
                        }
                        strValue = i.ToString();
                        _canOpenManager.SlowPx = i;
                        break;
                    }
                case "CheckErrorsCANOpen":
                    {
                        int i;
                        try
                        {
                            i = System.Convert.ToInt32(v);
                        }
                        catch
                        {
                            i = 0;
                        }
                        strValue = i.ToString();
                        _canOpenManager.CanErrManage = i;
                        break;
                    }
                default:
                    strValue = null;
                    break;
            }
            return (strValue);
        }

        public void SetDefaultValues(string strFilesNames)
        {
            // CANOpenFile keeps whatever directory strFilesNames holds, while the EtherCAT names
            // keep only its file name part, e.g. "dir/machine" gives "dir/machine.cop" but
            // "machine.pxe" and "machine.xml".
            CANOpenFile = strFilesNames + CANOpenFileExt;

            EthercatFilesInfo.Clear();
            VTBHWEthercatFileInfo fileInfo = new VTBHWEthercatFileInfo();
            String strFileName = System.IO.Path.GetFileName(strFilesNames);
            fileInfo.Filename = strFileName + EthercatFileExt;
            fileInfo.SourceFile = strFileName + EthercatSourceFileExt;
            fileInfo.BuildCondition = "";
            EthercatFilesInfo.Add(fileInfo);

            // Uses the same empty condition as the entry just added, so if FindFromBuildCondition
            // matches it the EtherCAT paths are resolved against the global project path.
            SetBuildCondition("");
        }

        /// <summary>
        /// Copies the current manager state into it.Value for the six handled names and leaves
        /// other names untouched; the returned string is always empty, the result is in it.Value.
        /// </summary>
        public string GetNamedData(string name, ELSAVIATargetHWItem it)
        {
            string strValue = String.Empty;
            switch (name)
            {
                case "EnableCANOpen":
                    {
                        try
                        {
                            // Flags are written as "1" or "0", the same form SetNamedData reads
                            // back.
                            it.Value = _canOpenManager.Enable == true ? "1" : "0";
                        }
                        catch
                        {
                            it.Value = "0";
                        }
                        break;
                    }
                case "BaudRateCANOpen":
                    {
                        try
                        {
                            it.Value = _canOpenManager.CanBaudRate.ToString();
                        }
                        catch
                        {
                            it.Value = "500000";
                        }
                        break;
                    }
                case "SyncCANOpen":
                    {
                        try
                        {
                            it.Value = _canOpenManager.Sync == false ? "0" : "1";
                        }
                        catch
                        {
                            it.Value = "1";
                        }
                        break;
                    }
                case "SlowPxCANOpen":
                    {
                        try
                        {
                            it.Value = _canOpenManager.SlowPx.ToString();
                        }
                        catch
                        {
                            it.Value = "0";
                        }
                        break;
                    }
                case "CheckErrorsCANOpen":
                    {
                        try
                        {
                            it.Value = _canOpenManager.CanErrManage.ToString();
                        }
                        catch
                        {
                            it.Value = "0";
                        }
                        break;
                    }
                case "EnableEthercat":
                    {
                        try
                        {
                            it.Value = EthercatManager.Enable == true ? "1" : "0";
                        }
                        catch
                        {
                            it.Value = "0";
                        }
                        break;
                    }
            }
            return (strValue);
        }

        public override string GetDefineVars()
        {
            StringBuilder str = new StringBuilder();
            ELSAVIAProjectConfiguration config = Project.CurrentConfiguration;
            // Text is produced only with CANopen enabled: the base defines followed by the CANopen
            // defines for the current configuration's conditions; disabled gives an empty string,
            // without the base defines either.
            if (_canOpenManager.Enable == true)
            {
                str.AppendLine(base.GetDefineVars());
                str.Append(_canOpenManager.GetDefineVars(config.Conditions.ConditionsList));
            }
            return (str.ToString());
        }


        public string GetProjectHWFile(string p)
        {
            // Null or empty names throw ApplicationException; otherwise the extension is swapped,
            // e.g. "dir/machine.x" gives "dir/machine.hwcfg".
            if (String.IsNullOrEmpty(p) == true)
                throw new ApplicationException("Nome file HW non valido");
            return (Path.GetDirectoryName(p) + System.IO.Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(p) + VTBHWConfigManager.HwcfgFileExt);
        }

        public string GetCompileCANCode(int taskId, int sectionId, int headerDim)
        {
            StringBuilder str = new StringBuilder();
            // Empty when CANopen is disabled; otherwise the manager's code for this task and
            // section.
            if (_canOpenManager.Enable == true)
            {
                str.Append(_canOpenManager.GetCompileCode(taskId, sectionId));
            }
            return (str.ToString());
        }

        public string GetCompileEthercatCode(int taskId, int sectionId)
        {
            StringBuilder str = new StringBuilder();
            // Empty when EtherCAT is disabled; otherwise PxeManager supplies the code.
            if (EthercatManager.Enable == true)
            {
                str.Append(EthercatManager.PxeManager.GetCompileCode(taskId, sectionId));
            }
            return (str.ToString());
        }

        public String GetCompileCode(int taskId, int sectionId)
        {
            string code = String.Empty;
            try
            {
                // Takes the template code for the task and section and fills in CPU parameters;
                // any exception from the lookup or substitution gives an empty string.
                code = _codes[taskId][sectionId];
                code = GetCompileCode(code);
            }
            catch
            {
                code = String.Empty;
            }
            return (code);
        }

        public string GetCompileCode(string code)
        {
            String result = code;
            // Each match of _parId, with its question marks stripped, is an id for FindItemFromId;
            // it is replaced by the item's value, by DefValue when that is empty, or by "0" for an
            // unknown id. String.Replace swaps every occurrence of the matched text, so a repeated
            // placeholder is resolved in one pass, and the search restarts from the beginning,
            // ending only when the substituted text holds no further match.
            Match match = _parId.Match(result, 0);
            if (match.Success)
            {
                // ciclo di sostituzione
                do
                {
                    String tmp = match.Value;
                    // remove ?
                    tmp = tmp.Replace("?", "");
                    // sostituisce il parametro
                    ELSAVIATargetHWItem item = CPURecord.FindItemFromId(tmp);
                    if (item != null)
                    {
                        if (String.IsNullOrEmpty(item.Value) == false)
                        {
                            result = result.Replace(match.Value, item.Value);
                        }
                        else
                            result = result.Replace(match.Value, item.DefValue);
                    }
                    else
                        result = result.Replace(match.Value, "0");
                    match = _parId.Match(result, 0);
                }
                while (match.Success);

            }
            return (result);
        }


        public string GetDefineValue(string defString)
        {
            return (defString);
        }
        #endregion

    }
}
