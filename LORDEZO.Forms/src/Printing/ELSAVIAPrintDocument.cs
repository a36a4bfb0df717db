/*
 * Base class for the program's printouts. It routes the BeginPrint, PrintPage and EndPrint events
 * of PrintDocument to overridable hooks, and offers print, print setup, page setup and preview
 * entry points built on the standard Windows Forms dialogs. Subclasses override BeginPrintDocument
 * to prepare their data and PrintPageDocument to draw one page per call. The header, footer and
 * end hooks do nothing here.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;


using ValmeTix.Data;

using LORDEZO.Core.Services.Printing;
using LORDEZO.Core.Services;

namespace LORDEZO.Forms.Printing
{
    public class ELSAVIAPrintDocument : PrintDocument, IVTBDocumentPrinting
    {
        public ELSAVIAPrintDocument()
            : base()
        {
            // Subscribing in the constructor means every instance, subclasses included, receives
            // the print cycle events before any print or preview starts.
            BeginPrint += new PrintEventHandler(This_BeginPrint);
            PrintPage += new PrintPageEventHandler(This_PrintPage);
            EndPrint += new PrintEventHandler(This_EndPrint);

        }

        public virtual void PrintDocument(bool setup)
        {
            // When a setup dialog is requested and the user does not confirm it, nothing is
            // printed.
            if (setup)
            {
                if (!PrintSetup())
                    return;
            }
            Print();
        }

        public virtual bool PrintSetup()
        {
            PrintDialog pd = new PrintDialog();
            // Attaching this document makes the printer choices made in the dialog apply to its
            // printer settings.
            pd.Document = this;
            if (pd.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        public virtual bool PageSetup()
        {
            PageSetupDialog ps = new PageSetupDialog();
            // The page setup dialog edits this document's page settings; the result only reports
            // whether the user confirmed.
            ps.Document = this;
            if (ps.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        public virtual void PrintPreview()
        {
            // The preview dialog renders pages by running the print cycle itself, so the
            // subclasses' BeginPrintDocument reset also runs for a preview.
            PrintPreviewDialog pd = new PrintPreviewDialog();

            pd.AutoScrollMargin = new System.Drawing.Size(0, 0);
            pd.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            pd.ClientSize = new System.Drawing.Size(400, 300);
            pd.Document = this;
            pd.Enabled = true;
            pd.Name = "printPreviewDialog1";
            pd.Visible = false;
            pd.ShowDialog();
        }


        protected void This_BeginPrint(object sender, PrintEventArgs e)
        {
            BeginPrintDocument(e);
        }

        protected void This_PrintPage(object sender, PrintPageEventArgs e)
        {
            PrintPageDocument(e);
        }

        protected void This_EndPrint(object sender, PrintEventArgs e)
        {
            EndPrintDocument(e);
        }


        protected virtual void BeginPrintDocument(System.Drawing.Printing.PrintEventArgs e)
        {
        }

        protected virtual void PrintPageDocument(System.Drawing.Printing.PrintPageEventArgs e)
        {
        }

        protected virtual void EndPrintDocument(System.Drawing.Printing.PrintEventArgs e)
        {
        }

        /// <summary>
        /// PrintHeader and PrintFooter draw nothing here, so the subclasses' calls to them have no
        /// visible effect unless they are overridden.
        /// </summary>
        protected virtual void PrintHeader(System.Drawing.Printing.PrintPageEventArgs e)
        {
        }

        protected virtual void PrintFooter(System.Drawing.Printing.PrintPageEventArgs e)
        {
        }

        /// <summary>
        /// Prints at once with the current settings and no dialog.
        /// </summary>
        public void PrintDoc()
        {
            Print();

        }

        public void PrintPreviewDoc()
        {
            PrintPreview();

        }
    }
}
