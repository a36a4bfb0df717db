using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace ValmeTix.Data.Graphic.LD
{
    /// <summary>
    /// A program unit in ladder. Its source is the XML of its networks: an LD element with a
    /// Network element (Id, Label) for each network, holding the root InputBlock and the Outputs;
    /// each element is named after its class (Contact, Coil, Label, InputBlock, AndBlock,
    /// OrBlock), carries Row and Column when placed, Name and ContactType or CoilType, and holds
    /// its Childs. Find and Replace work on the names of contacts and coils.
    /// </summary>
    public class ValmeTixLDPOU : ValmeTixPOU
    {
        private const string ClassPrefix = "ValmeTixLD";

        public ValmeTixLDPOU()
        {
            SourceType = ValmeTixPOUSourceType.LD;
            Networks = new List<ValmeTixLDNetwork>();
        }

        public List<ValmeTixLDNetwork> Networks { get; private set; }

        /// <summary>
        /// Reading builds the XML of the networks; setting replaces the networks with those of the
        /// XML (an empty text leaves none).
        /// </summary>
        public override string SourceCode
        {
            get
            {
                XElement root = new XElement("LD");
                foreach (ValmeTixLDNetwork net in Networks)
                {
                    XElement n = new XElement("Network", new XAttribute("Id", net.Id), new XAttribute("Label", net.Label ?? string.Empty));
                    if (net.Root != null) n.Add(WriteObject(net.Root));
                    XElement outputs = new XElement("Outputs");
                    foreach (ValmeTixLDObject obj in net.OutputsObjects) outputs.Add(WriteObject(obj));
                    n.Add(outputs);
                    root.Add(n);
                }
                return root.ToString();
            }
            set
            {
                Networks.Clear();
                if (string.IsNullOrEmpty(value)) return;
                foreach (XElement n in XElement.Parse(value).Elements("Network"))
                {
                    ValmeTixLDNetwork net = new ValmeTixLDNetwork();
                    net.Id = (int)n.Attribute("Id");
                    net.Label = (string)n.Attribute("Label") ?? string.Empty;
                    net.Root = ReadObject(n.Element("InputBlock")) as ValmeTixLDInputBlock;
                    XElement outputs = n.Element("Outputs");
                    if (outputs != null)
                    {
                        foreach (XElement o in outputs.Elements())
                        {
                            ValmeTixLDObject obj = ReadObject(o);
                            if (obj != null) net.OutputsObjects.Add(obj);
                        }
                    }
                    Networks.Add(net);
                }
            }
        }

        /// <summary>
        /// One reference for each contact or coil whose name matches: the name, its network and
        /// its cell.
        /// </summary>
        public override ValmeTixReferencesCollection Find(string text, bool wholeWord, bool caseSensitive)
        {
            ValmeTixReferencesCollection res = new ValmeTixReferencesCollection();
            Regex rx = CreateFindRegex(text, wholeWord, caseSensitive);
            if (rx == null) return res;

            foreach (ValmeTixLDNetwork net in Networks)
            {
                foreach (ValmeTixLDObject obj in GetObjects(net))
                {
                    string name = GetName(obj);
                    if (name == null || !rx.IsMatch(name)) continue;
                    ValmeTixReference r = new ValmeTixReference();
                    r.Text = name;
                    r.NetworkId = net.Id;
                    r.Location = obj.Location ?? new ValmeTixLocation(0, 0);
                    res.Add(r);
                }
            }
            return res;
        }

        public override void Replace(string text, string replace, bool wholeWord, bool caseSensitive)
        {
            Regex rx = CreateFindRegex(text, wholeWord, caseSensitive);
            if (rx == null) return;

            foreach (ValmeTixLDNetwork net in Networks)
            {
                foreach (ValmeTixLDObject obj in GetObjects(net))
                {
                    ValmeTixLDContact contact = obj as ValmeTixLDContact;
                    if (contact != null && contact.Name != null) contact.Name = ReplaceAll(rx, contact.Name, replace);
                    ValmeTixLDCoil coil = obj as ValmeTixLDCoil;
                    if (coil != null && coil.Name != null) coil.Name = ReplaceAll(rx, coil.Name, replace);
                }
            }
        }

        /// <summary>
        /// Every element of a network: the root with all its Childs, then the outputs with theirs.
        /// </summary>
        private static IEnumerable<ValmeTixLDObject> GetObjects(ValmeTixLDNetwork net)
        {
            Stack<ValmeTixLDObject> stack = new Stack<ValmeTixLDObject>();
            for (int i = net.OutputsObjects.Count - 1; i >= 0; i--) stack.Push(net.OutputsObjects[i]);
            if (net.Root != null) stack.Push(net.Root);
            while (stack.Count > 0)
            {
                ValmeTixLDObject obj = stack.Pop();
                yield return obj;
                for (int i = obj.Childs.Count - 1; i >= 0; i--) stack.Push(obj.Childs[i]);
            }
        }

        private static string GetName(ValmeTixLDObject obj)
        {
            if (obj is ValmeTixLDContact) return ((ValmeTixLDContact)obj).Name;
            if (obj is ValmeTixLDCoil) return ((ValmeTixLDCoil)obj).Name;
            return null;
        }

        private static XElement WriteObject(ValmeTixLDObject obj)
        {
            XElement e = new XElement(obj.GetType().Name.Substring(ClassPrefix.Length));
            if (obj.Location != null)
            {
                e.Add(new XAttribute("Row", obj.Location.Row), new XAttribute("Column", obj.Location.Column));
            }
            ValmeTixLDContact contact = obj as ValmeTixLDContact;
            if (contact != null) e.Add(new XAttribute("Name", contact.Name ?? string.Empty), new XAttribute("ContactType", contact.ContactType));
            ValmeTixLDCoil coil = obj as ValmeTixLDCoil;
            if (coil != null) e.Add(new XAttribute("Name", coil.Name ?? string.Empty), new XAttribute("CoilType", coil.CoilType));
            foreach (ValmeTixLDObject child in obj.Childs) e.Add(WriteObject(child));
            return e;
        }

        /// <summary>
        /// Null for a missing element or one of unknown name, which is skipped with its Childs.
        /// </summary>
        private static ValmeTixLDObject ReadObject(XElement e)
        {
            if (e == null) return null;
            ValmeTixLDObject obj;
            switch (e.Name.LocalName)
            {
                case "Contact":
                    obj = new ValmeTixLDContact { Name = (string)e.Attribute("Name"), ContactType = (ContactType)Enum.Parse(typeof(ContactType), (string)e.Attribute("ContactType")) };
                    break;
                case "Coil":
                    obj = new ValmeTixLDCoil { Name = (string)e.Attribute("Name"), CoilType = (CoilType)Enum.Parse(typeof(CoilType), (string)e.Attribute("CoilType")) };
                    break;
                case "Label": obj = new ValmeTixLDLabel(); break;
                case "InputBlock": obj = new ValmeTixLDInputBlock(); break;
                case "AndBlock": obj = new ValmeTixLDAndBlock(); break;
                case "OrBlock": obj = new ValmeTixLDOrBlock(); break;
                default: return null;
            }
            if (e.Attribute("Row") != null) obj.Location = new ValmeTixLocation((int)e.Attribute("Row"), (int)e.Attribute("Column"));
            foreach (XElement c in e.Elements())
            {
                ValmeTixLDObject child = ReadObject(c);
                if (child != null) obj.Childs.Add(child);
            }
            return obj;
        }
    }
}
