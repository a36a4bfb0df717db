using System.Collections.Generic;
using System.IO;

namespace LORDEZO.Core.Services.Snippet
{

	/// <summary>
	/// Element dictionary
	/// </summary>
    public class SnippetDictionary: Dictionary< string, SnippetData >
    {

        /// <summary>
        /// Add a new snippet
        /// </summary>
        /// <param name="pth"></param>
        /// <param name="name"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public SnippetData Add( string pth, string name, string version, string descr )
        {
            // Names are unique keys; a duplicate returns null without touching the disk.
            if ( ContainsKey( name ) )
                return null;
            SnippetData sd = new SnippetData();
            sd.Name = name;
            sd.Version = version;
            sd.Description = descr;
            // For example pth "C:\ws" and name "Motor" give "C:\ws\Motor.snippet"; the name is
            // used unchanged in the file name.
            sd.FileName = pth + Path.DirectorySeparatorChar + name + ".snippet";
            // The file is written before the entry is added, so a failed save leaves the
            // dictionary unchanged.
            sd.Save();

            Add( sd.Name, sd );
            return sd;


        }

        /// <summary>
        /// Remove a snippet from collection and from filesystem
        /// </summary>
        /// <param name="sd"></param>
        /// <returns></returns>
        public bool Delete( SnippetData sd )
        {
            if ( sd == null )
                return false;
            // Lookup is by Name, so an instance whose name changed after loading is not found.
            if ( !ContainsKey( sd.Name ) )
                return false;
            // An entry whose file is already gone is not removed and the call returns false.
            if ( !File.Exists( sd.FileName ) )
                return false;

            try
            {
                // The file is deleted first; the entry is removed only if deletion succeeds.
                File.Delete( sd.FileName );
                Remove( sd.Name );
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Clear and load snippets from path folder
        /// </summary>
        /// <param name="path"></param>
        public void Load( string path )
        {
            Load( path, false );
        }
        /// <summary>
        /// Load (add) if true or clear before loading (add=false): load snippets from path folder
        /// </summary>
        /// <param name="path"></param>
        /// <param name="add"></param>
        public void Load( string path, bool add )
        {
            // With add false, existing entries are cleared even when the folder is missing.
            if ( !add )
                Clear();

            if ( !Directory.Exists( path ) )
                return;

            

            // Each file's Name, not its file name, becomes the key; files that fail to load are
            // skipped silently.
            foreach ( string s in Directory.GetFiles( path, "*.snippet" ) )
            {
                SnippetData sd = SnippetData.Load( s );
                if ( sd != null )
                {
                    // A later file with the same name replaces the earlier entry, and with add
                    // true it also replaces a snippet already held.
                    if ( !ContainsKey( sd.Name ) )
                        base.Add( sd.Name, sd );
                    else
                        this[ sd.Name ] = sd;
                }
            }
        }
    }
}
