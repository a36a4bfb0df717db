// Stand-in for FastColoredTextBox's Place (outside library, not served by any registry here):
// a position in the text, iChar columns into line iLine. Written from the callers in
// ValmeTix.Forms.Editors, LORDEZO.Core and LORDEZO.DocumentViews.
using System;

namespace FastColoredTextBoxNS
{
    public struct Place : IEquatable<Place>
    {
        public int iChar;
        public int iLine;

        public Place(int iChar, int iLine)
        {
            this.iChar = iChar;
            this.iLine = iLine;
        }

        public static Place Empty { get { return new Place(0, 0); } }

        public bool Equals(Place other) { return iChar == other.iChar && iLine == other.iLine; }
        public override bool Equals(object obj) { return obj is Place && Equals((Place)obj); }
        public override int GetHashCode() { return iLine * 65536 ^ iChar; }
        public override string ToString() { return "(" + iChar + "," + iLine + ")"; }

        static int Cmp(Place a, Place b) { return a.iLine != b.iLine ? a.iLine.CompareTo(b.iLine) : a.iChar.CompareTo(b.iChar); }
        public static bool operator ==(Place a, Place b) { return a.Equals(b); }
        public static bool operator !=(Place a, Place b) { return !a.Equals(b); }
        public static bool operator <(Place a, Place b) { return Cmp(a, b) < 0; }
        public static bool operator >(Place a, Place b) { return Cmp(a, b) > 0; }
        public static bool operator <=(Place a, Place b) { return Cmp(a, b) <= 0; }
        public static bool operator >=(Place a, Place b) { return Cmp(a, b) >= 0; }
    }
}
