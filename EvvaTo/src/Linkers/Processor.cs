namespace EvvaTo.Linkers
{
	/// <summary>
	/// Struttura per le ptagine e lo scan
	/// </summary>
	public class StructPag
	{
		/// <summary>
		/// ID is the entry type; Build uses 21 for the scan, 18 for page 1, 22 for page 0 and 20
		/// for the other pages.
		/// </summary>
		public sbyte ID;
		public int Punta;
		/// <summary>
		/// Size in bytes including the end address, i.e. end minus Dest plus one.
		/// </summary>
		public int nbyte;
		public int Dest;
		public int Init;
		public int Task;
	}

	/// <summary>
	/// Variabili globali
	/// </summary>
	public class var
	{
		/// <summary>
		/// Tipo di variabile (Letterale, Costante, Variabile, Imm, ecc..)
		/// </summary>
		public static sbyte tipo;
		/// <summary>
		/// Indica un valore Bit (0 = Non Ã¨ un Bit)
		/// </summary>
		public static sbyte bit;
		/// <summary>
		/// Indirizzamento della variabile
		/// </summary>
		public static int ad;
		/// <summary>
		/// Indica il formato del valore della variabile (sbyte, short, int, float)
		/// </summary>
		public static sbyte form;
		/// <summary>
		/// Valore precedentemente salvato
		/// </summary>
		public static double f;
	}
}
