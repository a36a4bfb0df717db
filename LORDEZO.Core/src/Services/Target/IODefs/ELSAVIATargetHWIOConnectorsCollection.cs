/*
 * A dictionary of connectors keyed by string, with no behaviour added.
 */
using System.Collections.Generic;

namespace LORDEZO.Core.Services.Target.IODefs
{
	public class ELSAVIATargetHWIOConnectorsCollection : Dictionary< string, ELSAVIATargetHWIOConnector >
	{
		public ELSAVIATargetHWIOConnectorsCollection()
		{
		}

	}
}
