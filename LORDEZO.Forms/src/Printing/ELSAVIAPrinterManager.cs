/*
 * Builds the matching printable document for a project object, then prints or previews it with the
 * manager's page settings. GetPrintDocument chooses the document class from the runtime type of
 * the object. A null object, or an object of any type not listed there, produces no document, so
 * PrintObject and PrintPreviewObject then do nothing.
 */
using System.Collections.Generic;
using System.Drawing.Printing;

using ValmeTix.Data;

using LORDEZO.Core.Services.Printing;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Project.Structures;

namespace LORDEZO.Forms.Printing
{
    public class ELSAVIAPrinterManager : List<object>
    {

        public ELSAVIAPrinterManager()
        {
            // Starting with default page settings means PrintObject can assign them even if the
            // caller never sets this property.
            PageSettings = new System.Drawing.Printing.PageSettings();
        }


        public PageSettings PageSettings { get; set; }

        public void PrintObject(object obj)
        {
            if (obj == null)
                return;

            ELSAVIAPrintDocument doc = GetPrintDocument(obj);
            if (doc != null)
            {
                // Every document created here takes the same page settings as its defaults, so all
                // printouts share one page layout.
                doc.DefaultPageSettings = PageSettings;
                doc.Print();
            }
        }

        public void PrintAllObjects()
        {
        }

        public void PrintPreviewObject(object obj)
        {
            if (obj == null)
                return;

            ELSAVIAPrintDocument doc = GetPrintDocument(obj);
            if (doc != null)
            {
                doc.DefaultPageSettings = PageSettings;
                doc.PrintPreview();
            }
        }

        protected ELSAVIAPrintDocument GetPrintDocument(object obj)
        {
            if (obj == null)
                return null;

            ELSAVIAPrintDocument doc = null;

            // These are separate ifs, not else-ifs: an object matching more than one type gets the
            // document of the last matching check.
            if (obj is ValmeTixPOU)
                doc = new VTBPOUDocumentPrint(obj as ValmeTixPOU);
            if (obj is ELSAVIAInternalVariablesCollection)
                doc = new ELSAVIAInternalVariablesPrint(obj as ELSAVIAInternalVariablesCollection);
            if (obj is ELSAVIADefineVariablesCollection)
                doc = new ELSAVIADefinesPrint(obj as ELSAVIADefineVariablesCollection);
            if (obj is ELSAVIAStaticVariablesCollection)
                doc = new ELSAVIAStaticsPrint(obj as ELSAVIAStaticVariablesCollection);
            if (obj is ELSAVIAFixedVariablesCollection)
                doc = new ELSAVIAFixedsPrint(obj as ELSAVIAFixedVariablesCollection);
            if (obj is ELSAVIABitVariablesDictionary)
                doc = new ELSAVIABitsPrint(obj as ELSAVIABitVariablesDictionary);
            if (obj is ELSAVIAStructuresManager)
                doc = new ELSAVIAStructPrint(obj as ELSAVIAStructuresManager);

            return doc;
        }
    }
}
