/*
 * Models a target's hardware configuration, read from XML, as a tree of ELSAVIATargetHWItem nodes:
 * one CPU record and a list of expansions. Beside the tree it keeps CANopen PDO limits and code
 * text indexed by task id and then by section id. ELSAVIATargetHWManager.LoadHWDefinitions clears
 * the previous tree and codes and reads the single ConfigurazioneHW element. It dispatches each
 * child by name to build the CPU, limits, expansions and code, then calls the UpdateElements hook.
 * The Vars text kept from the Code block is cut into BEGIN/END blocks on demand, and items and
 * code collections support deep cloning, with CreateCloneableItem letting subclasses keep their
 * own type.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System.Globalization;

namespace LORDEZO.Core.Services.Target
{
    /// <summary>
    /// Tree node that is also the list of its own children. This Add hides List.Add rather than
    /// overriding it, so children added through a plain List&lt;ELSAVIATargetHWItem&gt; reference do
    /// not get Parent set.
    /// </summary>
    public class ELSAVIATargetHWItem : List<ELSAVIATargetHWItem>, ICloneable
    {
        /// <summary>
        /// Set by Add to the node this one was added under; Clone copies it, so a cloned root
        /// points at the source's parent.
        /// </summary>
        protected ELSAVIATargetHWItem _parent;

        #region constructors

        public ELSAVIATargetHWItem() : this("", "", "") { }

        public ELSAVIATargetHWItem(string name) : this(name, "", "") { }

        public ELSAVIATargetHWItem(string name, string val) : this(name, val, "") { }

        /// <summary>
        /// The CPU and expansion constructors set this; a plain item keeps hwtNULL.
        /// </summary>
        protected ELSAVIATargetHWType _hwType = ELSAVIATargetHWType.hwtNULL;
        protected string _name = string.Empty;
        protected string _displayName = string.Empty;
        protected string _id = string.Empty;
        /// <summary>
        /// Items read from XML without a Type attribute keep this default.
        /// </summary>
        protected string _typ = "string";
        protected string _typConv = string.Empty; //nessuna
        protected string _value = string.Empty;
        protected string _defValue = string.Empty;
        protected string _description = string.Empty;
        /// <summary>
        /// Value and Description start as given; Id, DisplayName, DefValue and TypConv start empty.
        /// </summary>
        public ELSAVIATargetHWItem(string name, string val, string descr)
        {
            _name = name;
            _value = val;
            _description = descr;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// _hwType is not copied here; it comes from the constructor of whatever
        /// CreateCloneableItem returns, so a cloned CPU stays hwtCPU. Each cloned child is added
        /// through Add and so points at the new clone. Example: cloning a CPU with two leaves gives
        /// a new CPU whose two new leaves have the new CPU as Parent.
        /// </summary>
        public object Clone()
        {
            ELSAVIATargetHWItem cloned = CreateCloneableItem();
            cloned._id = this.Id;
            cloned._typ = this.Typ;
            cloned._typConv = this.TypConv;
            cloned._name = Name;
            cloned._displayName = DisplayName;
            cloned._value = Value;
            cloned._description = Description;
            cloned._defValue = DefValue;
            cloned._parent = this.Parent; 
            foreach (ELSAVIATargetHWItem v in this)
            {
                ELSAVIATargetHWItem newCl = (ELSAVIATargetHWItem)v.Clone();
                cloned.Add(newCl);
            }
            return cloned;
        }
        /// <summary>
        /// Subclasses override this to return an empty instance of their own type, which Clone then
        /// fills.
        /// </summary>
        protected virtual ELSAVIATargetHWItem CreateCloneableItem()
        {
            return new ELSAVIATargetHWItem();
        }
        #endregion
        #region properties

        public ELSAVIATargetHWType HWType
        {
            get
            {
                return _hwType;
            }
        }

        public ELSAVIATargetHWItem Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }

        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string Typ
        {
            get
            {
                return _typ;
            }
            set
            {
                _typ = value;
            }
        }

        public string TypConv
        {
            get
            {
                return _typConv;
            }
            set
            {
                _typConv = value;
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        public string DefValue
        {
            get
            {
                return _defValue;
            }
            set
            {
                _defValue = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Null items are ignored. The item's Parent is overwritten with this node, even if the
        /// item already sits in another node's list.
        /// </summary>
        public void Add(ELSAVIATargetHWItem item)
        {
            if (item == null)
                return;
            item.Parent = this;
            base.Add(item);
        }

        /// <summary>
        /// Searches two levels only: among direct children named parentName that have children, it
        /// returns the first grandchild named name. An empty or null parentName always gives null,
        /// and matches deeper down are not found. Example: with child A holding B, FindItem("A",
        /// "B") returns B, while FindItem("", "B") returns null.
        /// </summary>
        public ELSAVIATargetHWItem FindItem(string parentName, string name)
        {
            foreach (ELSAVIATargetHWItem item in this)
            {
                if (!string.IsNullOrEmpty(parentName) && item.Name == parentName && item.Count > 0)
                {
                    foreach (ELSAVIATargetHWItem child in item)
                    {
                        if (child.Name == name)
                            return child;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Searches depth first: each direct child is checked, then each of that child's children,
        /// then that grandchild's own subtree by recursion; this node's own Id is not checked. Ids
        /// default to empty, so searching for an empty string returns the first item that never got
        /// an Id.
        /// </summary>
        public ELSAVIATargetHWItem FindItemFromId(string id)
        {
            foreach (ELSAVIATargetHWItem item in this)
            {
                if (item.Id == id)
                    return item;
                foreach (ELSAVIATargetHWItem child in item)
                {
                    if (child.Id == id)
                        return child;
                    ELSAVIATargetHWItem res = child.FindItemFromId(id);
                    if (res != null)
                        return res;
                }
            }
            return null;
        }
        #endregion
    }


    /// <summary>
    /// Defaults of 8 PDOs and 8 maximum apply whenever the XML has no Limits element, or leaves a
    /// value out or unreadable.
    /// </summary>
    public class ELSAVIATargetHwLimits
    {
        #region constructors

        public ELSAVIATargetHwLimits()
        {
            CANOpenPDONumber = 8;
            CANOpenPDOMaxNumber = 8;
        }

        /// <summary>
        /// Copies both values, so a clone made through Clone changes independently of its source.
        /// </summary>
        public ELSAVIATargetHwLimits(ELSAVIATargetHwLimits lm)
        {
            CANOpenPDONumber = lm.CANOpenPDONumber;
            CANOpenPDOMaxNumber = lm.CANOpenPDOMaxNumber;
        }
        #endregion

        public ELSAVIATargetHwLimits Clone()
        {
            return new ELSAVIATargetHwLimits(this);
        }

        #region properties

        public int CANOpenPDONumber
        {
            get;
            set;
        }

        public int CANOpenPDOMaxNumber
        {
            get;
            set;
        }
        #endregion
    }

    public class ELSAVIATargetHWCpu : ELSAVIATargetHWItem
    {
        #region constructors
        public ELSAVIATargetHWCpu() : this("", "", "") { }
        public ELSAVIATargetHWCpu(string name) : this(name, "", "") { }
        public ELSAVIATargetHWCpu(string name, string val) : this(name, val, "") { }

        public ELSAVIATargetHWCpu(string name, string val, string descr)
            : base(name, val, descr)
        {
            _hwType = ELSAVIATargetHWType.hwtCPU;
        }

        protected override ELSAVIATargetHWItem CreateCloneableItem()
        {
            ELSAVIATargetHWCpu cloned = new ELSAVIATargetHWCpu();
            return cloned;
        }
        #endregion
    }

    public class ELSAVIATargetHWExpansion : ELSAVIATargetHWItem
    {
        #region constructors
        public ELSAVIATargetHWExpansion() : this("", "", "") { }
        public ELSAVIATargetHWExpansion(string name) : this(name, "", "") { }
        public ELSAVIATargetHWExpansion(string name, string val) : this(name, val, "") { }

        public ELSAVIATargetHWExpansion(string name, string val, string descr)
            : base(name, val, descr)
        {
            _hwType = ELSAVIATargetHWType.hwtEXP;
        }
        protected override ELSAVIATargetHWItem CreateCloneableItem()
        {
            ELSAVIATargetHWExpansion cloned = new ELSAVIATargetHWExpansion();
            return cloned;
        }
        #endregion
    }

    public class ELSAVIATargetHWExpansionCollection : List<ELSAVIATargetHWExpansion>
    {
        /// <summary>
        /// Linear scan by exact Name that returns the first match or null; expansions read from XML
        /// are named by their element name.
        /// </summary>
        public ELSAVIATargetHWExpansion FindFromName(string name)
        {
            foreach (ELSAVIATargetHWExpansion exp in this)
            {
                if (exp.Name == name)
                    return exp;
            }
            return null;
        }
    }

    /// <summary>
    /// Maps section id to code text for one task.
    /// </summary>
    public class ELSAVIATargetHWSectionCodeCollection : Dictionary<int, string>
    {
        public ELSAVIATargetHWSectionCodeCollection()
        { }
        /// <summary>
        /// Copying the pairs gives a full copy, since the values are immutable strings.
        /// </summary>
        public ELSAVIATargetHWSectionCodeCollection Clone()
        {
            ELSAVIATargetHWSectionCodeCollection res = new ELSAVIATargetHWSectionCodeCollection();
            foreach (int sectionId in this.Keys)
            {
                res.Add(sectionId, this[sectionId]);
            }
            return res;
        }
    }

    public class ELSAVIATargetHWCodeCollection : Dictionary<int, ELSAVIATargetHWSectionCodeCollection>
    {
        public ELSAVIATargetHWCodeCollection()
        { }

        /// <summary>
        /// Also clones each task's section collection, so editing a clone's code does not touch the
        /// source.
        /// </summary>
        public ELSAVIATargetHWCodeCollection Clone()
        {
            ELSAVIATargetHWCodeCollection res = new ELSAVIATargetHWCodeCollection();
            foreach (int key in this.Keys)
            {
                res.Add(key, this[key].Clone());
            }
            return res;
        }
    }

    public class ELSAVIATargetHWManager
    {
        /// <summary>
        /// Matches a question mark, p or P, one or more digits and a closing question mark, such as
        /// ?p12?.
        /// </summary>
        protected Regex _parId;
        protected ELSAVIATargetHwLimits _limits;
        protected ELSAVIATargetHWCpu _cpuRecord;
        protected ELSAVIATargetHWExpansionCollection _expansions = new ELSAVIATargetHWExpansionCollection();
        protected ELSAVIATargetHWCodeCollection _codes = new ELSAVIATargetHWCodeCollection();
        /// <summary>
        /// Raw text of the first child of the Code/Vars element; GetVars cuts blocks out of it, and
        /// Clear does not reset it.
        /// </summary>
        protected string _vars = string.Empty;

        #region contructors

        public ELSAVIATargetHWManager()
        {
            _parId = new Regex(@"[?](p|P)\d+[?]");
            _limits = new ELSAVIATargetHwLimits();
        }
        #endregion

        #region properties

        public ELSAVIATargetHwLimits Limits
        {
            get
            {
                return _limits;
            }
        }

        public ELSAVIATargetHWCpu CPURecord
        {
            get
            {
                return _cpuRecord;
            }
        }

        public ELSAVIATargetHWExpansionCollection Expansions
        {
            get
            {
                return _expansions;
            }
        }

        public ELSAVIATargetHWCodeCollection Codes
        {
            get
            {
                return _codes;
            }
        }

        public string Variables
        {
            get
            {
                return _vars;
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Resets only the CPU, the expansions and the code; Limits and Variables keep their values
        /// until a new file supplies a Limits element or a Code/Vars element.
        /// </summary>
        public virtual void Clear()
        {
            _cpuRecord = null;
            _expansions.Clear();
            _codes.Clear();
        }

        #region loading
        /// <summary>
        /// carichiamo la configurazione HW da un xml
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool LoadHWDefinitions(string filename)
        {
            // A missing file returns false before Clear, so the earlier configuration stays in
            // place.
            if (!File.Exists(filename))
                return false;
            Clear();
            bool res = true;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filename);
                // Exactly one ConfigurazioneHW element must exist anywhere in the document;
                // otherwise false is returned after Clear has already emptied the collections, and
                // UpdateElements is skipped.
                XmlNodeList nodes = doc.GetElementsByTagName("ConfigurazioneHW");
                if (nodes.Count != 1)
                {
                    res = false;
                    return res;
                }
                ExtractCategoriesDefinitions(nodes[0].ChildNodes);
            }
            catch (Exception e)
            {
                // Any parse failure is logged and turned into false; what was read before the
                // failure stays in the collections, but UpdateElements is not called.
                ELSAVIAServiceManager.LoggingService.Error(e.Message, e);
                res = false;
            }
            if (res)
                UpdateElements();
            return res;
        }

        /// <summary>
        /// Dispatches each top-level child by element name and ignores other names. A repeated CPU
        /// or Limits element replaces the earlier one, while expansions accumulate.
        /// </summary>
        protected virtual void ExtractCategoriesDefinitions(XmlNodeList nodes)
        {
            if (nodes == null)
                return;
            foreach (XmlNode node in nodes)
            {
                if (node.Name == "CPU")
                {
                    ELSAVIATargetHWCpu cpu = new ELSAVIATargetHWCpu(node.Name);
                    this.RecursiveExtractItems(cpu, node);
                    this._cpuRecord = cpu;
                }
                else if (node.Name == "Limits")
                {
                    // ReadLimits starts from the defaults, so a value missing from this element
                    // reverts to 8 rather than keeping an earlier one.
                    ELSAVIATargetHwLimits limits = ReadLimits(node);
                    _limits = limits;
                }
                else if (node.Name == "Espansioni")
                {
                    //ciclo su tutte le espansioni
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        // Each child of Espansioni becomes one expansion whose Name is the element
                        // name, filled from its subtree.
                        ELSAVIATargetHWExpansion expa = new ELSAVIATargetHWExpansion(childNode.Name);
                        this.RecursiveExtractItems(expa, childNode);
                        _expansions.Add(expa);
                    }
                }
                else if (node.Name == "Code")
                {
                    //ciclo sul codice definito dalle varie task. Per ogni task - section leggiamo il codice da caricare sul target
                    foreach (XmlNode categoryNode in node.ChildNodes)
                    {
                        if (categoryNode.Name == "Vars")
                        {
                            if (categoryNode.HasChildNodes)
                            {
                                // Only the first child's text is kept, which is the element's text
                                // when Vars holds plain text or a CDATA section.
                                this._vars = categoryNode.FirstChild.InnerText;
                            }
                            else
                            {
                                this._vars = string.Empty;
                            }
                            continue;
                        }
                        foreach (XmlNode childNode in categoryNode.ChildNodes)
                        {
                            try
                            {
                                // Each code entry needs numeric TaskId and SectionId attributes
                                // and a first child holding the code; an entry lacking any of
                                // these throws and is dropped by the empty catch.
                                XmlAttribute taskAttribute = childNode.Attributes["TaskId"];
                                XmlAttribute sectionAttribute = childNode.Attributes["SectionId"];
                                int taskId = System.Convert.ToInt32(taskAttribute.Value);
                                int sectionId = System.Convert.ToInt32(sectionAttribute.Value);
                                //verifichiamo se presente la chiave taskId
                                if (!this.Codes.ContainsKey(taskId))
                                {
                                    this.Codes.Add(taskId, new ELSAVIATargetHWSectionCodeCollection());
                                }
                                ELSAVIATargetHWSectionCodeCollection collSect = this.Codes[taskId];
                                string code = childNode.FirstChild.InnerText;
                                // A later entry for the same task and section overwrites the
                                // earlier code. Example: two entries with TaskId 1 and SectionId 0
                                // leave only the second one's text in Codes[1][0].
                                if (!collSect.ContainsKey(sectionId))
                                    collSect.Add(sectionId, code);
                                else
                                {
                                    collSect[sectionId] = code;
                                }
                            }
                            catch
                            { }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the XML tree under cat. Comment nodes are skipped, and an element with any child
        /// node becomes a category item that is descended into. A node with no child nodes becomes
        /// a leaf whose settings come from its attributes.
        /// </summary>
        protected virtual void RecursiveExtractItems(ELSAVIATargetHWItem cat, XmlNode node)
        {
            if (cat == null)
                return;
            XmlAttribute attribute = null;
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode is XmlComment)
                    continue;
                if (childNode.ChildNodes.Count > 0)
                {
                    // aggiungiamo la categoria e scendiamo di un livello in profondita
                    string displayValue = childNode.Name;
                    // The category's Name takes the DisplayName attribute when it is non-empty, so
                    // lookups by Name, such as FindItem, see that text rather than the element
                    // name.
                    attribute = childNode.Attributes["DisplayName"];
                    if (attribute != null && !string.IsNullOrEmpty(attribute.Value))
                        displayValue = attribute.Value;
                    ELSAVIATargetHWItem item = new ELSAVIATargetHWItem(displayValue);
                    cat.Add(item);
                    this.RecursiveExtractItems(item, childNode);
                }
                else
                {
                    // altrimenti aggiungiamo il nuovo elemento
                    ELSAVIATargetHWItem item = new ELSAVIATargetHWItem(childNode.Name, "");

                    // Leaf attributes are copied when present, even if empty, except Id, which is
                    // set only when non-empty; Value always starts empty.
                    attribute = childNode.Attributes["Description"];
                    if (attribute != null)
                        item.Description = attribute.Value;

                    attribute = childNode.Attributes["DefValue"];
                    if (attribute != null)
                        item.DefValue = attribute.Value;

                    attribute = childNode.Attributes["Type"];
                    if (attribute != null)
                        item.Typ = attribute.Value;

                    attribute = childNode.Attributes["TypeConv"];
                    if (attribute != null)
                        item.TypConv = attribute.Value;

                    attribute = childNode.Attributes["DisplayName"];
                    if (attribute != null)
                        item.DisplayName = attribute.Value;

                    attribute = childNode.Attributes["Id"];
                    if (attribute != null && !string.IsNullOrEmpty(attribute.Value))
                        item.Id = attribute.Value;

                    cat.Add(item);
                }
            }
        }


        /// <summary>
        /// Starts from the defaults and reads Number and MaxNumber under every CANOpenPDO element
        /// that has children. An unparsable value is ignored, and with several CANOpenPDO elements
        /// the last readable value wins.
        /// </summary>
        protected virtual ELSAVIATargetHwLimits ReadLimits(XmlNode node)
        {
            ELSAVIATargetHwLimits limits = new ELSAVIATargetHwLimits();
            if (node == null)
                return limits;
            if (!node.HasChildNodes)
                return limits;
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name != "CANOpenPDO" || childNode.ChildNodes.Count <= 0)
                    continue;
                foreach (XmlNode limitsNode in childNode.ChildNodes)
                {
                    if (limitsNode.Name == "Number")
                        try
                        {
                            limits.CANOpenPDONumber = System.Convert.ToInt32(limitsNode.InnerText);
                        }
                        catch
                        { }
                    else if (limitsNode.Name == "MaxNumber")
                        try
                        {
                            limits.CANOpenPDOMaxNumber = System.Convert.ToInt32(limitsNode.InnerText);
                        }
                        catch
                        { }
                }
            }
            return limits;
        }
        #endregion
        #region update

        /// <summary>
        /// rendiamo aggiornati gli oggetti
        /// </summary>
        protected virtual void UpdateElements()
        { }

        //restituiamo il testo delle variabili globali presenti tra begin var e end var
        public virtual string GetGlobalVars()
        {
            return GetVars("BEGIN VAR", "END VAR");
        }

        public virtual string GetDefineVars()
        {
            return GetVars("BEGIN DEFINE", "END DEFINE");
        }

        /// <summary>
        /// The tokens differ from BEGIN VAR and END VAR, and GetVars compares whole lines, so bit
        /// blocks and plain VAR blocks are kept apart.
        /// </summary>
        public virtual string GetBitVars()
        {
            return GetVars("BEGIN VAR BIT", "END VAR BIT");
        }

        /// <summary>
        /// Walks _vars line by line, trimming each line, which also strips a trailing carriage
        /// return, and comparing its upper-case form to the tokens as whole lines; tokens must
        /// therefore be passed in upper case. Lines after the first init token up to the next end
        /// token are collected. With no init token the result is empty, and with no end token it
        /// runs to the end of the text. Example: the lines begin var, a : INT; and END VAR give a :
        /// INT;.
        /// </summary>
        public virtual string GetVars(string initToken, string endToken)
        {
            StringBuilder sb = new StringBuilder();
            string[] varss = this._vars.Split('\n');
            bool inClause = false;
            foreach (string intre in varss)
            {
                string item = intre.Trim();
                string orgItem = item.ToUpper(CultureInfo.InvariantCulture);
                if (!inClause)
                {
                    if (orgItem == initToken)
                        inClause = true;
                    continue;
                }
                if (orgItem == endToken)
                {
                    inClause = true;
                    break;
                }
                // Trimmed lines are appended, so indentation is lost; the final Trim removes only
                // leading and trailing blank lines.
                sb.AppendLine(item);
            }
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Returns empty text for every task and section; it does not read Codes.
        /// </summary>
        public virtual string GetCode(int taskId, int sectionId)
        {
            return string.Empty;
        }
        #endregion
        #endregion

    }
}
