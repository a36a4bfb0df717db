namespace ValmeTix.Data.Graphic.LD
{
    /// <summary>
    /// Contact kinds for ladder inputs. Reordering members changes their integer values for any
    /// stored program.
    /// </summary>
    public enum ContactType
    {
        Normal,
        Negate,
        Positive,
        Negative,
        // Names read by the code generator for the same kinds.
        NormalyClosed = Negate,
        RaisingEdge = Positive,
        FallingEdge = Negative
    }
}
