/*
 * Holds a piece of code text tagged with a task number and a section number.
 */
namespace LORDEZO.Core.Services.Target.IODefs
{
	public class ELSAVIATargetHWIOCodeData
	{

		#region Ctor
		public ELSAVIATargetHWIOCodeData()
		{
		}
		#endregion

		public int TaskId
		{
			get;
			set;
		}

		public int SectionId
		{
			get;
			set;
		}

		public string Code
		{
			get;
			set;
		}
	}


}
