namespace EvvaTo.Linkers
{
    /// <summary>
    /// Byte order of the linked code: M_MOT is set for Motorola (big-endian) order, the order of
    /// the ColdFire target.
    /// </summary>
    public class PxLinkMode
    {
        public const int M_MOT = 1;
    }
}
