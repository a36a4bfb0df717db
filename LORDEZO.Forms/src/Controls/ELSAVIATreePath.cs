using System;
using System.IO;
using System.Windows.Forms;

namespace LORDEZO.Forms.Controls
{
    /// <summary>
    /// Handler della selezione di una cartella nell'albero
    /// </summary>
    public delegate void FolderSelected(object sender, ELSAVIATreeFolderEventArgs e);

    public class ELSAVIATreeFolderEventArgs : EventArgs
    {
        public ELSAVIATreeFolderEventArgs(DirectoryInfo directoryInfo)
        {
            DirectoryInfo = directoryInfo;
        }

        public DirectoryInfo DirectoryInfo { get; private set; }
    }

    /// <summary>
    /// Albero delle cartelle sotto una cartella radice; ogni nodo ha nel Tag la sua DirectoryInfo.
    /// </summary>
    public class ELSAVIATreePath : TreeView
    {
        public event FolderSelected FolderSelected;

        /// <summary>
        /// Rebuilds the tree from rootFolder; a missing folder leaves the tree empty.
        /// </summary>
        public void FillTree(string rootFolder)
        {
            Nodes.Clear();
            if (string.IsNullOrEmpty(rootFolder) || !Directory.Exists(rootFolder))
                return;

            TreeNode root = AddFolder(Nodes, new DirectoryInfo(rootFolder));
            root.Expand();
        }

        private TreeNode AddFolder(TreeNodeCollection nodes, DirectoryInfo dir)
        {
            TreeNode n = nodes.Add(dir.Name);
            n.ImageIndex = 0;
            n.SelectedImageIndex = 1;
            n.Tag = dir;
            foreach (DirectoryInfo sub in dir.GetDirectories())
                AddFolder(n.Nodes, sub);
            return n;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            DirectoryInfo dir = e.Node == null ? null : e.Node.Tag as DirectoryInfo;
            if (dir != null && FolderSelected != null)
                FolderSelected(this, new ELSAVIATreeFolderEventArgs(dir));
        }
    }
}
