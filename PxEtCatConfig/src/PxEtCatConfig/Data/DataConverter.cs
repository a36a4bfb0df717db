/*
 * Formats a 64-bit value as 16 lowercase hex digits with its bytes in little-endian order.
 */
using System;
using System.Text;

namespace PxEtCatConfig.Data
{
    public static class DataConverter
    {
        public static string Int64ToHexString(Int64 val)
        {
            string strTemp = Convert.ToString(val, 16);

            // An odd-length result gets a leading zero so each pair is one whole byte.
            if (strTemp.Length % 2 != 0) { strTemp = "0" + strTemp; }

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < strTemp.Length; i += 2)
            {
                string str = strTemp.Substring(i, 2);
                // Prepending each pair reverses byte order: 0x1234 gives "3412", then padding
                // gives "3412000000000000".
                sb.Insert(0, str);
            }

            string sExit = sb.ToString();

            if (16 - sExit.Length > 0)
            {
                sExit = sExit.PadRight(16, '0'); //補0              
            }

            return sExit;
        }

        public static Int64 HexStringToInt64(string val)
        {          
            return 0;
        }


    }
}
