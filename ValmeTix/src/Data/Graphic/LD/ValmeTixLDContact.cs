namespace ValmeTix.Data.Graphic.LD
{
    /// <summary>
    /// A contact: reads the variable Name.
    /// </summary>
    public class ValmeTixLDContact : ValmeTixLDObject
    {
        public string Name { get; set; }

        public ContactType ContactType { get; set; }
    }
}
