namespace ValmeTix.Data.Graphic.LD
{
    /// <summary>
    /// Contacts and blocks in parallel.
    /// </summary>
    public class ValmeTixLDOrBlock : ValmeTixLDObject
    {
        public override bool IsLogical
        {
            get { return true; }
        }
    }
}
