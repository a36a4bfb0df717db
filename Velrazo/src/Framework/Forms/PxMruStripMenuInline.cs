/*
 * Lists the recent files as siblings in the owning drop-down, right after a placeholder item. Each
 * UpdateMenu removes the items it added before and inserts a fresh set, so the menu follows
 * _files.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Velrazo.Framework.Forms
{
    /// <summary>
    /// Recently used files listed inline in the owning menu, in place of the placeholder item,
    /// which shows (disabled) only while the list is empty.
    /// </summary>
    public class PxMruStripMenuInline : PxMruStripMenu
    {
        private readonly ToolStripMenuItem _owningMenu;
        private readonly ToolStripMenuItem _placeholder;
        private readonly List<ToolStripMenuItem> _items = new List<ToolStripMenuItem>();

        public PxMruStripMenuInline(ToolStripMenuItem owningMenu, ToolStripMenuItem recentFileMenuItem, ClickedHandler clickedHandler, string registryKeyName, int maxEntries)
            : base(clickedHandler, maxEntries)
        {
            // These are set before LoadFromRegistry because it calls UpdateMenu, which needs both
            // items.
            _owningMenu = owningMenu;
            _placeholder = recentFileMenuItem;
            LoadFromRegistry(registryKeyName);
        }

        protected override void UpdateMenu()
        {
            foreach (ToolStripMenuItem item in _items)
                _owningMenu.DropDownItems.Remove(item);
            _items.Clear();

            // The position is looked up after the old items are gone: with the placeholder at
            // index 3 and two files, the items go to 4 and 5.
            int position = _owningMenu.DropDownItems.IndexOf(_placeholder);
            for (int i = 0; i < _files.Count; i++)
            {
                ToolStripMenuItem item = CreateItem(i);
                _items.Add(item);
                _owningMenu.DropDownItems.Insert(position + 1 + i, item);
            }
            _placeholder.Visible = _files.Count == 0;
            _placeholder.Enabled = false;
        }
    }
}
