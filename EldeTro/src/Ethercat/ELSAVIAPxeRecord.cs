namespace EldeTro.Ethercat
{
	/// <summary>
	/// Classe che incapsula le informazioni di un record su file
	/// </summary>
	
	public class ELSAVIAPxeRecord
	{
		/// <summary>
		/// Created once and exposed read-only, so callers add lines and never replace the list.
		/// </summary>
		protected ELSAVIAPxeRecordData _data = new ELSAVIAPxeRecordData();
		
		public ELSAVIAPxeRecord()
		{}
		
		/// <summary>
		/// Ottiene o imposta la chiave univoca del record
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// Ottiene i dati del record
		/// </summary>
		public ELSAVIAPxeRecordData Data { get { return _data; } }
	}
}
