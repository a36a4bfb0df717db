/*
 * Zips the folder that holds the project file into a destination folder, and creates that folder
 * if needed. The archive is named after the project file. With multiple backups a local timestamp
 * is appended, so each run makes a new file; otherwise the single archive is deleted and written
 * again.
 */
using System;
using System.IO;

namespace LORDEZO.Core.Project
{
    public class ELSAVIAProjectBackup
    {
        public ELSAVIAProjectBackup()
        {
        }

        public static void Backup(ELSAVIAProjectManager prj, string destFolder, string pattern, string excludeExtensions, bool multipleBackup)
        {
            string path = Path.GetDirectoryName(prj.ProjectFile);
            string nm = Path.GetFileNameWithoutExtension(prj.ProjectFile);

            if (!Directory.Exists(destFolder))
            {
                Directory.CreateDirectory(destFolder);
            }

            DateTime d = DateTime.Now;
            // The parts are joined without padding, so 14:05:09 becomes 1459.
            string dt = d.Year.ToString() + d.Month.ToString() + d.Day.ToString() + "_" + d.Hour.ToString() + d.Minute.ToString() + d.Second.ToString();
            string backPath = destFolder + Path.DirectorySeparatorChar + nm;
            if (multipleBackup)
                backPath += dt;
            backPath += ".zip";

            if (!multipleBackup)
                if (File.Exists(backPath))
                    File.Delete(backPath);

            Velrazo.Core.Data.Compression.PxZipArchive.CreateArchive(path, backPath, pattern, excludeExtensions);
        }
    }
}
