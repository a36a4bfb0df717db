/*
 * Builds the standard three tasks and their sections through CreateDefaultTasks. Both are created
 * by reflection from the given types, so callers may pass subclasses of ELSAVIATask and
 * ELSAVIATaskSection. Each section's type id also selects its name.
 */
using System;
using LORDEZO.Core.Services.Target;

namespace LORDEZO.Core.Services.Tasks
{
	/// <summary>
	/// Builds the default task layout: TaskPlc (-1) with Init and Cycle, TaskTime (0) with Cycle,
	/// Main (1) with Init, Cycle, Events and Functions.
	/// </summary>
	public static class ELSAVIATasksFactory
	{
		public static ELSAVIATasksCollection CreateDefaultTasks(Type taskType, Type sectionType)
		{
			ELSAVIATasksCollection tasks = new ELSAVIATasksCollection();
			AddTask(tasks, taskType, sectionType, "TaskPlc", ELSAVIATargetTaskType.TASK_PLC, "taskplc",
				ELSAVIATargetTaskSectionType.INIT, ELSAVIATargetTaskSectionType.LOOP);
			AddTask(tasks, taskType, sectionType, "TaskTime", ELSAVIATargetTaskType.TIME, "pagina0",
				ELSAVIATargetTaskSectionType.LOOP);
			AddTask(tasks, taskType, sectionType, "Main", ELSAVIATargetTaskType.MAIN, "pagina1",
				ELSAVIATargetTaskSectionType.INIT, ELSAVIATargetTaskSectionType.LOOP,
				ELSAVIATargetTaskSectionType.EVENTS, ELSAVIATargetTaskSectionType.OBJECTS);
			return tasks;
		}

		/// <summary>
		/// Indexed by section type id: INIT 0 is Init, LOOP 1 is Cycle, EVENTS 2 is Events and
		/// OBJECTS 3 is Functions. An id outside 0-3 throws.
		/// </summary>
		private static readonly string[] SectionNames = { "Init", "Cycle", "Events", "Functions" };

		private static void AddTask(ELSAVIATasksCollection tasks, Type taskType, Type sectionType, string name, int typeId, string fileName, params int[] sections)
		{
			// taskType needs a public parameterless constructor and must derive from ELSAVIATask,
			// or the creation or the cast throws.
			ELSAVIATask task = (ELSAVIATask)Activator.CreateInstance(taskType);
			task.Name = name;
			task.TypeId = typeId;
			task.FileName = fileName;
			foreach (int id in sections)
			{
				ELSAVIATaskSection section = (ELSAVIATaskSection)Activator.CreateInstance(sectionType);
				section.Name = SectionNames[id];
				section.TypeId = id;
				section.Parent = task;
				// Add throws on a repeated key, so a section id listed twice for one task fails.
				task.Sections.Add(section.Name, section);
			}
			tasks.Add(task.Name, task);
		}
	}
}
