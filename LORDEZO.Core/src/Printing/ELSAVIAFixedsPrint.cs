/*
 * Prints a collection of fixed variables as a table with start address, name, type, export class
 * and description, one variable per line. BeginPrintDocument resets the page state and measures
 * the longest text of each column except the address, which has a preset width. PrintPageDocument
 * converts character counts into offsets using a character width measured on the first page. It
 * draws rows from _lineIdx until the next row would pass the limit, and stores the stopping index
 * so the following page event resumes there.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Drawing;
using LORDEZO.Core.Services;

namespace LORDEZO.Core.Printing
{
    public class ELSAVIAFixedsPrint : ELSAVIAPrintDocument
    {
        protected Project.Variables.ELSAVIAFixedVariablesCollection _fixeds;
        protected int _pageNum;
        protected Font _ftn;
        protected int _lineIdx;
        /// <summary>
        /// Negative values mean the font has not been measured; the first page sets them, and later
        /// pages and runs reuse them.
        /// </summary>
        protected float _lineHeight = -1;
        protected float _charWidth = -1;
        protected float _pageLinesNum = -1;
        /// <summary>
        /// Column widths in characters: address, name, type, export class, description.
        /// </summary>
        protected List<int> colSize = new List<int>();

        public ELSAVIAFixedsPrint(Project.Variables.ELSAVIAFixedVariablesCollection vars)
            : base()
        {
            this._fixeds = vars;
            this.DocumentName = ELSAVIAServiceManager.LocaleService["@_Fixeds"];
            this._ftn = SystemFonts.DefaultFont;
        }

        protected override void BeginPrintDocument(PrintEventArgs e)
        {
            base.BeginPrintDocument(e);

            // Resetta
            e.Cancel = false;
            // Page counter and resume index go back to the start for each print run.
            this._pageNum = 0;
            this._lineIdx = 0;
            // The address column gets a fixed width of 5 characters; the loop below measures only
            // columns 1 to 4.
            this.colSize.Add(5);
            this.colSize.Add(0);
            this.colSize.Add(0);
            this.colSize.Add(0);
            this.colSize.Add(0);

            foreach (Project.Variables.ELSAVIAFixedVariable fix in this._fixeds)
            {
                if (this.colSize[1] < fix.Name.Length)
                    this.colSize[1] = fix.Name.Length;

                if (this.colSize[2] < fix.VarType.Length)
                    this.colSize[2] = fix.VarType.Length;

                if (this.colSize[3] < fix.ExportClass.Length)
                    this.colSize[3] = fix.ExportClass.Length;

                if (this.colSize[4] < fix.VarDescription.Length)
                    this.colSize[4] = fix.VarDescription.Length;
            }
        }

        protected override void PrintPageDocument(PrintPageEventArgs e)
        {
            base.PrintPageDocument(e);

            if ((this._lineHeight < 0) || (this._pageLinesNum < 0))
            {
                SizeF size = e.Graphics.MeasureString("Ap", this._ftn);
                this._lineHeight = size.Height + 1; // Ho 1 pixel in piu di interlinea
                // Half the width of "Ap" is taken as one character's width for column placement.
                this._charWidth = size.Width / 2;

                this._pageLinesNum = (int)(e.MarginBounds.Height / this._lineHeight);
            }

            // Stampa le intestazioni
            PrintHeader(e);

            float y = e.MarginBounds.Top;
            int i = _lineIdx;
            bool theEnd = true;


            for (; i < this._fixeds.Count; i++)
            {
                // A row is drawn only if it fits; otherwise its index is kept in _lineIdx and this
                // page ends.
                if (y + this._lineHeight > e.MarginBounds.Height)
                {
                    this._lineIdx = i;
                    theEnd = false;
                    break;
                }

                float x = e.MarginBounds.Left;

                e.Graphics.DrawString(this._fixeds[i].StartAddr.ToString(), this._ftn, Brushes.Black,
                    x, y);

                // Example: with charWidth 6 the name starts 30 units after the address, and with a
                // longest name of 12 characters the type starts 72 units after that.
                x += (this.colSize[0] * this._charWidth);
                e.Graphics.DrawString(this._fixeds[i].Name, this._ftn, Brushes.Black,
                    x, y);

                x += (this.colSize[1] * this._charWidth);
                e.Graphics.DrawString(this._fixeds[i].VarType, this._ftn, Brushes.Black,
                    x, y);

                x += (this.colSize[2] * this._charWidth);
                e.Graphics.DrawString(this._fixeds[i].ExportClass, this._ftn, Brushes.Black,
                    x, y);

                x += (this.colSize[3] * this._charWidth);
                e.Graphics.DrawString(this._fixeds[i].VarDescription, this._ftn, Brushes.Black,
                    x, y);

                y += this._lineHeight;
            }

            // HasMorePages true asks the print framework for another page event, which restarts
            // the loop at _lineIdx.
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
