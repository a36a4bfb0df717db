using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Velrazo.Core.Data.Compression
{
    /// <summary>
    /// Zip archives of the files of one folder.
    /// </summary>
    public static class PxZipArchive
    {
        /// <summary>
        /// Writes to zipFile the files at the top of sourceFolder that match one of the masks of
        /// pattern ("a.*|*.xml"), leaving out the extensions in excludeExtensions (".dll|.cs").
        /// Entries are stored by file name.
        /// </summary>
        public static bool CreateArchive(string sourceFolder, string zipFile, string pattern, string excludeExtensions)
        {
            List<string> files = new List<string>();
            foreach (string mask in pattern.Split('|'))
            {
                foreach (string file in Directory.GetFiles(sourceFolder, mask))
                {
                    if (!files.Contains(file) && !IsExcluded(file, excludeExtensions))
                        files.Add(file);
                }
            }

            using (ZipArchive zip = ZipFile.Open(zipFile, ZipArchiveMode.Create))
            {
                foreach (string file in files)
                    zip.CreateEntryFromFile(file, Path.GetFileName(file), CompressionLevel.Optimal);
            }
            return true;
        }

        /// <summary>
        /// Extracts every entry of zipFile into destinationFolder, replacing files already there.
        /// False when zipFile is missing.
        /// </summary>
        public static bool ExtractFromArchive(string zipFile, string destinationFolder)
        {
            if (!File.Exists(zipFile))
                return false;
            using (ZipArchive zip = ZipFile.OpenRead(zipFile))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string path = Path.Combine(destinationFolder, entry.FullName);
                    if (string.IsNullOrEmpty(entry.Name))
                    {
                        Directory.CreateDirectory(path);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    entry.ExtractToFile(path, true);
                }
            }
            return true;
        }

        private static bool IsExcluded(string file, string excludeExtensions)
        {
            if (string.IsNullOrEmpty(excludeExtensions))
                return false;
            string extension = Path.GetExtension(file);
            foreach (string excluded in excludeExtensions.Split('|'))
            {
                if (string.Compare(extension, excluded, StringComparison.OrdinalIgnoreCase) == 0)
                    return true;
            }
            return false;
        }
    }
}
