/*
 * Converts init commands into a text block of hex byte lines. ECInitCmd gathers EcsCmd objects in
 * one list, in the order GeneraCmd and GeneraCmdMailBox are called, and GeneraFileInit then
 * serializes everything gathered so far into GetCfg. EcsCmd parses a command's string fields into
 * numbers, transition and flag bit masks and hex-decoded byte arrays. Its GetBytes lays them out
 * little-endian in either a plain or a mailbox shape. The list is never cleared, so repeated
 * Genera calls keep adding to the output.
 */
using System;
using System.Collections.Generic;
using EldeTro.Ethercat;
using System.Collections;

namespace EldeTro.Ethercat
{
    public class ECInitCmd
    {
        /// <summary>
        /// Shared by both Genera methods and GeneraFileInit; entries keep call order and are never
        /// removed, so calling GeneraCmd twice with one collection emits its commands twice.
        /// </summary>
        EcsCmdCollection MyCmd = new EcsCmdCollection();
        string[] Cfg;
        string FileS;

        /// <summary>
        /// Always returns true; with no gathered commands the result is just the marker lines
        /// around the 0xFF,0xFF line. Calling it again rebuilds FileS from the whole list.
        /// </summary>
        public bool GeneraFileInit()
        {
            byte[] c;
            string[] h;
            FileS = string.Empty;

            Cfg = new string[MyCmd.Count];

            for (int i = 0; i < MyCmd.Count; i++)
            {
                c = MyCmd[i].GetBytes;
                // Only the low two bytes of the int length are written, e.g. a 17-byte mailbox
                // command gives "0x11,0x0".
                h = GetStringHex(c.Length);
                Cfg[i] = (h[0]) + ",";
                Cfg[i] += (h[1]) + ",";
                for (int j = 0; j < c.Length; j++)
                {
                    Cfg[i] += GetStringHex(c[j]) + ",";
                }
                Cfg[i] += "\r\n";
                FileS += Cfg[i];
            }
            FileS = "#INIT_CMD#\r\n" + FileS + "0xFF,0xFF\r\n#ENDINIT_CMD#\r\n";
            return true;
        }
        public string GetCfg
        {
            get
            {
                return FileS;
            }
        }

        /// <summary>
        /// Appends one EcsCmd per entry; a parse failure in any entry throws out of the loop after
        /// the earlier entries have already been added.
        /// </summary>
        public void GeneraCmd(ELSAVIAEthercatInitCmdCollection StruCmd)
        {
            for (int i = 0; i < StruCmd.Count; i++)
            {
                MyCmd.Add(new EcsCmd(StruCmd[i]));
            }
        }

        /// <summary>
        /// IdxSlave is stored in every mailbox command built here as a 16-bit value, so only its
        /// low 16 bits are kept.
        /// </summary>
        public void GeneraCmdMailBox(ELSAVIAEthercatInitCmdMailBoxCollections StruCmd, int IdxSlave)
        {
            for (int i = 0; i < StruCmd.Count; i++)
            {
                MyCmd.Add(new EcsCmd(StruCmd[i], IdxSlave));
            }
        }

        private string GetStringHex(byte Value)
        {
            return "0x" + Value.ToString("X");
        }

        private string[] GetStringHex(UInt16 Value)
        {
            byte l = (byte)(Value);
            byte h = (byte)(Value >> 8);
            string[] s = new string[2];
            s[0] = "0x" + l.ToString("X");
            s[1] = "0x" + h.ToString("X");
            return s;
        }

        /// <summary>
        /// Same byte order as the other helpers: low byte first, uppercase hex, no padding.
        /// </summary>
        private string[] GetStringHex(Int32 Value)
        {
            byte l1 = (byte)(Value);
            byte l2 = (byte)(Value >> 8);
            byte l3 = (byte)(Value >> 16);
            byte l4 = (byte)(Value >> 24);
            string[] s = new string[4];
            s[0] = "0x" + l1.ToString("X");
            s[1] = "0x" + l2.ToString("X");
            s[2] = "0x" + l3.ToString("X");
            s[3] = "0x" + l4.ToString("X");
            return s;
        }
    }

