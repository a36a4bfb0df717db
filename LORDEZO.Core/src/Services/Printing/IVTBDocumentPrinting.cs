/*
 * Printing contract with print and print-preview calls, neither taking arguments.
 */
namespace LORDEZO.Core.Services.Printing
{
    public interface IVTBDocumentPrinting
    {
        void PrintDoc();

        void PrintPreviewDoc();
    }
}
