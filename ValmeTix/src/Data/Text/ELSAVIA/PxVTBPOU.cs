namespace ValmeTix.Data.Text.ELSAVIA
{
    /// <summary>
    /// A program unit written in ELSAVIA text.
    /// </summary>
    public class PxVTBPOU : ValmeTixPOU
    {
        public PxVTBPOU()
        {
            SourceType = ValmeTixPOUSourceType.ELSAVIA;
        }
    }
}
