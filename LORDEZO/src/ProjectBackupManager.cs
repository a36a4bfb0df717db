/*
 * Copies a project into a _backup folder beside its project file, keeping the file name; a null
 * project is ignored.
 */
using System.IO;
using LORDEZO.Core.Project;

namespace LORDEZO
{
    public class ProjectBackupManager
    {
    
        public ProjectBackupManager()
        {
        }

        public static void BackupProject(ELSAVIAProjectManager prj)
        {
            if (prj == null) return;
            string destPath = Path.Combine(Path.GetDirectoryName(prj.ProjectFile), "_backup");
            // Created on the first backup; later backups reuse the folder and the same file name.
            if (!Directory.Exists(destPath))
            {
                Directory.CreateDirectory(destPath);
            }
            string destFile = Path.Combine(destPath, Path.GetFileName(prj.ProjectFile));
            //salvo la struttura  
            prj.Save(destFile, true);
        }
    }
}
