/*
 * Holds four code-generation options and stores them as child elements of a single CodeGeneration
 * element in an XML file. The constructor sets the defaults. Load and Save each open the file
 * anew. Save rewrites that element inside an existing file rather than creating a new file, so the
 * file and the element must already exist. Both methods return false only when an exception
 * escapes the handling of individual values.
 */
using System;
using System.Xml;

namespace LORDEZO.Core.Services.Settings
{

	/// <summary>
	/// Implements the compilation settings
	/// </summary>
	public class ELSAVIACodeGeneratorSettings
	{

		#region Ctor
		/// <summary>
		/// Default settings
		/// </summary>
		public ELSAVIACodeGeneratorSettings()
		{
			// These defaults survive Load for any value missing from the file, but a value that is
			// present and cannot be parsed gets the different fallback in Load's catch.
			CaseSensitive = false;
			Verbose = true;
			VerboseLevel = 63;
			UseFastLDInstruction = true;
		}

		#endregion

		#region Variables settings
		public bool CaseSensitive
		{
			get;
			set;
		}
		#endregion


		#region Code generation settings
		public bool UseFastLDInstruction
		{
			get;
			set;
		}
		#endregion

		#region Error list settings
		public bool Verbose
		{
			get;
			set;
		}
		public int VerboseLevel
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
				// Any failure opening or parsing the file lands in the outer catch and makes Load
				// return false, with every property left as it was.
				doc.Load( filename );
				XmlNodeList lNodes = doc.GetElementsByTagName( "CodeGeneration" );
				// If there are zero or several CodeGeneration elements, nothing changes and Load
				// still returns true. Child elements with other names are ignored, and when a name
				// repeats, the last one wins.
				if ( lNodes.Count == 1 )
				{
					foreach ( XmlNode childNode in lNodes[ 0 ].ChildNodes )
					{
						if ( childNode.Name == "CaseSensitive" )
						{
							try
							{
								// Convert.ToBoolean accepts True or False in any letter case; any
								// other text throws and falls to the fallback below.
								CaseSensitive = Convert.ToBoolean( childNode.InnerText );
							}
							catch
							{
								CaseSensitive = false;
							}
						}
						else if ( childNode.Name == "UseFastLDInstruction" )
						{
							try
							{
								UseFastLDInstruction = Convert.ToBoolean( childNode.InnerText );
							}
							catch
							{
								UseFastLDInstruction = true;
							}
						}
						else if ( childNode.Name == "Verbose" )
						{
							try
							{
								Verbose = Convert.ToBoolean( childNode.InnerText );
							}
							catch
							{
								// This fallback is false, although the constructor default is
								// true.
								Verbose = false;
							}
						}
						else if ( childNode.Name == "VerboseLevel" )
						{
							try
							{
								// Non-numeric or out-of-range text, such as 99999999999, throws
								// and sets VerboseLevel to 8 rather than the constructor's 63.
								VerboseLevel = Convert.ToInt32( childNode.InnerText );
							}
							catch
							{
								VerboseLevel = 8;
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
				// The file is read first so that elements outside CodeGeneration are kept; a
				// missing or unreadable file makes Save return false.
				doc.Load( filename );
				XmlNodeList lNodes = doc.GetElementsByTagName( "CodeGeneration" );
				// Without exactly one CodeGeneration element, nothing is written and Save still
				// returns true.
				if ( lNodes.Count == 1 )
				{
					// RemoveAll drops the old children and any attributes of the element, so
					// afterwards the four values below are its only content.
					lNodes[ 0 ].RemoveAll();
					XmlNode temp = doc.CreateElement( "CaseSensitive" );
					// bool.ToString writes True or False, which Convert.ToBoolean in Load reads
					// back.
					temp.InnerText = CaseSensitive.ToString();
					lNodes[ 0 ].AppendChild( temp );

					temp = doc.CreateElement( "UseFastLDInstruction" );
					temp.InnerText = UseFastLDInstruction.ToString();
					lNodes[ 0 ].AppendChild( temp );

					temp = doc.CreateElement( "Verbose" );
					temp.InnerText = Verbose.ToString();
					lNodes[ 0 ].AppendChild( temp );

					temp = doc.CreateElement( "VerboseLevel" );
					temp.InnerText = VerboseLevel.ToString();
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
