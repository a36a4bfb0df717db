/*
 * Prints a collection of define variables as a table of name, value and description, one define
 * per line. BeginPrintDocument resets the page state and records the longest text of each column
 * in characters. PrintPageDocument turns those lengths into column positions using a character
 * width measured on the first page. It draws rows from _lineIdx until the next row would pass the
 * limit, then leaves _lineIdx at the first unprinted define for the next page event.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Drawing;
using LORDEZO.Core.Services;

namespace LORDEZO.Core.Printing
{
    public class ELSAVIADefinesPrint : ELSAVIAPrintDocument
    {
        protected Project.Variables.ELSAVIADefineVariablesCollection _defines;
        protected int _pageNum;
        protected Font _ftn;
        protected int _lineIdx;
        /// <summary>
        /// Negative means not measured yet; set from the font on the first page and reused
        /// afterwards.
        /// </summary>
        protected float _lineHeight = -1;
        protected float _charWidth = -1;
        protected float _pageLinesNum = -1;
        /// <summary>
        /// Longest name, value and description in characters; only the first two shift later
        /// columns, since the description is the last one drawn.
        /// </summary>
        protected List<int> colSize = new List<int>();

        public ELSAVIADefinesPrint(Project.Variables.ELSAVIADefineVariablesCollection vars)
            : base()
        {
            this._defines = vars;
            this.DocumentName = ELSAVIAServiceManager.LocaleService["@_Defines"];
            this._ftn = SystemFonts.DefaultFont;
        }

        protected override void BeginPrintDocument(PrintEventArgs e)
        {
            base.BeginPrintDocument(e);

            // Resetta
            e.Cancel = false;
            // A new run starts from the first define, with the page counter back at zero.
            this._pageNum = 0;
            this._lineIdx = 0;
            // The three slots start at zero, so any value longer than the current maximum widens
            // its column.
            this.colSize.Add(0);
            this.colSize.Add(0);
            this.colSize.Add(0);

            foreach (Project.Variables.ELSAVIADefineVariable def in this._defines)
            {
                if (this.colSize[0] < def.Name.Length)
                    this.colSize[0] = def.Name.Length;

                if (this.colSize[1] < def.Val.Length)
                    this.colSize[1] = def.Val.Length;

                if (this.colSize[2] < def.VarDescription.Length)
                    this.colSize[2] = def.VarDescription.Length;
            }
        }

        protected override void PrintPageDocument(PrintPageEventArgs e)
        {
            base.PrintPageDocument(e);

            if ((this._lineHeight < 0) || (this._pageLinesNum < 0))
            {
                SizeF size = e.Graphics.MeasureString("Ap", this._ftn);
                this._lineHeight = size.Height + 1; // Ho 1 pixel in piu di interlinea
                // The average character width comes from the "Ap" sample and scales every column
                // offset below.
                this._charWidth = size.Width / 2;

                this._pageLinesNum = (int)(e.MarginBounds.Height / this._lineHeight);
            }

            // Stampa le intestazioni
            PrintHeader(e);

            float y = e.MarginBounds.Top;
            int i = _lineIdx;
            bool theEnd = true;


            for (; i < this._defines.Count; i++)
            {
                // The loop stops before a define whose row would pass the limit; that index is
                // kept in _lineIdx for the next page.
                if (y + this._lineHeight > e.MarginBounds.Height)
                {
                    this._lineIdx = i;
                    theEnd = false;
                    break;
                }

                float x = e.MarginBounds.Left;

                e.Graphics.DrawString(this._defines[i].Name, this._ftn, Brushes.Black,
                    x, y);

                // Example: longest name 8 characters and charWidth 6 put the value column 48 units
                // right of the left margin.
                x += (this.colSize[0] * this._charWidth);
                e.Graphics.DrawString(this._defines[i].Val, this._ftn, Brushes.Black,
                    x, y);

                x += (this.colSize[1] * this._charWidth);
                e.Graphics.DrawString(this._defines[i].VarDescription, this._ftn, Brushes.Black,
                    x, y);

                y += this._lineHeight;
            }

            // HasMorePages tells the print framework whether to raise another page event.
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
