/*
 * Bit flags that classify data items, so several can be combined with bitwise OR.
 */
using System;

namespace LORDEZO.DocumentViews.ObjectsEditor
{
	[Flags]
	enum DataType
	{
		dtNull = 0,
		dtGlobal = 1,
		dtBit = 2,
		dtDefine = 4,
		dtSDO = 8,
		dtStatic = 0x10,
		dtFixed = 0x20,
		dtProperty = 0x40,
		dtTaskPlcInit = 0x80,
		dtTaskPlcCycle = 0x100,
		dtTaskTimeCycle = 0x200,
		dtMainInit = 0x400,
		dtMainMasterEvent = 0x800,
		dtMainCycle = 0x1000,
		dtMainFunctions = 0x2000,
		/// <summary>
		/// Any code-section flag makes a value intersect dtCode; dtTaskTimeCycle is not part of it.
		/// </summary>
		dtCode = dtMainCycle | dtMainFunctions | dtTaskPlcInit | dtTaskPlcCycle | dtMainInit | dtMainMasterEvent,
	}
}
