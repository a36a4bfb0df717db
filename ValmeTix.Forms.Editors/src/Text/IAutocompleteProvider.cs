/*
 * Contract for autocomplete sources: a menu toggle, completion icons, and text lookups returning a
 * function string or item collection.
 */
using System.Windows.Forms;

namespace ValmeTix.Forms.Editors.Text
{
    public interface IAutocompleteProvider
    {
        bool MenuEnabled
        {
            get;
            set;
        }

        ImageList CodeCompletionImageList
        {
            get;
        }

        string GetAutocompleteFunction(string text);

        AutocompleteItemsCollection GetAutocompleteItems(string text);
    }
     
}
