/*
 * Prints each vector variable followed by its bit variables, one line per entry, across as many
 * pages as needed. BeginPrintDocument flattens the dictionary into _vars, with each vector placed
 * before its own bits, and records the longest bit index, name and description in characters.
 * PrintPageDocument then draws rows starting at _lineIdx and saves where it stopped so the next
 * page resumes there. Vector rows show only the name at the margin. Bit rows are indented two
 * character widths and laid out in columns spaced by those lengths.
 */
using System.Collections.Generic;
using System.Drawing;
using LORDEZO.Core;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services;
using ID = LORDEZO.Forms.Res.WinIDs;

namespace LORDEZO.Forms.Printing
{
	public class ELSAVIABitsPrint : ELSAVIAPrintDocument
	{
		protected ELSAVIABitVariablesDictionary _bitsVars;
		protected int _pageNum;
		protected Font _ftn;
		protected int _lineIdx;
		protected float _lineHeight = -1;
		protected float _charWidth = -1;
		protected float _pageLinesNum = -1;
		protected List<int> colSize = new List<int>( );
		protected List<object> _vars = new List<object>( );

		public ELSAVIABitsPrint(ELSAVIABitVariablesDictionary vars)
		{
			_bitsVars = vars;

			DocumentName = ELSAVIAServiceManager.LocaleService["@_Defines"];

			_ftn = SystemFonts.DefaultFont;
		}
		protected override void BeginPrintDocument(System.Drawing.Printing.PrintEventArgs e)
		{
			base.BeginPrintDocument(e);
			e.Cancel = false;
			// Paging state is reset on each print run so that a second print starts again from the
			// first row.
			_pageNum = 0;
			_lineIdx = 0;
			colSize.Add(0);
			colSize.Add(0);
			colSize.Add(0);

			_vars.Clear( );
			// Keeping each vector directly before its bits lets the page loop tell rows apart by
			// type alone.
			foreach( ELSAVIAVectorVariable v in _bitsVars.Keys )
			{
				_vars.Add(v);
				foreach( ELSAVIABitVariable b in _bitsVars[v] )
				{
					_vars.Add(b);
				}
			}

			foreach( object o in _vars )
			{
				// Only bit rows set the column widths, since vector names are drawn alone on their
				// line.
				if( !(o is ELSAVIAVectorVariable )) if( o is ELSAVIABitVariable )
					{
						ELSAVIABitVariable bit = o as ELSAVIABitVariable;
						if( colSize[0] < bit.BitIndex.ToString( ).Length )
							colSize[0] = bit.BitIndex.ToString( ).Length;
						if( colSize[1] < bit.Name.Length )
							colSize[1] = bit.Name.Length;
						if( colSize[2] < bit.VarDescription.Length )
							colSize[2] = bit.VarDescription.Length;
					}
			}
		}

		protected override void PrintPageDocument(System.Drawing.Printing.PrintPageEventArgs e)
		{
			base.PrintPageDocument(e);

			// Metrics are measured once on the first page and then reused; _charWidth is half the
			// width of the two-character sample, so "Ap" measuring 14 units gives 7 per character.
			if( _lineHeight < 0 || _pageLinesNum < 0 )
			{
				SizeF currSize = e.Graphics.MeasureString("Ap", _ftn);
				_lineHeight = currSize.Height + 1.0f;
				_charWidth = currSize.Width / 2.0f;
				_pageLinesNum = e.MarginBounds.Height / _lineHeight;
			}
			PrintHeader(e);

			float yPos = e.MarginBounds.Top;
			bool allPrinted = true;
			for( int idx = _lineIdx; idx < _vars.Count; idx++ )
			{
				// When the next line would pass the limit, the index is stored so the next call
				// resumes at this row.
				if( yPos + _lineHeight > e.MarginBounds.Height )
				{
					_lineIdx = idx;
					allPrinted = false;
					break;
				}
				object o = _vars[idx];
				float xPos = e.MarginBounds.Left;
				if( o is ELSAVIAVectorVariable )
				{
					ELSAVIAVectorVariable v = o as ELSAVIAVectorVariable;
					e.Graphics.DrawString(v.Name, _ftn, Brushes.Black, xPos, yPos);
					yPos += _lineHeight;
					continue;
				}
				xPos += _charWidth * 2;
				ELSAVIABitVariable bit = o as ELSAVIABitVariable;
				e.Graphics.DrawString(bit.BitIndex.ToString( ), _ftn, Brushes.Black, xPos, yPos);
				// Widths are counted in characters, so a widest index of "12" at 7 units per
				// character moves the name 14 units right.
				xPos += colSize[0] * _charWidth;
				e.Graphics.DrawString(bit.Name, _ftn, Brushes.Black, xPos, yPos);
				xPos += colSize[1] * _charWidth;
				e.Graphics.DrawString(bit.VarDescription, _ftn, Brushes.Black, xPos, yPos);
				yPos += _lineHeight;
			}

			// Setting HasMorePages to true makes the print system call this method again for
			// another page.
			if( allPrinted )
				e.HasMorePages = false;
			else
				e.HasMorePages = true;

			_pageNum++;
			PrintFooter(e);
		}
	}
}
