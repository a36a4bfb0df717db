using System.IO.Compression;
using System.Windows.Forms;

namespace LORDEZO.Core.Project.Wizard
{
	/// <summary>Classe per la gestione della creazione di progetti nuovi</summary>
	public class ELSAVIAWizardManager
	{
		#region Constructors
		/// <summary>Default constructor</summary>
		public ELSAVIAWizardManager()
		{
		}
		#endregion
		#region Helpers
		/// <summary>Crea un progetto da uno o più template.</summary>
		/// <param name="templateFiles">Lista dei file di template</param>
		/// <param name="targetDir">Cartella di destinazione del progetto</param>
		public bool CreateFromTemplate(string[] templateFiles, string prjName, string targetDir)
		{
			// CreateFromTemplate always returns false here, whatever the arguments.
			return false;
		}
		/// <summary>Crea un nuovo progetto</summary>
		/// <param name="prjName">Nome del progetto</param>
		/// <param name="targetDir">Cartella di destinazione</param>
		public bool CreateFromWizard(string prjName, string targetDir)
		{
			// CreateFromWizard always returns false here, whatever the arguments.
			return false;
		}
		#endregion
	}
}
