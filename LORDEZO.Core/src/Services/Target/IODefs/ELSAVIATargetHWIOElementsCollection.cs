/*
 * A plain list of connector elements, the type of a connector's Elements.
 */
using System.Collections.Generic;

namespace LORDEZO.Core.Services.Target.IODefs
{
	public class ELSAVIATargetHWIOElementsCollection: List< ELSAVIATargetHWIOElement >
	{

		#region Ctor
		public ELSAVIATargetHWIOElementsCollection()
		{
		}
		#endregion
	}
}
