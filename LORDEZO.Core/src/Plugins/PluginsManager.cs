using System;
using System.IO;

namespace LORDEZO.Core.Plugins
{
	/// <summary>
	/// Gestione dei plugin.
	/// </summary>
	public class PluginsManager
	{
		IPluginsManagerLogger _logger;
		PluginDataCollection _plugins = new PluginDataCollection();

		/// <summary>
		/// Ottiene o imposta un logger per il log di errori e informazioni.
		/// </summary>
		public IPluginsManagerLogger Logger
		{
			get { return _logger; }
			set { _logger = value; }
		}
		/// <summary>
		/// Lista dei <see cref="PluginData"/>.
		/// </summary>
		public PluginDataCollection Plugins
		{
			get { return _plugins; }
		}
		/// <summary>
		/// Carica i plugin da una cartella.
		/// </summary>
		/// <param name="folder">Cartella.</param>
		public void Load(string folder)
		{
			_plugins.LoadPlugins(folder);

			// Every plugin in the list is visited again, including those added by earlier calls to
			// Load.
			foreach (PluginData data in Plugins)
			{
				System.IO.DirectoryInfo fi = new System.IO.DirectoryInfo(data.AssemblyFolder);
				string path = fi.FullName + Path.DirectorySeparatorChar + data.AssemblyName;
				try
				{
					// A failed load is logged and Assembly stays null, so CreateObject on that
					// plugin later warns and returns null.
					System.Reflection.Assembly asm = System.Reflection.Assembly.LoadFile(path);
					if (asm != null)
						data.Assembly = asm;
				}
				catch (Exception ex)
				{
					LogError(ex.Message);
					continue;
				}
			}
		}
		/// <summary>
		/// Crea un oggetto per l'id specificato di un plugin specificato.
		/// </summary>
		/// <param name="pluginName">Nome del plugin.</param>
		/// <param name="objectId">Id dell'oggetto.</param>
		/// <returns>L'oggetto creato o NULL se non trovato.</returns>
		public object CreateObject(string pluginName, string objectId)
		{
			// The first plugin with a matching name and object Id wins; the warning names the
			// plugin even when only the object Id was missing.
			foreach (PluginData data in Plugins)
			{
				if (data.Name == pluginName)
				{
					foreach (PluginObjectData obj in data.Objects)
					{
						if (obj.Id == objectId)
						{
							return CreateObject(obj);
						}
					}
				}
			}
			LogWarn("Plugin '" + pluginName + "' non trovato");
			return null;
		}
		/// <summary>
		/// Crea un oggetto per l'id specificato di un plugin specificato.
		/// </summary>
		/// <param name="plugin">Plugin.</param>
		/// <param name="objectId">Id dell'oggetto.</param>
		/// <returns>L'oggetto creato o NULL se non trovato.</returns>
		public object CreateObject(PluginData plugin, string objectId)
		{
			if (plugin == null)
			{
				LogWarn("Definizioni del plugin non valide");
				return null;
			}
			foreach (PluginObjectData obj in plugin.Objects)
			{
				if (obj.Id == objectId)
				{
					return CreateObject(obj);
				}
			}
			LogWarn("Plugin '" + plugin.Name + "' non trovato");
			return null;
		}
		/// <summary>
		/// Crea un oggetto dalla definizione di oggetto di un plugin.
		/// </summary>
		/// <param name="obj"><see cref="PluginObjectData"/>.</param>
		/// <returns>L'oggetto creato o null se non trovato.</returns>
		public object CreateObject(PluginObjectData obj)
		{
			if (obj == null)
			{
				LogWarn("Definizioni dell'oggetto plugin non valide");
				return null;
			}
			if (obj.PluginData == null)
			{
				LogWarn("Definizioni del plugin non valide");
				return null;
			}
			if (obj.PluginData.Assembly == null)
			{
				LogWarn("Assembly '" + obj.PluginData.AssemblyName + "' del plugin '" + obj.PluginData.Name + "' non caricato");
				return null;
			}
			object result = null;
			try
			{
				// CreateInstance returns null when the class is not found; only exceptions are
				// logged, not a null result.
				result = obj.PluginData.Assembly.CreateInstance(obj.Class);
			}
			catch (Exception ex)
			{
				result = null;
				LogError(ex.Message);
			}
			return result;
		}
		/// <summary>
		/// Restituisce un oggetto plugin tramite la sua estensione (exe: *.iec es. VTBOBjPOU.iec, exe: *.edp es. VTBOBjEDP.edp).
		/// </summary>
		/// <param name="ext">Estensione del file.</param>
		/// <returns>Un <see cref="PluginObjectData"/>.</returns>
		public PluginObjectData FindObjectFromExtension(string ext)
		{
			// An exact extension match, compared without case, wins at once; otherwise the last
			// object declared with "*" is the fallback.
			PluginObjectData lastCandidate = null;
			foreach (PluginData data in this._plugins)
			{
				foreach (PluginObjectData obj in data.Objects)
				{
					if (obj.FileExtension == "*")
					{
						lastCandidate = obj;
					}
					if (string.Compare(obj.FileExtension, ext, true) == 0)
						return obj;
				}
			}
			if (lastCandidate != null)
				return lastCandidate;
			return null;
		}
		/// <summary>
		/// Create a Menu Item for each 'PluginData' objects.
		/// </summary>
		/// <param name="menu">The main menu strip.</param>
		/// <param name="item">The actual menu item.</param>
		/// <param name="onClick">Event to attach to each new menu item.</param>
		public void GeneratePluginsMenus(System.Windows.Forms.MenuStrip menu, System.Windows.Forms.ToolStripMenuItem item, EventHandler onClick)
		{
			foreach (PluginData data in this.Plugins)
			{
				// Object entries go under the passed item unless the plugin's own menu entry was
				// created below.
				System.Windows.Forms.ToolStripMenuItem actualItem = item;
				if (!string.IsNullOrEmpty(data.ParentMenuItem))
				{
					// The cast in these loops throws if the menu strip holds any item that is not
					// a ToolStripMenuItem.
					foreach (System.Windows.Forms.ToolStripMenuItem tsmi in menu.Items)
					{
						if (string.Compare(tsmi.Name, data.ParentMenuItem) == 0)
						{
							System.Windows.Forms.ToolStripMenuItem newItem = new System.Windows.Forms.ToolStripMenuItem(data.MenuItem, null, onClick);
							newItem.Name = data.MenuId;
							newItem.Tag = data;
							tsmi.DropDownItems.Add(newItem);
							actualItem = newItem;
							break;
						}
					}
				}
				else if (!string.IsNullOrEmpty(data.InsertBefore))
				{
					foreach (System.Windows.Forms.ToolStripMenuItem tsmi in menu.Items)
					{
						if (tsmi.Name == data.InsertBefore)
						{
							// Insert at the found index puts the new entry before the target;
							// IndexOf+1 below puts it after.
							int pos = menu.Items.IndexOf(tsmi);
							if (!string.IsNullOrEmpty(data.MenuId))
							{
								// Entries at the top level receive no click handler; only their
								// object entries do.
								System.Windows.Forms.ToolStripMenuItem newItem = new System.Windows.Forms.ToolStripMenuItem(data.MenuItem, null);
								newItem.Name = data.MenuId;
								newItem.Tag = data;
								if (pos >= menu.Items.Count)
									menu.Items.Add(newItem);
								else
									menu.Items.Insert(pos, newItem);
								actualItem = newItem;
								break;
							}
						}
					}
				}
				else if (!string.IsNullOrEmpty(data.InsertAfter))
				{
					foreach (System.Windows.Forms.ToolStripMenuItem tsmi in menu.Items)
					{
						if (tsmi.Name == data.InsertAfter)
						{
							int pos = menu.Items.IndexOf(tsmi) + 1;
							if (!string.IsNullOrEmpty(data.MenuId))
							{
								System.Windows.Forms.ToolStripMenuItem newItem = new System.Windows.Forms.ToolStripMenuItem(data.MenuItem, null);
								newItem.Name = data.MenuId;
								newItem.Tag = data;
								if (pos >= menu.Items.Count)
									menu.Items.Add(newItem);
								else
									menu.Items.Insert(pos, newItem);
								actualItem = newItem;
								break;
							}
						}
					}
				}
				else
				{
					// Without any placement attribute the plugin entry is nested under the passed
					// item and has no Name set.
					if (!string.IsNullOrEmpty(data.MenuId))
					{
						System.Windows.Forms.ToolStripMenuItem newItem = new System.Windows.Forms.ToolStripMenuItem(data.MenuItem, null);
						newItem.Tag = data;
						actualItem.DropDownItems.Add(newItem);
						actualItem = newItem;
					}
				}

				foreach (PluginObjectData pod in data.Objects)
				{
					if (!string.IsNullOrEmpty(pod.Id) && !string.IsNullOrEmpty(pod.MenuItem))
					{
						System.Windows.Forms.ToolStripMenuItem newItem = new System.Windows.Forms.ToolStripMenuItem(pod.MenuItem, null, onClick);
						newItem.Tag = pod;
						actualItem.DropDownItems.Add(newItem);
					}
				}
			}
		}

		#region protected members
		/// <summary>
		/// Logga un messaggio di errore fatale.
		/// </summary>
		/// <param name="message">Messaggio.</param>
		protected void LogFatal(string message)
		{
			// All logging is optional: with no Logger, messages are dropped.
			if (Logger == null)
				return;
			Logger.Fatal(message);
		}
		/// <summary>
		/// Logga un messaggio di errore.
		/// </summary>
		/// <param name="message">Messaggio.</param>
		protected void LogError(string message)
		{
			if (Logger == null)
				return;
			Logger.Error(message);
		}
		/// <summary>
		/// Logga un messaggio di warning.
		/// </summary>
		/// <param name="message">Messaggio.</param>
		protected void LogWarn(string message)
		{
			if (Logger == null)
				return;
			Logger.Warn(message);
		}
		/// <summary>
		/// Logga un messaggio di informazione.
		/// </summary>
		/// <param name="message">Messaggio.</param>
		protected void LogInfo(string message)
		{
			if (Logger == null)
				return;
			Logger.Info(message);
		}
		#endregion
	}
}
