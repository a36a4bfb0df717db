/*
 * Reads a text memory map into a dictionary keyed by record type, plus one revision line, and
 * writes it back out. Each record line holds at least three whitespace-separated tokens: type,
 * start address and end address. Load fills the map and stores whether start addresses may be
 * shifted. The ToString overloads then render the map, optionally moving the CODE start by a
 * header size and splitting a DLF region off the end of DATA. Each Save overload writes the output
 * of the matching ToString and logs exceptions instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LORDEZO.Core.Services;

namespace LORDEZO.Core.Services.Target
{
    public class ELSAVIAMemDataManager:Dictionary<String,ELSAVIAMemRecord>
    {
        private string _filename="";
        /// <summary>
        /// Holds the last trimmed line containing "$Rev"; Load does not reset it, so a file with no
        /// such line keeps the previous value.
        /// </summary>
        protected string _revision="";
        /// <summary>
        /// Set only by Load, from its mod argument, after the file is found to exist.
        /// </summary>
        protected bool _modifyStartAddr = false;

        public ELSAVIAMemDataManager()
            : base()
        {
        }

        public string Filename { get { return _filename; } }
        public string Revision { get { return _revision; } }
        public bool ModifyStartAddr { get { return _modifyStartAddr; } }

        public string GetAddrVars()
        {
            // DATA's start address is parsed as hex and returned in decimal, e.g. "0x2000" gives
            // "8192"; with no DATA record the result is "0".
            if (!this.ContainsKey("DATA"))
                return "0";
            return Convert.ToInt32(this["DATA"].StartAddr,16).ToString();
        }

        public void Load(string filename, bool mod)
        {
            // Clearing happens before the existence check, so a missing file leaves the map empty
            // while Filename and ModifyStartAddr keep their old values.
            this.Clear();
            try
            {
                if (!File.Exists(filename))
                    return;
                _modifyStartAddr = mod;

                string[] lns = File.ReadAllLines(filename);
                foreach (string line in lns)
                {
                    string ln = line.Trim();
                    if (ln.Contains("$Rev"))
                        _revision = ln;
                    else
                    {
                        string[] sls = ln.Split(new char[] { ' ', '\t' });
                        if (sls.Length >= 3)
                        {
                            // Runs of spaces or tabs yield empty tokens, which are dropped so that
                            // the first three non-empty tokens are type, start and end; any extra
                            // tokens are ignored.
                            List<string> recs = new List<string>();
                            foreach (string s in sls)
                            {
                                string ss=s.Trim();
                                if (!String.IsNullOrEmpty(ss))
                                    recs.Add(ss);
                            }
                            if (recs.Count >= 3)
                            {
                                ELSAVIAMemRecord r = new ELSAVIAMemRecord();
                                r.RecordType = recs[0];
                                r.StartAddr = recs[1];
                                r.EndAddr = recs[2];
                                // Add throws on a duplicate type; the catch logs it and Load stops
                                // there, keeping the records read so far but leaving Filename
                                // unchanged.
                                this.Add(r.RecordType, r);
                            }
                        }
                    }
                }
                _filename = Path.GetFileName(filename);
            }
            catch(Exception e)
            {
                ELSAVIAServiceManager.LoggingService.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Without ModifyStartAddr this returns the plain ToString. Otherwise CODE's start moves up
        /// by hSize and is written as 0x plus eight upper-case hex digits, e.g. 0x00001000 with
        /// hSize 0x200 gives 0x00001200.
        /// </summary>
        public string ToString(uint hSize)
        {
            if (!this.ModifyStartAddr)
                return this.ToString();
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(_revision);
            foreach (ELSAVIAMemRecord rec in this.Values)
            {
                ELSAVIAMemRecord r = new ELSAVIAMemRecord(rec);
                if (r.RecordType == "CODE")
                {
                    uint start = Convert.ToUInt32(r.StartAddr,16);
                    start += hSize;
                    r.StartAddr = String.Format("0x{0:X08}", start);
                }
                sb.AppendLine(r.ToString());
            }
            return sb.ToString();
        }

        public string ToString(uint hSize, uint dynSize)
        {
            // When shifting is off, a non-zero dynSize still produces the DLF split but with
            // startOffs forced to 0; when dynSize is also 0, the plain ToString is returned.
            uint startOffs = hSize;
            bool dyn = dynSize != 0;
            uint startDLF = 0;
            uint endDLF = 0;

            if (!this.ModifyStartAddr)
            {
                if (dynSize <= 0)
                    return this.ToString();
                else
                    startOffs = 0;// forzato a 0, di solito no modify
            }
            
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(_revision);
            foreach (ELSAVIAMemRecord rec in this.Values)
            {
                ELSAVIAMemRecord r = new ELSAVIAMemRecord(rec);
                if (r.RecordType == "CODE")
                {
                    uint start = Convert.ToUInt32(r.StartAddr, 16);
                    start += startOffs;
                    r.StartAddr = String.Format("0x{0:X08}", start);
                }

                if (r.RecordType == "DATA")
                {
                    if (dyn)
                    {
                        // The DLF region runs from end minus dynSize up to the old DATA end, and
                        // DATA then stops just below it. For example, end 0x0000FFFF with dynSize
                        // 0x1000 gives DLF 0x0000EFFF..0x0000FFFF and a DATA end of 0x0000EFFE.
                        uint end = Convert.ToUInt32(r.EndAddr, 16);
                        startDLF = end - dynSize;
                        endDLF = end;
                        end = startDLF - 1;
                        r.EndAddr = String.Format("0x{0:X08}", end);
                    }
                }
                sb.AppendLine(r.ToString());
            }
            // The DLF line follows all the other records; with no DATA record, its bounds stay 0.
            if (dyn)
            {
                ELSAVIAMemRecord rc = new ELSAVIAMemRecord();
                rc.RecordType = "DLF";
                rc.StartAddr = String.Format("0x{0:X08}", startDLF);
                rc.EndAddr = String.Format("0x{0:X08}", endDLF);
                sb.AppendLine(rc.ToString());
            }
            return sb.ToString();
        }


        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(_revision);
            foreach (ELSAVIAMemRecord rec in this.Values)
            {
                sb.AppendLine(rec.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes the unshifted text, overwriting filename; the finally block closes the writer
        /// even when writing fails.
        /// </summary>
        public void Save(string filename)
        {
            StreamWriter sw=null;
            try
            {
                string txt = this.ToString();
                sw = new StreamWriter(filename);
                sw.Write(txt);
                sw.Flush();
            }
            catch(Exception e)
            {
                ELSAVIAServiceManager.LoggingService.Error(e.Message, e);
            }
            finally
            {
                if(sw!=null)
                    sw.Close();
            }
        }

        public void Save(string filename, uint hSize)
        {
            StreamWriter sw = null;
            try
            {
                string txt = this.ToString(hSize);
                sw = new StreamWriter(filename);
                sw.Write(txt);
                sw.Flush();
            }
            catch (Exception e)
            {
                ELSAVIAServiceManager.LoggingService.Error(e.Message, e);
            }
            finally
            {
                if (sw != null)
                    sw.Close();
            }
        }

        /// <summary>
        /// Renders with ToString(hSize, dynSize), which adds the DLF record when dynSize is
        /// non-zero.
        /// </summary>
        public void Save(string filename, uint hSize, uint dynSize)
        {
            StreamWriter sw = null;
            try
            {
                string txt = this.ToString(hSize,dynSize);
                sw = new StreamWriter(filename);
                sw.Write(txt);
                sw.Flush();
            }
            catch (Exception e)
            {
                ELSAVIAServiceManager.LoggingService.Error(e.Message, e);
            }
            finally
            {
                if (sw != null)
                    sw.Close();
            }
        }
    }
}
