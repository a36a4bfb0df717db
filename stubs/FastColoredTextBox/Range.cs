// Stand-in for FastColoredTextBox's Range (outside library, not served by any registry here): a
// stretch of text in one box, from Start to End. Written from the callers in
// ValmeTix.Forms.Editors, LORDEZO.Core and LORDEZO.DocumentViews.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace FastColoredTextBoxNS
{
    public class Range
    {
        private Place _start;
        private Place _end;

        /// <summary>The box that holds this text.</summary>
        public readonly FastColoredTextBox tb;

        public Range(FastColoredTextBox tb) : this(tb, Place.Empty, Place.Empty)
        {
        }

        public Range(FastColoredTextBox tb, int iStartChar, int iStartLine, int iEndChar, int iEndLine)
            : this(tb, new Place(iStartChar, iStartLine), new Place(iEndChar, iEndLine))
        {
        }

        public Range(FastColoredTextBox tb, Place start, Place end)
        {
            this.tb = tb;
            _start = start;
            _end = end;
        }

        /// <summary>Setting Start collapses the range there; End then extends it.</summary>
        public Place Start
        {
            get { return _start; }
            set { _start = _end = value; Changed(); }
        }

        public Place End
        {
            get { return _end; }
            set { _end = value; Changed(); }
        }

        internal void Set(Place start, Place end)
        {
            _start = start;
            _end = end;
            Changed();
        }

        private void Changed()
        {
            if (tb != null && ReferenceEquals(tb.Selection, this))
                tb.Invalidate();
        }

        public bool IsEmpty { get { return _start == _end; } }

        internal Place From { get { return _start < _end ? _start : _end; } }
        internal Place To { get { return _start < _end ? _end : _start; } }

        public string Text { get { return tb.GetText(From, To, "\r\n"); } }

        public Range Clone()
        {
            return new Range(tb, _start, _end);
        }

        /// <summary>Puts Start before End.</summary>
        public void Normalize()
        {
            if (_start > _end)
                Set(_end, _start);
        }

        public bool Contains(Place place)
        {
            return place >= From && place < To;
        }

        /// <summary>Matches of the pattern on each line, those lying wholly inside the range.</summary>
        public IEnumerable<Range> GetRangesByLines(string regexPattern, RegexOptions options)
        {
            Regex regex = new Regex(regexPattern, options);
            Place from = From, to = To;
            for (int i = from.iLine; i <= to.iLine && i < tb.LinesCount; i++)
            {
                foreach (Match m in regex.Matches(tb.Lines[i]))
                {
                    Range r = new Range(tb, m.Index, i, m.Index + m.Length, i);
                    if (r._start >= from && r._end <= to)
                        yield return r;
                }
            }
        }

        /// <summary>Matches of the regex over the range's text (lines joined by "\n"); a group
        /// named "range" narrows a match to that group.</summary>
        public IEnumerable<Range> GetRanges(Regex regex)
        {
            Place from = From;
            string text = tb.GetText(from, To, "\n");
            foreach (Match m in regex.Matches(text))
            {
                Group g = m.Groups["range"].Success ? m.Groups["range"] : m.Groups[0];
                yield return new Range(tb, Offset(from, text, g.Index), Offset(from, text, g.Index + g.Length));
            }
        }

        private static Place Offset(Place from, string text, int index)
        {
            int line = from.iLine, ch = from.iChar;
            for (int i = 0; i < index; i++)
            {
                if (text[i] == '\n') { line++; ch = 0; }
                else ch++;
            }
            return new Place(ch, line);
        }

        public void SetStyle(Style style)
        {
            tb.SetStyle(style, From, To, true);
        }

        public void SetStyle(Style style, Regex regex)
        {
            foreach (Range r in GetRanges(regex))
                r.SetStyle(style);
        }

        public void ClearStyle(params Style[] styles)
        {
            foreach (Style style in styles)
                tb.SetStyle(style, From, To, false);
        }
    }
}
