/*
 * Converts the project's raw .bin image into a Motorola S-record (.srec) text file. CreateSrec
 * reads the load base address from the second line of the map file named by Ps.TargetMemFile,
 * using SplitRecord to break that line into tokens. It then streams the binary in 16-byte records,
 * each addressed at that base plus the running byte count. Bases at or above 0x1000000 produce S3
 * records with 4-byte addresses and an S7 terminator; lower bases produce S2 records with 3-byte
 * addresses and an S8 terminator. Unless Ps.ModificaMem is true, 512 zero bytes are written ahead
 * of the file contents.
 */
using EvvaTo.Utility;
using System;
using System.Collections.Generic;
using System.IO;
namespace EvvaTo.Linkers
{
    public class Bin2Srec
    {
        # region Attributi

        /// <summary>
        /// Supplies the system and target folders, the map file name, the project name and the
        /// ModificaMem flag that CreateSrec reads.
        /// </summary>
        private PxBuildFileManager Ps;

        # endregion

        public Bin2Srec(PxBuildFileManager ps)
        {
            this.Ps = ps;
        }

        #region Protected methods

        /// <summary>
        /// Splits on tabs and spaces and drops the empty pieces that runs of separators leave, so a
        /// tab followed by two spaces between words still yields one token per word.
        /// </summary>
        protected string[] SplitRecord(string rec)
        {
            string[] words = rec.Split(new char[] { '\t', ' ' });
            List<string> ret = new List<string>();
            foreach (string word in words)
            {
                // Skip empty chars
                if (string.IsNullOrEmpty(word))
                {
                    continue;
                }
                ret.Add(word);
            }
            return ret.ToArray();
        }

        #endregion

        #region Public Methods
        public int CreateSrec()// Cerca di aprire i file.bin, .map e il file .srec
        {
            String letto;//Valore Letto dal file .map

			//The following 'numero' variales are used to find the Flash Memory Page Adress
            String numero;
            Byte[] buf = new Byte[256];
            Byte area;

            int i, j;
            Int32 offset = 0;

            // Number of leading bytes written as padding before any file data; ModificaMem set to
            // true turns the padding off.
            int dim = 512;

            if (Ps.ModificaMem == true)
                dim = 0;


            int ret = 0;
            String indirizzo;

            //Serve a principio a prendere l'indirizzo dal file .MAP
            string sourcePath = BuilderUtils.NormalizzaPath(Ps.SystemPath);
            string mapName = Ps.TargetMemFile;
            System.IO.StreamReader finMap = new System.IO.StreamReader((sourcePath + mapName));
            letto = finMap.ReadLine();//Skip Empty Line
            letto = finMap.ReadLine();//Read Second Line of MAP file
            finMap.Close();//Chiude il file MAP

            // The second token of the second map line, without its 0x prefix, is parsed as hex, so
            // 0x8000 gives a base of 32768. A map file with fewer than two lines leaves letto null
            // and this line throws.
            numero = SplitRecord(letto)[1].Split(new char[]{' '})[0].Replace("0x", "");
            offset = Convert.ToInt32(numero, 16);
			

            string targetPath = BuilderUtils.NormalizzaPath(Ps.TargetPath);
            string binName = Ps.ProjectName + ".bin" ; 
            string srecName = Ps.ProjectName + ".srec";
            
            indirizzo = targetPath + srecName;
            System.IO.BinaryReader fin = new System.IO.BinaryReader(File.OpenRead((targetPath + binName)));
            System.IO.StreamWriter fout = new System.IO.StreamWriter(indirizzo);

            if (!(fin is null || fout is null))
            {

                int bytesRead;
                UInt16 crc;
                int page;
                int counter = 0;

                // page stays at the base for the whole loop and each record's address is page +
                // counter, so with base 0x8000 the first record after the 512 padding bytes is
                // addressed 0x8200.
                for (page = offset; ; )
                {
                    // During padding nothing is read, and the 16 bytes come from buf, which is
                    // still all zeros because nothing has been read into it yet.
                    if (counter < dim)
                        bytesRead = 16;
                    else
                        bytesRead = fin.Read(buf, 0, 16);

                    // BinaryReader.Read returns 0 at end of file, which ends the loop; a final
                    // short read gives a shorter record because the count byte is built from
                    // bytesRead.
                    if (bytesRead <= 0)
                    {
                        break;
                    }

                    if ((page) >= 0x1000000)
                    {
                        // The count byte covers 4 address bytes, the data and 1 checksum byte, so
                        // a full record has count 0x15; the checksum sum starts from this count.
                        crc = (UInt16)(bytesRead + 5);
                        letto = "S3" + String.Format("{0:X02}{1:X08}", crc, page + counter);

                        fout.Write(letto);

                        area = 0;
                        area = (Byte)(((page + counter) >> 24) & 0xff);

                        crc += area;

                        area = 0;
                        area = (Byte)(((page + counter) >> 16) & 0xff);

                        crc += area;

                        area = 0;
                        area = (Byte)(((page + counter) >> 8) & 0xff);

                        crc += area;

                        area = 0;
                        area = (Byte)(((page + counter)) & 0xff);

                        crc += area;
                    }
                    else
                    {
                        // Three address bytes plus the checksum byte: a full record has count
                        // 0x14. For zero data at 0x008000 the header is S214008000 and the sum so
                        // far is 0x14 + 0x00 + 0x80 + 0x00 = 0x94.
                        crc = (UInt16)(bytesRead + 4);
                        letto = "S2" + String.Format("{0:X02}{1:X06}", crc, page + counter);

                        fout.Write(letto);

                        area = 0;
                        area = (Byte)(((page + counter) >> 16) & 0xff);

                        crc += area;

                        area = 0;
                        area = (Byte)(((page + counter) >> 8) & 0xff);

                        crc += area;

                        area = 0;
                        area = (Byte)(((page + counter)) & 0xff);

                        crc += area;
                    }

                    for (i = 0; i < bytesRead; i++)
                    {
                        crc += buf[i];
                        letto = String.Format("{0:X02}", (buf[i] & 0xff));
                        fout.Write(letto);
                        counter++;
                    }

                    // The checksum is the ones' complement of the low byte of the sum of count,
                    // address and data bytes, which is 0x6B for the 0x94 example. Only the low
                    // byte is kept, so wrapping of the 16-bit crc does not affect it.
                    letto = String.Format("{0:X02}\n", ((~crc) & 0xff));
                    fout.Write(letto);
                }
                /* Either Page or Flash Memory S>*/
                if ((page) >= 0x1000000)
                {
                    // The terminator record follows the address width of the data records: S7 for
                    // the 4-byte form, S8 for the 3-byte form.
                    fout.Write("S705402000009A\n");
                }
                else
                {
                    fout.Write("S804020008F1\n");
                }
            }

            else
            {
                // Returns -1 when either stream is null, and 0 after the S-record file has been
                // written.
                return -1;
            }
            fin.Close();
            fout.Close();

            return ret;
        }
        #endregion

    }
}
