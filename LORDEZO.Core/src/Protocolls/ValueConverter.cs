/*
 * Parses text into an int, accepting 0x-prefixed hex, plain integers and decimals cut to their
 * integer part; text matching none of the patterns yields 0. The regexes and number format live in
 * public static fields and are created lazily on the first Val call with at least two characters,
 * each only if still null.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace LORDEZO.Core.Protocolls
{

  public static class ValueConverter
  {
    public static NumberFormatInfo _ni;
    public static Regex _numRegex;
    public static Regex _doubleRegex;
    public static Regex _exRegex;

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
      if (_exRegex != null)
        return;
      _exRegex = new Regex(@"^0[Xx][0-9A-Fa-f]+$", RegexOptions.Compiled);
    }

    public static void CreateNumRegex()
    {
      if (_numRegex != null)
        return;
      _numRegex = new Regex(@"^-?\d*?$", RegexOptions.Compiled);
    }

    public static void CreateDoubleRegex()
    {
      if (_doubleRegex != null)
        return;
      _doubleRegex = new Regex(@"^-?\d*(\.\d+)?$", RegexOptions.Compiled);
    }

    public static int Val(String Str)
    {
      int retVal;
      string dataTrim = Str.Trim();
      // A one-character string goes straight to Convert.ToInt32, so "7" gives 7 but a single
      // non-digit throws FormatException instead of returning 0.
      if (dataTrim.Length < 2)
        return Convert.ToInt32(dataTrim);

      CreateExRegex();
      CreateNumericInfo();
      CreateNumRegex();
      CreateDoubleRegex();

      if (_exRegex.IsMatch(dataTrim))
      {
        try
        {
          // Convert accepts the 0x prefix in base 16; eight digits such as 0xFFFFFFFF come back as
          // -1, while nine or more overflow and give 0.
          retVal = Convert.ToInt32(dataTrim, 16);
        }
        catch
        {
          retVal = 0;
        }
      }
      else if (_doubleRegex.IsMatch(dataTrim))
      {
        if (dataTrim.IndexOf(".") < 0)
        {
          retVal = Convert.ToInt32(dataTrim);
        }
        else
        {
          // "-12.7" splits into "-12" and "7" and gives -12; ".5" and "-.5" give 0.
          String[] studs = dataTrim.Split(new Char[] { '.' });
          if (studs.Length != 2)
            retVal = 0;
          else
            retVal = (studs[0].Length == 0 || studs[0] == "-") ? 0 : Convert.ToInt32(studs[0]);
        }
      }
      else if (_numRegex.IsMatch(dataTrim))
      {
        retVal = Convert.ToInt32(dataTrim);
      }
      else
      {
        retVal = 0;
      }
      return retVal;
    }
  }
}
