/*
 * Text style that underlines a range with a zigzag drawn in a private copy of the supplied pen.
 */
using System;
using System.Drawing;
using FastColoredTextBoxNS;

namespace ValmeTix.Forms.Editors.Text.ELSAVIA
{
    public class PxELSAVIAErrorStyle : Style
    {
        Pen _pen;
        public PxELSAVIAErrorStyle(Pen pen)
        {
            // Cloning lets the caller dispose or change its pen without affecting this style.
            _pen = (Pen)pen.Clone();
        }

        public override void Draw(Graphics gr, System.Drawing.Point position, FastColoredTextBoxNS.Range range)
        {
            Size size = GetSizeOfRange(range);
            Rectangle rect = new Rectangle(position, size);
            //draw zigzag line
            for (int offsetX = position.X; offsetX < position.X + size.Width; offsetX += 3)
            {
                gr.DrawLine(_pen, new System.Drawing.Point(offsetX, rect.Bottom), new System.Drawing.Point(offsetX + 3, rect.Bottom - 3));
                // Each pass draws a 3 px rise then a 3 px fall, so offsetX advances 6 per pass: a
                // 12 px range starts passes at X and X+6.
                offsetX += 3;
                gr.DrawLine(_pen, new System.Drawing.Point(offsetX, rect.Bottom - 3), new System.Drawing.Point(offsetX + 3, rect.Bottom));
            }
        }
    }
}
