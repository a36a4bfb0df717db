using System;

namespace EldeTro.CANOpen
{
    /// <summary>
    /// Bits of a PDO's PCFG byte: which communication fields the node configuration writes.
    /// </summary>
    [Flags]
    public enum CANOpenPcfgFlag
    {
        Pcfg_COBID = 0x01,
        Pcfg_COMM = 0x02,
        Pcfg_INH_TIME = 0x04,
        Pcfg_EVENT_TIME = 0x08,
        Pcfg_RTR = 0x10,
        RTR = Pcfg_RTR
    }
}
