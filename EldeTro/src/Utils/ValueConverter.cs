/*
 * Val parses loosely formatted integer text using regular expressions that are built on first use
 * and then kept in public static fields shared by all callers. Int64ToHexString goes the other
 * way, turning a 64-bit value into 16 hex characters in little-endian byte order.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace EldeTro.Utils
{
    public static class ValueConverter
    {
        /// <summary>
        /// Each field is created lazily by its Create method, which does nothing once the field is
        /// set.
        /// </summary>
        public static System.Globalization.NumberFormatInfo _ni = null;
        public static Regex _numRegex = null;
        public static Regex _doubleRegex = null;
        public static Regex _exRegex = null;

        public static void CreateNumericInfo()
        {
            if (_ni == null)
            {
                _ni = new NumberFormatInfo();
                _ni.NumberDecimalSeparator = ".";
            }
        }

        public static void CreateExRegex()
        {
            if (_exRegex != null) return;
            _exRegex = new Regex("^0[Xx][0-9A-Fa-f]+$", RegexOptions.Compiled);
        }

        public static void CreateNumRegex()
        {
            if (_numRegex != null) return;
            _numRegex = new Regex("^-?\\d*?$", RegexOptions.Compiled);
        }

        public static void CreateDoubleRegex()
        {
            if (_doubleRegex != null) return;
            _doubleRegex = new Regex("^-?\\d*(\\.\\d+)?$", RegexOptions.Compiled);
        }

        public static int
        Val(string Str)
        {
            int val;
            string str = Str.Trim();
            // Text shorter than two characters skips the patterns, so an empty string or "-"
            // throws FormatException, while "7" returns 7.
            if(str.Length < 2)
            {
                return Convert.ToInt32(str);
            }
            ValueConverter.CreateExRegex();
            ValueConverter.CreateNumericInfo();
            ValueConverter.CreateNumRegex();
            ValueConverter.CreateDoubleRegex();
            if (ValueConverter._exRegex.IsMatch(str))
            {
                try
                {
                    // Base 16 conversion accepts the 0x prefix: "0x1F" gives 31 and "0xFFFFFFFF"
                    // gives -1, while more than eight digits overflow and become 0.
                    val = Convert.ToInt32(str, 16);
                }
                catch
                {
                    val = 0;
                }
            }
            else
            if (ValueConverter._doubleRegex.IsMatch(str))
            {
                // Decimal text is truncated toward zero by keeping the part before the point:
                // "12.7" gives 12, "-3.5" gives -3, and ".5" and "-.5" give 0. Whole numbers
                // outside the Int32 range throw OverflowException.
                if (str.IndexOf(".") < 0)
                    val = Convert.ToInt32(str);
                else
                {
                    string[] str2 = str.Split(new char[] { '.' });
                    if (str2.Length != 2)
                        val = 0;
                    else
                    {
                        val = (str2[0].Length == 0 || str2[0] == "-") ? 0 : Convert.ToInt32(str2[0]);
                    }
                }
            }
            else
            if(ValueConverter._numRegex.IsMatch(str))
            {
                val = Convert.ToInt32(str);
            }
            else
            {
                // Anything else returns 0, including "abc" and "12.", because the decimal pattern
                // needs a digit after the point.
                val = 0;
            }
            return val;
        }

        /// <summary>
        /// Reverses the byte order of the hex text and pads on the right, e.g. 0x1234 gives
        /// "3412000000000000". Negative values use all 16 lowercase digits of the two's complement,
        /// so -1 gives "ffffffffffffffff".
        /// </summary>
        public static string Int64ToHexString(Int64 val)
        {
            string hexVal = Convert.ToString(val, 16);
            if (hexVal.Length % 2 != 0)
            {
                hexVal = "0" + hexVal;
            }
            StringBuilder str = new StringBuilder();
            for (int i = 0; i < hexVal.Length; i += 2)
            {
                string val2 = hexVal.Substring(i, 2);
                str.Insert(0, val2);
            }
            string res = str.ToString();
            if(16- res.Length > 0)
            {
                res = res.PadRight(16, '0');
            }
            return res;
        }
    }
}
