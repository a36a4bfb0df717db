// Stand-in for FastColoredTextBox's styles (outside library, not served by any registry here): a
// style draws a run of characters that carries it. Written from the callers in
// ValmeTix.Forms.Editors and LORDEZO.Core.
using System;
using System.Drawing;

namespace FastColoredTextBoxNS
{
    public abstract class Style : IDisposable
    {
        public abstract void Draw(Graphics gr, Point position, Range range);

        /// <summary>Pixel size of a one-line range in its box.</summary>
        public static Size GetSizeOfRange(Range range)
        {
            return new Size((range.To.iChar - range.From.iChar) * range.tb.CharWidth, range.tb.CharHeight);
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>Draws the characters themselves, in a colour, background and font style.</summary>
    public class TextStyle : Style
    {
        public TextStyle(Brush foreBrush, Brush backgroundBrush, FontStyle fontStyle)
        {
            ForeBrush = foreBrush;
            BackgroundBrush = backgroundBrush;
            FontStyle = fontStyle;
        }

        public Brush ForeBrush { get; set; }
        public Brush BackgroundBrush { get; set; }
        public FontStyle FontStyle { get; set; }

        public override void Draw(Graphics gr, Point position, Range range)
        {
            FastColoredTextBox tb = range.tb;
            if (BackgroundBrush != null)
                gr.FillRectangle(BackgroundBrush, new Rectangle(position, GetSizeOfRange(range)));
            using (Font font = new Font(tb.Font, FontStyle))
                tb.DrawChars(gr, range.Text, position, ForeBrush, font);
        }
    }
}
