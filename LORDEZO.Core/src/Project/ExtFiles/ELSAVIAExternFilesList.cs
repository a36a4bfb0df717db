using System.Collections.Generic;

namespace LORDEZO.Core.Project.ExtFiles
{
	/// <summary>Lista dei file esterni al progetto utilizzati</summary>
	public class ELSAVIAExternFilesList : List<string>
	{
		/// <summary>Default constructor</summary>
		public ELSAVIAExternFilesList()
		{
		}
		
	}
}
