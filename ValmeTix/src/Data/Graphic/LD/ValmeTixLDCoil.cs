namespace ValmeTix.Data.Graphic.LD
{
    /// <summary>
    /// A coil: writes the variable Name.
    /// </summary>
    public class ValmeTixLDCoil : ValmeTixLDObject
    {
        public string Name { get; set; }

        public CoilType CoilType { get; set; }
    }
}
