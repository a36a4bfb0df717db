namespace EldeTro.CANOpen.DeviceInfo
{
    /// <summary>
    /// Data type of a dictionary entry, numbered as the DataType key of an EDS file.
    /// </summary>
    public enum ObjectDataType
    {
        odtNULL = 0x0,
        odtCHAR = 0x2,
        odtINT = 0x3,
        odtLONG = 0x4,
        odtUCHAR = 0x5,
        odtUINT = 0x6,
        odtULONG = 0x7
    }
}
