/*
 * Converts between integers and their text forms. Formatting defaults to unpadded hex, parsing
 * reports failure through a maximum-value result instead of an exception, and IsDimensionValueOk
 * checks whether a value fits a 1, 2 or 4 byte field.
 */
using EldeTro;
using System;

namespace EldeTro.Utils
{
    public class VTBCANOpenDataConverter
    {
        /// <summary>
        /// Defaults to uppercase hex with no padding; negative values show their two's complement,
        /// e.g. -1 gives "FFFFFFFF".
        /// </summary>
        public static string DataToString(int v)
        {
            return DataToString(v, "X");
        }

        public static string DataToString(int v, string format)
        {
            return v.ToString(format);
        }

        public static int StringToData(string v)
        {
            return StringToData(v, 16);
        }

        /// <summary>
        /// Null or empty text yields 0. Any parse failure, including a base other than 2, 8, 10 or
        /// 16, yields int.MaxValue, so a genuine "7FFFFFFF" cannot be told apart from an error. In
        /// base 16 an optional 0x prefix is accepted, and "FFFFFFFF" returns -1.
        /// </summary>
        public static int StringToData(string v, int baseData)
        {
            if (string.IsNullOrEmpty(v)) return 0;
            int res = int.MaxValue;
            try
            {
                res = Convert.ToInt32(v, baseData);
            }
            catch { res = int.MaxValue; }
            return res;
        }

        public static string DataUInt32ToString(uint v)
        {
            return DataUInt32ToString(v, "X");
        }
        public static string DataUInt32ToString(uint v, string format)
        {
            return v.ToString(format);
        }
        public static uint StringToDataUInt32(string v)
        {
            return StringToDataUInt32(v, 16);
        }
        /// <summary>
        /// Same rules with uint.MaxValue as the failure value; in base 16, "FFFFFFFF" is
        /// 4294967295, which equals that value.
        /// </summary>
        public static uint StringToDataUInt32(string v, int baseData)
        {
            if (string.IsNullOrEmpty(v)) return 0;
            uint res = uint.MaxValue;
            try
            {
                res = Convert.ToUInt32(v, baseData);
            }
            catch { res = uint.MaxValue; }
            return res;
        }
        /// <summary>
        /// True when val fits in dim bytes: non-negative values must have zero upper bytes (e.g.
        /// 0x1FF fails for dim 1), and negative values must lie within the signed range of the
        /// field. Any dim other than 1, 2 or 4 gives false.
        /// </summary>
        public static bool IsDimensionValueOk(int val, int dim)
        {
            if (val >= 0)
            {
                // These are the bytes above the low one; a field of dim bytes needs every byte
                // beyond it to be zero, e.g. 0x1FF has l = 1.
                byte hh = (byte)((val >> 24) & 0x00FF);
                byte h = (byte)((val >> 16) & 0x00FF);
                byte l = (byte)((val >> 8) & 0x00FF);

                switch (dim)
                {
                    case 1:
                        if ((hh == 0) && (h == 0) && (l == 0)) return true;
                        else return false;
                    case 2:
                        if ((hh == 0) && (h == 0)) return true;
                        else return false;
                    case 4:
                        return true;
                    default:
                        return false;
                }
            }
            else
            {
                switch (dim)
                {
                    case 1:
                        // The cast keeps only the low byte, so e.g. -129 becomes 127; such
                        // values are rejected because they are below the signed range.
                        sbyte b1 = (sbyte)val;
                        if ((val >= sbyte.MinValue) && (b1 < 0)) return true;
                        else return false;
                    case 2:
                        // Values below -32768 fail the range test, e.g. -40000, whose cast to
                        // short would be the positive 25536.
                        short b2 = (short)val;
                        if ((val >= short.MinValue) && (b2 < 0)) return true;
                        else return false;
                    case 4:
                        // Every negative int fits four bytes, so this case is always true.
                        int b4 = val;
                        if ((b4 >= Int32.MinValue) && (b4 < 0)) return true;
                        else return false;
                    default:
                        return false;
                }
            }
        }
    }

}
