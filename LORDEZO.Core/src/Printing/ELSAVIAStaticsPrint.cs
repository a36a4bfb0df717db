/*
 * Prints a collection of static variables as a table of name, type, shared flag and description,
 * one variable per line. BeginPrintDocument resets the page state and measures the longest name,
 * type and description, in characters. PrintPageDocument turns those lengths into horizontal
 * offsets with a character width measured on the first page. It draws rows from _lineIdx until the
 * next one would pass the limit, then saves that index for the next page event.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Drawing;
using LORDEZO.Core.Services;

namespace LORDEZO.Core.Printing
{
    public class ELSAVIAStaticsPrint : ELSAVIAPrintDocument
    {
        protected Project.Variables.ELSAVIAStaticVariablesCollection _statics;
        protected int _pageNum;
        protected Font _ftn;
        protected int _lineIdx;
        /// <summary>
        /// -1 means not measured; set on the first page from the font and kept afterwards.
        /// </summary>
        protected float _lineHeight = -1;
        protected float _charWidth = -1;
        protected float _pageLinesNum = -1;
        /// <summary>
        /// Widths in characters for name, type, shared and description.
        /// </summary>
        protected List<int> colSize = new List<int>();

        public ELSAVIAStaticsPrint(Project.Variables.ELSAVIAStaticVariablesCollection vars)
            : base()
        {
            this._statics = vars;
            this.DocumentName = ELSAVIAServiceManager.LocaleService["@_Static"];
            this._ftn = SystemFonts.DefaultFont;
        }

        protected override void BeginPrintDocument(PrintEventArgs e)
        {
            base.BeginPrintDocument(e);

            // Resetta
            e.Cancel = false;
            // Page counter and resume index start over for each print run.
            this._pageNum = 0;
            this._lineIdx = 0;
            this.colSize.Add(0);
           this.colSize.Add(0);
           // Slot 2, for the Shared column, is preset to 6 characters and not measured.
           this.colSize.Add(6);
            this.colSize.Add(0);

            foreach (Project.Variables.ELSAVIAStaticVariable stat in this._statics)
            {
                if (this.colSize[0] < stat.Name.Length)
                    this.colSize[0] = stat.Name.Length;

                if (this.colSize[1] < stat.VarType.Length)
                    this.colSize[1] = stat.VarType.Length;

                if (this.colSize[3] < stat.VarDescription.Length)
                    this.colSize[3] = stat.VarDescription.Length;
            }
        }

        protected override void PrintPageDocument(PrintPageEventArgs e)
        {
            base.PrintPageDocument(e);

            if ((this._lineHeight < 0) || (this._pageLinesNum < 0))
            {
                SizeF size = e.Graphics.MeasureString("Ap", this._ftn);
                this._lineHeight = size.Height + 1; // Ho 1 pixel in piu di interlinea
                // Half of the "Ap" sample width is used as one character's width.
                this._charWidth = size.Width / 2;

                this._pageLinesNum = (int)(e.MarginBounds.Height / this._lineHeight);
            }

            // Stampa le intestazioni
            PrintHeader(e);

            float y = e.MarginBounds.Top;
            int i = _lineIdx;
            bool theEnd = true;


            for (; i < this._statics.Count; i++)
            {
                // When the next row would not fit, its index is saved and the page ends with more
                // to print.
                if (y + this._lineHeight > e.MarginBounds.Height)
                {
                    this._lineIdx = i;
                    theEnd = false;
                    break;
                }

                float x = e.MarginBounds.Left;

                e.Graphics.DrawString(this._statics[i].Name, this._ftn, Brushes.Black,
                    x, y);

                // Example: longest name 9 characters and charWidth 6 put the type 54 units right
                // of the margin.
                x += (this.colSize[0] * this._charWidth);
                e.Graphics.DrawString(this._statics[i].VarType, this._ftn, Brushes.Black,
                    x, y);

                x += (this.colSize[1] * this._charWidth);
                // Shared is drawn as its ToString text; the description starts 6 characters
                // further right.
                e.Graphics.DrawString(this._statics[i].Shared.ToString(), this._ftn, Brushes.Black,
                    x, y);

                x += (this.colSize[2] * this._charWidth);
                e.Graphics.DrawString(this._statics[i].VarDescription, this._ftn, Brushes.Black,
                    x, y);

                y += this._lineHeight;
            }

            // HasMorePages true has the print framework raise another page event that resumes at
            // _lineIdx.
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
