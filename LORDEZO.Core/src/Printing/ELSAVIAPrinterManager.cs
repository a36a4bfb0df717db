/*
 * Chooses and runs a print document for an object, based on its runtime type. GetPrintDocument
 * maps each supported collection or manager type to its matching print class. PrintObject and
 * PrintPreviewObject apply the shared PageSettings to that document before printing or previewing
 * it. Objects of unsupported types produce no document and are ignored.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using LORDEZO.Core.Project.Variables;

namespace LORDEZO.Core.Printing
{
    public class ELSAVIAPrinterManager : List<object>
    {
        public ELSAVIAPrinterManager()
        {
            // A single PageSettings instance is assigned to every document this manager prints, so
            // changes to it apply to all later prints.
            this.PageSettings = new PageSettings();
        }

        public PageSettings PageSettings
        {
            get;
            set;
        }

        public void PrintObject(object obj)
        {
            // Null input does nothing rather than raising an error.
            if (obj == null)
                return;

            ELSAVIAPrintDocument pdoc = GetPrintDocument(obj);

            // A null document means the object's type has no print class, and nothing is printed.
            if (pdoc != null)
            {
                pdoc.DefaultPageSettings = this.PageSettings;
                pdoc.Print();
            }
        }

        public void PrintAllObjects()
        {
        }

        public void PrintPreviewObject(object obj)
        {
            if (obj == null)
                return;

            ELSAVIAPrintDocument pdoc = GetPrintDocument(obj);

            if (pdoc != null)
            {
                pdoc.DefaultPageSettings = this.PageSettings;
                pdoc.PrintPreview();
            }
        }

        /// <summary>
        /// Each test is separate, so an object matching several types ends up with the document
        /// from the last matching test; no match returns null.
        /// </summary>
        protected ELSAVIAPrintDocument GetPrintDocument(object obj)
        {
            if (obj == null)
                return null;

            ELSAVIAPrintDocument pdoc = null;

            if (obj is ValmeTix.Data.ValmeTixPOU)
                pdoc = new Printing.VTBPOUDocumentPrint(obj as ValmeTix.Data.ValmeTixPOU);

            if (obj is Project.Variables.ELSAVIAInternalVariablesCollection)
                pdoc = new ELSAVIAInternalVariablesPrint(obj as Project.Variables.ELSAVIAInternalVariablesCollection);

            if (obj is Project.Variables.ELSAVIADefineVariablesCollection)
                pdoc = new ELSAVIADefinesPrint(obj as Project.Variables.ELSAVIADefineVariablesCollection);

            if(obj is Project.Variables.ELSAVIAStaticVariablesCollection)
                pdoc = new ELSAVIAStaticsPrint(obj as Project.Variables.ELSAVIAStaticVariablesCollection);

            if (obj is Project.Variables.ELSAVIAFixedVariablesCollection)
                pdoc = new ELSAVIAFixedsPrint(obj as Project.Variables.ELSAVIAFixedVariablesCollection);

            if (obj is Project.Variables.ELSAVIABitVariablesDictionary)
                pdoc = new Printing.ELSAVIABitsPrint(obj as Project.Variables.ELSAVIABitVariablesDictionary);

            if (obj is Project.Structures.ELSAVIAStructuresManager)
                pdoc = new Printing.ELSAVIAStructPrint(obj as Project.Structures.ELSAVIAStructuresManager);

            return pdoc;
        }
    }
}
