namespace EldeTro.CANOpen.DeviceInfo
{
    /// <summary>
    /// Access of a dictionary entry (AccessType key of an EDS file).
    /// </summary>
    public enum ObjectAccesType
    {
        oatNULL,
        oatRO,
        oatRW,
        oatCONST
    }
}
