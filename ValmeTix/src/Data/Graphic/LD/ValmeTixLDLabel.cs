namespace ValmeTix.Data.Graphic.LD
{
    /// <summary>
    /// A jump output: the target is the label of the network that holds it.
    /// </summary>
    public class ValmeTixLDLabel : ValmeTixLDObject
    {
        public ValmeTixLDNetwork Network
        {
            get { return GetParentNetwork(); }
        }
    }
}
