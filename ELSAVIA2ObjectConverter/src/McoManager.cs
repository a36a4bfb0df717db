using System.Collections.Generic;
using System.IO;

namespace ELSAVIA2ObjectConverter
{
	/// <summary>
	/// A .mco category list: the first non-empty line is the category name, each following
	/// non-empty line the name of one object file of that category.
	/// </summary>
	public class McoManager : List<string>
	{
		public McoManager( )
		{
			CategoryName = string.Empty;
		}

		public string CategoryName { get; set; }

		public void Load( string filename )
		{
			Clear( );
			CategoryName = string.Empty;

			foreach ( string line in File.ReadAllLines( filename ) )
			{
				string item = line.Trim( );

				if ( item.Length == 0 )
					continue;

				if ( CategoryName.Length == 0 )
					CategoryName = item;
				else
					Add( item );
			}
		}
	}
}
