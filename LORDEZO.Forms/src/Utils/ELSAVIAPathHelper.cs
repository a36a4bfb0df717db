using System;
using System.IO;

namespace LORDEZO.Core.Utils
{
    /// <summary>
    /// Conversione dei percorsi tra assoluti e relativi a una cartella (ad esempio quella del
    /// progetto).
    /// </summary>
    public static class ELSAVIAPathHelper
    {
        /// <summary>
        /// Returns path relative to the folder basePath; a path on another root stays absolute.
        /// </summary>
        public static string GetRelativePath(string basePath, string path)
        {
            if (string.IsNullOrEmpty(basePath) || string.IsNullOrEmpty(path))
                return path;
            string dir = Path.GetFullPath(basePath);
            if (!dir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                dir += Path.DirectorySeparatorChar;
            Uri rel = new Uri(dir).MakeRelativeUri(new Uri(Path.GetFullPath(path)));
            if (rel.IsAbsoluteUri)
                return path;
            return Uri.UnescapeDataString(rel.ToString()).Replace('/', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Returns path made absolute from the folder basePath; a rooted path is returned as it is.
        /// </summary>
        public static string GetAbsolutePath(string basePath, string path)
        {
            if (string.IsNullOrEmpty(path) || Path.IsPathRooted(path) || string.IsNullOrEmpty(basePath))
                return path;
            return Path.GetFullPath(Path.Combine(basePath, path));
        }
    }
}
