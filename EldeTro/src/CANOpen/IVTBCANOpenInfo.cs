namespace EldeTro.CANOpen
{
    /// <summary>
    /// An object of the project that carries a CANopen node configuration.
    /// </summary>
    public interface IVTBCANOpenInfo
    {
        ELSAVIAObjectCANOpenNodeData CANOpenData { get; }
        string[] Conditions { get; }
        bool IsCANOpenCfgEnabled { get; }
        bool HasCondition(string[] cond);
    }
}
