namespace ValmeTix.Data
{
    /// <summary>
    /// Kind of program unit. Program is the default value.
    /// </summary>
    public enum ValmeTixPOUType
    {
        Program
    }
}
