/*
 * Holds a font collection and loads it from the Fonts subfolder of a resource path: for "res" the
 * folder is "res", the platform separator, then "Fonts".
 */
using System.IO;

namespace LORDEZO.Core.Services.Objects
{
	public class ELSAVIAObjectResourceManager
	{
		private ELSAVIAObjectFontsCollection _fonts = new ELSAVIAObjectFontsCollection();

		public ELSAVIAObjectResourceManager()
		{
		}

		public void LoadResources(string path)
		{
			this.Fonts.LoadFonts(path + Path.DirectorySeparatorChar + "Fonts");
		}

		public ELSAVIAObjectFontsCollection Fonts
		{
			get { return _fonts; }
		}

	}

}
