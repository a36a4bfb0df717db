/*
 * A list of structure items that carries its own Name. Add(name, type) builds a new item from two
 * strings and appends it.
 */
using System;
using System.Collections.Generic;

namespace LORDEZO.Core.Services.Objects
{
    public class ELSAVIAObjectStructureItemsCollection : List<ELSAVIAObjectStructureItem>
    {
        // Fields...
        private String _name = String.Empty;

        #region Properties
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        #endregion

        #region Methods
        public void Add(String itemName, String itemType)
        {
            ELSAVIAObjectStructureItem buffer = new ELSAVIAObjectStructureItem();

            buffer.Name = itemName;
            buffer.ItemType = itemType;
 
            this.Add(buffer);
        }

        /// <summary>
        /// These new members only forward to List, so calls made through a
        /// List&lt;ELSAVIAObjectStructureItem&gt; reference give the same result.
        /// </summary>
        public new void Add(ELSAVIAObjectStructureItem item)
        {
            base.Add(item);
        }

        public new bool Remove(ELSAVIAObjectStructureItem item)
        {
            // Returns false when the item is not in the list. RemoveAt throws
            // ArgumentOutOfRangeException for an index outside 0..Count-1.
            bool b = base.Remove(item);
            return b;
        }

        public new void RemoveAt(Int32 idx)
        {
            base.RemoveAt(idx);
        }

        #endregion
 
    }

}
