using System.Collections.ObjectModel;

namespace ValmeTix.Data.Graphic.LD
{
    /// <summary>
    /// Elements held by an element or by a network: an added element gets that element as its
    /// Parent, or that network as its network.
    /// </summary>
    public class ValmeTixLDObjectsCollection : Collection<ValmeTixLDObject>
    {
        private readonly ValmeTixLDObject _parent;
        private readonly ValmeTixLDNetwork _network;

        internal ValmeTixLDObjectsCollection(ValmeTixLDObject parent, ValmeTixLDNetwork network)
        {
            _parent = parent;
            _network = network;
        }

        protected override void InsertItem(int index, ValmeTixLDObject item)
        {
            item.Parent = _parent;
            item.OwnerNetwork = _network;
            base.InsertItem(index, item);
        }
    }
}
