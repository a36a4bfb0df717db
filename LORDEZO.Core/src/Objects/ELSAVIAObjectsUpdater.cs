using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Objects;

namespace LORDEZO.Core.Objects
{
	/// <summary>
	/// Static class to manage updating of project object versions.
	/// </summary>
	public static class ELSAVIAProjectObjectUpdater
	{
		/// <summary>
		/// Gets or sets del IVTBLongOperationProvider.
		/// </summary>
		public static IVTBLongOperationProvider Provider { get; set; }
		/// <summary>
		/// Gets wheter project should be reopened (Updated Version).
		/// </summary>
		public static bool ReopenProject { get; private set; }
		/// <summary>
		/// Allineate version of project object.
		/// </summary>
		/// <param name="project">The project must be allineated.</param>
		/// <param name="objectsData">List of objects to updated.</param>
		public static void Execute(ELSAVIAProjectManager project, UpdaterObjectDatasCollection objectsData)
		{
			// Provider is used without a null check, so it must be set before calling this.
			if (objectsData == null)
				return;
			LongOperationProviderArguments lopa = new LongOperationProviderArguments();
			lopa.Id = LongOperationArgumentType.Setup;
			lopa.MaximumStep = objectsData.Count;
			Provider.ReportProgress(0, lopa);
			for (int i = 0; i < objectsData.Count; i++)
			{
				UpdaterObjectData uod = objectsData[i];
				lopa.Id = LongOperationArgumentType.StepData;
				// Steps count from 1 to the total, so the last step equals MaximumStep.
				lopa.Step = i + 1;
				lopa.MaximumStep = objectsData.Count;
				lopa.Message = uod.ObjectType;
				Provider.ReportProgress(0, lopa);

				try
				{
					// Only the first object of each type is copied, since later names of the same
					// type are merged into Names.
					string srcFile = Path.Combine(uod.SystemObject.FolderName, uod.SystemObject.FileName);
					string dstFile = Path.Combine(Path.GetDirectoryName(project.ProjectFile), uod.ProjectObject.FileName);
					File.Copy(srcFile, dstFile, true);
					// Any single successful copy asks for a reopen, even if others failed; the
					// flag is never cleared here.
					ReopenProject = true;
				}
				catch (Exception ex)
				{
					// A failed copy is reported and the loop continues with the next object.
					lopa.Id = LongOperationArgumentType.Error;
					lopa.Message = ex.Message;
					Provider.ReportProgress(0, lopa);
				}
				// Each step waits one second, so 5 objects take at least 5 seconds.
				Thread.Sleep(1000);
			}
		}
		/// <summary>
		/// Returns a list too updated data of project objects (<see cref="UpdaterObjectDatasCollection"/>).
		/// </summary>
		/// <param name="project">Project to analyze.</param>
		/// <param name="allObjects">Indicates if selects all objects otherwise objects with same name/extension.</param>
		/// <returns>Returns a list of <see cref="UpdaterObjectDatasCollection"/>.</returns>
		public static UpdaterObjectDatasCollection GetObjectsToUpdate(ELSAVIAProjectManager project, bool allObjects)
		{
			UpdaterObjectDatasCollection toUpdate = new UpdaterObjectDatasCollection();
			if (project == null)
				return toUpdate;
			foreach (ELSAVIAObject prjObj in project.ProjectObjects)
			{
				ELSAVIAObject sysObj = ELSAVIAObjectsService.Instance.FindObject(prjObj.ObjectType, prjObj.FileName);
				if (sysObj != null)
				{
					// Without allObjects, an object is picked only when the file names match
					// without case and the version strings differ in any way.
					if (allObjects || (string.Compare(sysObj.FileName, prjObj.FileName, true) == 0 && sysObj.Version != prjObj.Version))
					{
						// Objects are grouped by type: the first one becomes the entry and later
						// ones only add their names.
						UpdaterObjectData uod = toUpdate.GetFromObjectType(prjObj.ObjectType);
						if (uod != null)
						{
							uod.Names.Add(prjObj.Name);
						}
						else
						{
							toUpdate.Add(new UpdaterObjectData(sysObj, prjObj));
						}
					}
				}
			}
			return toUpdate;
		}
	}
	/// <summary>
	/// Class to contains data of editor project object updating.
	/// </summary>
	public class UpdaterObjectData
	{
		/// <summary>
		/// UpdaterObjectData class.
		/// </summary>
		/// <param name="sysObject">System object (source).</param>
		/// <param name="prjObject">Project object (destination).</param>
		public UpdaterObjectData(ELSAVIAObject sysObject, ELSAVIAObject prjObject)
		{
			this.SystemObject = sysObject;
			this.ProjectObject = prjObject;
			this.Names = new List<string>();
		}
		/// <summary>
		/// System object (source).
		/// </summary>
		public ELSAVIAObject SystemObject { get; private set; }
		/// <summary>
		/// Project object (destination).
		/// </summary>
		public ELSAVIAObject ProjectObject { get; private set; }
		/// <summary>
		/// Object name.
		/// </summary>
		public string Name
		{
			get
			{
				string name = "";
				if (this.ProjectObject != null)
				{
					// With Names holding "B" and "C" and project object "A", this gives "A,B,C".
					name += this.ProjectObject.Name;
					if (this.Names.Count > 0)
					{
						foreach (string s in this.Names)
							name += "," + s;
					}
				}
				return name;
			}
		}
		/// <summary>
		/// Gets the list of object names.
		/// </summary>
		public List<string> Names { get; private set; }
		/// <summary>
		/// Gets object type.
		/// </summary>
		public string ObjectType
		{
			get
			{
				if (this.ProjectObject != null)
					return this.ProjectObject.ObjectType;
				return "";
			}
		}
		/// <summary>
		/// Gets version of System object (source).
		/// </summary>
		public string SystemObjectVersion
		{
			get
			{
				if (this.SystemObject == null)
					return "";
				return this.SystemObject.Version;
			}
		}
		/// <summary>
		/// Gets version of Project object (destination).
		/// </summary>
		public string ProjectObjectVersion
		{
			get
			{
				if (this.ProjectObject == null)
					return "";
				return this.ProjectObject.Version;
			}
		}
	}
	/// <summary>
	/// Class containing a list of objects update data.
	/// </summary>
	public class UpdaterObjectDatasCollection : System.Collections.Generic.List<UpdaterObjectData>
	{
		/// <summary>
		/// Gets the object update data with a specific object type.
		/// </summary>
		/// <param name="objType"></param>
		/// <returns><see cref="UpdaterObjectData"/>.</returns>
		public UpdaterObjectData GetFromObjectType(string objType)
		{
			// An empty list returns null at once.
			if (this.Count <= 0)
				return null;
			foreach (UpdaterObjectData uod in this)
			{
				if (uod.ObjectType == objType)
					return uod;
			}
			return null;
		}
	}
}
