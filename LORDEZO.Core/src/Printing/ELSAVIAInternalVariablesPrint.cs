/*
 * Prints a collection of internal variables as a table of name, type, export class, shared flag
 * and description, one variable per line. BeginPrintDocument resets the page state and records the
 * longest text of each measured column, in characters. PrintPageDocument turns those lengths into
 * offsets with a character width taken from the font on the first page. It draws rows from
 * _lineIdx until the next row would pass the limit, and records the stopping point so the next
 * page event resumes there.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Drawing;
using LORDEZO.Core.Services;
using LORDEZO.Core.Project.Variables;

namespace LORDEZO.Core.Printing
{
    public class ELSAVIAInternalVariablesPrint : ELSAVIAPrintDocument
    {
        protected ELSAVIAInternalVariablesCollection _vars;
        protected int _pageNum;
        protected Font _ftn;
        protected int _lineIdx;
        /// <summary>
        /// -1 marks metrics not yet measured; the first page fills them and later pages reuse them.
        /// </summary>
        protected float _lineHeight = -1;
        protected float _charWidth = -1;
        protected float _pageLinesNum = -1;
        /// <summary>
        /// Widths in characters for name, type, export class, shared and description, in drawing
        /// order.
        /// </summary>
        protected List<int> colSize = new List<int>();

        public ELSAVIAInternalVariablesPrint(ELSAVIAInternalVariablesCollection vars)
            : base()
        {
            this._vars = vars;
            this.DocumentName = ELSAVIAServiceManager.LocaleService["@_Variabili"];
            this._ftn = SystemFonts.DefaultFont;
        }

        protected override void BeginPrintDocument(PrintEventArgs e)
        {
            base.BeginPrintDocument(e);

            // Resetta
            e.Cancel = false;
            // Each print run starts again from the first variable.
            this._pageNum = 0;
            this._lineIdx = 0;
            // Slot 3, for the Shared column, is preset to 6 characters and never measured; the
            // other slots grow to the longest value in the loop.
            this.colSize.Add(0);
            this.colSize.Add(0);
            this.colSize.Add(0);
            this.colSize.Add(6);
            this.colSize.Add(0);

            foreach (ELSAVIAInternalVariable internLoc in this._vars)
            {
                if (this.colSize[0] < internLoc.Name.Length)
                    this.colSize[0] = internLoc.Name.Length;

                if (this.colSize[1] < internLoc.VarType.Length)
                    this.colSize[1] = internLoc.VarType.Length;

                if (this.colSize[2] < internLoc.ExportClass.Length)
                    this.colSize[2] = internLoc.ExportClass.Length;

                if (this.colSize[4] < internLoc.VarDescription.Length)
                    this.colSize[4] = internLoc.VarDescription.Length;
            }
        }

        protected override void PrintPageDocument(PrintPageEventArgs e)
        {
            base.PrintPageDocument(e);

            if ((this._lineHeight < 0) || (this._pageLinesNum < 0))
            {
                SizeF size = e.Graphics.MeasureString("Ap", this._ftn);
                this._lineHeight = size.Height + 1; // Ho 1 pixel in piu di interlinea
                // Half the measured width of "Ap" serves as the per-character width for column
                // offsets.
                this._charWidth = size.Width / 2;

                this._pageLinesNum = (int)(e.MarginBounds.Height / this._lineHeight);
            }

            // Stampa le intestazioni
            PrintHeader(e);

            float y = e.MarginBounds.Top;
            int i = _lineIdx;
            bool theEnd = true;


            for (; i < this._vars.Count; i++)
            {
                // The row that would not fit is left for the next page, with its index kept in
                // _lineIdx.
                if (y + this._lineHeight > e.MarginBounds.Height)
                {
                    this._lineIdx = i;
                    theEnd = false;
                    break;
                }

                float x = e.MarginBounds.Left;

                e.Graphics.DrawString(this._vars[i].Name, this._ftn, Brushes.Black,
                    x, y);

                // Example: longest name 10 characters and charWidth 7 put the type column 70 units
                // from the left margin.
                x += (this.colSize[0] * this._charWidth);
                e.Graphics.DrawString(this._vars[i].VarType, this._ftn, Brushes.Black,
                    x, y);

                x += (this.colSize[1] * this._charWidth);
                e.Graphics.DrawString(this._vars[i].ExportClass, this._ftn, Brushes.Black,
                    x, y);

                x += (this.colSize[2] * this._charWidth);
                // Shared is drawn as its ToString text, inside the fixed 6-character slot.
                e.Graphics.DrawString(this._vars[i].Shared.ToString(), this._ftn, Brushes.Black,
                    x, y);

                x += (this.colSize[3] * this._charWidth);
                e.Graphics.DrawString(this._vars[i].VarDescription, this._ftn, Brushes.Black,
                    x, y);

                y += this._lineHeight;
            }

            // HasMorePages true makes the print framework call this method again for another page.
            if (theEnd)
            {
                e.HasMorePages = false;
            }
            else
            {
                e.HasMorePages = true;
            }

            this._pageNum++;
            PrintFooter(e);

            return;
        }
    }
}
