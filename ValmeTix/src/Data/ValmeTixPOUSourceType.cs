namespace ValmeTix.Data
{
    /// <summary>
    /// Language of a program unit: ladder networks or ELSAVIA text. The project manager creates
    /// its task programs with the value 6.
    /// </summary>
    public enum ValmeTixPOUSourceType
    {
        LD,
        ELSAVIA = 6
    }
}
