using System;

namespace LORDEZO.Core.Services.Tasks
{
	/// <summary>
	/// A section of a task: 0 init, 1 cycle, 2 events, 3 functions (methods).
	/// </summary>
	public class ELSAVIATaskSection
	{
		public const int tsInit = 0;
		public const int tsCycle = 1;
		public const int tsEvent = 2;
		public const int tsMethods = 3;

		private string _code = String.Empty;

		public ELSAVIATaskSection()
		{
		}

		public string Name { get; set; }
		public int TypeId { get; set; }
		public ELSAVIATask Parent { get; set; }

		public string Code
		{
			get { return _code; }
			set { _code = value ?? String.Empty; }
		}

		/// <summary>
		/// Programs are added by the user only to init and cycle sections; the other sections hold
		/// the programs the project creates itself.
		/// </summary>
		public bool EnableAddProgram
		{
			get { return TypeId == tsInit || TypeId == tsCycle; }
		}
	}
}
