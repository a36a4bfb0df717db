/*
 * Represents one snippet stored in its own XML file, whose Snippet root holds Name, Description,
 * Version, TemplateName and Code elements. The static Load builds an instance from such a file and
 * records the path in FileName, returning null instead of throwing on any problem. Save writes
 * every field back to FileName, replaces the whole file and lets exceptions propagate. FileName is
 * never written into the XML; it comes only from the path.
 */
using System.Xml;

namespace LORDEZO.Core.Services.Snippet
{
	/// <summary>
	/// Implements a single LORDEZO snippet
	/// </summary>
	public class SnippetData
	{
		#region Ctor.

		/// <summary>
		/// Default constructor
		/// </summary>
		public SnippetData()
		{
			// A loaded file without a Version element keeps this 1.0.
			Version = "1.0";
		}
		#endregion

		#region Private variables
		string _fileName = string.Empty;
		string _name = string.Empty;
		string _description = string.Empty;
		string _version = string.Empty;
		string _code = string.Empty;
		string _templateName = string.Empty;
		#endregion

		public string FileName
		{
			get
			{
				return _fileName;
			}
			set
			{
				_fileName = value;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}
		public string Version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
			}
		}
		public string Code
		{
			get
			{
				return _code;
			}
			set
			{
				_code = value;
			}
		}

		public string TemplateName
		{
			get
			{
				return _templateName;
			}
			set
			{
				_templateName = value;
			}
		}
		/// <summary>
		/// Load a snippet
		/// </summary>
		/// <returns>SnippetData</returns>
		public static SnippetData Load( string filename )
		{

			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load( filename );
				XmlNodeList lNodes = doc.GetElementsByTagName( "Snippet" );
				// A file with zero or several Snippet elements is rejected with null.
				if ( lNodes.Count != 1 )
					return null;

				SnippetData sd = new SnippetData();
				// Elements may come in any order. Unknown names are ignored, and a repeated name
				// keeps its last value. InnerText of Code returns the CDATA text that Save writes.
				foreach ( XmlNode childNode in lNodes[ 0 ].ChildNodes )
				{
					if ( childNode.Name == "Name" )
						sd.Name = childNode.InnerText;
					else if ( childNode.Name == "Description" )
						sd.Description = childNode.InnerText;
					else if ( childNode.Name == "Version" )
						sd.Version = childNode.InnerText;
					else if ( childNode.Name == "Code" )
						sd.Code = childNode.InnerText;
					else if ( childNode.Name == "TemplateName" )
						sd.TemplateName = childNode.InnerText;
				}

				// A snippet without a Name is rejected, since the snippet dictionary uses Name as
				// its key.
				if ( string.IsNullOrEmpty( sd.Name ) )
					return null;

				// Set the file name
				sd.FileName = filename;
				
				return sd;
			}
			catch ( System.Exception )
			{
				// A missing file, malformed XML or an access error all end here as null.
				return null;
			}
		}

		/// <summary>
		/// Save a snippet
		/// </summary>
		/// <returns></returns>
		public void Save()
		{
			// Nothing is caught here, so an empty or bad FileName or a write failure reaches the
			// caller.
			XmlDocument doc = new XmlDocument();

            // Setta l'encoding
            XmlDeclaration decl = doc.CreateXmlDeclaration("1.0", "utf-8", "");
            doc.AppendChild(decl);

			XmlNode nRoot = doc.CreateElement( "Snippet" );
			doc.AppendChild( nRoot );

			XmlNode nSub = doc.CreateElement( "Name" );
			nSub.InnerText = Name;
			nRoot.AppendChild( nSub );

			nSub = doc.CreateElement( "Description" );
			nSub.InnerText = Description;
			nRoot.AppendChild( nSub );

			nSub = doc.CreateElement( "Version" );
			nSub.InnerText = Version;
			nRoot.AppendChild( nSub );

			nSub = doc.CreateElement( "TemplateName" );
			nSub.InnerText = TemplateName;
			nRoot.AppendChild( nSub );

			nSub = doc.CreateElement( "Code" );
			// Wrapping the code in CDATA keeps characters such as < and & literal in the file.
			XmlCDataSection cd = doc.CreateCDataSection( Code );
			nSub.AppendChild( cd );
			nRoot.AppendChild( nSub );

			// This overwrites any existing file at FileName.
			doc.Save( FileName );
		}
	}
}
