/*
 * Holds the debugger's data model and the loaders that fill it from files.
 * PxDebugVariablesCollection.Load reads Variable elements from XML and indexes them by upper-case
 * name. That index also gets one entry per vector element, NAME(i), and one per struct item, and
 * Load then copies MemType from each variable's base variable. PxDebugMonitorVariablesCollection
 * keeps a text file of names and resolves them through that index, so a variables collection must
 * be loaded first. PxDebugSettings reads Setting elements and memory areas from XML, and
 * PxDebugLogDatasCollection reads Alarm definitions keyed by Id, which the log classes' ToString
 * methods turn into text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;
using System.Xml;
using System.Text.RegularExpressions;
using Velrazo.Debug.LogData;

using System.Collections.ObjectModel;
using Velrazo.Debug.Breakpoints;

namespace Velrazo.Debug.Data
{
    /// <summary>
    /// Ordered list of variables chosen for monitoring. Entries are the same objects the variables
    /// dictionary returns, not copies, and one variable may appear more than once.
    /// </summary>
    public class PxDebugMonitorVariablesCollection : ObservableCollection<PxDebugVariable>
    {
        public PxDebugMonitorVariablesCollection() : this(null)
        {
        }

        public PxDebugMonitorVariablesCollection(PxDebugger dbg)
        {
            // Debugger may be null; file errors are then dropped without being logged.
            Debugger = dbg;
        }

        public PxDebugger Debugger
        {
            get;
            set;
        }

        /// <summary>
        /// Returns how many names resolved. A missing file returns 0 and leaves the current list
        /// untouched. A read error is logged and Fill then gets null, which empties the list, so
        /// the result is 0.
        /// </summary>
        public int Load(string filename, PxDebugVariablesCollection vars)
        {
            if(File.Exists(filename) == false)
            {
                return 0;
            }

            string[] txtData = null;
            try
            {
                txtData = File.ReadAllLines(filename);
            }
            catch(Exception ex)
            {
                if(Debugger != null)
                {
                    Debugger.Log(PxDebugLogState.Warning, ex.Message + "\n" + ex.StackTrace, true);
                }
                txtData = null;
            }

            Fill(txtData, vars);

            return Count;
        }

        /// <summary>
        /// Writes each Name on its own line, the format Load reads back. Vector elements keep their
        /// NAME(i) form, which Load resolves through the dictionary's element entries. Returns
        /// false, with a logged warning, if the write fails.
        /// </summary>
        public bool Save(string filename)
        {
            StringBuilder sb = new StringBuilder();

            foreach(PxDebugVariable var in this)
            {
                sb.AppendLine(var.Name);
            }

            bool ret = true;
            try
            {
                File.WriteAllText(filename, sb.ToString());
            }
            catch (Exception ex)
            {
                if (Debugger != null)
                {
                    Debugger.Log(PxDebugLogState.Warning, ex.Message + "\n" + ex.StackTrace, true);
                }
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Clears first, so every early return leaves an empty list. Names are looked up in file
        /// order, and unknown names, including blank lines, are skipped. Example: the lines BUF(1),
        /// NOPE and SPEED give two entries when BUF is a vector and SPEED exists.
        /// </summary>
        public void Fill(string[] varsNames, PxDebugVariablesCollection vars)
        {
            Clear();

            if (vars == null)
            {
                return;
            }
            if (vars.Count <= 0)
            {
                return;
            }
            if (varsNames == null)
            {
                return;
            }
            if (varsNames.Length == 0)
            {
                return;
            }

            //find corresponding vars
            foreach (string str in varsNames)
            {
                PxDebugVariable v = vars.FindFromName(str);
                if (v == null)
                {
                    continue;
                }

                Add(v);
            }
        }
    }

    /// <summary>
    /// Debugger configuration filled by Initialize. Only TargetName, ConnectionType, Tau, TimeMul
    /// and TimeDiv raise PropertyChanged when set.
    /// </summary>
    public class PxDebugSettings : INotifyPropertyChanged
    {
        #region properties

        protected string _targetName = "";
        protected string _connectionType = "";
        /// <summary>
        /// Tau starts as the text n/a, and TimeMul and TimeDiv start at -1, until a file supplies
        /// them.
        /// </summary>
        protected string _tau = "n/a";
        protected int _timeMul = -1;
        protected int _timeDiv = -1;

        public PxDebugSettings()
        {
            // CommPort, Baudrate and Timeout start at 0, because Initialize applies their
            // fallbacks only when a Setting is present but invalid.
            IpAddress = "10.0.0.80";
            IpPort = 6000;
        }

        public bool AppendOnLog { get; set; }

        public string TargetName 
        { 
            get
            {
                return _targetName;
            }
            set
            {
                _targetName = value;
                RaisePropertyChanged("TargetName");
            }
        }

        public string ConnectionType
        {
            get
            {
                return _connectionType;
            }

            set
            {
                _connectionType = value;
                RaisePropertyChanged("ConnectionType");
            }
        }

        public string Tau
        {
            get
            {
                return _tau;
            }

            set
            {
                _tau = value;
                RaisePropertyChanged("Tau");
            }
        }

        public int TimeMul
        {
            get
            {
                return _timeMul;
            }
            set
            {
                _timeMul = value;
                RaisePropertyChanged("TimeMul");
            }
        }

        public int TimeDiv
        {
            get
            {
                return _timeDiv;
            }
            set
            {
                _timeDiv = value;
                RaisePropertyChanged("TimeDiv");
            }
        }

        /// <summary>
        /// Parses Tau with the invariant culture, so "0.5" gives 0.5. Text that does not parse,
        /// such as the default n/a, gives 1.
        /// </summary>
        public double TauValue
        {
            get
            {
                double tauVal = 1;
                try
                {
                    tauVal = Convert.ToDouble(Tau, CultureInfo.InvariantCulture);
                }
                catch
                {
                    tauVal = 1;
                }

                return tauVal;
            }
        }

        public int CommPort { get; set; }

        public int Baudrate { get; set; }

        public string IpAddress { get; set; }

        public int IpPort { get; set; }

        public int Timeout { get; set; }

        /// <summary>
        /// Null until Initialize runs; each Initialize call replaces it.
        /// </summary>
        public PxDebugMemoryCollection MemoryAreas
        {
            get;
            private set;
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string name)
        {
            if(PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces MemoryAreas before loading, so it is a new collection even when the file fails.
        /// Each Setting element with both Name and Value updates the matching property. Unknown
        /// names are ignored, a later duplicate overrides an earlier one, and a setting absent from
        /// the file keeps its current value. Returns false if loading the document or the memory
        /// areas throws; properties set before the failure stay set.
        /// </summary>
        public bool Initialize(string filename)
        {
            bool ret = true;

            XmlDocument doc = new XmlDocument();
            MemoryAreas = new PxDebugMemoryCollection();

            try
            {
                doc.Load(filename);
                XmlNodeList nodeList = doc.GetElementsByTagName("Setting");
                foreach (XmlNode node in nodeList)
                {
                    XmlAttribute attrib = node.Attributes["Name"];
                    XmlAttribute attribValue = node.Attributes["Value"];
                    if (attrib != null && attribValue != null)
                    {
                        if (attrib.Value == "AppendOnLog")
                        {
                            try
                            {
                                // Convert.ToBoolean takes True or False in any letter case; any
                                // other text falls back to true.
                                AppendOnLog = Convert.ToBoolean(attribValue.Value);
                            }
                            catch
                            {
                                AppendOnLog = true;
                            }
                        }
                        else if(attrib.Value == "ConnectionType")
                        {
                            try
                            {
                                ConnectionType = attribValue.Value;
                            }
                            catch
                            {
                                ConnectionType = "SERIAL";
                            }
                        }
                        else if (attrib.Value == "TargetName")
                        {
                            try
                            {
                                TargetName = attribValue.Value;
                            }
                            catch
                            {
                                TargetName = "n/a";
                            }
                        }
                        else if (attrib.Value == "Tau")
                        {
                            try
                            {
                                Tau = attribValue.Value;
                            }
                            catch
                            {
                                Tau = "n/a";
                            }
                        }
                        else if (attrib.Value == "TimeMul")
                        {
                            try
                            {
                                // A value that is not an integer, such as "2.5", falls back to -1,
                                // and TimeDiv does the same below.
                                TimeMul = Convert.ToInt32(attribValue.Value);
                            }
                            catch
                            {
                                TimeMul = -1;
                            }
                        }
                        else if (attrib.Value == "TimeDiv")
                        {
                            try
                            {
                                TimeDiv = Convert.ToInt32(attribValue.Value);
                            }
                            catch
                            {
                                TimeDiv = -1;
                            }
                        }
                        else if(attrib.Value == "CommPort")
                        {
                            try
                            {
                                // Fallbacks for invalid numbers are CommPort 1, Baudrate 115200,
                                // IpPort 6000 and Timeout 1000.
                                CommPort = Convert.ToInt32(attribValue.Value);
                            }
                            catch
                            {
                                CommPort = 1;
                            }
                        }
                        else if(attrib.Value == "Baudrate")
                        {
                            try
                            {
                                Baudrate = Convert.ToInt32(attribValue.Value);
                            }
                            catch
                            {
                                Baudrate = 115200;
                            }
                        }
                        else if (attrib.Value == "IpAddress")
                        {
                            try
                            {
                                IpAddress = attribValue.Value;
                            }
                            catch
                            {
                                IpAddress = "10.0.0.80";
                            }
                        }
                        else if(attrib.Value == "IpPort")
                        {
                            try
                            {
                                IpPort = Convert.ToInt32(attribValue.Value);
                            }
                            catch
                            {
                                IpPort = 6000;
                            }
                        }
                        else if (attrib.Value == "Timeout")
                        {
                            try
                            {
                                Timeout = Convert.ToInt32(attribValue.Value);
                            }
                            catch
                            {
                                Timeout = 1000;
                            }
                        }
                    }
                }

                //load memory data
                MemoryAreas.FromXml(doc);

            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;

        }

        public bool Save(string filename)
        {
            return false;
        }

        #endregion

    }

    /// <summary>
    /// One debug variable: name, byte offset, type, memory type, bit index, size in bytes and
    /// vector shape. A STRUCT also owns a list of items whose Parent points back to it.
    /// </summary>
    public class PxDebugVariable
    {
        public PxDebugVariable()
        {
            // VectorSize 0 makes a new variable a scalar, since IsVector needs a size above 1.
            this.VectorSize = 0;
            this.MemoryAddress = 0;
            Items = new PxDebugStructItemsCollection();
            Items.Parent = this;
        }

        #region Types

        /// <summary>
        /// The aliases share values with the C-style members, so Enum.Parse in the loader accepts
        /// either INT or Int16 and gives the same value.
        /// </summary>
        public enum VariableType
        {
            CHAR = 1,
            UCHAR = 2,
            INT = 3,
            UINT = 4,
            LONG = 5,
            FLOAT = 7,
            CHAR_POINTER = 100,
            UCHAR_POINTER = 101,
            INT_POINTER = 102,
            UINT_POINTER = 103,
            LONG_POINTER = 104,
            BIT = 1000,
            STRUCT = 2000,
            // The value types the debugger returns: bool, sbyte, byte, short, ushort, int, double.
            Bool = BIT, SByte = CHAR, Byte = UCHAR, Int16 = INT, UInt16 = UINT, Int32 = LONG, Float = FLOAT
        }

        #endregion

        #region Properties

        public string Name
        {
            get;
            set;
        }

        public string BaseVariable
        {
            get;
            set;
        }

        public int Offset
        {
            get;
            set;
        }

        public int MemoryAddress
        {
            get;
            set;
        }

        public VariableType VarType
        {
            get;
            set;
        }

        public int MemType
        {
            get;
            set;
        }

        public bool IsPointer
        {
            get;
            set;
        }

        public bool IsBit
        {
            get
            {
                return VarType == VariableType.BIT;
            }
        }

        public int BitIndex
        {
            get;
            set;
        }

        public int ByteDimension
        {
            get;
            set;
        }

        public bool IsVector
        {
            get
            {
                // A BIT variable is never a vector, whatever VectorSize holds; the loader puts a
                // BIT variable's VectorSize attribute into ByteDimension instead.
                return (!IsBit) && (VectorSize > 1);
            }
        }

        public bool IsStruct
        {
            get
            {
                return VarType == VariableType.STRUCT;
            }
        }

        public int VectorSize
        {
            get;
            set;
        }

        public int VectorIndex
        {
            get;
            set;
        }

        public PxDebugStructItemsCollection Items
        {
            get;
            private set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the name, offset, type, size and vector fields and clones Items. It then points
        /// the copied items' Parent at the new variable.
        /// </summary>
        public PxDebugVariable Clone()
        {
            PxDebugVariable var = new PxDebugVariable();

            var.Name = Name;
            var.Offset = Offset;
            var.VarType = VarType;
            var.MemType = MemType;
            var.IsPointer = IsPointer;
            var.BitIndex = BitIndex;
            var.ByteDimension = ByteDimension;
            var.VectorSize = VectorSize;
            var.VectorIndex = VectorIndex;
            var.Items = Items.Clone();
            var.Items.Parent = var;

            return var;
        }

        /// <summary>
        /// Builds the dictionary entry for one vector element: BUF with idx 3 becomes BUF(3).
        /// VectorSize -1 marks the copy as a single element, so IsVector is false for it. Offset is
        /// copied unchanged, so the element's position is carried only by VectorIndex.
        /// </summary>
        public PxDebugVariable CloneWithVectorIndex(int idx)
        {
            PxDebugVariable var = new PxDebugVariable();

            var.Name = Name + "(" + idx.ToString() + ")";
            var.BaseVariable = BaseVariable;
            var.Offset = Offset;
            var.VarType = VarType;
            var.MemType = MemType;
            var.IsPointer = IsPointer;
            var.BitIndex = BitIndex;
            var.ByteDimension = ByteDimension;
            var.VectorSize = -1;
            var.VectorIndex = idx;
            var.Items = Items.Clone();
            var.Items.Parent = var;

            return var;
        }

        /// <summary>
        /// Parses a comma-separated line of at least seven fields: name, offset, type, three fields
        /// not read, and bit index. Empty input, too few fields, or a non-numeric offset or bit
        /// index returns null. Example: CNT,4,INT,a,b,c,0 gives INT, 2 bytes and bit index 0.
        /// FLAG,12,UCHAR,a,b,c,10 gives BIT with bit index 10 and 1 byte, because a bit field
        /// longer than one character switches the type to BIT.
        /// </summary>
        public static PxDebugVariable FromString(string str)
        {
            if(string.IsNullOrEmpty(str) == true)
            {
                return null;
            }

            string[] items = str.Split(new char[] { ',' });
            if(items.Length < 7)
            {
                //error
                return null;
            }

            PxDebugVariable vb = new PxDebugVariable();
            try
            {
                vb.Name = items[0];
                vb.Offset = Convert.ToInt32(items[1]);
                // For type text outside the six cases, ByteDimension stays -1 and VarType stays 0,
                // which no member uses.
                vb.ByteDimension = -1;
                switch (items[2].ToUpper(CultureInfo.InvariantCulture))
                {
                    case "CHAR":
                        vb.VarType = VariableType.CHAR;
                        vb.ByteDimension = 1;
                        break;
                    case "UCHAR":
                        vb.VarType = VariableType.UCHAR;
                        vb.ByteDimension = 1;
                        break;
                    case "INT":
                        vb.VarType = VariableType.INT;
                        vb.ByteDimension = 2;
                        break;
                    case "UINT":
                        vb.VarType = VariableType.UINT;
                        vb.ByteDimension = 2;
                        break;
                    case "LONG":
                        vb.VarType = VariableType.LONG;
                        vb.ByteDimension = 4;
                        break;
                    case "FLOAT":
                        vb.VarType = VariableType.FLOAT;
                        vb.ByteDimension = 4;
                        break;
                }
                if(items[6].Length > 1)
                {
                    vb.VarType = VariableType.BIT;
                }

                int bitIdx = Convert.ToInt32(items[6]);
                vb.BitIndex = bitIdx;
            }
            catch
            {
                vb = null;
            }

            return vb;
        }

        #endregion

    }

    /// <summary>
    /// Every variable from the definition file, in file order, plus the name dictionary that
    /// FindFromName searches. Only Load rebuilds the dictionary, so items added to the list
    /// directly cannot be found by name.
    /// </summary>
    public class PxDebugVariablesCollection : ObservableCollection<PxDebugVariable>
    {
        #region Methods

        /// <summary>
        /// Clears the list, then reads each Variable element with a non-empty Name. The name is
        /// upper-cased so lookups can ignore letter case. Attributes are read in a fixed order
        /// inside one try. A missing required attribute stops parsing that variable, yet the partly
        /// filled variable is still added. A document that fails to load leaves the list empty, and
        /// UpdateMemTypes runs in every case.
        /// </summary>
        public void Load(string path)
        {
            XmlDocument doc = new XmlDocument();

            //load the doc
            Clear();
            try
            {
                doc.Load(path);
                XmlNodeList nodeList = doc.GetElementsByTagName("Variable");
                foreach (XmlNode node in nodeList)
                {
                    XmlAttribute attrib = node.Attributes["Name"];
                    if (attrib != null)
                    {
                        if (!string.IsNullOrEmpty(attrib.Value))
                        {
                            PxDebugVariable v = new PxDebugVariable();

                            v.Name = attrib.Value.ToUpper();

                            try
                            {
                                int offs = 0;
                                //var type
                                attrib = node.Attributes["VarType"];
                                // VarType is read first and decides which later attributes are
                                // required. If it is missing or not valid enum text, the variable
                                // is added with only its Name set.
                                v.VarType = (PxDebugVariable.VariableType)Enum.Parse(typeof(PxDebugVariable.VariableType), attrib.Value);

                                //base address
                                attrib = node.Attributes["BaseAddress"];
                                // BaseAddress is optional only for BIT variables; for any other
                                // type, a missing attribute throws here.
                                if ((v.VarType != PxDebugVariable.VariableType.BIT) || (attrib != null))
                                {
                                    offs = Convert.ToInt32(attrib.Value);
                                }

                                //base variable
                                attrib = node.Attributes["BaseVariable"];
                                if (attrib != null)
                                {
                                    v.BaseVariable = attrib.Value;
                                }

                                //mem type
                                attrib = node.Attributes["MemType"];
                                if (attrib != null)
                                {
                                    v.MemType = Convert.ToInt32(attrib.Value);
                                }

                                //vector size
                                attrib = node.Attributes["VectorSize"];
                                // For BIT variables the VectorSize attribute becomes
                                // ByteDimension. The type switch below leaves that value alone,
                                // since BIT has no case there.
                                if (v.VarType != PxDebugVariable.VariableType.BIT)
                                {
                                    v.VectorSize = Convert.ToInt32(attrib.Value);
                                }
                                else
                                {
                                    v.ByteDimension = Convert.ToInt32(attrib.Value);
                                }

                                //vector index
                                attrib = node.Attributes["VectorIndex"];
                                if (v.VarType != PxDebugVariable.VariableType.BIT)
                                {
                                    v.VectorIndex = Convert.ToInt32(attrib.Value);
                                }

                                //bit index
                                attrib = node.Attributes["BitIndex"];
                                if (v.VarType == PxDebugVariable.VariableType.BIT)
                                {
                                    v.BitIndex = Convert.ToInt32(attrib.Value);
                                }
                                else
                                {
                                    v.BitIndex = -1;
                                }

                                if (!v.IsBit && (v.VectorIndex >= 0))
                                {
                                    offs += v.VectorIndex * v.ByteDimension;
                                }

                                v.Offset = offs;

                                // Scalar sizes are fixed by type. STRUCT takes its size from
                                // ByteSize and its items from the child elements. Pointer and BIT
                                // types match no case.
                                switch (v.VarType)
                                {
                                    case PxDebugVariable.VariableType.CHAR:
                                    case PxDebugVariable.VariableType.UCHAR:
                                        v.ByteDimension = 1;
                                        break;
                                    case PxDebugVariable.VariableType.INT:
                                    case PxDebugVariable.VariableType.UINT:
                                        v.ByteDimension = 2;
                                        break;
                                    case PxDebugVariable.VariableType.LONG:
                                    case PxDebugVariable.VariableType.FLOAT:
                                        v.ByteDimension = 4;
                                        break;
                                    case PxDebugVariable.VariableType.STRUCT:
                                        XmlAttribute attr = node.Attributes["ByteSize"];
                                        v.ByteDimension = Convert.ToInt32(attr.Value);
                                        v.Items.FromXml(node.ChildNodes);
                                        break;
                                }
                            }
                            catch
                            {

                            }
                            Add(v);
                        }
                    }
                }
                // UpdateMemTypes below finds base variables through this dictionary, so the
                // rebuild must come first.
                UpdateVariablesDictionary();
            }
            catch (Exception)
            {
            }

            UpdateMemTypes();

        }

        /// <summary>
        /// Rebuilds the name index from scratch. Each variable adds itself first. A STRUCT then
        /// adds every item through ToVariable for each element index, or index 0 alone when it is
        /// not a vector. A vector then adds one clone per element. A later entry with an existing
        /// name replaces the earlier one. Example: an INT vector BUF with VectorSize 3 yields the
        /// keys BUF, BUF(0), BUF(1) and BUF(2), and these element clones exist only in the
        /// dictionary, not in the list.
        /// </summary>
        private void UpdateVariablesDictionary()
        {
            _variableDictionary.Clear();

            foreach(PxDebugVariable var in this)
            {
                //normal
                if(!_variableDictionary.ContainsKey(var.Name))
                {
                    _variableDictionary.Add(var.Name, var);
                }
                else
                {
                    _variableDictionary[var.Name] = var;
                }

                //check for structs
                if(var.IsStruct)
                {
                    int nEts = 0;
                    if(var.IsVector)
                    {
                        nEts = var.VectorSize - 1;
                    }
                    for(int i = 0; i <= nEts; i++)
                    {
                        foreach (PxDebugStructItem item in var.Items)
                        {
                            PxDebugVariable vs = item.ToVariable(i);
                            if(vs == null)
                            {
                                continue;
                            }
                            if (!_variableDictionary.ContainsKey(vs.Name))
                            {
                                _variableDictionary.Add(vs.Name, vs);
                            }
                            else
                            {
                                _variableDictionary[vs.Name] = vs;
                            }
                        }
                    }
                }

                //check if vector
                if(var.IsVector)
                {
                    for(int i = 0; i < var.VectorSize; i++)
                    {
                        PxDebugVariable vs = var.CloneWithVectorIndex(i);
                        if(vs == null)
                        {
                            continue;
                        }

                        if (!_variableDictionary.ContainsKey(vs.Name))
                        {
                            _variableDictionary.Add(vs.Name, vs);
                        }
                        else
                        {
                            _variableDictionary[vs.Name] = vs;
                        }
                    }
                }
                
            }

        }

        /// <summary>
        /// Null or empty names return null. The name is upper-cased before lookup to match the
        /// names Load stores, so buf(1) finds BUF(1).
        /// </summary>
        public PxDebugVariable FindFromName(string name)
        {
            if(string.IsNullOrEmpty(name) == true)
            {
                return null;
            }

            string v_to_lookup = name.ToUpper();

            if(_variableDictionary.ContainsKey(v_to_lookup))
            {
                return _variableDictionary[v_to_lookup];
            }

            return null;
        }

        /// <summary>
        /// Searches the list in order and returns the first non-BIT variable whose Offset equals
        /// offs. BIT variables are skipped, and vector elements and struct items are never returned
        /// because they exist only in the dictionary.
        /// </summary>
        public PxDebugVariable FindFromOffset(int offs)
        {
            foreach(PxDebugVariable v in this)
            {
                if((v.VarType != PxDebugVariable.VariableType.BIT) && (v.Offset == offs))
                {
                    return v;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies MemType from each variable's BaseVariable, found by name; a base that is not
        /// found leaves MemType as loaded. This is a single pass in list order. If A's base is B
        /// and B's base is C, A gets B's updated MemType only when B comes before A in the list.
        /// </summary>
        public void UpdateMemTypes()
        {
            foreach(PxDebugVariable var in this)
            {
                if (!string.IsNullOrEmpty(var.BaseVariable))
                {
                    PxDebugVariable bv = FindFromName(var.BaseVariable);
                    if (bv != null)
                    {
                        var.MemType = bv.MemType;
                    }
                }
            }
        }

        #endregion

        private Dictionary<string, PxDebugVariable> _variableDictionary = new Dictionary<string, PxDebugVariable>();

    }

    public class PxDebugVariableNameSplitter
    {
        public class PxDebugVariableNameData
        {
            public PxDebugVariableNameData()
            {

            }
            public string Name
            {
                get;
                set;
            }
            public int VectorIndex
            {
                get;
                set;
            }
            public string ItemName
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Relies on how the regex splits text into separate matches. BUF(2).X yields three
        /// matches, BUF, 2 and X, giving Name BUF, VectorIndex 2 and ItemName X. S.X yields S. and
        /// X, so Name comes from the first capture group, which drops the dot. One match or none,
        /// as for SPEED or an empty string, leaves the whole input as Name and VectorIndex 0.
        /// </summary>
        public static PxDebugVariableNameData SplitVariableName(string name)
        {
            PxDebugVariableNameData ret = new PxDebugVariableNameData();

            if (_expression == null)
            {
                _expression = new Regex(@"(\w+)(((\.)|(\(\d+\))(\w+)))*");
            }

            MatchCollection matches = _expression.Matches(name);

            if (matches.Count >= 3)
            {
                ret.Name = matches[0].Value;
                ret.VectorIndex = Convert.ToInt32(matches[1].Value);
                ret.ItemName = matches[2].Value;
            }
            else if (matches.Count >= 2)
            {
                ret.Name = matches[0].Groups[1].Value;
                ret.ItemName = matches[1].Value;
            }

            else
            {
                ret.Name = name;
            }

            return ret;
        }

        /// <summary>
        /// Created on the first SplitVariableName call and reused after that.
        /// </summary>
        public static Regex _expression;
    }

    /// <summary>
    /// One value slot in a log message: Description is printed first, then Value in decimal or hex.
    /// </summary>
    public class PxDebugLogItem
    {
        public PxDebugLogItem()
        {
        }

        /// <summary>
        /// Copies the format fields but not Value, so a clone starts with Value 0.
        /// </summary>
        public PxDebugLogItem Clone()
        {
            PxDebugLogItem item = new PxDebugLogItem();
            item.DataType = DataType;
            item.IsHexadecimal = IsHexadecimal;
            item.Description = Description;

            return item;
        }

        #region Properties

        public int DataType
        {
            get;
            set;
        }

        public int Value
        {
            get;
            set;
        }

        public bool IsHexadecimal
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Appends Value straight after Description with no separator. Description T= with Value
        /// 255 gives T=255, or T=00FF(H) when IsHexadecimal is set, since X4 pads to at least four
        /// hex digits.
        /// </summary>
        public override string ToString()
        {
            string itemDescr = Description;
            if(IsHexadecimal == false)
            {
                itemDescr += Value.ToString();
            }
            else
            {
                itemDescr += Value.ToString("X4") + "(H)";
            }

            return itemDescr;
        }

    }

    public class PxDebugLogItemsCollection : List<PxDebugLogItem>
    {
    }

    public class PxDebugLogData
    {
        /// <summary>
        /// Defaults to Id -1 and an empty Description.
        /// </summary>
        public PxDebugLogData()
            : this(-1, "")
        {

        }

        public PxDebugLogData(int id, string descr)
        {
            Id = id;
            Description = descr;
            Items = new PxDebugLogItemsCollection();
        }

        #region Methods

        /// <summary>
        /// Copies each item through PxDebugLogItem.Clone, so no item objects are shared and every
        /// Value in the copy starts at 0.
        /// </summary>
        public PxDebugLogData Clone()
        {
            PxDebugLogData r = new PxDebugLogData(Id, Description);
            foreach (PxDebugLogItem item in Items)
            {
                r.Items.Add(item.Clone());
            }

            return r;
        }

        #endregion

        #region Properties

        public int Id
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public PxDebugLogItemsCollection Items
        {
            get;
            private set;
        }

        #endregion

        /// <summary>
        /// Joins Description and each item with single spaces: Overtemp with one item T= holding 80
        /// gives Overtemp T=80.
        /// </summary>
        public override string ToString()
        {
            string logDescr = Description;
            if (Items.Count > 0)
            {
                foreach (PxDebugLogItem item in Items)
                {
                    logDescr += " " + item.ToString();
                }
            }

            return logDescr;
        }
    }

    public class PxDebugLogDatasCollection : Dictionary<int, PxDebugLogData>
    {
        /// <summary>
        /// Clears, then adds one entry per Alarm element, which must carry Id and Description.
        /// Items are read only when the Alarm has exactly one child node, taken from that child's
        /// children. Each item needs DataType, IsHexadecimal and Description. Any failure,
        /// including a duplicate Id rejected by Add, silently ends loading and keeps the entries
        /// added before it.
        /// </summary>
        public void Load(string filename)
        {
            XmlDocument doc = new XmlDocument();
            Clear();
            try
            {
                doc.Load(filename);
                XmlNodeList nodeList = doc.GetElementsByTagName("Alarm");
                foreach (XmlNode node in nodeList)
                {
                    XmlAttribute idAttrib = node.Attributes["Id"];
                    XmlAttribute descrAttrib = node.Attributes["Description"];

                    PxDebugLogData lt = new PxDebugLogData();
                    lt.Id = Convert.ToInt32(idAttrib.Value);
                    lt.Description = descrAttrib.Value;

                    if (node.HasChildNodes && (node.ChildNodes.Count == 1))
                    {
                        foreach (XmlNode n in node.ChildNodes[0].ChildNodes)
                        {
                            XmlAttribute dtAttr = n.Attributes["DataType"];
                            XmlAttribute hexAttr = n.Attributes["IsHexadecimal"];
                            XmlAttribute descrAttr = n.Attributes["Description"];

                            PxDebugLogItem item = new PxDebugLogItem();
                            item.DataType = Convert.ToInt32(dtAttr.Value);
                            item.IsHexadecimal = Convert.ToBoolean(hexAttr.Value);
                            item.Description = descrAttr.Value;

                            lt.Items.Add(item);
                        }
                    }

                    Add(lt.Id, lt);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
