/*
 * Prints every structure held by a structures manager. Each structure's name is printed on its own
 * line, followed by its items, indented, with name, type and description columns.
 * BeginPrintDocument walks the manager once, building a flat list of structures and items and
 * measuring the longest text of each item column. PrintPageDocument draws that list from _lineIdx,
 * one entry per line, until the next line would pass the limit, then saves the index for the next
 * page event. Font metrics are measured on the first page and reused.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Drawing;
using LORDEZO.Core.Services;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Project.Structures;

namespace LORDEZO.Core.Printing
{
    public class ELSAVIAStructPrint : ELSAVIAPrintDocument
    {
        protected ELSAVIAStructuresManager _structures;
        /// <summary>
        /// Page counter, advanced after each page.
        /// </summary>
        protected int _pageNum = 0;
        protected Font _ftn;
        protected int _lineIdx = 0;
        /// <summary>
        /// -1 marks metrics not yet measured; the first page replaces them.
        /// </summary>
        protected float _lineHeight = -1;
        protected float _charWidth = -1;
        protected float _pageLinesNum = -1;
        /// <summary>
        /// Longest item name, type and description in characters; structure names are not measured.
        /// </summary>
        protected List<int> colSize = new List<int>();
        /// <summary>
        /// Print order: a structure followed by its items, then the next structure; row type
        /// decides how each entry is drawn.
        /// </summary>
        protected List<object> _data = new List<object>();

        public ELSAVIAStructPrint(ELSAVIAStructuresManager vars)
            : base()
        {
            this._structures = vars;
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
            // Both lists are emptied before refilling, so printing the same document again does
            // not duplicate rows.
            this._data.Clear();
            this.colSize.Clear();
            this.colSize.Add(0);
            this.colSize.Add(0);
            this.colSize.Add(0);

            // Measuring and flattening happen in the same pass; an empty structure adds just its
            // name line.
            foreach (ELSAVIAStructureItemsCollection items in this._structures)
            {
                this._data.Add(items);
                foreach (ELSAVIAStructureItem item in items)
                {
                    if (this.colSize[0] < item.Name.Length)
                        this.colSize[0] = item.Name.Length;

                    if (this.colSize[1] < item.VarType.Length)
                        this.colSize[1] = item.VarType.Length;

                    if (this.colSize[2] < item.Description.Length)
                        this.colSize[2] = item.Description.Length;

                    this._data.Add(item);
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
                // The average character width comes from half the width of "Ap".
                this._charWidth = size.Width / 2;

                this._pageLinesNum = (int)(e.MarginBounds.Height / this._lineHeight);
            }

            // Stampa le intestazioni
            PrintHeader(e);

            float y = e.MarginBounds.Top;
            int i = _lineIdx;
            bool theEnd = true;


            for (; i < this._data.Count; i++)
            {
                // The entry that does not fit is left for the next page, with its index kept in
                // _lineIdx.
                if (y + this._lineHeight > e.MarginBounds.Height)
                {
                    this._lineIdx = i;
                    theEnd = false;
                    break;
                }

                object o = this._data[i];

                float x = e.MarginBounds.Left;

                // Structure rows print only the name at the left margin.
                if (o is ELSAVIAStructureItemsCollection)
                {
                    ELSAVIAStructureItemsCollection strItems = o as ELSAVIAStructureItemsCollection;
                    e.Graphics.DrawString(strItems.Name, this._ftn, Brushes.Black,
                        x, y);
                }
                else
                {
                    ELSAVIAStructureItem item = o as ELSAVIAStructureItem;

                    // Items are indented two characters, then each column is shifted by the width
                    // of the previous one. Example: charWidth 6 and a longest name of 10 put the
                    // type 60 units after the name.
                    x += (this._charWidth * 2);
                    e.Graphics.DrawString(item.Name, this._ftn, Brushes.Black,
                        x, y);

                    x += (this.colSize[0] * this._charWidth);
                    e.Graphics.DrawString(item.VarType, this._ftn, Brushes.Black,
                        x, y);

                    x += (this.colSize[1] * this._charWidth);
                    e.Graphics.DrawString(item.Description, this._ftn, Brushes.Black,
                        x, y);
                }

                y += this._lineHeight;
            }

            // HasMorePages true makes the framework raise another page event, which resumes from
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
