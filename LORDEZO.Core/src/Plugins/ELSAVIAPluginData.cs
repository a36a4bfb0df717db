using NgProg.Core;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace LORDEZO.Core.Plugins
{
	/// <summary>
	/// PluginData class.
	/// </summary>
	public class PluginData
	{
		private System.Reflection.Assembly _assembly;

		private string _name = string.Empty;
		private string _assemblyFolder = string.Empty;
		private string _assemblyName = string.Empty;
		private string _author = string.Empty;
		private string _url = string.Empty;
		private string _description = string.Empty;
		private string _copyright = string.Empty;
		private string _menuId = string.Empty;
		private string _parentMenuItem = string.Empty;
		private string _menuItem = string.Empty;
		private string _insertBefore = string.Empty;
		private string _insertAfter = string.Empty;
		private PluginObjectDataCollection _objects = new PluginObjectDataCollection();
		/// <summary>
		/// PluginData class.
		/// </summary>
		public PluginData()
		{
			// The collection must know its owner before any Add, because Add copies this reference
			// into each object's PluginData.
			Objects.PluginData = this;
		}
		/// <summary>
		/// Ottiene o imposta il nome.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		/// <summary>
		/// Ottiene o imposta il percorso della cartella dell'assembly.
		/// </summary>
		public string AssemblyFolder
		{
			get { return _assemblyFolder; }
			set { _assemblyFolder = value; }
		}
		/// <summary>
		/// Ottiene o imposta il nome dell'assembly.
		/// </summary>
		public string AssemblyName
		{
			get { return _assemblyName; }
			set { _assemblyName = value; }
		}
		/// <summary>
		/// Ottiene o imposta il nome dell'autore.
		/// </summary>
		public string Author
		{
			get { return _author; }
			set { _author = value; }
		}
		/// <summary>
		/// Ottiene o imposta l'url.
		/// </summary>
		public string Url
		{
			get { return _url; }
			set { _url = value; }
		}
		/// <summary>
		/// Ottiene o imposta la descrizione.
		/// </summary>
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}
		/// <summary>
		/// Ottiene o imposta il copyright.
		/// </summary>
		public string Copyright
		{
			get { return _copyright; }
			set { _copyright = value; }
		}
		/// <summary>
		/// Ottiene o imposta l'id del menù padre.
		/// </summary>
		public string MenuId
		{
			get { return _menuId; }
			set { _menuId = value; }
		}
		/// <summary>
		/// Ottiene o imposta la voce di menù padre.
		/// </summary>
		public string ParentMenuItem
		{
			get { return _parentMenuItem; }
			set { _parentMenuItem = value; }
		}
		/// <summary>
		/// Ottiene o imposta la voce di menù del plugin.
		/// </summary>
		public string MenuItem
		{
			get { return _menuItem; }
			set { _menuItem = value; }
		}
		/// <summary>
		/// Ottiene o imposta una voce di menù padre a cui inserire prima questo comando.
		/// </summary>
		public string InsertBefore
		{
			get { return _insertBefore; }
			set { _insertBefore = value; }
		}
		/// <summary>
		/// Ottiene o imposta una voce di menù padre a cui inserire dopo questo comando.
		/// </summary>
		public string InsertAfter
		{
			get { return _insertAfter; }
			set { _insertAfter = value; }
		}
		/// <summary>
		/// Ottiene o imposta l'assembly relativo al plugin.
		/// </summary>
		public System.Reflection.Assembly Assembly
		{
			get { return _assembly; }
			set { _assembly = value; }
		}
		/// <summary>
		/// Ottiene la lista degli oggetti del plugin.
		/// </summary>
		public PluginObjectDataCollection Objects
		{
			get { return _objects; }
		}
		/// <summary>
		/// Estra i dati di un plugin da un did documento Xml.
		/// </summary>
		/// <param name="doc">Documento</param>
		/// <returns>L'informazione del plugin in oggetto <see cref="PluginData"/>.</returns>
		public static PluginData ParseXml(System.Xml.XmlDocument doc)
		{
			if (doc == null)
				return null;
			// Exactly one AddIn element is required; zero or several make the whole description
			// invalid and the method returns null.
			System.Xml.XmlNodeList nodes = doc.GetElementsByTagName("AddIn");
			if (nodes.Count != 1)
				return null;
			PluginData result = new PluginData();
			// Name is mandatory; a missing or empty Name attribute rejects the add-in.
			System.Xml.XmlAttribute attribute = nodes[0].Attributes["Name"];
			if (attribute == null)
				return null;
			if (string.IsNullOrEmpty(attribute.Value))
				return null;
			result.Name = attribute.Value;
			attribute = nodes[0].Attributes["Author"];
			if (attribute != null)
			{
				if (!string.IsNullOrEmpty(attribute.Value))
					result.Author = attribute.Value;
			}
			attribute = nodes[0].Attributes["Copyright"];
			if (attribute != null)
			{
				if (!string.IsNullOrEmpty(attribute.Value))
					result.Copyright = attribute.Value;
			}
			attribute = nodes[0].Attributes["Url"];
			if (attribute != null)
			{
				if (!string.IsNullOrEmpty(attribute.Value))
					result.Url = attribute.Value;
			}
			attribute = nodes[0].Attributes["Description"];
			if (attribute != null)
			{
				if (!string.IsNullOrEmpty(attribute.Value))
					result.Description = attribute.Value;
			}
			// Only the first child of the single Runtime element is read, so its Assembly
			// attribute must come first.
			nodes = doc.GetElementsByTagName("Runtime");
			if (nodes.Count != 1)
				return null;
			if (nodes[0].ChildNodes.Count == 0)
				return null;
			attribute = nodes[0].ChildNodes[0].Attributes["Assembly"];
			if (attribute == null)
				return null;
			if (string.IsNullOrEmpty(attribute.Value))
				return null;
			result.AssemblyName = attribute.Value;
			// The Menu element is optional, but once present Id, ParentMenuItem and MenuItem are
			// all required, and a missing one rejects the whole add-in.
			nodes = doc.GetElementsByTagName("Menu");
			if (nodes.Count == 1)
			{
				attribute = nodes[0].Attributes["Id"];
				if (attribute == null)
					return null;
				if (string.IsNullOrEmpty(attribute.Value))
					return null;
				result.MenuId = attribute.Value;
				attribute = nodes[0].Attributes["ParentMenuItem"];
				if (attribute == null)
					return null;
				if (string.IsNullOrEmpty(attribute.Value))
					return null;
				result.ParentMenuItem = attribute.Value;
				attribute = nodes[0].Attributes["MenuItem"];
				if (attribute == null)
					return null;
				if (string.IsNullOrEmpty(attribute.Value))
					return null;
				result.MenuItem = attribute.Value;
				attribute = nodes[0].Attributes["InsertBefore"];
				if (attribute != null)
				{
					if (!string.IsNullOrEmpty(attribute.Value))
						result.InsertBefore = attribute.Value;
				}
				attribute = nodes[0].Attributes["InsertAfter"];
				if (attribute != null)
				{
					if (!string.IsNullOrEmpty(attribute.Value))
						result.InsertAfter = attribute.Value;
				}
			}
			// Object elements are searched across the whole document, not only inside AddIn;
			// invalid ones are silently skipped.
			nodes = doc.GetElementsByTagName("Object");
			foreach (object node in nodes)
			{
				PluginObjectData pod = PluginObjectData.ParseXmlNode(node as XmlNode);
				if (pod != null)
					result.Objects.Add(pod);
			}
			return result;
		}
		/// <summary>
		/// Carica un <see cref="PluginData"/> da un assembly.
		/// </summary>
		/// <param name="asm">Assembly.</param>
		/// <returns>Il plugin <see cref="PluginData"/>.</returns>
		public static PluginData LoadFromAssembly(System.Reflection.Assembly asm)
		{
			if (asm == null)
				return null;
			// Only the first library attribute is used, and an assembly without one yields null.
			object[] attribs = asm.GetCustomAttributes(typeof(ELSAVIAPluginLibraryAttribute), true);
			ELSAVIAPluginLibraryAttribute plugData = null;
			foreach (object ob in attribs)
			{
				plugData = ob as ELSAVIAPluginLibraryAttribute;
				if (plugData != null)
					break;
			}
			if (plugData == null)
				return null;
			PluginData result = new PluginData();
			result.Assembly = asm;
			result.Name = plugData.Name;
			result.Author = plugData.Author;
			result.Url = plugData.Url;
			result.Description = plugData.Description;
			// GetTypes throws if any type in the assembly cannot be loaded, and nothing here
			// catches that.
			foreach (Type type in asm.GetTypes())
			{
				attribs = type.GetCustomAttributes(typeof(ELSAVIAPluginObjectAttribute), true);
				ELSAVIAPluginObjectAttribute objData = null;
				foreach (object ob in attribs)
				{
					objData = ob as ELSAVIAPluginObjectAttribute;
					if (objData != null)
						break;
				}
				// Each object's Class is the full type name, which is what Assembly.CreateInstance
				// expects later.
				if (objData != null)
				{
					PluginObjectData pod = new PluginObjectData();
					pod.Class = type.FullName;
					pod.Description = objData.Description;
					pod.FileExtension = objData.FileExtension;
					pod.Id = objData.Id;
					pod.MenuItem = objData.MenuItem;
					result.Objects.Add(pod);
				}
			}
			return result;
		}
		/// <summary>
		/// Restituisce la descrizione dei plugin.
		/// </summary>
		/// <returns>La descrizione.</returns>
		public string GetDescription()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("Name\n\t{0}\n\n", Name);
			sb.AppendFormat("Assembly Name\n\t{0}\n\n", AssemblyName);
			sb.AppendFormat("Author\n\t{0} - {1}\n\n", Author, Copyright);
			sb.AppendFormat("URL\n\t{0}\n\n", Url);
			sb.AppendFormat("Description\n\t{0}\n\n", Description);
			sb.Append("Objects\n");
			foreach (PluginObjectData obj in Objects)
			{
				sb.AppendFormat("\tClass : {0}\n", obj.Class);
				sb.AppendFormat("\tFile ext : {0}\n", obj.FileExtension);
				sb.AppendFormat("\tDescription : {0}\n\n", obj.Description);
			}
			return sb.ToString();
		}
	}
	/// <summary>
	/// Collezione di <see cref="PluginData"/>.
	/// </summary>
	public class PluginDataCollection : System.Collections.Generic.List<PluginData>
	{
		/// <summary>
		/// Carica la lista dei plugin dalla cartella passata.
		/// </summary>
		/// <param name="folder"></param>
		public void LoadPlugins(string folder)
		{
			// Only the top level of the folder is searched; a missing folder throws out of this
			// method, since it is outside the try.
			string[] files = System.IO.Directory.GetFiles(folder, "*.addin");
			foreach (string file in files)
			{
				try
				{
					System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
					doc.Load(file);
					System.Xml.XmlNodeList nodes = doc.GetElementsByTagName("AddIn");
					if (nodes.Count != 1)
						continue;
					PluginData pluginData = PluginData.ParseXml(doc);
					if (pluginData == null)
						continue;
					// The folder is stored as given, and PluginsManager.Load later resolves
					// AssemblyName against it.
					pluginData.AssemblyFolder = folder;
					this.Add(pluginData);
				}
				catch (Exception ex)
				{
					// A broken file is logged and skipped, so one bad description never stops the
					// others from loading.
					LORDEZO.Core.Services.ELSAVIAServiceManager.LoggingService.Error(ex.Message);
				}
			}
		}
	}
}
