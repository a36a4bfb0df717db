/*
 * Keeps autocomplete items and sorts them case-insensitively by menu text, the collection passing
 * itself as the comparer to the list's own sort.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using FastColoredTextBoxNS;

namespace ValmeTix.Forms.Editors.Text
{
    public class AutocompleteItemsCollection : List<AutocompleteItem>, IComparer<AutocompleteItem>
    {
        public AutocompleteItemsCollection()
        {
        }

        public new void Sort()
        {
            base.Sort(this);
        }

        public int Compare(AutocompleteItem x, AutocompleteItem y)
        {
            return string.Compare(x.MenuText, y.MenuText, true);
        }
    }
}
