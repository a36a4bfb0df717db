namespace LORDEZO.Core.Services.Snippet
{
	/// <summary>
	/// Implements the snippet manager.
	/// It collects user code snippets.
	/// This is a singleton pattern.
	/// </summary>
	public sealed class ELSAVIASnippetManager
	{
		#region Private Ctor
		/// <summary>
		/// Private constructor
		/// </summary>
		private ELSAVIASnippetManager()
		{
			Init();
		}
		#endregion
		/// <summary>
		/// Collection items
		/// </summary>
		private SnippetDictionary _items = new SnippetDictionary();



		private void Init()
		{
		}

		#region Public properties
		/// <summary>
		/// Instance
		/// </summary>
		public static ELSAVIASnippetManager Instance
		{
			// The static field is created at type initialization, so every caller shares one
			// instance and one dictionary.
			get { return _instance; }
		}
		#endregion

		/// <summary>
		/// Update the snippets from the specific workspace
		/// </summary>
		/// <param name="path"></param>
		public void Update( string path, bool add )
		{
			// See SnippetDictionary.Load: add false clears the current snippets first.
			Items.Load( path, add );
		}

		/// <summary>
		/// Items
		/// </summary>
		public SnippetDictionary Items
		{
			get { return _items; }
		}

		/// <summary>
		/// Instance of manager
		/// </summary>
		private static ELSAVIASnippetManager _instance = new ELSAVIASnippetManager();

	}
}
