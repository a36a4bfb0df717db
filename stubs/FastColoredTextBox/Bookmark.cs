// Stand-in for FastColoredTextBox's bookmarks (outside library, not served by any registry here):
// marks on lines, painted in the line-number margin. Written from the callers in
// LORDEZO.Core.
using System.Collections.Generic;
using System.Drawing;

namespace FastColoredTextBoxNS
{
    public class Bookmark
    {
        public Bookmark(FastColoredTextBox tb, string name, int lineIndex)
        {
            TB = tb;
            Name = name;
            LineIndex = lineIndex;
        }

        public FastColoredTextBox TB { get; private set; }
        public string Name { get; set; }
        public int LineIndex { get; set; }

        public virtual void Paint(Graphics gr, Rectangle lineRect)
        {
            gr.FillEllipse(Brushes.SteelBlue, 2, lineRect.Top + 1, lineRect.Height - 2, lineRect.Height - 2);
        }
    }

    public class Bookmarks : List<Bookmark>
    {
        /// <summary>Removes the bookmarks of a line.</summary>
        public void Remove(int lineIndex)
        {
            RemoveAll(b => b.LineIndex == lineIndex);
        }
    }
}
