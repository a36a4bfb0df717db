using System.Collections.Generic;
using System.Xml.Serialization;
using FastColoredTextBoxNS;

namespace ValmeTix.Forms.Editors.Text
{
    /// <summary>
    /// Named list type for autocomplete items; adds nothing to List.
    /// </summary>
    public class AutocompleteItemsCollection : List<AutocompleteItem>
    {
        public AutocompleteItemsCollection()
        {
        }
    }
}
