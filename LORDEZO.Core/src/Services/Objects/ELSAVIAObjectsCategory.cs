/*
 * Groups object definitions loaded from one folder. Each subfolder becomes an ELSAVIAObjectsType
 * stored under the folder's name, and each file directly in the folder is parsed into an
 * ELSAVIAObject. The dictionary type maps category names to categories. Manager is handed to every
 * type before it loads, so set it before LoadDefinitions.
 */
using System.Collections.Generic;
using System.IO;

using Velrazo.Core;
using Velrazo.Core.Xml;

namespace LORDEZO.Core.Services.Objects
{
	public class ELSAVIAObjectsCategoryDictionary : Dictionary<string, ELSAVIAObjectsCategory>
	{
		public ELSAVIAObjectsCategoryDictionary()
		{
		}
	}

	public class ELSAVIAObjectsCategory
	{
		private ELSAVIAObjectsService _manager = null;
		protected ELSAVIAObjectsTypesDictionary _objectsTypes = new ELSAVIAObjectsTypesDictionary();
		protected ELSAVIAObjectsCollection _objects = new ELSAVIAObjectsCollection();

		public ELSAVIAObjectsCategory()
		{
		}

		public string Name
		{
			get;
			set;
		}

		public ELSAVIAObjectsService Manager
		{
			get { return _manager; }
			set { _manager = value; }
		}

		public ELSAVIAObjectsTypesDictionary ObjectsTypes
		{
			get { return _objectsTypes; }
		}

		public ELSAVIAObjectsCollection Objects
		{
			get { return _objects; }
		}

		public void LoadDefinitions(string folder, string name)
		{
			// Both collections are cleared before the folder check, so a missing folder leaves the
			// category empty rather than keeping old entries.
			this.ObjectsTypes.Clear();
			this.Objects.Clear();
			if (!Directory.Exists(folder))
			{
				return;
			}
			string[] folders = Directory.GetDirectories(folder);
			foreach (string subFolder in folders)
			{
				string otName = Path.GetFileName(subFolder);
				ELSAVIAObjectsType ot = new ELSAVIAObjectsType();
				ot.Name = otName;
				ot.Manager = Manager;
				ELSAVIAServiceManager.LoggingService.Info("\tLoad object type folder : " + subFolder);
				ot.LoadDefinitions(subFolder, ot.Name);
				ObjectsTypes.Add(otName, ot);
			}

			// Only files directly in the folder are parsed, and a null result from the parser is
			// skipped.
			string[] files = Directory.GetFiles(folder);
			foreach (string filename in files)
			{
				ELSAVIAObject obj = ELSAVIAObjectDataParser.ParseObjectFile(filename, null);
				if (obj != null)
				{
					Objects.Add(obj);
				}
			}
		}
	}
}
