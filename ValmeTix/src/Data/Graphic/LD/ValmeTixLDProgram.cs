namespace ValmeTix.Data.Graphic.LD
{
    /// <summary>
    /// A ladder unit of the Program kind, as the factory creates it.
    /// </summary>
    public class ValmeTixLDProgram : ValmeTixLDPOU
    {
    }
}
