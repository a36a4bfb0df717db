using System.IO;

namespace Velrazo.Help.Data.Html
{
    /// <summary>
    /// HTML help kept in a folder: finds the page of a help document.
    /// </summary>
    public class PxHtmlHelpManager
    {
        public string HelpFolder { get; private set; }

        /// <summary>
        /// Uses the pages in helpFolder; with createFolder a missing folder is created.
        /// </summary>
        public void Initialize(string helpFolder, bool createFolder)
        {
            HelpFolder = helpFolder;
            if (createFolder && !Directory.Exists(helpFolder))
                Directory.CreateDirectory(helpFolder);
        }

        /// <summary>
        /// Full path of a document of the help; a name without extension is an ".html" page.
        /// </summary>
        public string GetDocumentPath(string document)
        {
            if (!Path.HasExtension(document))
                document += ".html";
            return Path.Combine(HelpFolder, document);
        }
    }
}
