using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Velrazo.Framework.Forms
{
    /// <summary>
    /// List of the most recently used files shown in a menu, newest first, kept in the
    /// registry under a key of the current user (values "File1", "File2" ...).
    /// </summary>
    public abstract class PxMruStripMenu
    {
        public delegate void ClickedHandler(int number, string filename);

        protected readonly List<string> _files = new List<string>();
        protected readonly ClickedHandler _clickedHandler;
        protected readonly int _maxEntries;

        protected PxMruStripMenu(ClickedHandler clickedHandler, int maxEntries)
        {
            _clickedHandler = clickedHandler;
            _maxEntries = maxEntries;
        }

        /// <summary>
        /// Puts the file at the top of the list.
        /// </summary>
        public void AddFile(string filename)
        {
            RemoveName(filename);
            _files.Insert(0, filename);
            while (_files.Count > _maxEntries)
                _files.RemoveAt(_files.Count - 1);
            UpdateMenu();
        }

        public void RemoveFile(string filename)
        {
            RemoveName(filename);
            UpdateMenu();
        }

        public void LoadFromRegistry(string keyName)
        {
            _files.Clear();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName))
            {
                if (key != null)
                {
                    for (int i = 1; i <= _maxEntries; i++)
                    {
                        string filename = key.GetValue("File" + i) as string;
                        if (!string.IsNullOrEmpty(filename))
                            _files.Add(filename);
                    }
                }
            }
            UpdateMenu();
        }

        public void SaveToRegistry(string keyName)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyName))
            {
                for (int i = 1; i <= _maxEntries; i++)
                {
                    if (i <= _files.Count)
                        key.SetValue("File" + i, _files[i - 1]);
                    else
                        key.DeleteValue("File" + i, false);
                }
            }
        }

        /// <summary>
        /// Shows the list in the menu.
        /// </summary>
        protected abstract void UpdateMenu();

        /// <summary>
        /// A menu entry: "&amp;1 name.ext   (folder)", which calls the ClickedHandler.
        /// </summary>
        protected ToolStripMenuItem CreateItem(int index)
        {
            string filename = _files[index];
            ToolStripMenuItem item = new ToolStripMenuItem("&" + (index + 1) + " " + Path.GetFileName(filename) + "   (" + Path.GetDirectoryName(filename) + ")");
            item.ToolTipText = filename;
            item.Click += delegate { _clickedHandler?.Invoke(index + 1, filename); };
            return item;
        }

        private void RemoveName(string filename)
        {
            _files.RemoveAll(f => string.Compare(f, filename, true) == 0);
        }
    }
}
