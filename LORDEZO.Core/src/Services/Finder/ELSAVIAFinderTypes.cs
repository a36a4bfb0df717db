/*
 * Bit flags for find sources and find scopes; fstAll, 0x1F, is the OR of all five source bits,
 * 0x01 to 0x10.
 */
using System;

namespace LORDEZO.Core.Services.Finder
{
    [Flags]
    public enum FindSourceType
    {
        fstNull = 0x00,
        fstVariables = 0x01,
        fstCode = 0x02,
        fstObjects = 0x04,
        fstStructs = 0x08,
        fstCANOpen = 0x10,
        fstAll = 0x1F
    }

    [Flags]
    public enum FindType
    {
        ftNull = 0x00,
        ftProject = 0x01,
        ftOpenedDocuments = 0x02
    }
}
