using System;
using System.Collections.Generic;

namespace ELSAVIA2ObjectConverter
{
	/// <summary>
	/// The lines of one object in an old library, from its "#CODICE#" line on: the next line holds
	/// its ID, the one after it the object's name and version ("Motor-Axis $Rev 12").
	/// </summary>
	public class LinesList : List<string>
	{
		private const string RevisionTag = "$Rev";

		private string Definition
		{
			get { return Count > 2 ? this[ 2 ] : string.Empty; }
		}

		public string ObjectName
		{
			get
			{
				int pos = Definition.IndexOf( RevisionTag );

				return ( pos < 0 ? Definition : Definition.Substring( 0, pos ) ).Trim( );
			}
		}

		public string ObjectVersion
		{
			get
			{
				int pos = Definition.IndexOf( RevisionTag );

				return pos < 0 ? string.Empty : Definition.Substring( pos + RevisionTag.Length ).Trim( );
			}
		}

		public override string ToString( )
		{
			return string.Join( Environment.NewLine, ToArray( ) );
		}
	}
}
