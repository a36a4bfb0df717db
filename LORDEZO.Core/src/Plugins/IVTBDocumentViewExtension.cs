/*
 * A view extension that also handles one document. It loads and saves the document by path, closes
 * it, exposes the selected text, toggles a bookmark at the current position, selects code by
 * reference and refreshes. Load and SaveContent return bool, and the interface declares four
 * events: Started, Closed, Modified and Saved.
 */
using System.Windows.Forms;
using LORDEZO.Core.Finder;

namespace LORDEZO.Core.Plugins
{
    public interface IVTBDocumentViewExtension : IVTBViewExtension, IVTBExtension
    {
        bool Running { get; }
        string FileName { get; set; }
        string Title { get; set; }
        ToolStripMenuItem DocumentMenu { get; }
        System.Drawing.Icon DocumentIcon { get; }
        void Run();
        bool Load(string path);
        void Save(string path);
        void Close();
        string TextSelection { get; }
        void ToogleBookmarkAtCurrentPos(object typ);
        void SelectCode(ELSAVIAReference reference);
        
        void UpdateDocument();
        
        event Started Started;
        event Closed Closed;
        event Modified Modified;
        event Saved Saved;

        bool SaveContent();
    }
}
