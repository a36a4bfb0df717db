namespace EldeTro.CANOpen.DeviceInfo
{
    /// <summary>
    /// Object code of a dictionary entry, numbered as the ObjectType key of an EDS file.
    /// </summary>
    public enum ObjectType
    {
        otNULL = 0x0,
        otVAR = 0x7
    }
}
