using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace EvvaTo.Utility
{
    /// <summary>
    /// C-runtime style helpers used by the compiler and the linkers. The print functions take
    /// .NET composite formats ("{0:X08}"), formatted with the invariant culture; a format given
    /// without arguments is written as it stands.
    /// </summary>
    public static class BuilderUtils
    {
        private static readonly Regex _atofRegex = new Regex(@"^\s*[+-]?(\d+\.?\d*|\.\d+)([eE][+-]?\d+)?");
        private static readonly Regex _atoiRegex = new Regex(@"^\s*[+-]?\d+");

        /// <summary>
        /// Returns a 1-based position of find in src searching from the 0-based StartIdx, or -1
        /// when not found; a negative start is clamped to 0.
        /// </summary>
        public static int InStr(int StartIdx, string src, string find)
        {
            if (StartIdx < 0)
            {
                StartIdx = 0;
            }
            if (StartIdx > src.Length)
            {
                return -1;
            }
            int idx = src.IndexOf(find, StartIdx, StringComparison.Ordinal);
            if (idx == -1)
                return -1;
            return idx + 1;
        }

        public static bool IsNumeric(string str)
        {
            double d;
            return double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }

        /// <summary>
        /// Returns the path with a directory separator at its end, so that file names can be
        /// appended to it; null gives an empty string.
        /// </summary>
        public static string NormalizzaPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return string.Empty;
            if (path.EndsWith("\\") || path.EndsWith("/"))
                return path;
            return path + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Puts c at index, lengthening the string with spaces when it is shorter.
        /// </summary>
        public static void SetChar(ref string str, int index, char c)
        {
            StringBuilder sb = new StringBuilder(str ?? string.Empty);
            while (sb.Length <= index)
                sb.Append(' ');
            sb[index] = c;
            str = sb.ToString();
        }

        /// <summary>
        /// Value of the number at the start of str, as C's atof: 0 when there is none.
        /// </summary>
        public static double atof(string str)
        {
            Match m = _atofRegex.Match(str ?? string.Empty);
            if (!m.Success)
                return 0;
            return double.Parse(m.Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Value of the integer at the start of str, as C's atoi: 0 when there is none.
        /// </summary>
        public static int atoi(string str)
        {
            Match m = _atoiRegex.Match(str ?? string.Empty);
            int val;
            if (!m.Success || !int.TryParse(m.Value.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out val))
                return 0;
            return val;
        }

        /// <summary>
        /// True when the first n characters of the two strings are the same, as C's strncmp
        /// giving 0.
        /// </summary>
        public static bool StrNcmp(string str1, string str2, int n)
        {
            return string.CompareOrdinal(str1, 0, str2, 0, n) == 0;
        }

        /// <summary>
        /// Copies the first n characters of src into dest (all of src when it is shorter, none
        /// when n is not positive).
        /// </summary>
        public static void strncpy(ref string dest, string src, int n)
        {
            if (n <= 0 || src == null)
                dest = string.Empty;
            else
                dest = src.Length <= n ? src : src.Substring(0, n);
        }

        /// <summary>
        /// Address that follows the table at the start of the application image, as Build
        /// (TabellaFlash) lays it out: a 21-byte entry for the scan and one for each page (pages 0
        /// and 1 at least), then 23 bytes of size, Tau, TauTime, calibration and a closing zero.
        /// </summary>
        public static uint CalcolaDimHeader(uint startAddr, int pageCount)
        {
            return (uint)(startAddr + 21 * (1 + Math.Max(2, pageCount)) + 23);
        }

        public static void sprintf(ref string dest, string format, params object[] args)
        {
            dest = Format(format, args);
        }

        public static void fprintf(TextWriter stream, string format, params object[] args)
        {
            stream.Write(Format(format, args));
        }

        /// <summary>
        /// Writes the formatted text as bytes at the stream's current position, over what is
        /// there.
        /// </summary>
        public static void fsprintf(Stream stream, string format, params object[] args)
        {
            byte[] data = Encoding.ASCII.GetBytes(Format(format, args));
            stream.Write(data, 0, data.Length);
        }

        private static string Format(string format, object[] args)
        {
            if (args == null || args.Length == 0)
                return format;
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }
    }
}
