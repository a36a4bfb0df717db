/*
 * Keeps an observable list of struct fields tied to one parent variable: setting Parent updates
 * every item, and items added through Add get it from the change handler. FromXml rebuilds the
 * list from the child elements of a single XML node, and Clone copies the items and the parent
 * link.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Xml;


namespace Velrazo.Debug.Data
{
    public class PxDebugStructItemsCollection : ObservableCollection<PxDebugStructItem>
    {
        #region <Fields>

        private PxDebugVariable _parent;

        #endregion

        #region <Constructor, Destructor>

        public PxDebugStructItemsCollection()
            : base()
        {
            this.CollectionChanged += new NotifyCollectionChangedEventHandler(PxDebubStructItemCollection_CollectionChanged);
        }

        #endregion

        #region <Properties>

        public PxDebugVariable Parent
        {
            get { return _parent; }
            set
            {
                _parent = value;
                foreach (PxDebugStructItem sit in this)
                    sit.Parent = value;
            }
        }

        #endregion

        #region <Methods>

        public PxDebugStructItemsCollection Clone()
        {
            PxDebugStructItemsCollection ret = new PxDebugStructItemsCollection();
            foreach (PxDebugStructItem sit in this)
            {
                // Items.Add bypasses CollectionChanged, so the clones get their Parent from the
                // assignment below rather than from the handler.
                ret.Items.Add(sit.Clone());
            }
            ret.Parent = this.Parent;

            return ret;
        }

        /// <summary>
        /// Only Add actions are handled; a replaced item keeps whatever Parent it had, and Clear
        /// raises Reset, which needs nothing here.
        /// </summary>
        private void PxDebubStructItemCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // --- Set items parent
                    foreach (object o in e.NewItems)
                    {
                        ((PxDebugStructItem)o).Parent = Parent;
                    }
                    break;
            }
        }

        /// <summary>
        /// Expects exactly one node whose element children each describe a field; any other count
        /// leaves the list empty after Clear.
        /// </summary>
        public void FromXml(XmlNodeList nodes)
        {
            Clear();

            if (nodes == null)
                return;
            if (nodes.Count != 1)
                return;

            try
            {
                foreach (XmlNode node in nodes[0].ChildNodes)
                {
                    // Text, comment and whitespace nodes between the elements are skipped.
                    if (node.NodeType != XmlNodeType.Element)
                        continue;
                    XmlAttribute nameAtt = node.Attributes["Name"];
                    XmlAttribute varTypeAtt = node.Attributes["VarType"];
                    XmlAttribute sizeAtt = node.Attributes["ByteSize"];
                    XmlAttribute offsetAtt = node.Attributes["BaseOffset"];

                    PxDebugStructItem sit = new PxDebugStructItem();

                    sit.Name = nameAtt.Value;
                    // VarType must match a VariableType member name as written, since Enum.Parse
                    // here is case-sensitive. A missing attribute or a bad value throws and ends
                    // the whole loop: fields read before it stay, later ones are dropped.
                    sit.VarType = (PxDebugVariable.VariableType)Enum.Parse(typeof(PxDebugVariable.VariableType), varTypeAtt.Value);
                    sit.ByteDimension = Convert.ToInt32(sizeAtt.Value);
                    sit.BaseOffset = Convert.ToInt32(offsetAtt.Value);

                    // Add raises CollectionChanged, so the new field picks up the current Parent.
                    Add(sit);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
