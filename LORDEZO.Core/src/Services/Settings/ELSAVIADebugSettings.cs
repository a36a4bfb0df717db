/*
 * Holds one debug option and stores it as the EnableDevelopDebug child of a single DebugSettings
 * element in an XML file. Load needs exactly one such element, and Save rewrites that element
 * inside a file that already exists.
 */
using System;
using System.Xml;

namespace LORDEZO.Core.Services.Settings
{

	/// <summary>
	/// Implements the debug settings
	/// </summary>
	public class ELSAVIADebugSettings
	{

		#region Ctor
		/// <summary>
		/// Default settings
		/// </summary>
		public ELSAVIADebugSettings()
		{
			EnableDevelopDebug = true;
		}

		#endregion

		#region Debug settings
		public bool EnableDevelopDebug
		{
			get;
			set;
		}
		#endregion


		#region Load settings
		/// <summary>
		/// Load settings
		/// </summary>
		/// <param name="filename"></param>
		public bool Load( string filename )
		{
			System.Xml.XmlDocument doc = new XmlDocument();
			bool result = true;
			try
			{
				doc.Load( filename );
				XmlNodeList lNodes = doc.GetElementsByTagName( "DebugSettings" );
				// Any other count of DebugSettings elements leaves the value unchanged, and Load
				// still returns true.
				if ( lNodes.Count == 1 )
				{
					foreach ( XmlNode childNode in lNodes[ 0 ].ChildNodes )
					{
						if ( childNode.Name == "EnableDevelopDebug" )
						{
							try
							{
								EnableDevelopDebug = Convert.ToBoolean( childNode.InnerText );
							}
							catch
							{
								// Unparsable text gives false, although the constructor default is
								// true.
								EnableDevelopDebug = false;
							}
						}
					}
				}
			}
			catch
			{
				result = false;
			}
			return result;
		}
		#endregion

		#region Save Settings
		/// <summary>
		/// Save settings in a file
		/// </summary>
		/// <param name="filename"></param>
		public bool Save( string filename )
		{
			System.Xml.XmlDocument doc = new XmlDocument();
			bool result = true;
			try
			{
				// The existing file is read so that other elements survive. A missing file or a
				// write error returns false, and a file without exactly one DebugSettings element
				// is left untouched while Save returns true.
				doc.Load( filename );
				XmlNodeList lNodes = doc.GetElementsByTagName( "DebugSettings" );
				if ( lNodes.Count == 1 )
				{
					// RemoveAll also clears any attributes of DebugSettings.
					lNodes[ 0 ].RemoveAll();
					XmlNode temp = doc.CreateElement( "EnableDevelopDebug" );
					temp.InnerText = EnableDevelopDebug.ToString();
					lNodes[ 0 ].AppendChild( temp );

					doc.Save( filename );
				}
			}
			catch
			{
				result = false;
			}
			return result;
		}
		#endregion

	}
}
