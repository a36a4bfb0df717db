/*
 * Holds an object's code text with the editor's visible range and caret position; the
 * parameterless constructor gives empty code and null ranges.
 */
using System;
using FastColoredTextBoxNS;

namespace LORDEZO.DocumentViews.ObjectsEditor
{
    public class ObjectCodeData
    {
        public ObjectCodeData()
            : this("", null, null)
        {
        }
        public ObjectCodeData(string code, Range fl, Range cl)
        {
            Code = code;
            VisibleRange = fl;
            CurrentPos = cl;
        }

        public string Code { get; set; }
        public Range VisibleRange { get; set; }
        public Range CurrentPos { get; set; }
    }
}
