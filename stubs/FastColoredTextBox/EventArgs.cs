// Stand-in for FastColoredTextBox's event arguments (outside library, not served by any registry
// here), with the members that ValmeTix.Forms.Editors, LORDEZO.Core and LORDEZO.DocumentViews use.
using System;
using System.Drawing;

namespace FastColoredTextBoxNS
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Range changedRange) { ChangedRange = changedRange; }
        public Range ChangedRange { get; private set; }
    }

    /// <summary>Asks how a line is indented: Shift moves the line itself, ShiftNextLines the
    /// lines after it (relative to the line before its own shift).</summary>
    public class AutoIndentEventArgs : EventArgs
    {
        public AutoIndentEventArgs(int iLine, string lineText, string prevLineText, int tabLength)
        {
            this.iLine = iLine;
            LineText = lineText;
            PrevLineText = prevLineText;
            TabLength = tabLength;
        }
        public int iLine { get; private set; }
        public string LineText { get; private set; }
        public string PrevLineText { get; private set; }
        public int TabLength { get; private set; }
        public int Shift { get; set; }
        public int ShiftNextLines { get; set; }
    }

    public class PaintLineEventArgs : EventArgs
    {
        public PaintLineEventArgs(int lineIndex, Rectangle lineRect, Graphics gr, Rectangle clipRect)
        {
            LineIndex = lineIndex;
            LineRect = lineRect;
            Graphics = gr;
            ClipRectangle = clipRect;
        }
        public int LineIndex { get; private set; }
        public Rectangle LineRect { get; private set; }
        public Graphics Graphics { get; private set; }
        public Rectangle ClipRectangle { get; private set; }
    }
}
