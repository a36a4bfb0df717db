namespace EldeTro.Ethercat
{
	using System.Collections.Generic;
	/// <summary>
	/// contenitore di una lista di slave ethercat
	/// </summary>
	
	public class ELSAVIAEthercatSlaveCollection : List<ELSAVIAEthercatSlave>
	{}

	
}
