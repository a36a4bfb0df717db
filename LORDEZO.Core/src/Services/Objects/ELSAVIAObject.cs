using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Velrazo.Core.Xml;
using Velrazo.Parsing.Lexer;
using EldeTro.CANOpen;
using EldeTro.Ethercat;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.Services.Utils;


namespace LORDEZO.Core.Services.Objects
{
    /// <summary>
    /// Summary description for ELSAVIAObject.
    /// </summary>
    public class ELSAVIAObject : EldeTro.CANOpen.IVTBCANOpenInfo
    {
        /// <summary>
        /// Template object this instance refers to. When it is set, the compile and completion
        /// methods read variables, defines, statics, structures and bits from it instead of from
        /// this object, but property values for substitution still come from this object.
        /// </summary>
        ELSAVIAObject _baseObject = null;
        /// <summary>
        /// Objects service that resolves folders, resource images and base objects. When it is null
        /// the object counts as custom (see IsCustom): FolderName is empty, no resource image is
        /// loaded and UpdateFunctionsList can only use BaseObject.
        /// </summary>
        ELSAVIAObjectsService _manager;
        ELSAVIAObjectsCollection _parentCollection;
        /// <summary>
        /// Together with FileName, this identifies the base object in FindObject(FileName, ID)
        /// lookups, both in UpdateBaseObject and in the compile and function list code.
        /// </summary>
        int _id;
        /// <summary>
        /// Taken only by UpdateCompletionData. No other member locks on it.
        /// </summary>
        object _lockObj = new object();
        /// <summary>
        /// Starts at 1. Load reads the Variables, Bits, Statics, Defines and Structures sections
        /// only when the file sets this to 2, and Save always writes 2.
        /// </summary>
        int _codeType = 1;
        /// <summary>
        /// Semicolon-separated build conditions, exposed as BuildCondition and split by Conditions.
        /// </summary>
        string _buildConfiguration = "";
        string _version = "";
        string _versionDescription = "";
        string _name = string.Empty;
        string _description = string.Empty;
        string _typeName = string.Empty;
        /// <summary>
        /// Holds the file name without folder. Only Load and Clone write it, because there is no
        /// public setter, and it is one half of the FindObject(FileName, ID) key.
        /// </summary>
        string _fileName = string.Empty;
        ELSAVIAObjectFunctionBlocksCollection _functionBlocks = new ELSAVIAObjectFunctionBlocksCollection();
        ELSAVIAObjectCANOpenNodeData _canOpenData = new ELSAVIAObjectCANOpenNodeData();
        ELSAVIAObjectEthercatData _ethercatData = new ELSAVIAObjectEthercatData();
        /// <summary>
        /// Replaced in the constructor by a new manager. Load sets it to null when the file has no
        /// usable DriveData section.
        /// </summary>
        ELSAVIAObjectDriveDataManager _driveDataManager = null;
        ELSAVIAObjectPropertiesCollection _properties = new ELSAVIAObjectPropertiesCollection();
        ELSAVIAObjectVariableCollection _variables = new ELSAVIAObjectVariableCollection();
        ELSAVIAObjectEventsCollection _events = new ELSAVIAObjectEventsCollection();
        ELSAVIAObjectDefs _objects = new ELSAVIAObjectDefs();
        ELSAVIAObjectDefs _sourceCode = new ELSAVIAObjectDefs();
        ELSAVIATargetTasksCollection _tasks = new ELSAVIATargetTasksCollection();
        ELSAVIAObjectDefs _labelEvents = new ELSAVIAObjectDefs();
        /// <summary>
        /// Cache of lowercased, substituted "function ..." declaration lines. UpdateFunctionsList
        /// rebuilds it and UpdateCompletionData reads it.
        /// </summary>
        ELSAVIAObjectDefs _functionsList = new ELSAVIAObjectDefs();
        ELSAVIAObjectDefs _keyEventCode = new ELSAVIAObjectDefs();
        ELSAVIAObjectDefs _defines = new ELSAVIAObjectDefs();
        ELSAVIAObjectDefs _static = new ELSAVIAObjectDefs();
        ELSAVIAObjectDefs _structures = new ELSAVIAObjectDefs();
        ELSAVIAObjectDefs _functions = new ELSAVIAObjectDefs();
        ELSAVIAObjectDefs _bitsVars = new ELSAVIAObjectDefs();
        /// <summary>
        /// Cached image. The Image getter fills it lazily from the resources folder, and
        /// LoadMainData fills it from the file's base64 data.
        /// </summary>
        Image _image = null;
        /// <summary>
        /// Key for the encrypted code blocks. Each $$BEGIN_CODE_HEX line read by GetCompileCode or
        /// UpdateFunctionsList overwrites it, so its value depends on the last code that was read.
        /// </summary>
        string _cryptPassword = string.Empty;

        public ELSAVIAObject()
        {
            // The field initializers already create empty CANopen and EtherCAT data, so a new
            // object starts with all three hardware sections non-null. Load may later set any of
            // them to null.
            DriveDataManager = new ELSAVIAObjectDriveDataManager();
        }

        /// <summary>
        /// Rappresenta il tipo di oggetto.
        /// </summary>
        public int CodeType
        {
            get { return _codeType; }
            set { _codeType = value; }
        }

        public ELSAVIAObject BaseObject
        {
            get { return _baseObject; }
            protected set { _baseObject = value; }
        }

        public ELSAVIAObjectsService Manager
        {
            get { return _manager; }
            set { _manager = value; }
        }

        /// <summary>
        /// Collection is then object is in a list
        /// (object Library)
        /// </summary>
        public ELSAVIAObjectsCollection ParentCollection
        {
            get { return _parentCollection; }
            set { _parentCollection = value; }
        }

