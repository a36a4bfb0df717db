namespace ValmeTix.Data.Graphic.LD
{
    /// <summary>
    /// Contacts and blocks in series.
    /// </summary>
    public class ValmeTixLDAndBlock : ValmeTixLDObject
    {
        public override bool IsLogical
        {
            get { return true; }
        }
    }
}
