/*
 * Prints a bit-variable dictionary as a two-level listing. Each vector key gets its own line,
 * followed by its bits, indented, each showing index, name and description in aligned columns.
 * BeginPrintDocument flattens the dictionary into _vars and measures the widest text of each bit
 * column. PrintPageDocument then walks _vars from _lineIdx, drawing one row per entry until the
 * page is full, and stores where it stopped so the next page resumes there. Font metrics are
 * measured on the first page and kept in fields.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Drawing;
using LORDEZO.Core.Services;

namespace LORDEZO.Core.Printing
{
    public class ELSAVIABitsPrint : ELSAVIAPrintDocument
    {
        /// <summary>
        /// Maps each vector variable to its bit variables; it is only read when a print run begins.
        /// </summary>
        protected Project.Variables.ELSAVIABitVariablesDictionary _bitsVars;
        protected int _pageNum;
        protected Font _ftn;
        /// <summary>
        /// Index into _vars of the first row not yet printed, carried from one page event to the
        /// next.
        /// </summary>
        protected int _lineIdx;
        /// <summary>
        /// The -1 values mark the metrics as not yet measured; the first PrintPageDocument replaces
        /// them, and later pages and later print runs reuse the values.
        /// </summary>
        protected float _lineHeight = -1;
        protected float _charWidth = -1;
        protected float _pageLinesNum = -1;
        /// <summary>
        /// Widest text, in characters, of the bit index, name and description columns, in that
        /// order.
        /// </summary>
        protected List<int> colSize = new List<int>();
        /// <summary>
        /// Flattened print order: a vector, then all of its bits, then the next vector; rows are
        /// drawn by checking each entry's type.
        /// </summary>
        protected List<object> _vars = new List<object>();

        public ELSAVIABitsPrint(Project.Variables.ELSAVIABitVariablesDictionary vars)
            : base()
        {
            this._bitsVars = vars;
            this.DocumentName = ELSAVIAServiceManager.LocaleService["@_Defines"];
            this._ftn = SystemFonts.DefaultFont;
        }

        protected override void BeginPrintDocument(PrintEventArgs e)
        {
            base.BeginPrintDocument(e);

            // Resetta
            e.Cancel = false;
            this._pageNum = 0;
            this._lineIdx = 0;
            // Clearing both lists before refilling keeps a second print of the same document from
            // duplicating rows or column slots.
            this.colSize.Clear();
            this._vars.Clear();
            this.colSize.Add(0);
            this.colSize.Add(0);
            this.colSize.Add(0);

            foreach (Project.Variables.ELSAVIAVectorVariable vector in this._bitsVars.Keys)
            {
                this._vars.Add(vector);
                foreach (Project.Variables.ELSAVIABitVariable bit in this._bitsVars[vector])
                    this._vars.Add(bit);
            }

            // Vectors print alone on their line and take no part in column alignment. Example:
            // bits with indexes 3 and 12 give colSize[0] = 2.
            foreach (object o in this._vars)
            {
                if (o is Project.Variables.ELSAVIAVectorVariable)
                {
                    continue;
                }
                else
                {
                    if (o is Project.Variables.ELSAVIABitVariable)
                    {
                        Project.Variables.ELSAVIABitVariable bit = o as Project.Variables.ELSAVIABitVariable;

                        if (this.colSize[0] < bit.BitIndex.ToString().Length)
                            this.colSize[0] = bit.BitIndex.ToString().Length;

                        if (this.colSize[1] < bit.Name.Length)
                            this.colSize[1] = bit.Name.Length;

                        if (this.colSize[2] < bit.VarDescription.Length)
                            this.colSize[2] = bit.VarDescription.Length;
                    }
                }
            }
        }

        protected override void PrintPageDocument(PrintPageEventArgs e)
        {
            base.PrintPageDocument(e);

            if ((this._lineHeight < 0) || (this._pageLinesNum < 0))
            {
                SizeF size = e.Graphics.MeasureString("Ap", this._ftn);
                this._lineHeight = size.Height + 1; // Ho 1 pixel in piu di interlinea
                // Half the width of the two-character sample is used as the average character
                // width that turns column sizes in characters into drawing units.
                this._charWidth = size.Width / 2;

                this._pageLinesNum = (int)(e.MarginBounds.Height / this._lineHeight);
            }

            // Stampa le intestazioni
            PrintHeader(e);

            float y = e.MarginBounds.Top;
            int i = _lineIdx;
            bool theEnd = true;


            // Each row moves y down by one line height; the loop stops before a row that would
            // pass the limit, leaving theEnd false and _lineIdx at that row.
            for (; i < this._vars.Count; i++)
            {
                if (y + this._lineHeight > e.MarginBounds.Height)
                {
                    this._lineIdx = i;
                    theEnd = false;
                    break;
                }

                object o = this._vars[i];

                float x = e.MarginBounds.Left;

                if (o is Project.Variables.ELSAVIAVectorVariable)
                {
                    Project.Variables.ELSAVIAVectorVariable vector = o as Project.Variables.ELSAVIAVectorVariable;
                    e.Graphics.DrawString(vector.Name, this._ftn, Brushes.Black,
                        x, y);
                }
                else
                {
                    // Bit rows are indented two character widths under their vector, then each
                    // column starts the previous column's width further right. Example: charWidth
                    // 7 and colSize[0] = 2 put the name 14 units after the index.
                    x += (this._charWidth * 2);
                    Project.Variables.ELSAVIABitVariable bit = o as Project.Variables.ELSAVIABitVariable;
                    e.Graphics.DrawString(bit.BitIndex.ToString(), this._ftn, Brushes.Black,
                        x, y);

                    x += (this.colSize[0] * this._charWidth);
                    e.Graphics.DrawString(bit.Name, this._ftn, Brushes.Black,
                        x, y);

                    x += (this.colSize[1] * this._charWidth);
                    e.Graphics.DrawString(bit.VarDescription, this._ftn, Brushes.Black,
                        x, y);
                }

                y += this._lineHeight;
            }

            // HasMorePages true makes the print framework raise another page event, which resumes
            // from _lineIdx.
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
