namespace LORDEZO.Core.Services.Target
{
	/// <summary>
	/// Task type ids compared with ELSAVIATask.TypeId.
	/// </summary>
	public static class ELSAVIATargetTaskType
	{
		public const int TASK_PLC = -1;
		public const int TIME = 0;
		public const int MAIN = 1;
	}

	/// <summary>
	/// Section type ids compared with ELSAVIATaskSection.TypeId.
	/// </summary>
	public static class ELSAVIATargetTaskSectionType
	{
		public const int INIT = 0;
		public const int LOOP = 1;
		public const int EVENTS = 2;
		public const int OBJECTS = 3;
	}
}
