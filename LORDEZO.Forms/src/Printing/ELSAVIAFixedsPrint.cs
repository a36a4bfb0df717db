/*
 * Prints a collection of fixed variables as a five-column text table (start address, name, type,
 * export class, description) in the default system font. BeginPrintDocument resets the paging
 * cursor and measures the longest text of each column. PrintPageDocument then draws rows from
 * _lineIdx until the margin box is full, and stores where it stopped so the next PrintPage call
 * resumes there. Column positions are character counts multiplied by an average character width,
 * which is measured once per instance.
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
    /// Stampa le costanti dichiarate in un programma di PowerElsavia, come le variabili
    /// nella tabella Variabili globali.
    /// </summary>
    public class ELSAVIAFixedsPrint : ELSAVIAPrintDocument
    {
        protected ELSAVIAFixedVariablesCollection _fixeds;
        protected int _pageNum;

        protected Font _ftn;
        /// <summary>
        /// Index of the first row still to draw, reset to zero at the start of each print run and
        /// moved forward when a page fills up.
        /// </summary>
        protected int _lineIdx;
        /// <summary>
        /// -1 marks the font metrics as not yet measured; BeginPrintDocument does not reset these,
        /// so later print runs of the same instance reuse the first measurement.
        /// </summary>
        protected float _lineHeight = -1;
        protected float _charWidth = -1;
        protected float _pageLinesNum = -1;

        /// <summary>
        /// Column widths in characters, in drawing order, rebuilt for every print run.
        /// </summary>
        protected List<int> colSize = new List<int>();

        public ELSAVIAFixedsPrint(ELSAVIAFixedVariablesCollection vars)
        {
            _fixeds = vars;

            DocumentName = ELSAVIAServiceManager.LocaleService["@_Fixeds"];
            _ftn = SystemFonts.DefaultFont;
        }


        protected override void BeginPrintDocument(System.Drawing.Printing.PrintEventArgs e)
        {
            base.BeginPrintDocument(e);

            e.Cancel = false;
            _pageNum = 0;
            _lineIdx = 0;

            colSize.Clear();
            // The address column is not measured and always reserves five character widths.
            colSize.Add(5);
            colSize.Add(0);
            colSize.Add(0);
            colSize.Add(0);
            colSize.Add(0);

            // Name, VarType, ExportClass and VarDescription are read through Length, so each must
            // be non-null; an empty collection leaves the measured widths at zero.
            foreach (var v in _fixeds)
            {
                if (colSize[1] < v.Name.Length)
                    colSize[1] = v.Name.Length;
                if (colSize[2] < v.VarType.Length)
                    colSize[2] = v.VarType.Length;
                if (colSize[3] < v.ExportClass.Length)
                    colSize[3] = v.ExportClass.Length;
                if (colSize[4] < v.VarDescription.Length)
                    colSize[4] = v.VarDescription.Length;
            }

        }

        protected override void PrintPageDocument(System.Drawing.Printing.PrintPageEventArgs e)
        {
            base.PrintPageDocument(e);

            if (_lineHeight < 0 || _pageLinesNum < 0)
            {
                // Half the width of the two-letter sample serves as the average character width,
                // and one extra unit of height separates the rows.
                SizeF s = e.Graphics.MeasureString("Ap", _ftn);
                _lineHeight = s.Height + 1;
                _charWidth = s.Width / 2;
                _pageLinesNum = e.MarginBounds.Height / _lineHeight;
            }
            PrintHeader(e);

            float yPos = e.MarginBounds.Top;
            bool bPageDone = true;

            for (int cnt = _lineIdx; cnt < _fixeds.Count; cnt++)
            {
                // A row is drawn only if it fits entirely above the bottom margin: with Top 100,
                // Bottom 1000 and a line height of 15, rows start at 100, 115 … 985, so 60 rows
                // fit and the 61st starts the next page.
                if (yPos + _lineHeight > e.MarginBounds.Bottom)
                {
                    _lineIdx = cnt;
                    bPageDone = false;
                    break;
                }

                float xPos = e.MarginBounds.Left;
                e.Graphics.DrawString(_fixeds[cnt].StartAddr.ToString(),
                    _ftn, Brushes.Black, xPos, yPos);

                // Each column starts after the widest text of the one before it: with five
                // reserved characters of width 7, the name column starts 35 units right of the
                // margin.
                xPos += colSize[0] * _charWidth;
                e.Graphics.DrawString(_fixeds[cnt].Name,
                    _ftn, Brushes.Black, xPos, yPos);

                xPos += colSize[1] * _charWidth;
                e.Graphics.DrawString(_fixeds[cnt].VarType,
                    _ftn, Brushes.Black, xPos, yPos);

                xPos += colSize[2] * _charWidth;
                e.Graphics.DrawString(_fixeds[cnt].ExportClass,
                    _ftn, Brushes.Black, xPos, yPos);

                xPos += colSize[3] * _charWidth;
                e.Graphics.DrawString(_fixeds[cnt].VarDescription,
                    _ftn, Brushes.Black, xPos, yPos);

                yPos += _lineHeight;
            }

            // True makes the framework call this method again for another page; an empty
            // collection still yields one page with no rows.
            if (bPageDone)
                e.HasMorePages = false;
            else
                e.HasMorePages = true;
            _pageNum++;

            PrintFooter(e);
        }
    }
}
