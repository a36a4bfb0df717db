namespace LORDEZO.Core.Project.Functions
{
	/// <summary>Definizione di una funzione di libreria</summary>
    public class ELSAVIAFunction
    {
		#region Interface
		/// <summary>Tipo di ritorno della funzione</summary>
		private string _returnType = string.Empty;
		/// <summary>Tipo di ritorno della funzione</summary>
		public string ReturnType
		{
			// Plain data holder; values are filled in by the code generator's parsing.
			get { return _returnType;  }
			set { _returnType = value; }
		}
		/// <summary>Codice della funzione nel elsavia</summary>
		private string _code = string.Empty;
		/// <summary>Codice della funzione nel elsavia</summary>
		public string Code
		{
			get { return _code;  }
			set { _code = value; }
		}
		/// <summary>Linea di inizio della funzione nel codice codice</summary>
		/// <remarks>Utilizzata in fase di generazione in funzione del codice scelto</remarks>
		private int _line = 0;
		/// <summary>Linea di inizio della funzione nel codice codice</summary>
		/// <remarks>Utilizzata in fase di generazione in funzione del codice scelto</remarks>
		public int Line
		{
			get { return _line;  }
			set { _line = value; }
		}
		/// <summary>Eventuali commenti associabili alla funzione</summary>
		/// <remarks>Utilizzata in fase di generazione in funzione del codice scelto</remarks>
		private string _help = string.Empty;
		/// <summary>Eventuali commenti associabili alla funzione</summary>
		/// <remarks>Utilizzata in fase di generazione in funzione del codice scelto</remarks>
		public string Help
		{
			get { return _help;  }
			set { _help = value; }
		}
		/// <summary>Nome della funzione</summary>
		private string _name = string.Empty;
		/// <summary>Nome della funzione</summary>
		public string Name
		{
			get { return _name;  }
			set { _name = value; }
		} 
		#endregion

	}
}
