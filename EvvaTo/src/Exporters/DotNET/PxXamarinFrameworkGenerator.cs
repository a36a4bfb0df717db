using System;

namespace EvvaTo.Exporters.DotNET
{
    /// <summary>
    /// Oggetto per la creazione della libreria Eagle per Server .NET Framework Xamarin.
    /// </summary>
	public class PxXamarinFrameworkGenerator : PxDotNETFrameworkGenerator
	{        
        /// <summary>
        /// Costruttore
        /// </summary>
		public PxXamarinFrameworkGenerator()
		{
		}

		/// <summary>
		/// Effettua la comunitazione finale sulla classe creata.
		/// Nella fattispecie aggiunge la direttiva _XAMARIN_BUILD_ inizio file.
		/// </summary>
		/// <param name="srcFile">File da comunitare</param>
		/// <returns>Risulato elaborazione</returns>
		protected override bool CompilaDll(string srcFile)
		{
			// Invia messaggio
			string s = "Start build exported library for Xamarin " + _cfg.FrameworkData.FrameworkVersion + "...";
			// The message has no newline so that the "Ok" or "Failed" message sent later finishes
			// the same output line.
			RaiseBuildExporting(new BuildEventArgs(s));

			// Legge file generato
			string sCompila;
			try
			{
				sCompila = System.IO.File.ReadAllText(srcFile);

				// Aggiunge la direttiva di build
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				// C# requires a #define before any other code in the file, so the directive goes
				// first and the generated text follows it.
				sb.AppendLine("#define _XAMARIN_BUILD_");
				sb.AppendLine(sCompila);

				// Salva file
				System.IO.File.WriteAllText(srcFile, sb.ToString());
			}
			catch(Exception ex)
			{
				// Any read or write failure reports here and returns false. If the read fails, the
				// file is left untouched.
				RaiseBuildExportFailed(new BuildEventArgs("Failed\n" + ex.Message + "\n"));
				return false;
			}			

			// Invia messaggio			    
			RaiseBuildExported(new BuildEventArgs("Ok\n"));
			return true;
		}
	}
}