    public class EcsCmd
    {
        /// <summary>
        /// Bit mask of transitions, one bit for each two-letter code from IP (0x0001) to SS
        /// (0x2000).
        /// </summary>
        private UInt16 Transition;
        /// <summary>
        /// Bit mask built from BeforeSlave, Requires, the presence of Data, Cnt and the validation
        /// fields, and Ccs; the constructors set each bit.
        /// </summary>
        private UInt16 Flag;
        private UInt16 Adp;
        private UInt16 Ado;
        private UInt16 LenData;
        private UInt16 Cnt;
        private UInt16 ValTime0;
        private UInt16 Sdo_Time0;
        private UInt16 Id_Slave;
        private UInt16 Index;
        private UInt16 Len_Sdo;
        private UInt16 Retries;

        private byte Cmd;
        private byte SubIndex;
        private byte[] Data;
        private byte[] ValData;
        private byte[] ValDataMask;

        /// <summary>
        /// Presence markers for Cnt and ValTime0, needed because 0 is a valid parsed value and
        /// cannot mark absence.
        /// </summary>
        private bool CntPres;
        private bool ValTime0Pres;
        /// <summary>
        /// Selects the mailbox layout in GetBytes; only the mailbox constructor sets it.
        /// </summary>
        private bool IsMailBox;

        /// <summary>
        /// Int32.MinValue means no logical address was given, and GetBytes then writes Adp and Ado
        /// instead.
        /// </summary>
        private int Addr = Int32.MinValue;


