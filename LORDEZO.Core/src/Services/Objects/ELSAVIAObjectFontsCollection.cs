/*
 * Loads every .pxf font file under a folder, subfolders included, into a dictionary keyed by font
 * name.
 */
using System.Collections.Generic;
using System.IO;

namespace LORDEZO.Core.Services.Objects
{
    public class ELSAVIAObjectFontsCollection : Dictionary<string, ELSAVIAObjectFont>
    {
        public void LoadFonts(string path)
        {
            // A missing folder is reported to both the log and the settings output, and the
            // collection is left unchanged.
            if (!Directory.Exists(path))
            {
                string line = "Percorso '" + path + "' non presente";
                ELSAVIAServiceManager.LoggingService.Error(line);
                ELSAVIAServiceManager.SettingsService.Output.PrintLine(line);
                return;
            }

            string[] files = Directory.GetFiles(path, "*.pxf", SearchOption.AllDirectories);
            foreach (string file in files)
            {
                ELSAVIAObjectFont mFnt = ELSAVIAObjectFont.LoadFile(file);
                if (mFnt != null)
                {
                    // Files whose names match without extension replace each other, so the last
                    // one returned by GetFiles wins. Files that fail to load are skipped.
                    if (!this.ContainsKey(mFnt.Name))
                    {
                        this.Add(mFnt.Name, mFnt);
                    }
                    else
                    {
                        this[mFnt.Name] = mFnt;
                    }
                }
            }
        }
    }
}
