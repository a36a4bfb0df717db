/*
 * Prints the global variables collection as a text table of name, type, export class, shared flag
 * and description, one variable per row. Widths are measured in BeginPrintDocument before any page
 * is drawn. PrintPageDocument lays the rows out left to right by those widths and pages through
 * the collection with the _lineIdx cursor. The state kept between PrintPage calls is the cursor
 * and the font metrics measured on the first page.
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
    /// Stampa le variabili in un programma di PowerElsavia, così come sono presentate
    /// nella tabella Variabili globali.
    /// </summary>
    public class ELSAVIAInternalVariablesPrint : ELSAVIAPrintDocument
    {
        protected ELSAVIAInternalVariablesCollection _vars;
        protected int _pageNum;

        protected Font _ftn;
        /// <summary>
        /// Resume position in _vars for the next page; zero at the start of every print run.
        /// </summary>
        protected int _lineIdx;
        /// <summary>
        /// Negative until the first page measures the font; these values are kept across print runs
        /// of this instance.
        /// </summary>
        protected float _lineHeight = -1;
        protected float _charWidth = -1;
        protected float _pageLinesNum = -1;

        /// <summary>
        /// One entry per drawn column; the description entry is measured but nothing is placed
        /// after it.
        /// </summary>
        protected List<int> colSize = new List<int>();

        public ELSAVIAInternalVariablesPrint(ELSAVIAInternalVariablesCollection vars)
        {
            _vars = vars;

            DocumentName = ELSAVIAServiceManager.LocaleService["@_Variabili"];
            _ftn = SystemFonts.DefaultFont;
        }


        protected override void BeginPrintDocument(System.Drawing.Printing.PrintEventArgs e)
        {
            base.BeginPrintDocument(e);

            // Resetting the cursor here lets a preview followed by a real print start again from
            // the first variable.
            e.Cancel = false;
            _pageNum = 0;
            _lineIdx = 0;

            colSize.Clear();
            colSize.Add(0);
            colSize.Add(0);
            colSize.Add(0);
            // The shared column is not measured: it always gets six character widths for the text
            // of Shared.
            colSize.Add(6);
            colSize.Add(0);

            // Every variable's Name, VarType, ExportClass and VarDescription must be non-null
            // because their Length is read.
            foreach (var v in _vars)
            {
                if (colSize[0] < v.Name.Length)
                    colSize[0] = v.Name.Length;
                if (colSize[1] < v.VarType.Length)
                    colSize[1] = v.VarType.Length;
                if (colSize[2] < v.ExportClass.Length)
                    colSize[2] = v.ExportClass.Length;
                if (colSize[4] < v.VarDescription.Length)
                    colSize[4] = v.VarDescription.Length;
            }

        }

        protected override void PrintPageDocument(System.Drawing.Printing.PrintPageEventArgs e)
        {
            base.PrintPageDocument(e);

            // Runs only on the first page an instance ever prints, when the fields still hold -1.
            if (_lineHeight < 0 || _pageLinesNum < 0)
            {
                SizeF s = e.Graphics.MeasureString("Ap", _ftn);
                _lineHeight = s.Height + 1;
                _charWidth = s.Width / 2;
                _pageLinesNum = e.MarginBounds.Height / _lineHeight;
            }
            PrintHeader(e);

            float yPos = e.MarginBounds.Top;
            bool bPageDone = true;

            for (int cnt = _lineIdx; cnt < _vars.Count; cnt++)
            {
                // When the next row would cross the bottom margin, the current index is saved and
                // the page ends; the same row is then drawn first on the next page.
                if (yPos + _lineHeight > e.MarginBounds.Bottom)
                {
                    _lineIdx = cnt;
                    bPageDone = false;
                    break;
                }

                float xPos = e.MarginBounds.Left;
                e.Graphics.DrawString(_vars[cnt].Name,
                    _ftn, Brushes.Black, xPos, yPos);

                // If the longest name has 12 characters and a character is 7 units wide, the type
                // column starts 84 units right of the margin.
                xPos += colSize[0] * _charWidth;
                e.Graphics.DrawString(_vars[cnt].VarType,
                    _ftn, Brushes.Black, xPos, yPos);

                xPos += colSize[1] * _charWidth;
                e.Graphics.DrawString(_vars[cnt].ExportClass,
                    _ftn, Brushes.Black, xPos, yPos);

                xPos += colSize[2] * _charWidth;
                e.Graphics.DrawString(_vars[cnt].Shared.ToString(),
                    _ftn, Brushes.Black, xPos, yPos);

                xPos += colSize[3] * _charWidth;
                e.Graphics.DrawString(_vars[cnt].VarDescription,
                    _ftn, Brushes.Black, xPos, yPos);

                yPos += _lineHeight;
            }

            // Asking for another page only while rows remain makes the framework stop after the
            // page that drew the last variable.
            if (bPageDone)
                e.HasMorePages = false;
            else
                e.HasMorePages = true;
            _pageNum++;

            PrintFooter(e);
        }
    }
}