        public EcsCmd(ELSAVIAEthercatInitCmd MyCmd)
        {
            Flag = 0;
            Transition = 0;
            // Unknown codes are ignored and repeats change nothing, e.g. {"PS", "SO", "PS"} gives
            // 0x0012.
            for (int i = 0; i < MyCmd.Transition.Length; i++)
            {
                switch(MyCmd.Transition[i])
                {
                    case "IP":
                        Transition |= 0x0001;
                        break;
                    case "PS":
                        Transition |= 0x0002;
                        break;
                    case "PI":
                        Transition |= 0x0004;
                        break;
                    case "SP":
                        Transition |= 0x0008;
                        break;
                    case "SO":
                        Transition |= 0x0010;
                        break;
                    case "SI":
                        Transition |= 0x0020;
                        break;
                    case "OS":
                        Transition |= 0x0040;
                        break;
                    case "OP":
                        Transition |= 0x0080;
                        break;
                    case "OI":
                        Transition |= 0x0100;
                        break;
                    case "IB":
                        Transition |= 0x0200;
                        break;
                    case "BI":
                        Transition |= 0x0400;
                        break;
                    case "II":
                        Transition |= 0x0800;
                        break;
                    case "PP":
                        Transition |= 0x1000;
                        break;
                    case "SS":
                        Transition |= 0x2000;
                        break;
                }
            }
            // BeforeSlave "0" and "1" set different bits; any other value sets neither.
            if (MyCmd.BeforeSlave == "0")
            {
                Flag |= 0x0001;
            }
            if (MyCmd.BeforeSlave == "1")
            {
                Flag |= 0x0002;
            }
            if (MyCmd.Requires == "frame")
            {
                Flag |= 0x0004;
            }
            if (MyCmd.Requires == "cycle")
            {
                Flag |= 0x0008;
            }
            // A null Data also passes this test, because only the empty string is excluded.
            if (MyCmd.Data != string.Empty)
            {
                Flag |= 0x0010;
            }
            if(MyCmd.Cnt != string.Empty)
            {
                Flag |= 0x0020;
            }
            // 0x0040 marks that any validation field is non-null, even an empty one; 0x0080 needs
            // a non-empty mask.
            if ((MyCmd.ValidateData != null) || (MyCmd.ValidateDataMask != null) || (MyCmd.ValidateTimeOut != null))
            {
                Flag |= 0x0040;
                if ((MyCmd.ValidateDataMask != null) && (MyCmd.ValidateDataMask != string.Empty))
                {
                    Flag |= 0x0080;
                }
            }
            // Ccs values other than "1" and "2" leave both bits clear.
            if (MyCmd.Ccs != string.Empty)
            {
                if (MyCmd.Ccs == "1")
                {
                    Flag |= 0x0100;
                }
                if (MyCmd.Ccs == "2")
                {
                    Flag |= 0x0200;
                }
            }
            // Byte.Parse reads decimal, so Cmd must be text from 0 to 255; hex text throws
            // FormatException.
            Cmd = Byte.Parse(MyCmd.Cmd);
            // A non-empty Addr takes precedence over Adp and Ado, which are then not parsed at all
            // and stay 0.
            if (MyCmd.Addr != string.Empty)
            {
                Addr = Int32.Parse(MyCmd.Addr);
            }
            else
            {
                Adp = UInt16.Parse(MyCmd.Adp);
                Ado = UInt16.Parse(MyCmd.Ado);
            }
            Retries = UInt16.Parse(MyCmd.Retries);

            // With an explicit DataLength, Data is not decoded and stays null, so GetBytes writes
            // the length but no data bytes.
            if (MyCmd.DataLength != string.Empty)
            {
                LenData = UInt16.Parse(MyCmd.DataLength);
            }
            else
            {
                // Data is hex text with two characters per byte, e.g. "0A1B" gives LenData 2 and
                // bytes 0x0A, 0x1B; an odd length makes Substring throw
                // ArgumentOutOfRangeException on the last pair.
                LenData = (UInt16)(MyCmd.Data.Length / 2);
                string[] s1 = new string[MyCmd.Data.Length / 2];
                int k = 0;
                for (int i = 0; i < MyCmd.Data.Length; i += 2)
                {
                    s1[k++] = MyCmd.Data.Substring(i, 2);
                }
                Data = new byte[s1.Length];
                for (int i = 0; i < s1.Length; i++)
                {
                    Data[i] = Convert.ToByte(s1[i], 16);
                }
            }
            if (MyCmd.Cnt != string.Empty)
            {
                Cnt = UInt16.Parse(MyCmd.Cnt);
                CntPres = true;
            }
            // ValidateData is decoded the same way and must also have even length; null or empty
            // text leaves ValData null, and nothing is written for it.
            if ((MyCmd.ValidateData != null) && (MyCmd.ValidateData != string.Empty))
            {
                string[] s1 = new string[MyCmd.ValidateData.Length / 2];
                int k = 0;
                for (int i = 0; i < MyCmd.ValidateData.Length; i += 2)
                {
                    s1[k++] = MyCmd.ValidateData.Substring(i, 2);
                }
                ValData = new byte[s1.Length];
                for (int i = 0; i < s1.Length; i++)
                {
                    ValData[i] = Convert.ToByte(s1[i], 16);
                }
            }
            if ((MyCmd.ValidateDataMask != null) && (MyCmd.ValidateDataMask != string.Empty))
            {
                string[] s1 = new string[(MyCmd.ValidateDataMask.Length / 2)];
                int k = 0;
                // The i + 1 bound drops a trailing odd character, e.g. "FF0" decodes to the single
                // byte 0xFF.
                for (int i = 0; i + 1 < MyCmd.ValidateDataMask.Length; i += 2)
                {
                    s1[k++] = MyCmd.ValidateDataMask.Substring(i, 2);
                }
                ValDataMask = new byte[s1.Length];
                for (int i = 0; i < s1.Length; i++)
                {
                    ValDataMask[i] = Convert.ToByte(s1[i], 16);
                }
            }
            if ((MyCmd.ValidateTimeOut != null) && (MyCmd.ValidateTimeOut != string.Empty))
            {
                ValTime0 = UInt16.Parse(MyCmd.ValidateTimeOut);
                ValTime0Pres = true;
            }
        }

