/*
 * Names a connector and holds its element list; Elements stays null until a caller sets it.
 */
namespace LORDEZO.Core.Services.Target.IODefs
{
	public class ELSAVIATargetHWIOConnector
	{

		public ELSAVIATargetHWIOConnector()
		{
		}

		public string Name
		{
			get;
			set;
		}

		public ELSAVIATargetHWIOElementsCollection Elements
		{
			get;
			set;
		}
	}

}
