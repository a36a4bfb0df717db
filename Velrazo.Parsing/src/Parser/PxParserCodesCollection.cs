/*
 * Static table from parser codes to message text, shared by all parsers; Initialize must run
 * before Add or GetMessage, because _data is null until then.
 */
using System;
using System.Collections.Generic;

namespace Velrazo.Parsing.Parser
{
	public static class PxParserCodesCollection
	{
		private static Dictionary<Int32, String> _data;
        private static Boolean _initialized = false;

		public static void Initialize()
		{
            // Repeat calls return at once, so messages changed through Add survive later parser
            // construction.
            if (_initialized)
                return;
            //
            //  Initialize dictionary
            //
            _data = new Dictionary<Int32, String>();
            //
            //  Fill data
            //
            Add((Int32) ParserCode.InvalidFile, "File is not valid");
            //---------------------------------
            _initialized = true;
        }

		public static void Add(Int32 key, String value)
		{
			if (!_data.ContainsKey(key))
			{
				_data.Add(key, value);
				return;
			}
			_data[key] = value;
		}

		/// <summary>
		/// Unknown codes give an empty string.
		/// </summary>
		public static String GetMessage(Int32 id)
		{
			if (!_data.ContainsKey(id))
			{
				return "";
			}
			return _data[id];
		}
	}
}
