/*
 * Holds the type name of one connector element.
 */
namespace LORDEZO.Core.Services.Target.IODefs
{

	public class ELSAVIATargetHWIOElement
	{

		public ELSAVIATargetHWIOElement()
		{
		}

		public string TypeName
		{
			get;
			set;
		}
	}

}
