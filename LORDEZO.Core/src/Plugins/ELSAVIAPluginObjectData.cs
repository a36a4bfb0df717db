using System;
using System.Collections.Generic;
using System.Xml;

namespace LORDEZO.Core.Plugins
{
	/// <summary>
	/// PluginObjectData class.
	/// </summary>
	public class PluginObjectData
	{
		private PluginData _pluginData;
		private string _id = string.Empty;
		private string _description = string.Empty;
		private string _menuItem = string.Empty;
		private string _class = string.Empty;
		private string _fileExtension = string.Empty;
		private bool _externalFile = false;
		/// <summary>
		/// Ottiene o imposta il plugins proprietario.
		/// </summary>
		public PluginData PluginData
		{
			get { return _pluginData; }
			set { _pluginData = value; }
		}
		/// <summary>
		/// Ottiene o imposta l'id.
		/// </summary>
		public string Id
		{
			get { return _id; }
			set { _id = value; }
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
		/// Ottiene o imposta la voce di menù relativa al comando o vuoto se non viene visualizzato.
		/// </summary>
		public string MenuItem
		{
			get { return _menuItem; }
			set { _menuItem = value; }
		}
		/// <summary>
		/// Ottiene o imposta la classe dell'oggetto.
		/// </summary>
		public string Class
		{
			get { return _class; }
			set { _class = value; }
		}
		/// <summary>
		/// Ottiene o imposta l'estensione del file gestito.
		/// </summary>
		public string FileExtension
		{
			get { return _fileExtension; }
			set { _fileExtension = value; }
		}
		/// <summary>
		/// Indica se l'oggetto del plugin gestisce file esterni.
		/// </summary>
		public bool ExternalFile
		{
			get { return _externalFile; }
			set { _externalFile = value; }
		}
		/// <summary>
		/// Estra un <see cref="PluginObjectData"/> da un documento Xml.
		/// </summary>
		/// <param name="node">Nodo rappresentante il PluginObjectData.</param>
		/// <returns>Il <see cref="PluginObjectData"/>.</returns>
		public static PluginObjectData ParseXmlNode(XmlNode node)
		{
			if (node == null)
				return null;
			PluginObjectData result = new PluginObjectData();
			// Id and Class are required; a node missing either is rejected with null.
			System.Xml.XmlAttribute attributeValue = node.Attributes["Id"];
			if (attributeValue == null)
				return null;
			if (string.IsNullOrEmpty(attributeValue.Value))
				return null;
			result.Id = attributeValue.Value;
			attributeValue = node.Attributes["Class"];
			if (attributeValue == null)
				return null;
			if (string.IsNullOrEmpty(attributeValue.Value))
				return null;
			result.Class = attributeValue.Value;
			attributeValue = node.Attributes["MenuItem"];
			if (attributeValue != null)
			{
				if (!string.IsNullOrEmpty(attributeValue.Value))
					result.MenuItem = attributeValue.Value;
			}
			attributeValue = node.Attributes["Description"];
			if (attributeValue != null)
			{
				if (!string.IsNullOrEmpty(attributeValue.Value))
					result.Description = attributeValue.Value;
			}
			attributeValue = node.Attributes["FileExtension"];
			if (attributeValue != null)
			{
				if (!string.IsNullOrEmpty(attributeValue.Value))
					result.FileExtension = attributeValue.Value;
			}
			// Convert.ToBoolean accepts only "True" or "False" in any case; any other text throws
			// and leaves the flag false.
			attributeValue = node.Attributes["ExternalFile"];
			if (attributeValue != null)
			{
				if (!string.IsNullOrEmpty(attributeValue.Value))
				{
					try
					{
						result.ExternalFile = Convert.ToBoolean(attributeValue.Value);
					}
					catch
					{
						result.ExternalFile = false;
					}
				}
			}
			return result;
		}
	}
	/// <summary>
	/// Collection of <see cref="PluginObjectData"/>.
	/// </summary>
	public class PluginObjectDataCollection : System.Collections.Generic.List<PluginObjectData>
	{
		private PluginData _pluginData;
		/// <summary>
		/// Ottiene o imposta il plugin proprietario.
		/// </summary>
		public PluginData PluginData
		{
			get { return _pluginData; }
			set { _pluginData = value; }
		}
		/// <summary>
		/// Aggiunge un elemento alla collezione.
		/// </summary>
		/// <param name="pod"><see cref="PluginObjectData"/> da aggiungere.</param>
		public void Add(PluginObjectData pod)
		{
			if (pod == null)
				return;
			// Every added object is tied to the collection's owner, replacing whatever owner it
			// had before; null items are ignored.
			pod.PluginData = this.PluginData;
			base.Add(pod);
		}
	}
}
