using System;
using System.Collections.ObjectModel;
using System.Xml;
using Velrazo.Core.Xml;
using ValmeTix.Events;

namespace ValmeTix.Data
{
    /// <summary>
    /// The program units of a project. Add and Remove raise POUAdded and POURemoved; Clear and
    /// Deserialize raise nothing. In the project file the units are the POU elements of a
    /// POUDatas element: name, kind and language as attributes, the source as text.
    /// </summary>
    public class ValmeTixPOUCollection : Collection<ValmeTixPOU>
    {
        public event POUAdded POUAdded;
        public event POURemoved POURemoved;

        /// <summary>
        /// The unit with that name, compared without regard to case; null if none.
        /// </summary>
        public ValmeTixPOU Find(string name)
        {
            foreach (ValmeTixPOU pou in this)
            {
                if (string.Compare(pou.Name, name, true) == 0) return pou;
            }
            return null;
        }

        public void Serialize(PxXmlOutput output)
        {
            output.Node("POUDatas").Within();
            foreach (ValmeTixPOU pou in this)
            {
                output.Node("POU").
                    Attribute("Name", pou.Name).
                    Attribute("POUType", pou.POUType.ToString()).
                    Attribute("SourceType", pou.SourceType.ToString()).
                    InnerText(pou.SourceCode);
            }
            output.EndWithin();
        }

        /// <summary>
        /// Adds the units of a POUDatas element; a unit of unknown kind or language is skipped.
        /// </summary>
        public void Deserialize(XmlNode node)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.Name != "POU") continue;
                ValmeTixPOU pou;
                try
                {
                    ValmeTixPOUType type = (ValmeTixPOUType)Enum.Parse(typeof(ValmeTixPOUType), n.Attributes["POUType"].Value);
                    ValmeTixPOUSourceType src = (ValmeTixPOUSourceType)Enum.Parse(typeof(ValmeTixPOUSourceType), n.Attributes["SourceType"].Value);
                    pou = ValmeTixPOUFactory.CreatePOU(type, src);
                }
                catch (Exception)
                {
                    continue;
                }
                if (pou == null) continue;
                pou.Name = n.Attributes["Name"].Value;
                pou.SourceCode = n.InnerText;
                Items.Add(pou);
            }
        }

        protected override void InsertItem(int index, ValmeTixPOU item)
        {
            base.InsertItem(index, item);
            if (POUAdded != null) POUAdded(this, new ValmeTixDataEventArgs(item));
        }

        protected override void RemoveItem(int index)
        {
            ValmeTixPOU item = this[index];
            base.RemoveItem(index);
            if (POURemoved != null) POURemoved(this, new ValmeTixDataEventArgs(item));
        }
    }
}
