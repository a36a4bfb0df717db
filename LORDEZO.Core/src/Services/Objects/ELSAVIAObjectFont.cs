/*
 * Loads bitmap fonts from a text file of #define lines and hexadecimal byte lists, and draws
 * strings with them. LoadFile reads the HFONT and LFONT sizes, then turns each line holding "0x"
 * into a glyph keyed by character codes 0, 1, 2 and so on, in file order. Each glyph is a list of
 * bytes, LFONT bytes per row for HFONT rows, that is turned into a bitmap on first use and cached.
 * DrawString places glyphs left to right, LFONT*8 pixels apart.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

namespace LORDEZO.Core.Services.Objects
{
    public class ELSAVIAObjectCharFont : List<byte>
    {
        /// <summary>
        /// Supplies the HFont and LFont sizes that GenerateBitmap reads, so a glyph must be paired
        /// with the font that sized its bytes.
        /// </summary>
        protected ELSAVIAObjectFont _parentFont;

        protected Bitmap _bmp;

        public ELSAVIAObjectCharFont(ELSAVIAObjectFont pFont)
            : base()
        {
            _parentFont = pFont;
        }

        /// <summary>
        /// Splits on commas, strips "0x" and parses each token as a hexadecimal byte, skipping
        /// empty tokens. A token that fails to parse ends the loop silently, keeping the bytes
        /// added before it. E.g. "0x18,0x3C" adds 24 and 60.
        /// </summary>
        public void AddCharDefinitions(string str)
        {
            try
            {
                string[] tokens = str.Split(new char[] { ',' });
                foreach (string token in tokens)
                {
                    string definition = token.Replace("0x", "");
                    if (!string.IsNullOrEmpty(definition))
                    {
                        this.Add(Convert.ToByte(definition, 16));
                    }
                }
            }
            catch
            {
            }
        }

        protected void GenerateBitmap()
        {
            // The width is LFont*8 pixels, one bit per pixel. Byte hFNT*LFont+lFNT holds row hFNT,
            // columns lFNT*8 to lFNT*8+7. Bit i lands at column 7-i, so the highest bit is
            // leftmost; e.g. with LFont 1, byte 0x81 sets columns 0 and 7 black.
            Bitmap bmp = new Bitmap((_parentFont.LFont * 8), _parentFont.HFont * _parentFont.LFont);

            for (int hFNT = 0; hFNT < _parentFont.HFont; hFNT++)
            {
                for (int lFNT = 0; lFNT < _parentFont.LFont; lFNT++)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        // The glyph needs at least HFont*LFont bytes; with fewer, this index
                        // throws.
                        byte val = base[hFNT * _parentFont.LFont + lFNT];
                        if ((val & (1 << i)) != 0)
                        {
                            bmp.SetPixel(7 - i + lFNT * 8, hFNT, Color.Black);
                        }
                        else
                        {
                            bmp.SetPixel(7 - i + lFNT * 8, hFNT, Color.Transparent);
                        }
                    }
                }
            }

            _bmp = bmp;
        }

        public System.Drawing.Bitmap GetBitmap(Color clr)
        {
            // Built on the first request and reused for every later call.
            if (_bmp == null) { GenerateBitmap(); }
            return _bmp;
        }
    }

    public class ELSAVIAObjectCharsFont : Dictionary<char, ELSAVIAObjectCharFont>
    {
    }

    public class ELSAVIAObjectFont
    {
        #region Properties

        private string _name = string.Empty;
        protected int _hFont;
        protected int _lFont;
        /// <summary>
        /// Glyphs keyed by char; LoadFile fills it with codes counting up from 0.
        /// </summary>
        protected ELSAVIAObjectCharsFont _chars = new ELSAVIAObjectCharsFont();

        public string Name
        {
            get
            {
                return _name;
            }
        }

        #endregion

        #region Public Methods

        public ELSAVIAObjectFont()
        {
        }

        public bool Load(string filename)
        {
            return true;
        }

        #endregion

        #region Properties

        public int HFont { get { return _hFont; } set { _hFont = value; } }

        public int LFont { get { return _lFont; } set { _lFont = value; } }

        public ELSAVIAObjectCharsFont Chars { get { return _chars; } }

        #endregion

        #region Static Functions

        /// <summary>
        /// Returns null when Load fails or when any read or parse error occurs, after logging it.
        /// The font name is the file name without extension, which ELSAVIAObjectFontsCollection
        /// uses as its key.
        /// </summary>
        public static ELSAVIAObjectFont LoadFile(string filename)
        {
            ELSAVIAObjectFont mFnt = new ELSAVIAObjectFont();
            if (!mFnt.Load(filename)) { return null; }

            mFnt._name = Path.GetFileNameWithoutExtension(filename);

            mFnt.Chars.Clear();
            int cCount = 0;

            try
            {
                StreamReader reader = new StreamReader(filename);
                string fileContent = reader.ReadToEnd();
                reader.Close();

                // Splitting on both '\n' and '\r' leaves empty entries for CRLF endings, and the
                // empty check skips them.
                string[] lines = fileContent.Split(new char[] { '\n', '\r' });
                foreach (string line in lines)
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        int hL = line.IndexOf("#define");
                        if (hL >= 0)
                        {
                            // HFONT and LFONT are looked for only on #define lines and must not
                            // start the line. The number is the text right after the five letters,
                            // with surrounding spaces allowed by the conversion; e.g. "#define
                            // HFONT 8" gives 8. A bad number throws, which makes the whole load
                            // return null.
                            hL = line.IndexOf("HFONT");
                            if (hL > 0)
                            {
                                string tmp = line.Substring(hL + 5);
                                tmp.Trim();
                                mFnt._hFont = Convert.ToInt32(tmp);
                                continue;
                            }
                            hL = line.IndexOf("LFONT");
                            if (hL > 0)
                            {
                                string tmp = line.Substring(hL + 5);
                                tmp.Trim();
                                mFnt._lFont = Convert.ToInt32(tmp);
                                continue;
                            }
                        }
                        // else find a char definition
                        hL = line.IndexOf("0x");
                        // Any line containing "0x", including a #define other than HFONT or LFONT,
                        // becomes the next glyph. The running count is the char key, so the third
                        // such line becomes char 2.
                        if (hL >= 0)
                        {
                            ELSAVIAObjectCharFont mCf = new ELSAVIAObjectCharFont(mFnt);
                            mCf.AddCharDefinitions(line);
                            mFnt.Chars.Add(Convert.ToChar(cCount), mCf);
                            cCount++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ELSAVIAServiceManager.LoggingService.Warn(e.Message, e);
                mFnt = null;
            }

            return mFnt;
        }

        /// <summary>
        /// Characters with no glyph are skipped without moving x, so the next glyph takes their
        /// place. E.g. with LFont 2, glyphs go at x, x+16, x+32.
        /// </summary>
        public void DrawString(Graphics gr, string str, Color color, int x, int y)
        {
            int xd = x;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (Chars.ContainsKey(c))
                {
                    ELSAVIAObjectCharFont cf = Chars[c];
                    gr.DrawImage(cf.GetBitmap(color), xd, y);
                    xd += LFont * 8;
                }
            }
        }

        #endregion

    }
}
