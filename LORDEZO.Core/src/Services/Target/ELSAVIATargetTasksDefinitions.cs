/*
 * Defines the task and section layout of a target: a default set of three tasks, and reading and
 * writing that layout as Task and Section XML elements that carry each section's code. ToXml nests
 * Tasks, Task, Section and Code elements in the shape FromXml reads back, where a section's code
 * is taken from its first child.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Serialization;
using Velrazo.Core.Xml;
using Velrazo.Globalization;

using LORDEZO.Core.Services.Tasks;

namespace LORDEZO.Core.Services.Target
{
	public class TaskPrograms : List<string>
	{
		public TaskPrograms()
		{
		}
	}

	public class ELSAVIATargetTask : ELSAVIATask
	{
		#region constructors

		public ELSAVIATargetTask()
		{
		}
		#endregion

		#region properties
		/// <summary>
		/// A task needs both a name and a file name; FromXml drops tasks missing either.
		/// </summary>
		public bool IsValid
		{
			get
			{
				if (string.IsNullOrEmpty(this.Name))
					return false;
				if (string.IsNullOrEmpty(this.FileName))
					return false;
				return true;
			}
		}
		#endregion
	}

	public class ELSAVIATargetTasksCollection : ELSAVIATasksCollection
	{
		#region constructors

		public ELSAVIATargetTasksCollection()
		{ }
		#endregion

		#region methods

		/// <summary>
		/// The Sections = { ... } initializers add to each task's existing Sections collection
		/// rather than replacing it. The result is TaskPlc (type -1, sections Init 0 and Cycle 1),
		/// TaskTime (type 0, Cycle 1) and Main (type 1, Init 0, Cycle 1, Events 2, Functions 3).
		/// </summary>
		public void CreateNew()
		{
			this.Add("TaskPlc", new ELSAVIATargetTask
			{
				Name = "TaskPlc",
				TypeId = -1,
				FileName = "taskplc",
				Sections =
				{
					{
						"Init",
						new ELSAVIATargetTaskSection
						{
							Name = "Init",
							TypeId = 0,
						}
					},
					{
						"Cycle",
						new ELSAVIATargetTaskSection
						{
							Name = "Cycle",
							TypeId = 1,
						}
					}
				}
			});


			this.Add("TaskTime", new ELSAVIATargetTask
			{
				Name = "TaskTime",
				TypeId = 0,
				FileName = "pagina0",
				Sections =
				{
					{
						"Cycle",
						new ELSAVIATargetTaskSection
						{
							Name = "Cycle",
							TypeId = 1,
						}
					}
				}
			});


            this.Add("Main", new ELSAVIATargetTask
			{
				Name = "Main",
				TypeId = 1,
				FileName = "pagina1",
				Sections =
				{
					{
						"Init",
						new ELSAVIATargetTaskSection
						{
							Name = "Init",
							TypeId = 0,
						}
					},
					{
						"Cycle",
						new ELSAVIATargetTaskSection
						{
							Name = "Cycle",
							TypeId = 1,
						}
					},
					{
						"Events",
						new ELSAVIATargetTaskSection
						{
							Name = "Events",
							TypeId = 2,
						}
					},
					{
						"Functions",
						new ELSAVIATargetTaskSection
						{
							Name = "Functions",
							TypeId = 3,
						}
					}
				}
			});
		}

		/// <summary>
		/// estraiamo i dati delle task caricandoli da un documento xml
		/// </summary>
		/// <param name="doc"></param>
		public void FromXml(XmlDocument doc)
		{
			// A null document leaves the collection as it was; any other document clears it first,
			// even if it holds no Task elements.
			if (doc == null)
				return;
			this.Clear();
			XmlNodeList tasks = doc.GetElementsByTagName("Task");
			if (tasks == null)
				return;
			if (tasks.Count <= 0)
				return;
			// scorriamo i nodi delle task
			foreach (XmlNode taskNode in tasks)
			{
				ELSAVIATargetTask task = new ELSAVIATargetTask();
				foreach (XmlAttribute attribute in taskNode.Attributes)
				{
					if (attribute.Name == "Name")
						task.Name = attribute.Value;
					else if (attribute.Name == "TypeId")
					{
						// A non-numeric TypeId throws out of this method, leaving only the tasks
						// read before it in the collection.
						task.TypeId = Convert.ToInt32(attribute.Value);
					}
					else if (attribute.Name == "FileName")
						task.FileName = attribute.Value;
				}
				if (!task.IsValid)
				{
					task = null;
					continue;
				}
				foreach (XmlNode sectionNode in taskNode.ChildNodes)
				{
					if (sectionNode.Name != "Section")
						continue;
					ELSAVIATargetTaskSection section = new ELSAVIATargetTaskSection();
					foreach (XmlAttribute attribute in sectionNode.Attributes)
					{
						if (attribute.Name == "Name")
							section.Name = attribute.Value;
						else if (attribute.Name == "TypeId")
						{
							section.TypeId = Convert.ToInt32(attribute.Value);
						}
					}
					// Sections without a Name are skipped; a kept section's code is the text of
					// its first child node, which is the Code element that ToXml writes.
					if (!section.IsValid)
					{
						section = null;
						continue;
					}
					section.Parent = task;
					task.Sections.Add(section.Name, section);
					if (sectionNode.FirstChild != null)
						section.Code = sectionNode.FirstChild.InnerText;
				}
				// A later Task with the same name replaces the earlier one.
				if (!this.ContainsKey(task.Name))
					this.Add(task.Name, task);
				else
					this[task.Name] = task;
			}
		}

		/// <summary>
		/// scriviamo i dati della task su file xml
		/// </summary>
		public void ToXml(PxXmlOutput output)
		{
			// Each Within opens a nesting level that a matching EndWithin closes: each Section
			// chain closes its own, then there is one EndWithin per Task and one for Tasks.
			output.Node("Tasks").Within();
			foreach (ELSAVIATargetTask task in this.Values)
			{
				output.Node("Task").Attribute("Name", task.Name).Attribute("TypeId", task.TypeId.ToString()).Attribute("FileName", task.FileName.ToString()).Within();
				if (task.Sections.Count > 0)
				{
					foreach (ELSAVIATaskSection section in task.Sections.Values)
					{
						output.Node("Section").Attribute("Name", section.Name).Attribute("TypeId", section.TypeId.ToString()).Within().Node("Code").InnerText(section.Code, true).EndWithin();
					}
				}
				output.EndWithin();
			}
			output.EndWithin();
		}
		#endregion
	}

	public class ELSAVIATargetTaskSection : ELSAVIATaskSection
	{
		/// <summary>
		/// Each section gets its own empty list; ProgramObjects has no setter, so callers edit this
		/// list in place.
		/// </summary>
		protected TaskPrograms _programObjects = new TaskPrograms();
		#region constructors
		public ELSAVIATargetTaskSection()
		{
		}
		#endregion

		#region properties

		/// <summary>
		/// verifichiamo se la sezione corrente di task e' valida
		/// </summary>
		public bool IsValid
		{
			get
			{
				if (string.IsNullOrEmpty(this.Name))
					return false;
				return true;
			}
		}
		public TaskPrograms ProgramObjects
		{
			get
			{
				return _programObjects;
			}
		}
		#endregion


	}
}
