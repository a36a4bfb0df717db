/*
 * Converts text to and from a hex form in which each character becomes three hex digits of its
 * code times 9 minus 254, and handles marker prefixes around such text. Decoding reverses the
 * arithmetic on each three-digit group and wraps any parse failure in an ApplicationException that
 * holds the input and the partial output.
 */
using System;

namespace EvvaTo.Utility
{
    class PxBuildCripter
    {
        internal const string BeginHexCode = "$$BEGIN_CODE_HEX";
        internal const string EndHexCode = "$$END_CODE_HEX";

        /// <summary>
        /// Decodes only when the text starts exactly with BeginHexCode and has something after it;
        /// otherwise it returns an empty string. The rest is trimmed before decoding.
        /// </summary>
        internal static string ExtractStart(string str)
        {
            int n = 0;

            if (string.IsNullOrEmpty(str))
                return "";

            if ((n = str.IndexOf(BeginHexCode)) != 0)
                return "";

            n += BeginHexCode.Length;
            if (n >= str.Length)
                return "";

            string tmp = str.Substring(n).Trim();
            string tt = string.Empty;
            UnCript(tmp, ref tt);
            return tt;
        }

        /// <summary>
        /// Encodes the text and puts EndHexCode in front of the hex.
        /// </summary>
        internal static string CreateStart(string str)
        {
            string t = string.Empty;
            Cript(str, ref t);
            return EndHexCode + t;
        }

        /// <summary>
        /// For example, 'A' (65) gives 65*9-254 = 331, written as 14B. Padding makes three digits
        /// only when the result lies between 0 and FFF, which holds for character codes 29 to 483.
        /// </summary>
        private static void Cript(string Lint, ref string Rets)
        {
            Rets = "";

            int i;
            for (i = 0; i < Lint.Length; i++)
            {
                int c = (int)(Convert.ToInt32(Lint[i]));
                c *= 9;
                c -= 254;

                string z = c.ToString("X");
                if (z.Length < 2)
                    z = z.Insert(0, "00");
                if (z.Length < 3)
                    z = z.Insert(0, "0");

                Rets += z;
            }
            return;
        }

        /// <summary>
        /// Returns text that starts with a quote after trimming unchanged and untrimmed. Otherwise
        /// it reads three digits at a time: 14B gives (331+254)/9 = 65, 'A'. A length that is not a
        /// multiple of three makes Substring throw, and that exception is wrapped.
        /// </summary>
        private static void UnCript(string Lint, ref string Rets)
        {

            int p = 0;

            Rets = "";
            if (string.IsNullOrEmpty(Lint))
                return;

            string z = Lint.Trim();
            if (string.IsNullOrEmpty(z))
                return;

            if (z[0] == '\'')
            {
                Rets = Lint;
                return;
            }

            try
            {

                for (int i = 0; i < Lint.Length; i++)
                {
                    string s = Lint.Substring(p, 3);
                    p += 3;

                    char c = Convert.ToChar((Convert.ToInt32(s, 16) + 254) / 9);

                    Rets += c.ToString();

                    if (p == Lint.Length)
                        break;

                }
            }
            catch (Exception Ex)
            {
                throw new ApplicationException(Ex.Message + "\nLint : " + Lint + "\nRets : " + Rets + "\n", Ex);
            }
        }

        /// <summary>
        /// Produces the same output as the private Cript; psw does not affect the result.
        /// </summary>
        internal static void Cript(string Lint, string psw, ref string Rets)
        {
            Rets = "";

            int i;
            for (i = 0; i < Lint.Length; i++)
            {
                int c = (int)(Convert.ToInt32(Lint[i]));
                c *= 9;
                c -= 254;

                string z = c.ToString("X");
                if (z.Length < 2)
                    z = z.Insert(0, "00");
                if (z.Length < 3)
                    z = z.Insert(0, "0");

                Rets += z;
            }
            return;
        }

        /// <summary>
        /// Decodes exactly as the private UnCript, including the quote passthrough and the wrapped
        /// exception; psw does not affect the result.
        /// </summary>
        internal static void UnCript(string Lint, string psw, ref string Rets)
        {

            int p = 0;

            Rets = "";
            if (string.IsNullOrEmpty(Lint))
                return;

            string z = Lint.Trim();
            if (string.IsNullOrEmpty(z))
                return;

            if (z[0] == '\'')
            {
                Rets = Lint;
                return;
            }

            try
            {

                for (int i = 0; i < Lint.Length; i++)
                {
                    string s = Lint.Substring(p, 3);
                    p += 3;

                    char c = Convert.ToChar((Convert.ToInt32(s, 16) + 254) / 9);

                    Rets += c.ToString();

                    if (p == Lint.Length)
                        break;

                }
            }
            catch (Exception Ex)
            {
                throw new ApplicationException(Ex.Message + "\nLint : " + Lint + "\nRets : " + Rets + "\n", Ex);
            }
        }

    }
}
