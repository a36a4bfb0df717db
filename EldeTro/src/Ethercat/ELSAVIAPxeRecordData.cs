namespace EldeTro.Ethercat
{
	using System.Collections.Generic;
	/// <summary>
	/// Dati di un record
	/// </summary>
	
	public class ELSAVIAPxeRecordData : List<string>
	{}

}
