namespace ValmeTix.Data.Graphic.LD
{
    /// <summary>
    /// A rung: the input block and the outputs (coils, jumps) it drives.
    /// </summary>
    public class ValmeTixLDNetwork
    {
        private ValmeTixLDInputBlock _root;

        public ValmeTixLDNetwork()
        {
            OutputsObjects = new ValmeTixLDObjectsCollection(null, this);
        }

        public int Id { get; set; }

        /// <summary>
        /// Name that jumps go to; empty when the network has none.
        /// </summary>
        public string Label { get; set; } = string.Empty;

        public ValmeTixLDInputBlock Root
        {
            get { return _root; }
            set
            {
                _root = value;
                if (_root != null) _root.OwnerNetwork = this;
            }
        }

        public ValmeTixLDObjectsCollection OutputsObjects { get; private set; }
    }
}
