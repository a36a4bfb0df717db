/*
 * Holds the converter's remembered folders and options and moves them to and from a text file of
 * key=value lines. Load gathers every usable line into a dictionary that ignores letter case. It
 * then copies only the known keys into the properties, so unknown keys are ignored and absent ones
 * keep their current values. Save writes all five keys back in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ELSAVIA2ObjectConverter
{
	/// <summary>
	/// The converter's settings, kept as "key=value" lines in ELSAVIA2ObjectConverter.ini beside
	/// the executable. A missing file or key leaves the default value.
	/// </summary>
	public class IniManager
	{
		public IniManager( )
		{
			LastSourcePath = string.Empty;
			LastDestinationPath = string.Empty;
			LastImageSourcePath = string.Empty;
			NoCreateObjectFolder = false;
			TargetVersion = "2";
		}

		public string LastSourcePath { get; set; }

		public string LastDestinationPath { get; set; }

		public string LastImageSourcePath { get; set; }

		public bool NoCreateObjectFolder { get; set; }

		public string TargetVersion { get; set; }

		public void Load( string filename )
		{
			if ( File.Exists( filename ) == false )
				return;

			Dictionary<string, string> values = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );

			foreach ( string line in File.ReadAllLines( filename ) )
			{
				int pos = line.IndexOf( '=' );

				// A line with no '=' (pos -1) or one starting with it (pos 0, an empty key) is
				// skipped.
				if ( pos <= 0 )
					continue;

				// Key and value are trimmed; when a key repeats, the later line wins.
				values[ line.Substring( 0, pos ).Trim( ) ] = line.Substring( pos + 1 ).Trim( );
			}

			string value;

			if ( values.TryGetValue( "LastSourcePath", out value ) )
				LastSourcePath = value;
			if ( values.TryGetValue( "LastDestinationPath", out value ) )
				LastDestinationPath = value;
			if ( values.TryGetValue( "LastImageSourcePath", out value ) )
				LastImageSourcePath = value;
			if ( values.TryGetValue( "NoCreateObjectFolder", out value ) )
				NoCreateObjectFolder = string.Compare( value, bool.TrueString, true ) == 0;
			// An empty value keeps the current version instead of blanking it.
			if ( values.TryGetValue( "TargetVersion", out value ) && value.Length > 0 )
				TargetVersion = value;
		}

		public void Save( string filename )
		{
			File.WriteAllLines( filename, new string[] {
				"LastSourcePath=" + LastSourcePath,
				"LastDestinationPath=" + LastDestinationPath,
				"LastImageSourcePath=" + LastImageSourcePath,
				"NoCreateObjectFolder=" + NoCreateObjectFolder.ToString( ),
				"TargetVersion=" + TargetVersion } );
		}
	}
}
