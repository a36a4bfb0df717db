namespace LORDEZO.Core.Services.Tasks
{
	/// <summary>
	/// Task type ids, as the target definitions give them.
	/// </summary>
	public enum ELSAVIATaskId
	{
		tiNone = -1,
		tiTimingTask10ms = 0,
		tiMainTask = 1,
		tiPageTask = 2,
	}

	/// <summary>
	/// Section type ids inside a task.
	/// </summary>
	public enum ELSAVIATaskSectionPosition
	{
		spInit = 0,
		spLoop = 1,
		spFunctions = 3,
	}

	/// <summary>
	/// Sections the code generator treats apart: the main cycle, the master event code and the
	/// single-task functions section.
	/// </summary>
	public static class ELSAVIATaskSectionKeys
	{
		public const int SectionMAIN = 1;
		public const int SectionACTASKS = 2;
		public const int SectionSingleTASKS = 3;
	}
}
