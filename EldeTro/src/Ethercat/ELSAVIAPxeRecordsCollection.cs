namespace EldeTro.Ethercat
{
	using System.Collections.Generic;
	/// <summary>
	/// Una collezione di record
	/// </summary>
	
	public class ELSAVIAPxeRecordsCollection : Dictionary<string,ELSAVIAPxeRecord>
	{}

	
}
