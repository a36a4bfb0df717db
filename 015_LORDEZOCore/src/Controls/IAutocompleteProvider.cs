using ValmeTix.Forms.Editors.Text;

namespace LORDEZO.Core.Controls
{
    /// <summary>
    /// Supplies autocomplete entries for the text being typed.
    /// </summary>
    public interface IAutocompleteProvider
    {
        bool MenuEnabled
        {
            get;
        }

        string GetAutocompleteFunction(string text);

        AutocompleteItemsCollection GetAutocompleteItems(string text);
    }
     
}
