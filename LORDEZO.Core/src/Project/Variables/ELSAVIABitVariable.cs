namespace LORDEZO.Core.Project.Variables
{
	/// <summary>Definizione delle variabili a flag di sistema</summary>
	public class ELSAVIABitVariable
    {
		#region Interface
		/// <summary>Riferimento alla variabile di base che definisce la ubicazione del flag</summary>
		ELSAVIAVectorVariable _baseVariable = null;
		/// <summary>Indice del bit in memoria utilizzato</summary>
		private int _bitIndex = -1;
		private string _name = string.Empty;
		private bool _shared =false;
		/// <summary>
		/// The description defaults to "?" rather than an empty string.
		/// </summary>
		private string _varDescr = "?";
        /// <summary>Riferimento alla variabile di base che definisce la ubicazione del flag</summary>
        public ELSAVIAVectorVariable BaseVariable
        {
			get { return _baseVariable;  }
			set { _baseVariable = value; }
        }
		/// <summary>Indice del bit in memoria utilizzato</summary>
		public int BitIndex
		{
			get { return _bitIndex;  }
			set { _bitIndex = value; }
		}
		/// <summary>Nome della variabile</summary>
		public string Name
		{
			get { return _name;  }
			set { _name = value; }
		}
		/// <summary>Descrizione della variabile</summary>
		public string VarDescription
		{
			get { return _varDescr;  }
			set { _varDescr = value; }
		}
		/// <summary>Riferimento alla condivisione di variabili</summary>
		public bool Shared
		{
			get { return _shared;  }
			set { _shared = value; }
		} 
		#endregion

	}
}
