/*
 * Turns a collection of slave descriptions into a text block of hex byte lines.
 * EcSlaves.GeneraSlave builds one Ecs per slave, which parses the description's string fields into
 * fixed-width numbers and presence flags. It then asks each Ecs for its little-endian byte image
 * and writes that image as a two-byte length followed by the bytes, all as 0x-prefixed hex. The
 * block is stored in FileS and read through GetCfg, which stays null until a call succeeds.
 */
using System;
using System.Collections.Generic;

namespace EldeTro.Ethercat
{
    public class EcSlaves
    {
        /// <summary>
        /// Cleared and refilled on each call that has slaves, so entries from an earlier collection
        /// do not reach the next output.
        /// </summary>
        IList<Ecs> MyEcs = new List<Ecs>();
        string FileS;
        string[] Cfg;

        /// <summary>
        /// Returns false and leaves GetCfg unchanged when there are no slaves. Each call writes
        /// the slaves of the collection it is given.
        /// </summary>
        public bool GeneraSlave(ELSAVIAEthercatSlaveCollection StruSLave)
        {
            string[] h;
            if (StruSLave.Count == 0)
            {
                return false;
            }
            Cfg = new string[StruSLave.Count];
            MyEcs.Clear();

            for (int i = 0; i < StruSLave.Count; i++)
            {
                MyEcs.Add(new Ecs(StruSLave[i]));
            }
            FileS = string.Empty;
            for (int i = 0; i < StruSLave.Count; i++)
            {
                byte[] c = MyEcs[i].GetBytes;
                // c.Length is an int, so the four-byte overload runs and only its two low bytes
                // become the length prefix, e.g. 14 becomes "0xE,0x0".
                h = GetStringHex(c.Length);
                Cfg[i] = h[0] + ",";
                Cfg[i] += h[1] + ",";
                for (int j = 0; j < c.Length; j++)
                {
                    Cfg[i] += GetStringHex(c[j]) + ",";
                }
                Cfg[i] += "\n";
                FileS += Cfg[i];
            }
            // Wraps the per-slave lines in begin and end marker lines and adds a 0xFF,0xFF line
            // after the last slave.
            FileS = "#SLAVES#\r\n" + FileS + "0xFF,0xFF\r\n#ENDSLAVES#\r\n";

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
        /// Uppercase hex without padding, so 5 prints as "0x5" and 171 as "0xAB".
        /// </summary>
        private string GetStringHex(byte Value)
        {
            return "0x" + Value.ToString("X");
        }

        /// <summary>
        /// Splits Value into low byte then high byte, e.g. 0x1234 gives "0x34", "0x12".
        /// </summary>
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
        /// Returns the four bytes from low to high, e.g. 0x01020304 gives "0x4", "0x3", "0x2",
        /// "0x1".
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

    public class Ecs
    {
        /// <summary>
        /// Flags bits set by the constructor: 0x0004 when a mailbox is present, 0x0008 when DC is
        /// present, and 0x0010 when a reference clock is present.
        /// </summary>
        private UInt16 Ad_Cfg;
        private UInt16 Ad_Pos;
        private UInt16 Flags;
        private UInt16 Ad_Mbx_Tx;
        private UInt16 L_Mbx_Tx;
        private UInt16 Ad_Mbx_Rx;
        private UInt16 L_Mbx_Rx;
        private UInt16 Poll_Mbx;

        private UInt32 Vendor;
        private UInt32 Product;

        private UInt32 Dc_Cycle0;
        private UInt32 Dc_Cycle1;
        private UInt32 Dc_Shift;

        /// <summary>
        /// The Info fields are parsed with no fallback, so a missing or non-decimal value there
        /// makes construction throw; mailbox and DC values fall back to 0 instead.
        /// </summary>
        public Ecs(ELSAVIAEthercatSlave StruSLave)
        {
            Ad_Cfg = UInt16.Parse(StruSLave.Info.PhysAddr);
            Ad_Pos = UInt16.Parse(StruSLave.Info.AutoIncAddr);
            Vendor = UInt32.Parse(StruSLave.Info.VendorId);
            // Parsed as signed and then cast, so text such as "-1" is stored as 0xFFFFFFFF, while
            // values above Int32.MaxValue throw OverflowException.
            Product = (UInt32)Int32.Parse(StruSLave.Info.ProductCode);
            Flags = 0;
            if (StruSLave.MailBox != null)
            {
                Flags |= 0x0004;

                // Each mailbox value has its own try block, so one bad field becomes 0 without
                // disturbing the others; a null SendData or ReceiveData leaves its fields at 0.
                if (StruSLave.MailBox.SendData != null)
                {
                    try
                    {
                        Ad_Mbx_Tx = UInt16.Parse(StruSLave.MailBox.SendData.Start);
                    }
                    catch
                    {
                        Ad_Mbx_Tx = 0;
                    }

                    try
                    {
                        L_Mbx_Tx = UInt16.Parse(StruSLave.MailBox.SendData.Length);
                    }
                    catch
                    {
                        L_Mbx_Tx = 0;
                    }
                }

                if (StruSLave.MailBox.ReceiveData != null)
                {
                    try
                    {
                        Ad_Mbx_Rx = UInt16.Parse(StruSLave.MailBox.ReceiveData.Start);
                    }
                    catch
                    {
                        Ad_Mbx_Rx = 0;
                    }
                    try
                    {
                        L_Mbx_Rx = UInt16.Parse(StruSLave.MailBox.ReceiveData.Length);
                    }
                    catch
                    {
                        L_Mbx_Rx = 0;
                    }
                    try
                    {
                        Poll_Mbx = UInt16.Parse(StruSLave.MailBox.ReceiveData.PollTime);
                    }
                    catch
                    {
                        Poll_Mbx = 0;
                    }
                }
            }
            if (StruSLave.DC != null)
            {
                Flags |= 0x0008;
                if (StruSLave.DC.ReferenceClock != null)
                {
                    Flags |= 0x0010;
                }
                // All three DC values share one try block, so if any of them fails, all three are
                // reset to 0, including those already parsed.
                try
                {
                    Dc_Cycle0 = UInt32.Parse(StruSLave.DC.CycleTime0);
                    Dc_Cycle1 = UInt32.Parse(StruSLave.DC.CycleTime1);
                    Dc_Shift = UInt32.Parse(StruSLave.DC.ShiftTime);
                }
                catch
                {
                    Dc_Cycle0 = 0;
                    Dc_Cycle1 = 0;
                    Dc_Shift = 0;
                }
            }

        }
        /// <summary>
        /// Appends the low byte first, e.g. 1001 (0x03E9) adds 0xE9 then 0x03.
        /// </summary>
        internal void AddBytes(IList<byte> MyB, UInt16 Value)
        {
            MyB.Add((byte)Value);
            MyB.Add((byte)(Value >> 8));
        }
        internal void AddBytes(IList<byte> MyB, UInt32 Value)
        {
            MyB.Add((byte)(Value));
            MyB.Add((byte)(Value >> 8));
            MyB.Add((byte)(Value >> 16));
            MyB.Add((byte)(Value >> 24));
        }


        /// <summary>
        /// Builds the image in little-endian order: 14 fixed bytes, then 10 mailbox bytes only when
        /// 0x0004 is set and 12 DC bytes only when 0x0008 is set, so a slave with both has 36
        /// bytes. The 0x0010 bit adds no bytes.
        /// </summary>
        public byte[] GetBytes
        {
            get
            {
                IList<byte> MyByte = new List<byte>();
                AddBytes(MyByte, this.Ad_Cfg);
                AddBytes(MyByte, this.Ad_Pos);
                AddBytes(MyByte, this.Vendor);
                AddBytes(MyByte, this.Product);
                AddBytes(MyByte, this.Flags);
                if ((this.Flags & 0x0004) == 0x0004)
                {
                    AddBytes(MyByte, this.Ad_Mbx_Tx);
                    AddBytes(MyByte, this.L_Mbx_Tx);
                    AddBytes(MyByte, this.Ad_Mbx_Rx);
                    AddBytes(MyByte, this.L_Mbx_Rx);
                    AddBytes(MyByte, this.Poll_Mbx);
                }
                if ((this.Flags & 0x0008) == 0x0008)
                {
                    AddBytes(MyByte, this.Dc_Cycle0);
                    AddBytes(MyByte, this.Dc_Cycle1);
                    AddBytes(MyByte, this.Dc_Shift);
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
}