        /// <summary>
        /// Builds a mailbox command. The transition and flag bits follow the same rules, but the
        /// payload is the timeout, the slave index, Index, SubIndex and hex-decoded Data, and the
        /// plain command fields stay unset.
        /// </summary>
        public EcsCmd(ELSAVIAEthercatInitCmdMailBox MyCmd, int IdxSlave)
        {
            Flag = 0;
            Transition = 0;
            IsMailBox = true;
            for (int i = 0; i < MyCmd.Transition.Length; i++)
            {
                switch (MyCmd.Transition[i])
                {
                    case "IP":
                        Transition |= 0x0001;
                        break;
                    case "PS":
                        Transition |= 0x0002;
                        break;
                    case "PI":
                        Transition |= 0x0004;
                        break;
                    case "SP":
                        Transition |= 0x0008;
                        break;
                    case "SO":
                        Transition |= 0x0010;
                        break;
                    case "SI":
                        Transition |= 0x0020;
                        break;
                    case "OS":
                        Transition |= 0x0040;
                        break;
                    case "OP":
                        Transition |= 0x0080;
                        break;
                    case "OI":
                        Transition |= 0x0100;
                        break;
                    case "IB":
                        Transition |= 0x0200;
                        break;
                    case "BI":
                        Transition |= 0x0400;
                        break;
                    case "II":
                        Transition |= 0x0800;
                        break;
                    case "PP":
                        Transition |= 0x1000;
                        break;
                    case "SS":
                        Transition |= 0x2000;
                        break;
                }
            }
            if (MyCmd.BeforeSlave == "0")
            {
                Flag |= 0x0001;
            }
            if (MyCmd.BeforeSlave == "1")
            {
                Flag |= 0x0002;
            }
            if (MyCmd.Requires == "frame")
            {
                Flag |= 0x0004;
            }
            if (MyCmd.Requires == "cycle")
            {
                Flag |= 0x0008;
            }
            if (MyCmd.Data != string.Empty)
            {
                Flag |= 0x0010;
            }
            if (MyCmd.Cnt != string.Empty)
            {
                Flag |= 0x0020;
            }
            if ((MyCmd.ValidateData != null) || (MyCmd.ValidateDataMask != null) || (MyCmd.ValidateTimeOut != null))
            {
                Flag |= 0x0040;
            }

            // Here 0x0080 is set for any non-null mask, including an empty string.
            if (MyCmd.ValidateDataMask != null)
            {
                Flag |= 0x0080;
            }
            if (MyCmd.Ccs != string.Empty)
            {
                if (MyCmd.Ccs == "1")
                {
                    Flag |= 0x0100;
                }
                if (MyCmd.Ccs == "2")
                {
                    Flag |= 0x0200;
                }
            }
            // Timeout, Index and SubIndex have no fallback, so empty or non-decimal text throws
            // during construction.
            Sdo_Time0 = UInt16.Parse(MyCmd.Timeout);

            Id_Slave = (UInt16)(IdxSlave);

            Index = UInt16.Parse(MyCmd.Index);
            SubIndex = Byte.Parse(MyCmd.SubIndex);

            // Data must be non-null and of even length; "01020304" gives Len_Sdo 4 and four bytes.
            Len_Sdo = (UInt16)(MyCmd.Data.Length / 2);
            string[] s1 = new string[MyCmd.Data.Length / 2];
            int k = 0;
            for (int i = 0; i < MyCmd.Data.Length; i += 2)
            {
                s1[k++] = MyCmd.Data.Substring(i, 2);
            }
            Data = new byte[s1.Length];
            for (int i = 0; i < s1.Length; i++)
            {
                Data[i] = Convert.ToByte(s1[i], 16);
            }

        }

