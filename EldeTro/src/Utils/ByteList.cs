/*
 * Lets a byte list write its contents to a text file as a hex dump: a header, then lines of 16
 * bytes, each led by the four-digit hex offset of its first byte.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace EldeTro.Utils
{
    public class ByteList : List<byte>
    {
        public void Log(string filename)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("--------------------------------------------------------------------");
            sb.AppendLine("- Data generated ");
            sb.AppendLine("--------------------------------------------------------------------");
            int j = 0;
            int i = 0;
            foreach(byte d in this)
            {
                if (j == 0)
                {
                    // Offsets are padded to at least four digits, so the second line begins "0010
                    // - "; beyond 0xFFFF they grow wider.
                    sb.AppendFormat(i.ToString("X04")+" - ");
                }
                sb.AppendFormat(d.ToString("X02") + " ");
                j ++;
                i ++;
                if (j >= 16)
                {
                    sb.AppendLine();
                    j = 0;
                }

            }
            StreamWriter sw = null;
            // An existing file is overwritten, and any failure to open or write it is caught and
            // only closes the writer, so the caller sees no exception.
            try
            {
                sw = new StreamWriter(filename);
                sw.Write(sb.ToString());
                sw.Flush();
            }
            catch { }
            finally
            {
                if (sw != null)
                    sw.Close();
            }
        }
    }
}
