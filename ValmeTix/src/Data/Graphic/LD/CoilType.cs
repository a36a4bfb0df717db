/*
 * Enumerates six coil kinds: normal, negated, set, reset, positive and negative.
 */
namespace ValmeTix.Data.Graphic.LD
{
    public enum CoilType
    {
        Normal,
        Negate,
        Set,
        Reset,
        Positive,
        Negative
    }
}
