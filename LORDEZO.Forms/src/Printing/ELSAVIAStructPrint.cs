/*
 * Prints every structure with its elements beneath it. BeginPrintDocument flattens the structures
 * into one list in which each structure object comes before its own items, and measures the item
 * columns. PrintPageDocument walks that flat list one row at a time: structure rows carry only the
 * name at the margin, and item rows are indented and split into name, type and description
 * columns. Pages resume from _lineIdx, so a structure's items may continue on the next page.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Project.Structures;
using LORDEZO.Core.Services;

namespace LORDEZO.Forms.Printing
{
    /// <summary>
    /// Stampa le strutture dichiarate in un programma di PowerElsavia, ciascuna seguita
    /// dai suoi elementi.
    /// </summary>
    public class ELSAVIAStructPrint : ELSAVIAPrintDocument
    {
        protected ELSAVIAStructuresManager _structures;
        protected int _pageNum;

        protected Font _ftn;
        /// <summary>
        /// Position in _data, not in _structures, so paging can stop between two items of the same
        /// structure.
        /// </summary>
        protected int _lineIdx;
        protected float _lineHeight = -1;
        protected float _charWidth = -1;
        protected float _pageLinesNum = -1;

        /// <summary>
        /// Three item column widths in characters: name, type and description.
        /// </summary>
        protected List<int> colSize = new List<int>();

        /// <summary>
        /// Rows in print order, mixing structure objects and their items; rebuilt at the start of
        /// every print run.
        /// </summary>
        protected List<object> _data = new List<object>();

        public ELSAVIAStructPrint(ELSAVIAStructuresManager vars)
        {
            _structures = vars;
            DocumentName = ELSAVIAServiceManager.LocaleService["@_Defines"];
            _ftn = SystemFonts.DefaultFont;
        }


        protected override void BeginPrintDocument(System.Drawing.Printing.PrintEventArgs e)
        {
            base.BeginPrintDocument(e);

            e.Cancel = false;
            _pageNum = 0;
            _lineIdx = 0;

            colSize.Clear();
            // Both lists are cleared so a repeated run, such as a preview followed by a print,
            // does not append the rows a second time.
            _data.Clear();
            colSize.Add(0);
            colSize.Add(0);
            colSize.Add(0);

            foreach (var s in _structures)
            {
                // The structure is added before its items, so each name prints directly above its
                // elements.
                _data.Add(s);
                foreach(var v in s)
                {
                    // Only item texts are measured; structure names are drawn alone on their rows
                    // and do not move any column.
                    if (colSize[0] < v.Name.Length)
                        colSize[0] = v.Name.Length;
                    if (colSize[1] < v.VarType.Length)
                        colSize[1] = v.VarType.Length;
                    if (colSize[2] < v.Description.Length)
                        colSize[2] = v.Description.Length;
                    _data.Add(v);
                }
            }
        }

        protected override void PrintPageDocument(System.Drawing.Printing.PrintPageEventArgs e)
        {
            base.PrintPageDocument(e);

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

            for (int cnt = _lineIdx; cnt < _data.Count; cnt++)
            {
                if (yPos + _lineHeight > e.MarginBounds.Bottom)
                {
                    _lineIdx = cnt;
                    bPageDone = false;
                    break;
                }

                var dd = _data[cnt];
                float xPos = e.MarginBounds.Left;

                // The row type decides the layout: a structure row draws only its name, and
                // anything else is read as an item.
                if (dd is ELSAVIAStructureItemsCollection)
                {
                    var s = dd as ELSAVIAStructureItemsCollection;

                    e.Graphics.DrawString(s.Name, _ftn, Brushes.Black, xPos, yPos);
                }
                else
                {
                    var v = dd as ELSAVIAStructureItem;

                    // Items are indented two character widths under their structure name.
                    xPos += _charWidth * 2;
                    e.Graphics.DrawString(v.Name, _ftn, Brushes.Black, xPos, yPos);

                    // With an indent of 2 characters, a longest item name of 10 and 7 units per
                    // character, the type column starts 84 units right of the margin.
                    xPos += colSize[0] * _charWidth;
                    e.Graphics.DrawString(v.VarType, _ftn, Brushes.Black, xPos, yPos);

                    xPos += colSize[1] * _charWidth;
                    e.Graphics.DrawString(v.Description, _ftn, Brushes.Black, xPos, yPos);
                }

                yPos += _lineHeight;
            }

            // The framework keeps calling for pages until the whole flat list, headers included,
            // has been drawn.
            if (bPageDone)
                e.HasMorePages = false;
            else
                e.HasMorePages = true;
            _pageNum++;

            PrintFooter(e);
        }
    }
}
