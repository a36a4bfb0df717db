/*
 * Loads a text code listing into a byte buffer and writes that buffer out as a raw binary file.
 * Load skips six header lines, then reads each following line until end of file or a line that is
 * exactly "Simboli". Every space-separated hex token on those lines becomes one byte. SaveToBin
 * writes the collected bytes, so Load should run first; otherwise it writes whatever the buffer
 * already holds.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace EvvaTo.Linkers
{
    public class CodFileManager
    {
        protected List<byte> _data = new List<byte>();

        /// <summary>
        /// Costruttore
        /// </summary>
        public CodFileManager() { }

        public bool Load(string filename)
        {
            string rdatalin;
            byte val;
            bool ret = true;
            StreamReader rd = null;
            try
            {
                rd = new StreamReader(filename);
                rdatalin = rd.ReadLine();
                rdatalin = rd.ReadLine();
                rdatalin = rd.ReadLine();
                rdatalin = rd.ReadLine(); //prog length
                rdatalin = rd.ReadLine(); //underlined line
                rdatalin = rd.ReadLine();
                // Clearing here makes each Load replace earlier content. Bytes parsed before a
                // later exception stay in the buffer.
                _data.Clear();
                while (true)
                {
                    rdatalin = rd.ReadLine();
                    if (rdatalin == null)
                    {
                        break;
                    }
                    else if (rdatalin == "Simboli")
                    {
                        break;
                    }
                    // Repeated spaces produce empty tokens, which the check below skips; for
                    // example "0A  FF" yields bytes 10 and 255.
                    string[] fieldsList = rdatalin.Split(' ');
                    foreach (string field in fieldsList)
                    {
                        if (field != "")
                        {
                            //Carica sul file del .bin
                            val = Convert.ToByte(field, 16);
                            _data.Add(val);
                        }
                    }
                }
                rd.Close();
            }
            catch
            {
                ret = false;
            }
            finally
            {
                if (rd != null)
                    rd.Close();
            }
            return ret;
        }

        /// <summary>
        /// Each read builds a new array from the buffer.
        /// </summary>
        public byte[] Data { get { return _data.ToArray(); } }

        public bool SaveToBin(string filename)
        {
            Stream fst = null;
            BinaryWriter file = null;
            bool ret = true;
            try
            {
                // An existing file with this name is overwritten.
                fst = File.Create(filename);
                file = new BinaryWriter(fst);
                file.Write(Data);
                file.Flush();
            }
            catch
            {
                // Any failure while creating or writing the file is reported through the return
                // value rather than thrown.
                ret = false;
            }
            finally
            {
                if (file != null)
                    file.Close();
                if (fst != null)
                    fst.Close();
            }
           
            return ret;
        }
    }
}
