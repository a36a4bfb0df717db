namespace ValmeTix.Data.Graphic.LD
{
    /// <summary>
    /// An element of a ladder network. Childs are the elements connected to it; Parent is the
    /// element whose Childs hold it, null for the root and the outputs of a network.
    /// </summary>
    public class ValmeTixLDObject
    {
        public ValmeTixLDObject()
        {
            Childs = new ValmeTixLDObjectsCollection(this, null);
        }

        /// <summary>
        /// Cell of the element in the diagram; null while it is not placed.
        /// </summary>
        public ValmeTixLocation Location { get; set; }

        public ValmeTixLDObject Parent { get; internal set; }

        public ValmeTixLDObjectsCollection Childs { get; private set; }

        /// <summary>
        /// True for the logical blocks (AND, OR), which the converters take before the contacts.
        /// </summary>
        public virtual bool IsLogical
        {
            get { return false; }
        }

        /// <summary>
        /// Network that holds the element, directly or through its parents; null outside one.
        /// </summary>
        internal ValmeTixLDNetwork OwnerNetwork { get; set; }

        public ValmeTixLDNetwork GetParentNetwork()
        {
            ValmeTixLDObject obj = this;
            while (obj.Parent != null) obj = obj.Parent;
            return obj.OwnerNetwork;
        }
    }
}
