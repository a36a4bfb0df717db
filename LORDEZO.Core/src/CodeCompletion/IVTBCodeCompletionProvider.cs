/*
 * Internal contract for a completion source: a settable main object, an Update call, and item
 * lookups by text, optionally with AutocompleteItemType flags.
 */
using ValmeTix.Forms.Editors.Text;

namespace LORDEZO.Core.CodeCompletion
{
    internal interface IVTBCodeCompletionProvider
    {
        object MainObject { get; set; }
        
        void Update();
        
        AutocompleteItemsCollection GetAutocompleteItems(string text);
        AutocompleteItemsCollection GetAutocompleteItems(string text, AutocompleteItemType it);
    }
}
