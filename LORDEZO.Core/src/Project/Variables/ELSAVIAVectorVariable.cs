using System;

namespace LORDEZO.Core.Project.Variables
{
	/// <summary>Definizione di un elemento base di una variabile vettoriale</summary>
	public class ELSAVIAVectorVariable
	{
		#region Costructors
		/// <summary>Default constructor</summary>
		public ELSAVIAVectorVariable()
		{
		}
		/// <summary>Costruttore di default</summary>
		public ELSAVIAVectorVariable(ELSAVIAVariable var)
		{
			Parent = var;
		}
		#endregion
		#region Interface
		/// <summary>Riferimento alla variabile padre</summary>
		public ELSAVIAVariable Parent
		{
			get;
			set;
		}
		/// <summary>Definisce l'indice dell'elemento nel suo contesto originale</summary>
		/// <remarks>Questa proprietà è attiva solo se la variabile è vettoriale,
		/// altrimenti è attivo il nome della variabile base senza ulteriori informazioni
		/// di indice.</remarks>
		public int Index
		{
			get;
			set;
		}
		/// <summary>Restituisce il nome del vettore</summary>
		public string BaseName
		{
			get
			{
				// Without a parent both names fall back to the text "n/a".
				if (Parent == null)
					return "n/a";
				return Parent.BaseName;
			}
		}
		/// <summary>Restituisce il nome dell'elemento corrente</summary>
		public string Name
		{
			get
			{
				if (Parent == null)
					return "n/a";
				string retV = Parent.BaseName;
				// For a vector the index is appended in parentheses, for example BaseName "Arr"
				// with Index 3 gives "Arr(3)".
				if (Parent.IsVector)
					retV += "(" + this.Index.ToString() + ")";
				return retV;
			}
		}
		#endregion

	}
}
