namespace EldeTro.Ethercat
{
	using System;
	using System.Collections.Generic;
	using System.Xml;

	/// <summary>
	/// Classe contenente funzioni di utilità accessorie
	/// </summary>

	class ELSAVIAEthercatUtilities
	{
		/// <summary>
		/// Ritorna l'indice a cui si trova una coppia Chiave valore
		/// </summary>
		public static Int32 GetNameNode(XmlNodeList Nodes, String Field)
		{
			// Returns the index of the first node with that name, or -1.
			for (int i = 0; i < Nodes.Count; i++)
			{
				if (Nodes[i].Name == Field)
					return i;
			}
			return -1;
		}
		/// <summary>
		/// Ritorna il valore di una chiave
		/// </summary>
		public static String GetKeyName(XmlNodeList Nodes, string Key)
		{
			for (int i = 0; i < Nodes.Count; i++)
			{
				if (Nodes[i].Name == Key)
				{
					return Nodes[i].InnerText;
				}
			}
			// Returns an empty string when the key is missing, which looks the same as a present
			// but empty key.
			return String.Empty;
		}
		/// <summary>
		/// Ritorna array di più chiavi con lo stesso Nome
		/// </summary>
		public static string[] GetKeyNames(XmlNodeList Nodes, string Key)
		{
			// Collects every match in document order; returns an empty array when there is none.
			List<String> Names = new List<String>();
			for (int i = 0; i < Nodes.Count; i++)
			{
				if (Nodes[i].Name == Key)
				{
					Names.Add(Nodes[i].InnerText);
				}
			}
			return Names.ToArray();
		}
		/// <summary>
		/// Ritorna una stringa rimuovendo i simboli invalidi
		/// </summary>
		public static string PrendiNomeVar(String Var)
		{
			// Spaces and dots become underscores, parentheses and slashes are removed; for example
			// "A (b)/c.d" gives "A_bc_d".
			Var = Var.Replace(" ", "_");
			Var = Var.Replace("(", "");
			Var = Var.Replace(")", "");
			Var = Var.Replace("/", "");
			Var = Var.Replace(".", "_");
			return Var;
		}
	}
	/// <summary>
	/// Contenitore di variabili di ouput di nodi ethercat
	/// </summary>
	
	public class ELSAVIAEthercatVariables : List<ELSAVIAEthercatVariable>
	{
	}

}
