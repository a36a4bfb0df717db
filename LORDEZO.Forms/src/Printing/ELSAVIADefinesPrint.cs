/*
 * Prints a collection of define variables as rows of name, value and description, spread over as
 * many pages as needed. BeginPrintDocument resets paging state and records the longest name, value
 * and description in characters. PrintPageDocument then draws rows from _lineIdx onward, placing
 * each column at the previous column's widest length times a measured character width, and stores
 * where it stopped for the next page.
 */
using System.Collections.Generic;
using System.Drawing;
using LORDEZO.Core;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services;
using ID = LORDEZO.Forms.Res.WinIDs;

namespace LORDEZO.Forms.Printing
{
	public class ELSAVIADefinesPrint : ELSAVIAPrintDocument
	{
		protected ELSAVIADefineVariablesCollection _defines;
		protected int _pageNum;
		protected Font _ftn;
		protected int _lineIdx;
		protected float _lineHeight = -1;
		protected float _charWidth = -1;
		protected float _pageLinesNum = -1;
		protected List<int> colSize = new List<int>( );

		public ELSAVIADefinesPrint(ELSAVIADefineVariablesCollection vars)
		{
			_defines = vars;

			DocumentName = ELSAVIAServiceManager.LocaleService["@_Defines"];

			_ftn = SystemFonts.DefaultFont;
		}
		protected override void BeginPrintDocument(System.Drawing.Printing.PrintEventArgs e)
		{
			base.BeginPrintDocument(e);
			e.Cancel = false;
			_pageNum = 0;
			// Resetting these fields lets the same document be printed again from the first
			// define.
			_lineIdx = 0;
			colSize.Add(0);
			colSize.Add(0);
			colSize.Add(0);
			foreach( ELSAVIADefineVariable d in _defines )
			{
				if( colSize[0] < d.Name.Length )
					colSize[0] = d.Name.Length;
				if( colSize[1] < d.Val.Length )
					colSize[1] = d.Val.Length;
				if( colSize[2] < d.VarDescription.Length )
					colSize[2] = d.VarDescription.Length;
			}
		}

		protected override void PrintPageDocument(System.Drawing.Printing.PrintPageEventArgs e)
		{
			base.PrintPageDocument(e);

			// Line height and character width come from measuring "Ap" once; the added 1.0f puts a
			// small gap between lines.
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
			for( int idx = _lineIdx; idx < _defines.Count; idx++ )
			{
				// Storing idx here lets the next page call start with this same row.
				if( yPos + _lineHeight > e.MarginBounds.Height )
				{
					_lineIdx = idx;
					allPrinted = false;
					break;
				}
				float xPos = e.MarginBounds.Left;
				e.Graphics.DrawString(_defines[idx].Name, _ftn, Brushes.Black, xPos, yPos);
				// A name column 10 characters wide at 7 units per character puts the value 70
				// units right of the margin.
				xPos += colSize[0] * _charWidth;
				e.Graphics.DrawString(_defines[idx].Val, _ftn, Brushes.Black, xPos, yPos);
				xPos += colSize[1] * _charWidth;
				e.Graphics.DrawString(_defines[idx].VarDescription, _ftn, Brushes.Black, xPos, yPos);
				yPos += _lineHeight;
			}

			// HasMorePages set to true asks the print system for another call to print the
			// remaining rows.
			if( allPrinted )
				e.HasMorePages = false;
			else
				e.HasMorePages = true;

			_pageNum++;
			PrintFooter(e);
		}
	}
}
