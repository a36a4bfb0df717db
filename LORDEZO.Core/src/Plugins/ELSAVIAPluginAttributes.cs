using System;

namespace LORDEZO.Core.Plugins
{
	/// <summary>
	/// ELSAVIAPluginLibraryAttribute descrive una libreria ai-in.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
	public class ELSAVIAPluginLibraryAttribute : Attribute
	{
		/// <summary>
		/// ELSAVIAPluginLibraryAttribute descrive una libreria ai-in.
		/// </summary>
		/// <param name="version">Versione</param>
		/// <param name="name">Nome</param>
		/// <param name="author">Autore</param>
		/// <param name="url">URL</param>
		/// <param name="description">Descrizione</param>
		public ELSAVIAPluginLibraryAttribute(string version, string name, string author, string url, string description)
		{
			// The constructor stores the values exactly as passed, so a null or empty argument
			// stays that way and LoadFromAssembly copies it as it is.
			Version = version;
			Name = name;
			Author = author;
			Url = url;
			// Only the first ELSAVIAPluginLibraryAttribute found on an assembly is read, even though
			// AllowMultiple lets several be declared.
			Description = description;
		}
		/// <summary>
		/// Restituisce la versione.
		/// </summary>
		public string Version { get; private set; }
		/// <summary>
		/// Restituisce il nome del plugin.
		/// </summary>
		public string Name { get; private set; }
		/// <summary>
		/// Restituisce l'autore.
		/// </summary>
		public string Author { get; private set; }
		/// <summary>
		/// Restituisce l'url.
		/// </summary>
		public string Url { get; private set; }
		/// <summary>
		/// Restituisce la descrizione.
		/// </summary>
		public string Description { get; private set; }
	}

	/// <summary>
	/// ELSAVIAPluginObjectAttribute descrive un oggetto del plugin ai-in.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
	public class ELSAVIAPluginObjectAttribute : Attribute
	{
		/// <summary>
		/// ELSAVIAPluginObjectAttribute descrive un oggetto del plugin ai-in.
		/// </summary>
		public ELSAVIAPluginObjectAttribute()
		{
		}
		/// <summary>
		/// ELSAVIAPluginObjectAttribute descrive un oggetto del plugin ai-in.
		/// </summary>
		/// <param name="id">Id</param>
		/// <param name="title">Titolo</param>
		/// <param name="fileextension">Estensione file</param>
		/// <param name="menuitem">Voce del menu</param>
		/// <param name="description">Descrizione</param>
		public ELSAVIAPluginObjectAttribute(string id, string title, string fileextension, string menuitem, string description)
		{
			// Only this overload sets values; the parameterless constructor leaves every property
			// null, not empty.
			Id = id;
			Title = title;
			FileExtension = fileextension;
			MenuItem = menuitem;
			// MenuItem becomes the text of the menu entry; GeneratePluginsMenus skips objects
			// whose MenuItem or Id is null or empty.
			Description = description;
		}
		/// <summary>
		/// Restituisce l'id.
		/// </summary>
		public string Id { get; private set; }
		/// <summary>
		/// Restituisce il titolo.
		/// </summary>
		public string Title { get; private set; }
		/// <summary>
		/// Restituisce l'estensione dei file gestiti.
		/// </summary>
		public string FileExtension { get; private set; }
		/// <summary>
		/// Restituisce la voce di menù (se vuota, non viene visualizzato il comando del plugin nel menù).
		/// </summary>
		public string MenuItem { get; private set; }
		/// <summary>
		/// Restituisce la descrizione.
		/// </summary>
		public string Description { get; private set; }
	}
}
