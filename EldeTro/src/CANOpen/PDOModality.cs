namespace EldeTro.CANOpen
{
    /// <summary>
    /// How a PDO is exchanged. The upper-case names are the ones of the old project files and
    /// stand for the same modes.
    /// </summary>
    public enum PDOModality
    {
        NotConfigured,
        Manual,
        Fast,
        Slow,
        Soft,
        Disabled,
        VirtualTXS,
        VirtualTXI,
        VirtualTXC,
        InvalidPDO,
        Disabled_Trig,
        Enable_Trig,
        ValidPDO,
        AsyncSync,
        AsyncDev,
        NONE = NotConfigured,
        MANUAL = Manual,
        FAST = Fast,
        SLOW = Slow,
        SOFT = Soft,
        DISABLED = Disabled
    }
}
