using System;
using System.Collections.Generic;

namespace LORDEZO.Core.Services.Tasks
{
	/// <summary>
	/// Tasks by name.
	/// </summary>
	public class ELSAVIATasksCollection : Dictionary<string, ELSAVIATask>
	{
		public ELSAVIATasksCollection()
		{
		}

		/// <summary>
		/// Adds every task of the other collection; a task with the same name is replaced.
		/// </summary>
		public void AddRange(ELSAVIATasksCollection tasks)
		{
			foreach (ELSAVIATask task in tasks.Values)
				this[task.Name] = task;
		}

		/// <summary>
		/// The section with the given type id in the first task with the given type id, or null.
		/// </summary>
		public ELSAVIATaskSection FindSection(int taskTypeId, int sectionTypeId)
		{
			foreach (ELSAVIATask task in this.Values)
			{
				if (task.TypeId != taskTypeId)
					continue;
				foreach (ELSAVIATaskSection section in task.Sections.Values)
				{
					if (section.TypeId == sectionTypeId)
						return section;
				}
			}
			return null;
		}

		public ELSAVIATaskSection FindSection(ELSAVIATaskId taskId, ELSAVIATaskSectionPosition position)
		{
			return FindSection((int)taskId, (int)position);
		}
	}
}
