/*
 * A list of target types with lookup by name.
 */
using System.Collections.Generic;

namespace LORDEZO.Core.Services.Target
{
	/// <summary>
	/// Variable types collection
	/// </summary>
	public class ELSAVIATargetVariablesTypes: List< ELSAVIATargetType >
	{

		public ELSAVIATargetType FindType( string typeName )
		{
			foreach ( ELSAVIATargetType item in this )
			{	
				// The comparison ignores letter case and returns the first hit, so char finds
				// CHAR; no match gives null.
				if ( string.Compare( item.TypeName, typeName, true ) == 0 )
					return item;
			}

			return null;

		}

	}
}
