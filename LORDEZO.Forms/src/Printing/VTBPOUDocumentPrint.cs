/*
 * Prints the source code of a POU as plain text, one source line per printed row at the left
 * margin. BeginPrintDocument splits the source into lines and resets the cursor. PrintPageDocument
 * draws lines until the next one would pass the bottom margin, then saves its index so the
 * following page continues from it. The document name shown by the printing system is the POU
 * name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

using ValmeTix.Data;

namespace LORDEZO.Forms.Printing
{
    public class VTBPOUDocumentPrint : ELSAVIAPrintDocument
    {
        protected ValmeTixPOU _doc;
        protected int _pageNum;

        protected Font _ftn;
        /// <summary>
        /// Index of the next source line to print, kept between PrintPage calls.
        /// </summary>
        protected int _lineIdx;
        /// <summary>
        /// -1 until the first page measures the font; later runs of the same instance reuse the
        /// value.
        /// </summary>
        protected float _lineHeight = -1;
        protected float _pageLinesNum = -1;

        /// <summary>
        /// Source text split into rows, rebuilt for every print run.
        /// </summary>
        protected List<string> _lines = new List<string>();

        public VTBPOUDocumentPrint()
        {
        }

        public VTBPOUDocumentPrint(ValmeTixPOU doc)
        {
            if (doc == null)
                return;

            _doc = doc;
            DocumentName = _doc.Name;
            _ftn = SystemFonts.DefaultFont;
        }

        protected override void BeginPrintDocument(System.Drawing.Printing.PrintEventArgs e)
        {
            base.BeginPrintDocument(e);

            e.Cancel = false;
            _pageNum = 0;

            // The text is split only on the newline character, so each newline starts a new
            // printed row; an empty source gives one empty line.
            string[] s = _doc.SourceCode.Split('\n');
            _lines.Clear();
            _lines.AddRange(s);

            _lineIdx = 0;
        }

        protected override void PrintPageDocument(System.Drawing.Printing.PrintPageEventArgs e)
        {
            base.PrintPageDocument(e);

            // The line height is the measured sample height plus one unit of spacing.
            if (_lineHeight < 0 || _pageLinesNum < 0)
            {
                SizeF s = e.Graphics.MeasureString("Ap", _ftn);
                _lineHeight = s.Height + 1;
                _pageLinesNum = e.MarginBounds.Height / _lineHeight;
            }
            PrintHeader(e);

            float yPos = e.MarginBounds.Top;
            bool bPageDone = true;

            for (int cnt = _lineIdx; cnt < _lines.Count; cnt++)
            {
                // A line that would not fit above the bottom margin becomes the first line of the
                // next page.
                if (yPos + _lineHeight > e.MarginBounds.Bottom)
                {
                    _lineIdx = cnt;
                    bPageDone = false;
                    break;
                }

                // Drawing at a point does not wrap text, so a line wider than the margins runs
                // past the right margin.
                e.Graphics.DrawString(_lines[cnt],
                    _ftn, Brushes.Black, e.MarginBounds.Left, yPos);

                yPos += _lineHeight;
            }

            // Another page is requested only while lines remain, so printing ends on the page that
            // draws the last line.
            if (bPageDone)
                e.HasMorePages = false;
            else
                e.HasMorePages = true;
            _pageNum++;

            PrintFooter(e);
        }

        protected override void EndPrintDocument(System.Drawing.Printing.PrintEventArgs e)
        {
            base.EndPrintDocument(e);
        }
    }
}
