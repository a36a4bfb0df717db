using System;
using System.Collections.Generic;

namespace LORDEZO.Core.Services.Tasks
{
	/// <summary>
	/// A task of the controller program: its type id (-1 PLC task, 0 time task, 1 main task), the
	/// file it is compiled into and its sections by name.
	/// </summary>
	public class ELSAVIATask
	{
		/// <summary>
		/// Task kinds as the project panel shows them: programs (PLC task), functions (time task)
		/// and function blocks (main task).
		/// </summary>
		public const int ttPrograms = -1;
		public const int ttFunctions = 0;
		public const int ttFunctionBlocks = 1;

		private Dictionary<string, ELSAVIATaskSection> _sections = new Dictionary<string, ELSAVIATaskSection>();

		public ELSAVIATask()
		{
		}

		public int TypeId { get; set; }
		public string Name { get; set; }
		public string FileName { get; set; }

		public Dictionary<string, ELSAVIATaskSection> Sections
		{
			get { return _sections; }
		}
	}
}