        public string BuildCondition
        {
            get { return _buildConfiguration; }
            set { _buildConfiguration = value; }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public string VersionHistory
        {
            get { return _versionDescription; }
            set { _versionDescription = value; }
        }

        /// <summary>
        /// Fornisce la lista delle condizioni di build dell'oggetto
        /// </summary>
        public string[] Conditions
        {
            get
            {
                List<string> listCond = new List<string>();

                // The text is split on ';' with no trimming and no removal of blanks: "A;B" gives
                // {"A","B"}, "A;" gives {"A",""}, and an empty BuildCondition gives an empty
                // array.
                if (!string.IsNullOrEmpty(BuildCondition))
                {
                    string[] Conds = BuildCondition.Split(';');
                    if (Conds != null && Conds.Length != 0)
                    {
                        listCond.AddRange(Conds);
                    }

                }

                return listCond.ToArray();
            }
        }

        public bool HasCondition(string cond)
        {
            // Uses an exact, case-sensitive match against the split list. An object without
            // conditions returns false here, unlike the array overload, which returns true in that
            // case.
            List<string> lstCond = new List<string>();

            lstCond.AddRange(Conditions);

            return lstCond.Contains(cond);
        }

        public bool HasCondition(string[] cond)
        {
            // A null or empty request means no filter, so every object passes.
            if (cond == null)
            {
                return true;
            }

            if (cond.Length == 0)
            {
                return true;
            }

            // An object with no build conditions of its own matches any request.
            string[] Conds = Conditions;

            if (Conds == null)
            {
                return true;
            }

            if (Conds.Length == 0)
            {
                return true;
            }

            List<string> listCond = new List<string>();

            listCond.AddRange(Conds);

            // Any overlap is enough. Object conditions {"A","B"} with request {"C","B"} return
            // true on "B", while a request of {"C"} alone returns false.
            foreach (string c in cond)
            {
                if (listCond.Contains(c))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Rappresenta se le proprietà consentono la configurazione CANOpen
        /// </summary>
        public bool IsCANOpenCfgEnabled
        {
            get
            {
                // With no CANopen data, for example after loading a file without a CanOpen
                // section, configuration is disabled outright, whatever the properties say.
                if (CANOpenData == null)
                {
                    return false;
                }

                foreach (ELSAVIAObjectProperty p in Properties.Values)
                {
                    // A property gates CANopen configuration only when it has a non-empty
                    // EnableCANOpenConfigValue and a non-null Value. A single property whose Value
                    // text differs (compared case-insensitively) disables configuration.
                    // Properties without a gate value or with a null Value never block it.
                    if (!string.IsNullOrEmpty(p.EnableCANOpenConfigValue) && p.Value != null && string.Compare(p.EnableCANOpenConfigValue, p.Value.ToString(), true) != 0)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Rappresenta se le proprietà consentono la configurazione Ethercat
        /// </summary>
        public bool IsEthercatCfgEnabled
        {
            get
            {
                if (EthercatData == null)
                {
                    return false;
                }

                // Beyond its presence, the EtherCAT data must also have its own Enabled flag set
                // before the properties are consulted.
                if (!EthercatData.Enabled)
                {
                    return false;
                }

                foreach (ELSAVIAObjectProperty p in Properties.Values)
                {
                    if (!string.IsNullOrEmpty(p.EnableEthercatConfigValue))
                    {
                        try
                        {
                            // A gate value that parses as a negative integer, such as "-1",
                            // returns true at once and ends the scan. The result therefore depends
                            // on property order: a mismatching property met earlier has already
                            // returned false.
                            if (Convert.ToInt32(p.EnableEthercatConfigValue) < 0)
                            {
                                return true;
                            }
                        }
                        catch { }

                        // Gate values that are not numbers make Convert.ToInt32 throw, and they
                        // reach this comparison through the empty catch, as do non-negative
                        // numbers. The comparison ignores case, so gate "ON" matches Value "on",
                        // and a null Value is skipped.
                        if (p.Value != null && string.Compare(p.EnableEthercatConfigValue, p.Value.ToString(), true) != 0)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        public string Name
        {
            get { return _name; }
            // Every assignment, including those in LoadMainData and Clone, rebuilds the functions
            // list. That rebuild needs BaseObject or Manager with ObjectType, FileName and ID to
            // find the base; without them the list is left empty.
            set
            {
                _name = value;
                // Richiede ricostruzione
                this.UpdateFunctionsList();
            }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Nome del tipo di oggetto
        /// </summary>
        public string ObjectType
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        /// <summary>
        /// Nome del file
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
        }

        /// <summary>
        /// Indica il percorso completo dove risiede l'oggetto
        /// Questo dipende dal tipo di oggetto.
        /// </summary>
        public string FolderName
        {
            get
            {
                if (Manager == null)
                {
                    return string.Empty;
                }

                // The folder depends on ObjectType and is resolved by the manager. Custom objects,
                // which have no Manager, get an empty string.
                return Manager.GetObjectFolder(ObjectType);
            }
        }

        /// <summary>
        /// A custom object is one of the project, loaded from the project folder and not from the
        /// base objects of the objects service.
        /// </summary>
        public bool IsCustom
        {
            // Custom here means only that no Manager is attached. Nothing else is checked.
            get { return Manager == null; }
        }

        /// <summary>
        /// Contenitore di blocchi funzione. Oggetto container
        /// </summary>
        public ELSAVIAObjectFunctionBlocksCollection FunctionBlocks
        {
            get { return _functionBlocks; }
        }

        /// <summary>
        /// Riferimenti alla lista dei PDO di questo oggetto
        /// </summary>
        public ELSAVIAObjectCANOpenNodeData CANOpenData
        {
            get { return _canOpenData; }
            set { _canOpenData = value; }
        }

        /// <summary>
        /// Riferimenti ai dati ethercat dell'oggetto se presenti
        /// </summary>
        public ELSAVIAObjectEthercatData EthercatData
        {
            get { return _ethercatData; }
            set { _ethercatData = value; }
        }

        /// <summary>
        /// Last Name/Value properties values
        /// The first property name is always the Node name
        /// </summary>
        public ELSAVIAObjectPropertiesCollection Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// Riferimenti ai dati di definizione del drive
        /// </summary>
        public ELSAVIAObjectDriveDataManager DriveDataManager
        {
            get { return _driveDataManager; }
            set { _driveDataManager = value; }
        }

        /// <summary>
        /// Rappresenta se un oggetto ha dei dati di definizione drive
        /// </summary>
        public bool HasDriveData
        {
            get
            {
                if (_driveDataManager == null)
                {
                    return false;
                }

                return _driveDataManager.HasData;
            }
        }

        /// <summary>
        /// Object variables list
        /// </summary>
        public ELSAVIAObjectVariableCollection Variables
        {
            get { return _variables; }
        }

        /// <summary>
        /// Object events list
        /// </summary>
        public ELSAVIAObjectEventsCollection Events
        {
            get { return _events; }
        }

        /// <summary>
        /// The accessible object definitions list
        /// </summary>
        public ELSAVIAObjectDefs Objects
        {
            get { return _objects; }
        }

        /// <summary>
        /// The container object source code
        /// </summary>
        public ELSAVIAObjectDefs SourceCode
        {
            get { return _sourceCode; }
        }

        /// <summary>
        /// Rappresenta la lista dei task.
        /// </summary>
        public ELSAVIATargetTasksCollection Tasks
        {
            get
            {
                return _tasks;
            }
        }

        /// <summary>
        /// Init Task code
        /// </summary>
        public ELSAVIAObjectDefs InitTaskPlcCode
        {
            // Reads section (task -1, section 0), which GetCompileCode uses as the PLC init code,
            // and parses its Code text into a new list. Editing the returned list changes nothing
            // stored until it is assigned back through the setter.
            get
            {
                // Ricerca sezione
                LORDEZO.Core.Services.Tasks.ELSAVIATaskSection s = Tasks.FindSection(-1, 0);
                if (s == null)
                {
                    return new ELSAVIAObjectDefs();
                }

                string code = s.Code;

                return ELSAVIAObjectDefs.FromString(code);
            }
            set
            {
                // Writes the list back as the section's Code text. If the section does not exist,
                // the assignment is silently dropped.
                LORDEZO.Core.Services.Tasks.ELSAVIATaskSection s = Tasks.FindSection(-1, 0);
                if (s == null)
                {
                    return;
                }
                s.Code = value.ToString();
            }
        }

        /// <summary>
        /// Cycle Plc Task code
        /// </summary>
        public ELSAVIAObjectDefs TaskPlcCode
        {
            // Same read-and-parse pattern for section (-1, 1), the PLC cycle code in
            // GetCompileCode.
            get
            {
                // Ricerca sezione
                LORDEZO.Core.Services.Tasks.ELSAVIATaskSection s = Tasks.FindSection(-1, 1);
                if (s == null)
                {
                    return new ELSAVIAObjectDefs();
                }

                return ELSAVIAObjectDefs.FromString(s.Code);
            }
            set
            {
                LORDEZO.Core.Services.Tasks.ELSAVIATaskSection s = Tasks.FindSection(-1, 1);
                if (s == null)
                {
                    return;
                }
                s.Code = value.ToString();
            }
        }

        /// <summary>
        /// Initialization Task code
        /// </summary>
        public ELSAVIAObjectDefs InitMainCode
        {
            // Same pattern for section (1, 0), the main init code.
            get
            {
                // Ricerca sezione
                LORDEZO.Core.Services.Tasks.ELSAVIATaskSection s = Tasks.FindSection(1, 0);
                if (s == null)
                {
                    return new ELSAVIAObjectDefs();
                }

                return ELSAVIAObjectDefs.FromString(s.Code);
            }
            set
            {
                LORDEZO.Core.Services.Tasks.ELSAVIATaskSection s = Tasks.FindSection(1, 0);
                if (s == null)
                {
                    return;
                }
                s.Code = value.ToString();
            }
        }

        /// <summary>
        /// Main Task body code
        /// </summary>
        public ELSAVIAObjectDefs MainCode
        {
            // Same pattern for section (1, 1), the main cycle code.
            get
            {
                // Ricerca sezione
                LORDEZO.Core.Services.Tasks.ELSAVIATaskSection s = Tasks.FindSection(1, 1);
                if (s == null)
                {
                    return new ELSAVIAObjectDefs();
                }

                return ELSAVIAObjectDefs.FromString(s.Code);
            }
            set
            {
                LORDEZO.Core.Services.Tasks.ELSAVIATaskSection s = Tasks.FindSection(1, 1);
                if (s == null)
                {
                    return;
                }
                s.Code = value.ToString();
            }
        }

        /// <summary>
        /// Functions list
        /// </summary>
        public ELSAVIAObjectDefs FunctionsCode
        {
            // Same pattern for section (1, 3). GetCompileCode appends event labels to the returned
            // copy, and UpdateFunctionsList scans it for function declarations.
            get
            {
                // Ricerca sezione
                LORDEZO.Core.Services.Tasks.ELSAVIATaskSection s = Tasks.FindSection(1, 3);
                if (s == null)
                {
                    return new ELSAVIAObjectDefs();
                }

                return ELSAVIAObjectDefs.FromString(s.Code);
            }
            set
            {
                LORDEZO.Core.Services.Tasks.ELSAVIATaskSection s = Tasks.FindSection(1, 3);
                if (s == null)
                {
                    return;
                }
                s.Code = value.ToString();
            }
        }

        /// <summary>
        /// Master Event Task code
        /// </summary>
        public ELSAVIAObjectDefs MasterEventCode
        {
            // Same pattern for section (1, 2), emitted as the main event code.
            get
            {
                // Ricerca sezione
                LORDEZO.Core.Services.Tasks.ELSAVIATaskSection s = Tasks.FindSection(1, 2);
                if (s == null)
                {
                    return new ELSAVIAObjectDefs();
                }

                return ELSAVIAObjectDefs.FromString(s.Code);
            }
            set
            {
                LORDEZO.Core.Services.Tasks.ELSAVIATaskSection s = Tasks.FindSection(1, 2);
                if (s == null)
                {
                    return;
                }
                s.Code = value.ToString();
            }
        }

        /// <summary>
        /// Time Task body code
        /// </summary>
        public ELSAVIAObjectDefs TaskTimeCode
        {
            // Same pattern for section (0, 1), the only time-task section that GetCompileCode
            // emits.
            get
            {
                // Ricerca sezione
                LORDEZO.Core.Services.Tasks.ELSAVIATaskSection s = Tasks.FindSection(0, 1);
                if (s == null)
                {
                    return new ELSAVIAObjectDefs();
                }

                return ELSAVIAObjectDefs.FromString(s.Code);
            }
            set
            {
                LORDEZO.Core.Services.Tasks.ELSAVIATaskSection s = Tasks.FindSection(0, 1);
                if (s == null)
                {
                    return;
                }
                s.Code = value.ToString();
            }
        }

        /// <summary>
        /// Body code where labels for events are defined
        /// </summary>
        public ELSAVIAObjectDefs LabelEvents
        {
            get { return _labelEvents; }
        }

        /// <summary>
        /// List of funcs defined into the object
        /// </summary>
        public ELSAVIAObjectDefs FunctionsList
        {
            get { return _functionsList; }
        }

        /// <summary>
        /// Key Events code (Press, Release, Repeat)
        /// </summary>
        public ELSAVIAObjectDefs KeyEventCode
        {
            get { return _keyEventCode; }
        }

        /// <summary>
        /// List of defines
        /// </summary>
        public ELSAVIAObjectDefs Defines
        {
            get { return _defines; }
            set
            {
                // Copies into the existing collection instead of replacing it, so references
                // obtained earlier from the getter stay valid and see the new content.
                _defines.Clear();
                _defines.AddRange(value);
            }
        }

        /// <summary>
        /// List of Static variables.
        /// </summary>
        public ELSAVIAObjectDefs Statics
        {
            get { return _static; }
            set
            {
                // Copies into the existing collection, like Defines, so earlier references stay
                // valid.
                _static.Clear();
                _static.AddRange(value);
            }
        }

        /// <summary>
        /// List of structured data
        /// </summary>
        public ELSAVIAObjectDefs Structures
        {
            get { return _structures; }
        }


        /// <summary>
        /// List of function definitions
        /// </summary>
        public ELSAVIAObjectDefs Functions
        {
            get { return _functions; }
        }

        /// <summary>
        /// List of BITs variables definitions
        /// </summary>
        public ELSAVIAObjectDefs BitsVars
        {
            get { return _bitsVars; }
            set
            {
                // Copies into the existing collection, like Defines, so earlier references stay
                // valid.
                _bitsVars.Clear();
                _bitsVars.AddRange(value);
            }
        }

        public Image Image
        {
            get
            {
                // ReLoad image
                if (_image == null)
                {
                    // Loads only when a Manager is attached and some property is flagged as the
                    // image property. Otherwise the field stays null and loading is tried again on
                    // the next read.
                    if (Manager != null)
                    {
                        string imgName = ImageFile;
                        if (!string.IsNullOrEmpty(imgName))
                        {
                            string file = Manager.ObjectsResourcesFolders + Path.DirectorySeparatorChar + imgName;

                            // Any load failure caches a blank 32x32 bitmap, so a missing or
                            // unreadable file is not tried again until Image is set back to null.
                            try
                            {
                                _image = new Bitmap(file);
                            }
                            catch
                            { _image = new Bitmap(32, 32); }
                        }
                    }
                }

                return _image;
            }
            set { _image = value; }
        }

        public string ImageFile
        {
            get
            {
                // Returns the Value text of the first property flagged ImgProperty, so that
                // property's Value must be non-null. With no such property the result is empty and
                // the Image getter loads nothing.
                foreach (ELSAVIAObjectProperty p in Properties.Values)
                {
                    if (p.ImgProperty)
                    {
                        return p.Value.ToString();
                    }
                }

                return string.Empty;
            }
        }

        public string CryptPassword
        {
            get { return _cryptPassword; }
            set { _cryptPassword = value; }
        }

        public void UpdateBaseObject(ELSAVIAObject baseObj)
        {
            // An explicit base wins, and the functions list is rebuilt from it at once.
            if (baseObj != null)
            {
                BaseObject = baseObj;

                UpdateFunctionsList();
                return;
            }

            // Ricerca una custom version
            ELSAVIAObject basecustom = ELSAVIAObjectsService.Instance.FindObject(FileName, ID);
            if (basecustom != null)
            {
                BaseObject = basecustom;
                UpdateFunctionsList();
            }
        }

        public void UpdateBaseObject()
        {
            // Shortcut for the path that looks the base up by FileName and ID.
            UpdateBaseObject(null);
        }

        public void SerPropertyValue(ELSAVIAObjectProperty p, string val)
        {
            // Only a null property is guarded here. The change goes through SetPropertyValue by
            // name, so the special handling there applies as well.
            if (p == null)
            {
                return;
            }

            SetPropertyValue(p.Name, val.ToString());
        }

        public void SetPropertyValue(string name, object val)
        {
            // Unknown names are ignored, and Modified is not raised for them.
            ELSAVIAObjectProperty p = Properties.FindFromName(name);
            if (p == null)
            {
                return;
            }

            p.Value = val;

            // Nome controllo
            if (string.Compare(name, "Nome", true) == 0 || string.Compare(name, "Name", true) == 0)
            {
                // Both the Italian and the English key names are accepted, case-insensitively.
                // Assigning Name here also rebuilds the functions list.
                Name = val.ToString();
            }

            // Configurazione bus
            if (string.Compare(name, "Nodo", true) == 0 || string.Compare(name, "Node", true) == 0)
            {
                // Runs only when CANopen data with a PDO list exists. The property Value was
                // already stored above in either case.
                if (CANOpenData != null && CANOpenData.PDOs != null)
                {
                    // Text that is not an integer, such as "abc", falls back to 1, while a null
                    // value gives 0 from Convert.ToInt32 and is then skipped. So "5" sets Node 5
                    // and renumbers the PDO COB-IDs for node 5, whereas "0" or "-3" leave CANopen
                    // unchanged.
                    int newNodeId = 1;
                    try
                    {
                        newNodeId = Convert.ToInt32(val);
                    }
                    catch
                    {
                        newNodeId = 1;
                    }

                    if (newNodeId > 0)
                    {
                        CANOpenData.Node = newNodeId;
                        CANOpenData.PDOs.UpdateCobIds(newNodeId);
                    }
                }
            }

            // Aggiorna descrizione
            if (string.Compare(name, "Descrizione", true) == 0 || string.Compare(name, "Description", true) == 0)
            {
                Description = val.ToString();
            }


            // The owning collection is notified after every change to a known property, including
            // names with no special handling.
            if (ParentCollection != null)
            {
                ParentCollection.Modified(this);
            }
        }

        public ELSAVIAObject Clone()
        {
            return Clone(true);
        }

        public ELSAVIAObject Clone(bool cloneCode)
        {
            // Copies scalars, properties, events and the hardware sections. Variables, defines,
            // statics, structures, bits, tasks, function blocks, BaseObject and ParentCollection
            // are not copied, and CodeType keeps its default of 1. CloneAllData adds the
            // variables.
            ELSAVIAObject b = new ELSAVIAObject();

            b.Version = Version;
            b.VersionHistory = VersionHistory;
            b.BuildCondition = BuildCondition;
            b.ID = ID;
            // Manager, ObjectType and the file name are set before Name, because the Name setter
            // rebuilds the functions list and needs them to find the base object.
            b.Manager = Manager;
            b.ObjectType = ObjectType;
            b._fileName = FileName; // Prende tutte le demom dal file
            // This copies the reference, so the clone shares the same Image instance.
            b._image = _image;
            b._description = _description;
            b.CryptPassword = CryptPassword;
            b.Name = Name;

            // Properties, and each event below, are copied through their own Clone methods instead
            // of sharing the collections.
            b._properties = Properties.Clone();

            if (DriveDataManager != null)
            {
                b.DriveDataManager = this.DriveDataManager.Clone();
            }
            foreach (ELSAVIAObjectEvent e in Events)
            {
                ELSAVIAObjectEvent newe = e.Clone();
                b.Events.Add(newe);
            }

            if (CANOpenData != null)
            {
                // A null section stays null in the copy, so the clone gives the same
                // IsCANOpenCfgEnabled and IsEthercatCfgEnabled results.
                b.CANOpenData = CANOpenData.Clone();
            }
            else
            {
                b.CANOpenData = null;
            }

            if (EthercatData != null)
            {
                b.EthercatData = EthercatData.Clone();
            }
            else
            {
                b.EthercatData = null;
            }

            // Drive Data
            if (DriveDataManager != null)
            {
                b.DriveDataManager = DriveDataManager.Clone();
            }
            else
            {
                b.DriveDataManager = null;
            }

            return b;
        }

        public ELSAVIAObject CloneAllData()
        {
            ELSAVIAObject b = Clone(true);

            // Replaces whatever the clone holds with copies of this object's variables.
            b.Variables.Clear();
            b.Variables.AddRange(Variables.Clone());

            return b;
        }

        public void UpdatePropertiesDataFromBase(ELSAVIAObject baseObject)
        {
            // The old collection is kept so values can be carried over. The new set is a copy of
            // the base's property definitions, and each property whose CodeId existed before gets
            // its old Value back. Properties missing from the base are dropped, and new ones keep
            // the base's default.
            ELSAVIAObjectPropertiesCollection oldProperties = Properties;
            _properties = baseObject.Properties.Clone();

            foreach (ELSAVIAObjectProperty p in _properties.Values)
            {
                ELSAVIAObjectProperty old = oldProperties.FindFromId(p.CodeId);
                if (old != null)
                {
                    p.Value = old.Value;
                }
            }
        }

        public void UpdateEventsDataFromBase(ELSAVIAObject baseObject)
        {
            // Same merge as for properties, but events are matched by Name instead of CodeId.
            ELSAVIAObjectEventsCollection oldevents = Events;
            _events = baseObject.Events.Clone();

            foreach(ELSAVIAObjectEvent e in _events)
            {
                ELSAVIAObjectEvent old=oldevents.FindFromName(e.Name);
                if (old != null)
                {
                    e.Value = old.Value;
                }
            }
        }

        /// <summary>
        /// Replace paramater names in the code
        /// with values from properties
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public string UpdateParName(string code)
        {
            string workCode = code;

            // Each property key is a placeholder between question marks, written either
            // all-lowercase or all-uppercase. With key "p1" and Value 3, "MOV ?p1?,?P1?" becomes
            // "MOV 3,3". A mixed-case form such as "?pX?" for key "px" is not replaced.
            foreach (string key in Properties.Keys)
            {
                // lower case key
                string search = "" + '?' + key.ToLower(CultureInfo.InvariantCulture) + '?';
                if (workCode.Contains(search))
                {
                    // The property's Value must be non-null here, since ToString is called on it.
                    ELSAVIAObjectProperty p = Properties[key];

                    workCode = workCode.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                    workCode = workCode.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                    while (workCode.Contains(search))
                    {
                        workCode = workCode.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                        workCode = workCode.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                    }
                }

                // upper case key
                search = "" + '?' + key.ToUpper(CultureInfo.InvariantCulture) + '?';
                if (workCode.Contains(search))
                {
                    ELSAVIAObjectProperty p = Properties[key];

                    workCode = workCode.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                    workCode = workCode.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                    while (workCode.Contains(search))
                    {
                        workCode = workCode.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                        workCode = workCode.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                    }

                }
            }

            // Strips every remaining question mark, including unmatched placeholders ("?x?"
            // becomes "x") and any literal '?' in the code.
            workCode = workCode.Replace("?", "");

            return workCode;
        }

        public string GetCANOpenCode()
        {
            if (CANOpenData == null)
            {
                return string.Empty;
            }

            // Text form of the CANopen configuration, or empty when there is no CANopen section.
            return CANOpenData.ToString();
        }

        protected string GetVersionValue()
        {
            string strver = string.Empty;

            // Placed objects report the version of their base object rather than their own.
            if (BaseObject != null)
            {
                strver = BaseObject.Version;
            }
            else
            {
                strver = Version;
            }

            if (string.IsNullOrEmpty(strver))
            {
                return "0";
            }

            // Builds a digit string from the version tokens. The first Onor token loses its
            // leading zeros, later Onor tokens shorter than two characters get a '0' prefix, Punto
            // tokens are skipped and any other token ends the scan. For tokens "01", "2", "10" the
            // result is "1" + "02" + "10" = "10210".
            PxLexer lexer = new PxLexer();

            lexer.Initialize(strver);

            bool loop = true;
            bool start = true;
            string result = "";

            while (loop)
            {
                PxToken tk = lexer.GetToken();

                switch (tk.TkType)
                {
                    case (int)PxTokenId.Onor:
                        if (start)
                        {
                            string r = tk.Value;
                            r = r.TrimStart(new char[] { '0' });
                            result += r;
                            start = false;
                            // Here continue restarts the while loop directly, skipping the break
                            // below.
                            continue;
                        }
                        else
                        {
                            if (tk.Value.Length < 2)
                            {
                                result += "0";
                            }
                            result += tk.Value;
                        }
                        break;

                    case (int)PxTokenId.Punto:
                        break;

                    default:
                        loop = false;
                        break;
                }
            }

            // Leading zeros are trimmed again in case the first token was all zeros. A result left
            // empty, as when every token is zero, becomes "0".
            result = result.TrimStart(new char[] { '0' });
            if (string.IsNullOrEmpty(result))
            {
                result = "0";
            }

            return result;
        }

        /// <summary>
        /// Generates the code of the object
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="TaskId"></param>
        /// <param name="SectionId"></param>
        /// <param name="getFunctions">If true, gets the functions code</param>
        /// <returns></returns>
        public string GetCompileCode(ELSAVIAObject baseObject, int TaskId, int SectionId, bool getFunctions)
        {
            // Ricerna base task
            ELSAVIAObject task1 = baseObject;
            // The code text comes from the base object (the one passed in, or one found by
            // FileName and ID), but events, Name and property values come from this instance.
            // Without a Manager and without an explicit base the result is empty.
            if (task1 == null)
            {
                if (Manager == null)
                {
                    return string.Empty;
                }

                task1 = Manager.FindObject(FileName, ID);
                if (task1 == null)
                {
                    return string.Empty;
                }
            }

            ELSAVIAObjectDefs newitems = null;
            ELSAVIAObjectDefs newevents = new ELSAVIAObjectDefs();
            string IncludeFileName = "";
            int LineNumber = -1;


            // Maps (TaskId, SectionId, getFunctions) to a code section and to the include name
            // used in the reference suffix: (-1,0) PLC init, (-1,1) PLC cycle, (0,1) time cycle,
            // (1,0) main init, (1,1) main cycle, (1,2) main event, and TaskId 1 with getFunctions
            // the functions section. Every other combination leaves newitems null and returns an
            // empty string.
            switch (TaskId)
            {
                case -1: // Plc task
                    // Codice Init
                    if (!getFunctions)
                    {
                        if (SectionId == 0)
                        {
                            newitems = task1.InitTaskPlcCode;
                            IncludeFileName = "TaskPlc_Init.$elsavia$";
                        }
                        else if (SectionId == 1)
                        {
                            IncludeFileName = "TaskPlc_Cycle.$elsavia$";
                            newitems = task1.TaskPlcCode;
                        }
                    }
                    break;

                case 0: // Task time
                    if (!getFunctions && SectionId == 1)
                    {
                        IncludeFileName = "TaskTime_Cycle.$elsavia$";
                        newitems = task1.TaskTimeCode;
                    }
                    break;

                case 1: // Main Task
                    if (!getFunctions)
                    {
                        switch (SectionId)
                        {
                            case 0:
                                IncludeFileName = "Main_Init.$elsavia$";
                                newitems = task1.InitMainCode;
                                break;

                            case 2:
                                IncludeFileName = "Main_Event.$elsavia$";
                                newitems = task1.MasterEventCode;
                                break;

                            case 1:
                                IncludeFileName = "Main_Cycle.$elsavia$";
                                newitems = task1.MainCode;
                                break;

                            default:
                                break;
                        }
                    }
                    else
                    {
                        // The section getter returns a freshly parsed list, so the event labels
                        // appended below are not written back into the stored functions code.
                        IncludeFileName = "Main_Functions.$elsavia$";
                        newitems = task1.FunctionsCode;

                        // Aggiunge codice eventi
                        foreach (ELSAVIAObjectEvent ev in Events)
                        {
                            // Adds one block per named event. With Name "AX1" and event "Start" it
                            // adds "LABEL AX1_Start", then the event's call code when it has a
                            // Value, then "return". Events with an empty name are skipped.
                            if (!string.IsNullOrEmpty(ev.Name))
                            {
                                newitems.Add("LABEL " + GetCodeEventName(ev));

                                if (ev.Value != null)
                                {
                                    newitems.Add(ev.GetCallCode());
                                }
                                newitems.Add("return");
                            }
                        }
                    }
                    break;

                default:        // Se altrito diverso non fa nulla
                    break;
            }

            if (newitems == null)
            {
                return string.Empty;
            }

            // True while inside a $$BEGIN_CODE_HEX ... $$END_CODE_HEX block, whose lines are
            // stored encrypted.
            bool readline = false;
            StringBuilder WorkCode = new StringBuilder();
            // Aggiunge i codici relativi alla task
            foreach (string orgstr in newitems)
            {
                string line = orgstr;
                // Counts every source line from 0, blank ones included, so the suffix gives the
                // line's index in the section even when blank lines are left out of the output.
                LineNumber++;

                // An empty trim-character array makes TrimEnd remove trailing whitespace, so lines
                // that are only whitespace end up empty and are skipped.
                line = line.TrimEnd(new char[] { });
                if (string.IsNullOrEmpty(line))
                {
                    continue;
                }

                // Marker lines must start at column 0. The start marker carries the key for its
                // block and is copied unchanged, without a reference suffix.
                if (line.IndexOf("$$BEGIN_CODE_HEX") == 0)
                {
                    CryptPassword = ELSAVIACodeCripter.ExtractStart(line);
                    WorkCode.AppendLine(line);
                    readline = true;
                    continue;
                }

                if (line.IndexOf("$$END_CODE_HEX") == 0)
                {
                    // The end marker gets the same reference suffix as plain lines and closes the
                    // encrypted block.
                    line = line + "\t\t\t" + LORDEZO.Core.ELSAVIAReference.RefStringID + " " + Name + "." + IncludeFileName + ":" + LineNumber.ToString();
                    WorkCode.AppendLine(line);
                    readline = false;
                    continue;
                }

                if (readline)
                {
                    // Encrypted lines are decrypted, have their placeholders substituted and are
                    // encrypted again with the same key. Substitution therefore works inside
                    // protected code while the output stays encrypted, and these lines get no
                    // reference suffix.
                    ELSAVIACodeCripter.UnCript(line, CryptPassword, ref line);
                }

                // Sostituizone variabili
                line = UpdateParName(line);

                // Modifica stringa per riferimento 
                if (readline)
                {
                    ELSAVIACodeCripter.Cript(line, CryptPassword, ref line);
                }
                else
                {
                    // Plain lines get a tab-separated reference of the form <RefStringID>
                    // <Name>.<include file>:<index>. For example, the fifth source line (index 4)
                    // of the main cycle of object "AX1" ends with "AX1.Main_Cycle.$elsavia$:4".
                    line = line + "\t\t\t" + ELSAVIAReference.RefStringID + " " + Name + "." + IncludeFileName + ":" + LineNumber.ToString();
                }

                WorkCode.AppendLine(line);
            }

            // Aggiunge la lista degli eventi registrati
            foreach (string str in newevents)
            {
                string orgstr = str;

                orgstr = UpdateParName(orgstr);

                WorkCode.AppendLine(orgstr);
            }

            return WorkCode.ToString();
        }

        public string[] GetCodeEventsNames()
        {
            // Produces <Name>_<event name> for every event, including events with an empty name,
            // which GetCompileCode skips.
            List<string> ev = new List<string>();

            foreach (ELSAVIAObjectEvent e in Events)
            {
                string evName = GetCodeEventName(e);

                ev.Add(evName);
            }

            return ev.ToArray();
        }

        protected string GetCodeEventName(ELSAVIAObjectEvent ev)
        {
            // Label names depend on the instance Name, so renaming an object also renames its
            // event labels.
            return Name + "_" + ev.Name;
        }

        /// <summary>
        /// Requests the code updating with current properties values
        /// </summary>
        /// <param name="TaskId"></param>
        /// <param name="SectionId"></param>
        /// <param name="getFunctions"></param>
        /// <returns></returns>
        public string GetCompileCode(int TaskId, int SectionId, bool getFunctions)
        {
            // Ricerna base task
            ELSAVIAObject task1 = Manager.FindObject(ObjectType);
            // task1 was looked up by ObjectType through Manager, which must be set for this
            // overload. The other overload falls back to a lookup by FileName and ID instead.
            if (task1 == null)
            {
                return string.Empty;
            }

            return GetCompileCode(task1, TaskId, SectionId, getFunctions);
        }

        public string GetCompileVars()
        {
            // Aggiunge parte variabili
            StringBuilder WorkCode = new StringBuilder();

            ELSAVIAObjectVariableCollection varlist = null;

            // Estrae propertes correnti o del Base object
            ELSAVIAObjectPropertiesCollection properties = Properties;

            // Template variables come from the base when one is set, but substitution always uses
            // this instance's properties, so each placed object yields its own concrete
            // declarations.
            if (BaseObject != null)
            {
                varlist = BaseObject.Variables;
            }
            else
            {
                varlist = Variables;
            }

            foreach (ELSAVIAObjectVariable v in varlist)
            {
                // Variabili reali o che espongono campi dati all'esterno
                if (!v.IsProperty && !v.IsSDOProperty)
                {
                    // Only plain variables are emitted here; property-backed and SDO variables go
                    // through GetCompileObjVars and GetCompileSDOProperties. The variable's
                    // ToString text is the declaration line, and the loop below does the same
                    // placeholder work as UpdateParName.
                    string var = v.ToString();
                    foreach (string key in properties.Keys)
                    {
                        string search = "" + '?' + key.ToLower(CultureInfo.InvariantCulture) + '?';
                        if (var.Contains(search))
                        {
                            ELSAVIAObjectProperty p = properties[key];

                            var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                            var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                            while (var.Contains(search))
                            {
                                var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                                var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                            }
                        }

                        search = "" + '?' + key.ToUpper(CultureInfo.InvariantCulture) + '?';
                        if (var.Contains(search))
                        {
                            ELSAVIAObjectProperty p = properties[key];

                            var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                            var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                            while (var.Contains(search))
                            {
                                var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                                var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                            }
                        }
                    }
                    // Any '?' left over is removed, as in UpdateParName, and each variable becomes
                    // one output line.
                    var = var.Replace("?", "");
                    WorkCode.AppendLine(var);
                }
            }

            return WorkCode.ToString();
        }


        public string GetCompileSDOProperties()
        {
            // Aggiunge parte variabili
            StringBuilder WorkCode = new StringBuilder();

            ELSAVIAObjectVariableCollection varlist = null;

            // Estrae propertes correnti o del Base object
            ELSAVIAObjectPropertiesCollection properties = Properties;

            // Same base-or-own choice as GetCompileVars, but only SDO-flagged variables are kept.
            if (BaseObject != null)
            {
                varlist = BaseObject.Variables;
            }
            else
            {
                varlist = Variables;
            }

            foreach (ELSAVIAObjectVariable v in varlist)
            {
                // Variabili reali o che espongono campi dati all'esterno
                if (v.IsSDOProperty)
                {
                    // SDO entries emit the variable Name, not its full ToString form.
                    string var = v.Name;
                    foreach (string key in properties.Keys)
                    {
                        string search = "" + '?' + key.ToLower(CultureInfo.InvariantCulture) + '?';
                        if (var.Contains(search))
                        {
                            ELSAVIAObjectProperty p = properties[key];

                            var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                            var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                            while (var.Contains(search))
                            {
                                var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                                var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                            }
                        }

                        search = "" + '?' + key.ToUpper(CultureInfo.InvariantCulture) + '?';
                        if (var.Contains(search))
                        {
                            ELSAVIAObjectProperty p = properties[key];

                            var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                            var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                            while (var.Contains(search))
                            {
                                var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                                var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                            }
                        }
                    }
                    var = var.Replace("?", "");
                    WorkCode.AppendLine(var);
                }
            }

            return WorkCode.ToString();
        }

        public string GetCompileDefs()
        {
            // Aggiunge parte variabili
            StringBuilder WorkCode = new StringBuilder();

            ELSAVIAObjectDefs defs = null;

            // Estrae propertes correnti o del Base object
            ELSAVIAObjectPropertiesCollection properties = Properties;

            // Defines come from the base when one is set, and substitution uses this instance's
            // properties.
            if (BaseObject != null)
            {
                defs = BaseObject.Defines;
            }
            else
            {
                defs = Defines;
            }

            // Tutti gli oggetti standard hanno la seguente define
            string def = "?p1?.VERSION as " + GetVersionValue();
            // Every object gets a VERSION define named after property p1: with p1 = "AX1" and
            // version value "10210" the line reads "AX1.VERSION as 10210". It is added to the live
            // list, which may belong to the base object, only for the loop and is removed
            // afterwards, so the stored defines do not gain a VERSION line per call.
            defs.Add(def);

            foreach (string orgdef in defs)
            {
                string var = orgdef;

                foreach (string key in properties.Keys)
                {
                    string search = "" + '?' + key.ToLower(CultureInfo.InvariantCulture) + '?';
                    if (var.Contains(search))
                    {
                        ELSAVIAObjectProperty p = properties[key];

                        var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                        var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                        while (var.Contains(search))
                        {
                            var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                            var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                        }
                    }

                    search = "" + '?' + key.ToUpper(CultureInfo.InvariantCulture) + '?';
                    if (var.Contains(search))
                    {
                        ELSAVIAObjectProperty p = properties[key];

                        var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                        var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                        while (var.Contains(search))
                        {
                            var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                            var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                        }
                    }
                }
                var = var.Replace("?", "");
                WorkCode.AppendLine(var);
            }

            defs.Remove(def);

            return WorkCode.ToString();
        }

        public string GetCompileStatic()
        {
            // Aggiunge parte variabili
            StringBuilder WorkCode = new StringBuilder();

            ELSAVIAObjectDefs defs = null;

            // Estrae propertes correnti o del Base object
            ELSAVIAObjectPropertiesCollection properties = Properties;

            // Same template-and-substitute pattern as GetCompileDefs, but without the added
            // VERSION line.
            if (BaseObject != null)
            {
                defs = BaseObject.Statics;
            }
            else
            {
                defs = Statics;
            }

            foreach (string orgdef in defs)
            {
                string var = orgdef;

                foreach (string key in properties.Keys)
                {
                    string search = "" + '?' + key.ToLower(CultureInfo.InvariantCulture) + '?';
                    if (var.Contains(search))
                    {
                        ELSAVIAObjectProperty p = properties[key];

                        var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                        var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                        while (var.Contains(search))
                        {
                            var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                            var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                        }
                    }

                    search = "" + '?' + key.ToUpper(CultureInfo.InvariantCulture) + '?';
                    if (var.Contains(search))
                    {
                        ELSAVIAObjectProperty p = properties[key];

                        var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                        var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                        while (var.Contains(search))
                        {
                            var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                            var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                        }
                    }
                }
                var = var.Replace("?", "");
                WorkCode.AppendLine(var);
            }

            return WorkCode.ToString();
        }

        public string GetCompileStructures()
        {
            // Aggiunge parte variabili
            StringBuilder WorkCode = new StringBuilder();

            ELSAVIAObjectDefs defs = null;

            // Estrae propertes correnti o del Base object
            ELSAVIAObjectPropertiesCollection properties = Properties;

            // Same template-and-substitute pattern, applied to the structure definitions.
            if (BaseObject != null)
            {
                defs = BaseObject.Structures;
            }
            else
            {
                defs = Structures;
            }

            foreach (string orgdef in defs)
            {
                string var = orgdef;

                foreach (string key in properties.Keys)
                {
                    string search = "" + '?' + key.ToLower(CultureInfo.InvariantCulture) + '?';
                    if (var.Contains(search))
                    {
                        ELSAVIAObjectProperty p = properties[key];

                        var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                        var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                        while (var.Contains(search))
                        {
                            var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                            var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                        }
                    }

                    search = "" + '?' + key.ToUpper(CultureInfo.InvariantCulture) + '?';
                    if (var.Contains(search))
                    {
                        ELSAVIAObjectProperty p = properties[key];

                        var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                        var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                        while (var.Contains(search))
                        {
                            var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                            var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                        }
                    }
                }
                var = var.Replace("?", "");
                WorkCode.AppendLine(var);
            }

            return WorkCode.ToString();

        }

        /// <summary>
        /// Restituisce il codice delle definizioni di bit
        /// </summary>
        /// <returns></returns>
        public string GetCompileBits()
        {
            // Aggiunge parte variabili
            StringBuilder WorkCode = new StringBuilder();

            ELSAVIAObjectDefs defs = null;

            // Estrae propertes correnti o del Base object
            ELSAVIAObjectPropertiesCollection properties = Properties;

            // Same template-and-substitute pattern, applied to the bit definitions.
            if (BaseObject != null)
            {
                defs = BaseObject.BitsVars;
            }
            else
            {
                defs = BitsVars;
            }

            foreach (string orgdef in defs)
            {
                string var = orgdef;

                foreach (string key in properties.Keys)
                {
                    string search = "" + '?' + key.ToLower(CultureInfo.InvariantCulture) + '?';
                    if (var.Contains(search))
                    {
                        ELSAVIAObjectProperty p = properties[key];

                        var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                        var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                        while (var.Contains(search))
                        {
                            var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                            var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                        }
                    }

                    search = "" + '?' + key.ToUpper(CultureInfo.InvariantCulture) + '?';
                    if (var.Contains(search))
                    {
                        ELSAVIAObjectProperty p = properties[key];

                        var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                        var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                        while (var.Contains(search))
                        {
                            var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                            var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                        }
                    }
                }
                var = var.Replace("?", "");
                WorkCode.AppendLine(var);
            }

            return WorkCode.ToString();
        }

        /// <summary>
        /// String with variables that bind to an object
        /// </summary>
        /// <returns></returns>
        public string GetCompileObjVars()
        {
            // Aggiunge parte variabili
            StringBuilder WorkCode = new StringBuilder();

            ELSAVIAObjectVariableCollection varlist = null;

            // Estrae propertes correnti o del Base object
            ELSAVIAObjectPropertiesCollection properties = Properties;

            // Same base-or-own choice as GetCompileVars, but only property-backed variables are
            // kept.
            if (BaseObject != null)
            {
                varlist = BaseObject.Variables;
            }
            else
            {
                varlist = Variables;
            }

            foreach (ELSAVIAObjectVariable v in varlist)
            {
                // Variabili reali o che espongono campi dati all'esterno
                if (v.IsProperty)
                {
                    // Like the SDO list, this emits the substituted Name rather than the full
                    // declaration.
                    string var = v.Name;
                    foreach (string key in properties.Keys)
                    {
                        string search = "" + '?' + key.ToLower(CultureInfo.InvariantCulture) + '?';
                        if (var.Contains(search))
                        {
                            ELSAVIAObjectProperty p = properties[key];

                            var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                            var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                            while (var.Contains(search))
                            {
                                var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                                var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                            }
                        }

                        search = "" + '?' + key.ToUpper(CultureInfo.InvariantCulture) + '?';
                        if (var.Contains(search))
                        {
                            ELSAVIAObjectProperty p = properties[key];

                            var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                            var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());

                            while (var.Contains(search))
                            {
                                var = var.Replace(search.ToLower(CultureInfo.InvariantCulture), p.Value.ToString());
                                var = var.Replace(search.ToUpper(CultureInfo.InvariantCulture), p.Value.ToString());
                            }
                        }
                    }
                    var = var.Replace("?", "");
                    WorkCode.AppendLine(var);
                }
            }

            return WorkCode.ToString();
        }

        public ELSAVIAObjectVariableCollection GetVarsCollection()
        {
            ELSAVIAObjectVariableCollection res = new ELSAVIAObjectVariableCollection();

            // Returns copies of the plain variables with the placeholders in their names
            // substituted, leaving the template variables untouched. When a base exists only its
            // variables are used and this object's own list is ignored.
            if (BaseObject != null)
            {
                foreach (ELSAVIAObjectVariable v in BaseObject.Variables)
                {
                    if (!v.IsProperty && !v.IsSDOProperty)
                    {
                        ELSAVIAObjectVariable c = v.Clone();
                        c.Name = UpdateParName(v.Name);
                        res.Add(c);
                    }
                }

                return res;
            }

            foreach (ELSAVIAObjectVariable v in Variables)
            {
                if (!v.IsProperty && !v.IsSDOProperty)
                {
                    ELSAVIAObjectVariable c = v.Clone();
                    c.Name = UpdateParName(v.Name);
                    res.Add(c);
                }
            }

            return res;
        }

        /// <summary>
        /// Rappresenta la lista locale delle funzioni (comprese Eventi).
        /// Serve per permettere la ricostruzione della ribbon 
        /// (Pulsanti di chianta funzioni)
        /// </summary>
        public void UpdateFunctionsList()
        {
            // The list is cleared first, so every early return below leaves it empty.
            _functionsList.Clear();

            // Ricerna base object
            ELSAVIAObject fobj = BaseObject;
            // Base lookup order: BaseObject, else the manager's object for this ObjectType,
            // accepted only if its ID and FileName equal this object's, else the object with this
            // FileName and ID. With neither BaseObject nor Manager, nothing is found.
            if (fobj == null)
            {
                if (Manager == null)
                {
                    return;
                }

                fobj = Manager.FindObject(ObjectType);
                if (fobj == null)
                {
                    fobj = Manager.FindObject(FileName, ID);
                    if (fobj == null)
                    {
                        return;
                    }
                }
                else if (fobj.ID != ID || string.Compare(fobj.FileName, FileName) != 0)
                {
                    if (Manager != null)
                    {
                        fobj = Manager.FindObject(FileName, ID);
                    }

                    if (fobj == null)
                    {
                        return;
                    }
                }
            }

            bool readline = false;
            // Scans the base's functions section. Encrypted blocks are decrypted with the key from
            // their start marker, and the marker lines themselves are skipped.
            foreach (string str in fobj.FunctionsCode)
            {
                string line = str;
                line = line.TrimEnd(new char[] { });
                if (string.IsNullOrEmpty(line))
                {
                    continue;
                }

                if (line.IndexOf("$$BEGIN_CODE_HEX") == 0)
                {
                    CryptPassword = ELSAVIACodeCripter.ExtractStart(line);
                    readline = true;
                    continue;
                }

                if (line.IndexOf("$$END_CODE_HEX") == 0)
                {
                    readline = false;
                    continue;
                }

                if (readline)
                {
                    ELSAVIACodeCripter.UnCript(line, CryptPassword, ref line);
                }

                // Lowercasing before substitution puts every placeholder in the lowercase form
                // that UpdateParName looks for, while substituted values keep their case. For
                // example, "FUNCTION ?P1?.Move(x)" with p1 = "AX1" becomes "function AX1.move(x)".
                line = line.ToLower(CultureInfo.InvariantCulture);

                // Toglie gli spazzi a inizio e fine della riga
                line = line.Trim();

                // Solo le righe di dichiarazione funzione
                if (line.IndexOf("function ") == 0)
                {
                    // Sostituizone variabili
                    line = UpdateParName(line);

                    // Only lines that start with "function " after trimming are kept, already
                    // substituted.
                    _functionsList.Add(line);
                }
            }
        }

        /// <summary>
        /// Funzione di aggiornamento della lista delle dichiarazioni 
        /// utilizzata per il completamen del testo sulla FCTextBox
        /// </summary>
        public ELSAVIAObjectCodeCompletionDatas UpdateCompletionData(bool getAll)
        {
            // With getAllVars false, entries whose name has no '.' are left out.
            return UpdateCompletionData(getAll, false);
        }

        /// <summary>
        /// Funzione di aggiornamento della lista delle dichiarazioni 
        /// utilizzata per il completamen del testo sulla FCTextBox
        /// Se getAllVars è true allora l'oggetto varaibile viene ritornato per intero,
        /// altrimenti solo il nome.
        /// </summary>
        public ELSAVIAObjectCodeCompletionDatas UpdateCompletionData(bool getAll, bool getAllVars)
        {
            ELSAVIAObjectCodeCompletionDatas newdatas = new ELSAVIAObjectCodeCompletionDatas();

            // The lock covers the whole build, including the temporary BaseObject swap below, so
            // two calls on the same object cannot interleave that swap.
            lock (_lockObj)
            {
                // Get Variables
                int pos = 0;

                // Ricerca base object
                ELSAVIAObjectVariableCollection localvars = Variables;
                if (BaseObject != null)
                {
                    localvars = BaseObject.Variables;
                }

                foreach (ELSAVIAObjectVariable var in localvars)
                {
                    // Setting getAll also admits property, SDO and hidden variables.
                    if (getAll || (!var.IsProperty && !var.IsSDOProperty && var.IsVisible))
                    {
                        int searchpos = -1;
                        bool isfun = false;

                        // Names are uppercased, except property and SDO names containing a space:
                        // those keep their case and are cut at the first space, so "Speed int"
                        // becomes "Speed".
                        string localname = var.Name.ToUpper(CultureInfo.InvariantCulture);
                        if (var.IsSDOProperty || var.IsProperty)
                        {
                            searchpos = var.Name.IndexOf(' ');
                            if (searchpos > 0)
                            {
                                localname = var.Name.Substring(0, searchpos).Trim();
                            }
                        }

                        // A '(' after the first character marks a function, and the name is cut
                        // there, so "REG.GET(X)" yields "REG.GET" with isfun set.
                        searchpos = localname.IndexOf('(');
                        if (searchpos > 0)
                        {
                            localname = localname.Substring(0, searchpos).Trim();
                            isfun = true;
                        }

                        // Sostituizone variabili
                        string convname = UpdateParName(localname);

                        // Verifica che sia una variabile che ha il riferimento a clase e campo
                        // oppure che se è richiesto il nome variabile alla base del parametro
                        // senza campi aggiuntivi, effettua la restituzione del valore
                        bool evalname = false;
                        // The completion Name is the text after the first '.', so "REG.SPEED"
                        // gives Name "SPEED" with Code "REG.SPEED", and "A.B.C" gives "B.C". With
                        // no dot (admitted only when getAllVars is set), pos is -1 and Remove(0,
                        // 0) keeps the whole name.
                        pos = convname.IndexOf('.');
                        if (pos >= 0)
                        {
                            evalname = true;
                        }
                        else if (getAllVars)
                        {
                            evalname = true;
                        }

                        if (evalname)
                        {
                            // Rimuove il riferimento a nome del codice (come REGISTRI.REGHOST.VALORE viene ritornato solo VALORE)
                            string name = convname.Remove(0, pos + 1);

                            // Costruzione nuovo oggetto di completamento
                            ELSAVIAObjectCodeCompletion d = new ELSAVIAObjectCodeCompletion();
                            d.Name = name;
                            if (!isfun)
                            {
                                d.Description = var.Description;
                            }
                            else
                            {
                                // Functions show their full substituted declaration as the
                                // description instead of the variable's description.
                                d.Description = UpdateParName(var.Name); 
                            }
                            d.Code = convname;
                            // The type id comes from GetDataTypeId: 4 for the numeric type names,
                            // 0 for "function" and -1 for anything else. Bits, defines and statics
                            // below use the fixed ids 5, 6 and 7.
                            d.DataType = GetDataTypeId(var.VarType);

                            newdatas.Add(d);
                        }
                    }
                }

                // Integra la lista con i bit di variabile
                ELSAVIAObjectDefs localbits = BitsVars;
                // Bits come from the base when one is set, like the variables.
                if (BaseObject != null)
                {
                    localbits = BaseObject.BitsVars;
                }
                foreach (string str in localbits)
                {
                    // Definition lines are split on single spaces and need at least three parts,
                    // the first being the name. With p1 = "AX1", the line "?p1?.RUN a b" gives
                    // Code "AX1.RUN" and Name "RUN".
                    string[] elems = str.Split(' ');
                    if (elems.Length >= 3)
                    {
                        string localname = UpdateParName(elems[0]);

                        // Verifica che sia una variabile che ha il riferimento a clase e campo
                        // oppure che se è richiesto il nome variabile alla base del parametro
                        // senza campi aggiuntivi, effettua la restituzione del valore
                        bool evalname = false;
                        pos = localname.IndexOf('.');
                        if (pos >= 0)
                        {
                            evalname = true;
                        }
                        else if (getAllVars)
                        {
                            evalname = true;
                        }

                        if (evalname)
                        {
                            // Rimuove il riferimento a nome del codice (come REGISTRI.REGHOST.VALORE viene ritornato solo VALORE)
                            string name = localname.Remove(0, pos + 1);

                            // Costruzione nuovo oggetto di completamento
                            ELSAVIAObjectCodeCompletion d = new ELSAVIAObjectCodeCompletion();
                            d.Name = name;
                            d.Description = ELSAVIAObjectDefs.GetDescription(str);
                            d.Code = localname;
                            d.DataType = 5;

                            newdatas.Add(d);
                        }
                    }
                }

                ////////////////////////////////////
                // Integra con le definizioni da DEFINE
                ELSAVIAObjectDefs localdefs = Defines;
                // Defines follow the same rules as bits, with data type 6.
                if (BaseObject != null)
                {
                    localdefs = BaseObject.Defines;
                }
                foreach (string str in localdefs)
                {
                    string[] elems = str.Split(' ');
                    if (elems.Length >= 3)
                    {
                        string localname = UpdateParName(elems[0]);

                        // Verifica che sia una variabile che ha il riferimento a clase e campo
                        // oppure che se è richiesto il nome variabile alla base del parametro
                        // senza campi aggiuntivi, effettua la restituzione del valore
                        bool evalname = false;
                        pos = localname.IndexOf('.');
                        if (pos >= 0)
                        {
                            evalname = true;
                        }
                        else if (getAllVars)
                        {
                            evalname = true;
                        }

                        if (evalname)
                        {
                            // Rimuove il riferimento a nome del codice (come REGISTRI.REGHOST.VALORE viene ritornato solo VALORE)
                            string name = localname.Remove(0, pos + 1);

                            // Costruzione nuovo oggetto di completamento
                            ELSAVIAObjectCodeCompletion d = new ELSAVIAObjectCodeCompletion();
                            d.Name = name;
                            d.Description = ELSAVIAObjectDefs.GetDescription(str);
                            d.Code = localname;
                            d.DataType = 6;

                            newdatas.Add(d);
                        }
                    }
                }

                ////////////////////////////////////
                // Integra con le definizioni statiche
                localdefs = Statics;
                // Statics follow the same rules as bits, with data type 7.
                if (BaseObject != null)
                {
                    localdefs = BaseObject.Statics;
                }
                foreach (string str in localdefs)
                {
                    string[] elems = str.Split(' ');
                    if (elems.Length >= 3)
                    {
                        string localname = UpdateParName(elems[0]);

                        // Verifica che sia una variabile che ha il riferimento a clase e campo
                        // oppure che se è richiesto il nome variabile alla base del parametro
                        // senza campi aggiuntivi, effettua la restituzione del valore
                        bool evalname = false;
                        pos = localname.IndexOf('.');
                        if (pos >= 0)
                        {
                            evalname = true;
                        }
                        else if (getAllVars)
                        {
                            evalname = true;
                        }

                        if (evalname)
                        {
                            // Rimuove il riferimento a nome del codice (come REGISTRI.REGHOST.VALORE viene ritornato solo VALORE)
                            string name = localname.Remove(0, pos + 1);

                            // Costruzione nuovo oggetto di completamento
                            ELSAVIAObjectCodeCompletion d = new ELSAVIAObjectCodeCompletion();
                            d.Name = name;
                            d.Description = ELSAVIAObjectDefs.GetDescription(str);
                            d.Code = localname;
                            d.DataType = 7;

                            newdatas.Add(d);
                        }
                    }
                }

                ////////////////////////////////////
                // Integra con le funzioni
                if (FunctionsList.Count <= 0)
                {
                    // When the list is empty, the base is set to this object for a moment, so
                    // UpdateFunctionsList reads this object's own functions section, and the
                    // previous base is then restored. The rebuilt list stays cached for later
                    // calls.
                    ELSAVIAObject obj = BaseObject;
                    BaseObject = this;
                    UpdateFunctionsList();
                    BaseObject = obj;
                }

                foreach (string str in FunctionsList)
                {
                    // Only declarations with a dotted name and a parameter list are offered.
                    // "function ax1.move(x)" gives Code "AX1.MOVE", Name "MOVE" and Description
                    // "move(x)", the description keeping the original case.
                    pos = str.IndexOf(".");
                    if (pos >= 0)
                    {
                        // Locate function init call
                        pos = str.IndexOf("(");
                        if (pos >= 0)
                        {
                            string localname = str.ToUpper(CultureInfo.InvariantCulture);
                            localname = localname.Substring(0, pos);
                            // Removes the uppercased keyword; the first '.' then separates the
                            // object part from the function name.
                            localname = localname.Replace("FUNCTION", "");
                            localname = localname.Trim();

                            // Remove class extension
                            pos = localname.IndexOf(".");
                            ELSAVIAObjectCodeCompletion d = new ELSAVIAObjectCodeCompletion();
                            d.Name = localname.Substring(pos + 1);
                            d.Code = localname;
                            d.DataType = GetDataTypeId("function");
                            pos = str.IndexOf(".");
                            // The description is taken from the original line after its first '.',
                            // so it includes the parameter list.
                            d.Description = str.Substring(pos + 1);

                            newdatas.Add(d);
                        }
                    }
                }
            }

            return newdatas;
        }

        public int GetDataTypeId(string str)
        {
            // The match ignores case, so "int" and "INT" both give 4, while unlisted names such as
            // "bool" give -1.
            switch (str.ToUpper(CultureInfo.InvariantCulture))
            {
                case "CHAR":
                case "UINT":
                case "LONG":
                case "UCHAR":
                case "FLOAT":
                case "INT":
                    return 4; // variabile numerica

                case "FUNCTION":
                    return 0;

                default:
                    return -1;
            }
        }

        public string GetFunctionCodeName(string str)
        {
            // Returns the input unchanged.
            return str;
        }

        /// <summary>
        /// Effettua la ricerca degli elementi
        /// Nome/Valore delle proprietà di un oggetto
        /// </summary>
        /// <param name="defs"></param>
        /// <returns></returns>
        public ELSAVIAObjectPropertiesCollection ExtractProperties(ELSAVIAObjectDefs defs)
        {
            ELSAVIAObjectPropertiesCollection pl = new ELSAVIAObjectPropertiesCollection();

            if (defs == null)
            {
                return pl;
            }

            // Each non-empty line has the form <CodeId>=<definition>. Text after a second '=' is
            // dropped, and a line without '=' throws IndexOutOfRangeException on p[1].
            for (int i = 0; i < defs.Count; i++)
            {
                if (!string.IsNullOrEmpty(defs[i]))
                {
                    string[] p = defs[i].Split('=');
                    ELSAVIAObjectProperty newp = new ELSAVIAObjectProperty();
                    newp.CodeId = p[0];
                    newp.ParseDefs(p[1]);
                    newp.ParentObject = this;

                    // On a duplicate CodeId the first property is kept and only its Value is
                    // replaced by the later line's.
                    if (!pl.ContainsKey(newp.CodeId))
                    {
                        pl.Add(newp.CodeId, newp);
                    }
                    else
                    {
                        pl[newp.CodeId].Value = newp.Value;
                    }
                }
            }

            // Imposta la descrizione sulla proprietà predefinita 100
            if (!pl.ContainsKey("p100"))
            {
                // Guarantees a p100 property, built from a fixed definition string, when the input
                // has none. Null input returns earlier with an empty collection, without it.
                ELSAVIAObjectProperty p = new ELSAVIAObjectProperty();
                p.CodeId = "p100";
                p.ParseDefs("\"Descrizione\",,V,T");
                p.ParentObject = this;
                pl.Add(p.CodeId, p);
            }

            return pl;
        }

        /// <summary>
        /// Read the object to a xml file
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool Load(string filename)
        {

            XmlDocument doc = new XmlDocument();

            bool loadok = true;


            try
            {
                // Any exception during loading is logged and turns into a false return. Fields
                // already filled stay as they are, and FileName is not updated.
                doc.Load(filename);

                // Prelevano i dati principali
                LoadMainData(doc);

                // Prop.
                Properties.FromXml(doc);

                // Events
                Events.FromXml(doc);

                // CodeType was set by LoadMainData above. Files with any other value leave the
                // current variable and definition lists as they are.
                if (CodeType == 2)
                {
                    // Variabili
                    Variables.FromXml(doc);

                    // BitsVars
                    BitsVars.FromXml(doc, "Bits", "Bit");

                    // Statics
                    Statics.FromXml(doc, "Statics", "Static");

                    // Defines
                    Defines.FromXml(doc, "Defines", "Define");

                    // Structures
                    Structures.FromXml(doc, "Structures", "Data");
                }

            
                XmlNodeList nl = doc.GetElementsByTagName("CanOpen");
                // Each hardware section is reset to null first and recreated only when exactly one
                // element with child nodes exists and its FromXml succeeds. Two CanOpen elements,
                // an empty one or a failed parse all leave null.
                CANOpenData = null;
                if (nl != null && nl.Count == 1 && nl[0].HasChildNodes)
                {
                    CANOpenData = new ELSAVIAObjectCANOpenNodeData();
                    if (!CANOpenData.FromXml(nl[0]))
                    {
                        CANOpenData = null;
                    }
                }

                nl = doc.GetElementsByTagName("Ethercat");

                EthercatData = null;

                if (nl != null && nl.Count == 1 && nl[0].HasChildNodes)
                {
                    EthercatData = new ELSAVIAObjectEthercatData();

                    if (!EthercatData.FromXml(nl[0]))
                    {
                        EthercatData = null;
                    }
                }

                nl = doc.GetElementsByTagName("DriveData");

                // The new manager is assigned only after its FromXml returns true, so a failed
                // drive parse leaves null rather than a half-filled manager.
                DriveDataManager = null;

                if (nl != null && nl.Count == 1 && nl[0].HasChildNodes)
                {
                    ELSAVIAObjectDriveDataManager driveManager = new ELSAVIAObjectDriveDataManager();
                    if (driveManager.FromXml(nl[0]))
                    {
                        DriveDataManager = driveManager;
                    }
                }


                // TaskDef
                Tasks.FromXml(doc);

                // Recorded only after every section has loaded, from the last path component:
                // "lib/axis.xml" gives "axis.xml".
                _fileName = Path.GetFileName(filename);
            }
            catch (Exception ex)
            {
                LORDEZO.Core.Services.ELSAVIAServiceManager.LoggingService.Error(ex.Message, ex);
                loadok = false;
            }

            return loadok;
        }

        protected void LoadMainData(XmlDocument doc)
        {
            // Reads only the direct children of the root element and ignores unknown element
            // names.
            if (doc == null)
            {
                return;
            }

            if (doc.DocumentElement == null)
            {
                return;
            }

            foreach (XmlNode n in doc.DocumentElement.ChildNodes)
            {
                if (n.Name == "CodeType")
                {
                    // Text that is not a number throws here, and Load catches it.
                    CodeType = Convert.ToInt32(n.InnerText);
                    continue;
                }

                if (n.Name == "Name")
                {
                    // Assigned through the setter, so the functions list is rebuilt as a side
                    // effect.
                    Name = n.InnerText;
                    continue;
                }

                if (n.Name == "ObjectType")
                {
                    ObjectType = n.InnerText;
                    continue;
                }

                if (n.Name == "Id")
                {
                    ID = Convert.ToInt32(n.InnerText);
                    continue;
                }

                // Both spellings are accepted. Save writes "BuildConfiguraton", so files it
                // produces load back.
                if (n.Name == "BuildConfiguration" || n.Name == "BuildConfiguraton")
                {
                    BuildCondition = n.InnerText;
                    continue;
                }

                if (n.Name == "Version")
                {
                    Version = n.InnerText;
                    continue;
                }

                if (n.Name == "VersionHistory")
                {
                    VersionHistory = n.InnerText;
                    continue;
                }

                if (n.Name == "Image")
                {
                    // Holds base64 image data. Invalid text throws FormatException, which Load
                    // catches, and an empty element leaves the current image.
                    byte[] bytes = Convert.FromBase64String(n.InnerText);

                    if (bytes != null && bytes.Length != 0)
                    {
                        _image = Image.FromStream(new MemoryStream(bytes));
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// Save the object to a xml file
        /// </summary>
        /// <param name="filename"></param>
        public void Save(string filename, string imgBase)
        {
            PxXmlOutput _out = new PxXmlOutput();

            // imgBase is written only when there is no image. Reading Image may first load it
            // lazily from the resources folder.
            string imgstr = imgBase;
            if (Image != null)
            {
                MemoryStream ms = new MemoryStream();
                // Re-encoded as JPEG on every save, whatever the source format.
                Image.Save(ms, ImageFormat.Jpeg);

                // GetBuffer can return more bytes than were written, so only the first ms.Length
                // bytes are encoded.
                int len = Convert.ToInt32(ms.Length);
                imgstr = Convert.ToBase64String(ms.GetBuffer(), 0, len);
            }

            // Writes the root element with the main data. CodeType is always written as 2, so Load
            // reads back the variable and definition sections written below.
            _out.
            XmlDeclaration("1.0", "UTF-16", "").
            Node("ELSAVIAObject").Within().
                Node("CodeType").InnerText("2").
                Node("Name").InnerText(Name).
                Node("BuildConfiguraton").InnerText(BuildCondition.ToString()).
                Node("Id").InnerText(ID.ToString()).
                Node("ObjectType").InnerText(ObjectType).
                Node("Version").InnerText(Version).
                Node("VersionHistory").InnerText(VersionHistory, true).
                Node("Image").InnerText(imgstr);

             Properties.ToXml(_out);

            Events.ToXml(_out);

            // Variables and the four definition lists are written whatever this object's CodeType
            // is.
            Variables.ToXml(_out);

            // Save bit vars
            BitsVars.ToXml(_out, "Bits", "Bit");

            // Save static vars
            Statics.ToXml(_out, "Statics", "Static");

            // Save defines
            Defines.ToXml(_out, "Defines", "Define");

            // Save Structures
            Structures.ToXml(_out, "Structures", "Data");

            _out.Node("FunctionBlocks").Within();

            foreach (ELSAVIAObjectFunctionBlock fb in FunctionBlocks)
            {
                // Each function block becomes a FunctionBlock element holding its EnableENENO
                // flag, Inputs and Outputs with Name, Variable and Description attributes, and its
                // Code. Each Within is paired with an EndWithin to close the nesting.
                _out.Node("FunctionBlock").Within().
                Node("EnableENENO").InnerText(fb.EnableENENO.ToString()).
                Node("Inputs").Within();

                foreach (ELSAVIAObjectIOFunctionBlock io in fb.Inputs)
                {
                    _out.Node("Input").
                    Attribute("Name", io.Name).
                    Attribute("Variable", io.Variable).
                    Attribute("Description", io.Description);
                }

                _out.EndWithin();
                _out.Node("Outputs").Within();

                foreach (ELSAVIAObjectIOFunctionBlock io in fb.Outputs)
                {
                    _out.Node("Output").
                    Attribute("Name", io.Name).
                    Attribute("Variable", io.Variable).
                    Attribute("Description", io.Description);
                }

                _out.EndWithin();
                _out.Node("Code").InnerText(fb.Code, true).EndWithin();
            }

            _out.EndWithin();

            // Configurazione Ethercat
            if (EthercatData != null)
            {
                // Optional sections are written only when non-null, matching Load, which sets them
                // to null when they are absent.
                EthercatData.ToXml(_out);
            }

            // Configurazione CANOPEN
            if (CANOpenData != null)
            {
                CANOpenData.ToXml(_out);
            }

            // Drive Data
            if (DriveDataManager != null)
            {
                DriveDataManager.ToXml(_out);
            }

            // Tasks def, inside the ELSAVIAObject root; Tasks.FromXml reads them from the whole
            // document.
            Tasks.ToXml(_out);

            // Closes the ELSAVIAObject root opened above; the declaration asks for UTF-16.
            _out.EndWithin();

            // The file is written only after the whole document has been built.
            _out.GetXmlDocument().Save(filename);
        }
    }
}
