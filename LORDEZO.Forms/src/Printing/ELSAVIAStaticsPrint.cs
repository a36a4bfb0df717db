/*
 * Prints the static variables collection as a four-column table of name, type, shared flag and
 * description. BeginPrintDocument measures the text widths and resets the paging cursor. Each
 * PrintPageDocument call then draws as many rows as fit between the top and bottom margins,
 * records the first row left over in _lineIdx, and requests another page while rows remain.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services;

namespace LORDEZO.Forms.Printing
{
    /// <summary>
    /// Stampa le variabili statiche dichiarate in un programma di PowerElsavia, come le
    /// variabili nella tabella Variabili globali.
    /// </summary>
    public class ELSAVIAStaticsPrint : ELSAVIAPrintDocument
    {
        protected ELSAVIAStaticVariablesCollection _statics;
        protected int _pageNum;

        protected Font _ftn;
        /// <summary>
        /// Row index where the next page begins, carried between PrintPage calls.
        /// </summary>
        protected int _lineIdx;
        /// <summary>
        /// Stays -1 until the first page measures the font; print runs after that reuse the
        /// measurement.
        /// </summary>
        protected float _lineHeight = -1;
        protected float _charWidth = -1;
        protected float _pageLinesNum = -1;

        /// <summary>
        /// Four widths in characters: name, type, shared and description.
        /// </summary>
        protected List<int> colSize = new List<int>();

        public ELSAVIAStaticsPrint(ELSAVIAStaticVariablesCollection vars)
        {
            _statics = vars;

            DocumentName = ELSAVIAServiceManager.LocaleService["@_Static"];
            _ftn = SystemFonts.DefaultFont;
        }


        protected override void BeginPrintDocument(System.Drawing.Printing.PrintEventArgs e)
        {
            base.BeginPrintDocument(e);

            // Zeroing the cursor for each run means a preview does not leave a later print
            // starting midway through the list.
            e.Cancel = false;
            _pageNum = 0;
            _lineIdx = 0;

            colSize.Clear();
            colSize.Add(0);
            colSize.Add(0);
            // The shared column has a fixed width of six characters and is not measured.
            colSize.Add(6);
            colSize.Add(0);

            // Name, VarType and VarDescription must be non-null because their lengths are read
            // directly; a collection with no items keeps the measured widths at zero.
            foreach (var v in _statics)
            {
                if (colSize[0] < v.Name.Length)
                    colSize[0] = v.Name.Length;
                if (colSize[1] < v.VarType.Length)
                    colSize[1] = v.VarType.Length;
                if (colSize[3] < v.VarDescription.Length)
                    colSize[3] = v.VarDescription.Length;
            }

        }

        protected override void PrintPageDocument(System.Drawing.Printing.PrintPageEventArgs e)
        {
            base.PrintPageDocument(e);

            if (_lineHeight < 0 || _pageLinesNum < 0)
            {
                // The half width of the two-letter sample is the unit for every column offset, and
                // the line height adds one unit of spacing.
                SizeF s = e.Graphics.MeasureString("Ap", _ftn);
                _lineHeight = s.Height + 1;
                _charWidth = s.Width / 2;
                _pageLinesNum = e.MarginBounds.Height / _lineHeight;
            }
            PrintHeader(e);

            float yPos = e.MarginBounds.Top;
            bool bPageDone = true;

            for (int cnt = _lineIdx; cnt < _statics.Count; cnt++)
            {
                // A row that would end below the margin bottom is left for the next page, and its
                // index is saved as the resume point.
                if (yPos + _lineHeight > e.MarginBounds.Bottom)
                {
                    _lineIdx = cnt;
                    bPageDone = false;
                    break;
                }

                float xPos = e.MarginBounds.Left;
                e.Graphics.DrawString(_statics[cnt].Name,
                    _ftn, Brushes.Black, xPos, yPos);

                xPos += colSize[0] * _charWidth;
                e.Graphics.DrawString(_statics[cnt].VarType,
                    _ftn, Brushes.Black, xPos, yPos);

                // The shared column begins at the name width plus the type width: with widths 10
                // and 8 at 6 units per character, it starts 108 units right of the margin.
                xPos += colSize[1] * _charWidth;
                e.Graphics.DrawString(_statics[cnt].Shared.ToString(),
                    _ftn, Brushes.Black, xPos, yPos);

                xPos += colSize[2] * _charWidth;
                e.Graphics.DrawString(_statics[cnt].VarDescription,
                    _ftn, Brushes.Black, xPos, yPos);

                yPos += _lineHeight;
            }

            // With no rows left, including an empty collection after its single blank page,
            // printing stops.
            if (bPageDone)
                e.HasMorePages = false;
            else
                e.HasMorePages = true;
            _pageNum++;

            PrintFooter(e);
        }
    }
}
