using System.IO;
using System.Windows.Forms;

namespace LORDEZO.Forms.Controls
{
    /// <summary>
    /// Handler di richiesta dei dati aggiuntivi (sottoelementi) di un file della lista
    /// </summary>
    public delegate void RequestUpdateItemData(object sender, ListViewItem it);

    /// <summary>
    /// Lista dei file di una cartella: una riga per file, col nome senza estensione e la FileInfo
    /// nel Tag; le colonne successive le riempie chi gestisce RequestUpdateItemData.
    /// </summary>
    public class ELSAVIAListViewFiles : ListView
    {
        public event RequestUpdateItemData RequestUpdateItemData;

        public void SetFolder(DirectoryInfo dir, string searchPattern)
        {
            BeginUpdate();
            Items.Clear();
            if (dir != null && dir.Exists)
            {
                foreach (FileInfo fi in dir.GetFiles(searchPattern))
                {
                    ListViewItem it = Items.Add(Path.GetFileNameWithoutExtension(fi.Name));
                    it.ImageIndex = 0;
                    it.Tag = fi;
                    if (RequestUpdateItemData != null)
                        RequestUpdateItemData(this, it);
                }
            }
            EndUpdate();
        }
    }
}
