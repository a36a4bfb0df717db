namespace ValmeTix.Data.Graphic.LD
{
    /// <summary>
    /// The input side of a network: its Childs are the first contacts and blocks of the rung.
    /// </summary>
    public class ValmeTixLDInputBlock : ValmeTixLDObject
    {
    }
}
