/*
 * A list of bytes that can write itself to a text file as a hex dump: a three-line banner, then
 * rows of sixteen bytes, each row led by the four-digit hex offset of its first byte. Any error
 * while opening or writing the file is caught and ignored, so Log never throws for I/O reasons and
 * may leave no file behind.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LORDEZO.Core.Protocolls
{
    public class ByteList : List <byte>
    {
        public ByteList()
        {
        }

        public void Log(string filename)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("--------------------------------------------------------------------");
            sb.AppendLine("- Data generated ");
            sb.AppendLine("--------------------------------------------------------------------");

            // segno counts bytes in the current row (0 to 15) and indirizzo the offset of the byte
            // being written.
            int segno = 0;
            int indirizzo = 0;
            foreach (byte b in this)
            {
                if (segno == 0)
                {
                    // The offset is printed only at the start of a row, so the seventeenth byte
                    // (offset 16) opens the second row with "0010 - ".
                    sb.AppendFormat(indirizzo.ToString("X04") + " - ");
                }
                sb.AppendFormat(b.ToString("X02") + " ");
                segno++;
                indirizzo++;

                if (segno >= 16)
                {
                    sb.AppendLine();
                    segno = 0;
                }
            }

            // The writer is closed in finally so the file handle is released even when the write
            // fails.
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(filename);
                sw.Write(sb.ToString());
                sw.Flush();
            }
            catch
            {}
            finally
            {
                if(sw != null)
                    sw.Close();
            }
        }
    }
}
