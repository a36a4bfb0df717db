/*
 * Describes one node of a name/type tree. Each node owns a child list that callers fill through
 * ChildItems, and HasChilds reports whether that list is non-empty.
 */
using System;

namespace LORDEZO.Core.Services.Objects
{
    public class ELSAVIAObjectStructureItem
    {
        // Fields...
        private string _name = String.Empty;
        private string _itemType = String.Empty;
        protected ELSAVIAObjectStructureItemsCollection _childItems = new ELSAVIAObjectStructureItemsCollection();

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string ItemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }

        public bool HasChilds
        {
            get { return (ChildItems.Count > 0); }
        }

        /// <summary>
        /// Only the reference is read-only; the returned list itself can be changed freely.
        /// </summary>
        public ELSAVIAObjectStructureItemsCollection ChildItems
        {
            get { return _childItems; }
        }
    }
}
