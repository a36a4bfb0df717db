/*
 * Bit flags for kinds of completion items; each kind has one bit from 1 to 0x80, and aitAll ORs
 * all eight bits into 0xFF.
 */
using System;
namespace LORDEZO.Core.CodeCompletion
{
	[Flags]
	public enum AutocompleteItemType
	{
		aitFunction = 1,
		aitVariable = 2,
		aitObjectData = 4,
		aitTarget = 8,
        aitSnippet = 0x10,
        aitCodeVariable = 0x20,
        aitLibrary = 0x40,
        aitKeywords = 0x80,
		aitAll = aitFunction | aitVariable | aitObjectData | aitTarget | aitSnippet | aitCodeVariable | aitLibrary | aitKeywords
    }
}
