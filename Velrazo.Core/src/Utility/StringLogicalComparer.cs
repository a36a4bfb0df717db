/*
 * Orders two strings by walking both in step: a digit run facing a digit run compares by numeric
 * value, anything else compares one upper-cased character at a time.
 */
namespace Velrazo.Core.Utility
{
    /// <summary>
    /// Compares strings as people read them: runs of digits by their number ("Var2" before
    /// "Var10"), the rest without regard to case.
    /// </summary>
    public static class StringLogicalComparer
    {
        public static int Compare(string x, string y)
        {
            // A null string sorts before any string, as string.Compare does.
            if (x == null || y == null)
                return string.Compare(x, y);
            int ix = 0, iy = 0;
            while (ix < x.Length && iy < y.Length)
            {
                if (char.IsDigit(x[ix]) && char.IsDigit(y[iy]))
                {
                    int sx = ix, sy = iy;
                    while (ix < x.Length && char.IsDigit(x[ix])) ix++;
                    while (iy < y.Length && char.IsDigit(y[iy])) iy++;
                    // Leading zeros are dropped, so "007" equals "7" here; then the shorter run is
                    // the smaller number ("9" before "10"), and runs of equal length compare digit
                    // by digit, so long runs never overflow.
                    string nx = x.Substring(sx, ix - sx).TrimStart('0');
                    string ny = y.Substring(sy, iy - sy).TrimStart('0');
                    if (nx.Length != ny.Length)
                        return nx.Length < ny.Length ? -1 : 1;
                    int cmp = string.CompareOrdinal(nx, ny);
                    if (cmp != 0)
                        return cmp < 0 ? -1 : 1;
                }
                else
                {
                    int cmp = char.ToUpperInvariant(x[ix]).CompareTo(char.ToUpperInvariant(y[iy]));
                    if (cmp != 0)
                        return cmp < 0 ? -1 : 1;
                    ix++;
                    iy++;
                }
            }
            // If one string ends first, the one with fewer characters left is smaller: "Var"
            // before "Var2".
            return (x.Length - ix).CompareTo(y.Length - iy);
        }
    }
}