        internal void AddBytes(IList<byte> MyB, UInt16 Value)
        {
            MyB.Add((byte)Value);
            MyB.Add((byte)(Value >> 8));
        }
        internal void AddBytes(IList<byte> MyB, byte Value)
        {
            MyB.Add(Value);
        }
        /// <summary>
        /// Throws on a null array, which is why GetBytes checks Data before the plain layout writes
        /// it.
        /// </summary>
        internal void AddBytes(IList<byte> MyB, byte[] Value)
        {
            for (int i = 0; i < Value.Length; i++)
            {
                MyB.Add(Value[i]);
            }
        }

        /// <summary>
        /// GetBytes calls this for Addr, whose cast to UInt32 keeps the bit pattern, so -2 is
        /// written as 0xFE, 0xFF, 0xFF, 0xFF.
        /// </summary>
        internal void AddBytes(IList<byte> MyB, UInt32 Value)
        {
            MyB.Add((byte)(Value));
            MyB.Add((byte)(Value >> 8));
            MyB.Add((byte)(Value >> 16));
            MyB.Add((byte)(Value >> 24));
        }

        /// <summary>
        /// Every layout starts with Transition and Flag, two bytes each. The mailbox form adds
        /// Sdo_Time0, Id_Slave and Index (2 bytes each), SubIndex (1), Len_Sdo (2) and Data, so
        /// four data bytes give 17 bytes in all. The plain form adds Cmd (1), then Adp and Ado or
        /// Addr (4 bytes either way), Retries and LenData (2 each), then whichever optional parts
        /// are stored, e.g. two data bytes and nothing else give 15 bytes.
        /// </summary>
        public byte[] GetBytes
        {
            get
            {
                IList<byte> MyByte = new List<byte>();
                AddBytes(MyByte, this.Transition);
                AddBytes(MyByte, this.Flag);
                if (IsMailBox == true)
                {
                    AddBytes(MyByte, this.Sdo_Time0);
                    AddBytes(MyByte, this.Id_Slave);
                    AddBytes(MyByte, this.Index);
                    AddBytes(MyByte, this.SubIndex);
                    AddBytes(MyByte, this.Len_Sdo);
                    AddBytes(MyByte, this.Data);
                }
                else
                {
                    AddBytes(MyByte, this.Cmd);
                    if (Addr == Int32.MinValue)
                    {
                        AddBytes(MyByte, this.Adp);
                        AddBytes(MyByte, this.Ado);
                    }
                    else
                    {
                        AddBytes(MyByte, (UInt32)Addr);
                    }
                    AddBytes(MyByte, this.Retries);
                    AddBytes(MyByte, this.LenData);
                    // The optional parts are chosen from the stored fields rather than from Flag,
                    // so the two must be kept in step when either changes.
                    if (Data != null)
                    {
                        AddBytes(MyByte, this.Data);
                    }
                    if (CntPres == true)
                    {
                        AddBytes(MyByte, this.Cnt);
                    }
                    if ((ValData != null))
                    {
                        AddBytes(MyByte, this.ValData);
                    }
                    if ((ValDataMask != null))
                    {
                        AddBytes(MyByte, this.ValDataMask);
                    }

                    if (ValTime0Pres == true)
                    {
                        AddBytes(MyByte, this.ValTime0);
                    }
                }

                byte[] ByteCmd = new byte[MyByte.Count];
                for (int i = 0; i < MyByte.Count; i++)
                {
                    ByteCmd[i] = MyByte[i];
                }
                return ByteCmd;
            }
        }
    }

    /// <summary>
    /// Plain list of EcsCmd in insertion order, adding nothing to List.
    /// </summary>
    public class EcsCmdCollection : List<EcsCmd>
    {
    }
}
