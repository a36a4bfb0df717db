/*
 * Drives a debug session with a target. Connect creates a communication manager from Settings and
 * starts a background thread that calls ReadValues about every 100 ms. Reads and writes send
 * frames of a fixed first byte, a zero, a 16-bit length and a 32-bit address, both little-endian,
 * then any value bytes; every exchange holds _lockObject because the buffers are shared by the
 * polling thread and callers. Variable addresses come from the Settings memory areas plus offsets.
 * Initialize must run before name lookups, and ResetLogIterator before ReadNextLogInfo walks the
 * target's log buffer.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using Velrazo.Debug.Communication;
using Velrazo.Debug.Data;
using Velrazo.Debug.LogData;
using System.IO;

namespace Velrazo.Debug
{
    public class PxDebugger
    {
        /// <summary>
        /// Null while disconnected; IsConnected and Connect test it, while the low-level Read and
        /// Write methods use it directly and so require a connection.
        /// </summary>
        private ICommManager _comm;
        private const byte NO_PAGE = 2;
        private const byte READ_OK = 1;
        /// <summary>
        /// Transmit buffer reused by every frame; frames fill only its first 8 to 16 bytes, and it
        /// is written only while _lockObject is held.
        /// </summary>
        private byte[] BuffTx = new byte[1024];
        /// <summary>
        /// Reply of the most recent read exchange, replaced on every read.
        /// </summary>
        private byte[] BuffRx;
        /// <summary>
        /// Polling thread, non-null from StartRead until StopRead.
        /// </summary>
        private PxDebugThread _rdThread;
        /// <summary>
        /// Serialises frame exchanges so a request and its reply on one thread are not interleaved
        /// with another thread's frames.
        /// </summary>
        private object _lockObject = new object();

        /// <summary>
        /// Default Settings and provider let Connect and Log run before Initialize;
        /// ProjectVariables and LogDatas stay null until Initialize.
        /// </summary>
        public PxDebugger()
        {
            Settings = new PxDebugSettings();
            Provider = new PxDebugDefaultProvider();
        }

        public string BasePath { get; private set; }

        public string Filename { get; private set; }

        public string ErrorMessage
        {
            get;
            set;
        }

        public IPxDebuggerProvider Provider
        {
            get; set;
        }

        public PxDebugSettings Settings
        {
            get;
            private set;
        }

        public PxDebugVariablesCollection ProjectVariables { get; private set; }
        public PxDebugLogDatasCollection LogDatas { get; private set; }

        /// <summary>
        /// Replaces Settings, so values held before are dropped, then passes the same path to the
        /// settings, the variable collection and the log-data collection. Example: a path ending in
        /// proj.xml gives Filename proj.
        /// </summary>
        public void Initialize(string pth)
        {
            Settings = new PxDebugSettings();
            BasePath = System.IO.Path.GetDirectoryName(pth);
            Filename = System.IO.Path.GetFileNameWithoutExtension(pth);
            Settings.Initialize(pth);

            // --- Variables
            ProjectVariables = new PxDebugVariablesCollection();
            ProjectVariables.Load(pth);

            // --- Log Datas
            LogDatas = new PxDebugLogDatasCollection();
            LogDatas.Load(pth);
        }

        /// <summary>
        /// Forwards only when a provider with a Logger is set; otherwise the message is dropped.
        /// </summary>
        public void Log(PxDebugLogState state, string message, bool showMessage)
        {
            if (Provider != null)
            {
                if (Provider.Logger != null)
                {
                    Provider.Logger.Log(state, message, showMessage);
                }
            }
        }

        /// <summary>
        /// Returns the StartAddr of the area whose id equals the variable's MemType, or 0 when
        /// there are no areas, no variable or no matching area; callers treat 0 as no address.
        /// </summary>
        public int GetStartMemoryAddress(PxDebugVariable var)
        {
            if (Settings.MemoryAreas.Count == 0) return 0;
            if (var == null) return 0;
            if (!(Settings.MemoryAreas.ContainsKey(var.MemType))) return 0;
            return (Settings.MemoryAreas[var.MemType]).StartAddr;
        }

        /// <summary>
        /// Looks the name up in ProjectVariables, so Initialize must have run; an empty name, no
        /// connection or an unknown name yields the string n/a.
        /// </summary>
        public object ReadVariableValue(string varName)
        {
            if (string.IsNullOrEmpty(varName))
                return "n/a";
            if (!IsConnected)
                return "n/a";
            PxDebugVariable var0 = ProjectVariables.FindFromName(varName);
            if (var0 == null)
                return "n/a";
            return ReadVariableValue(var0);
        }

        /// <summary>
        /// Returns a boxed value whose type follows VarType (bool, sbyte, byte, short, ushort, int
        /// or double), or the string n/a when the variable is null, the link is down, no address is
        /// found, the read fails or the type is not handled.
        /// </summary>
        public object ReadVariableValue(PxDebugVariable var)
        {
            if (var == null)
                return "n/a";

            if (!IsConnected)
                return "n/a";

            // MemoryAddress 0 means not yet resolved; the resolved address is cached on the
            // variable below, so later reads skip the lookup. Example: area start 0x2000, Offset
            // 16, ByteDimension 2, VectorIndex 3 gives 0x2000 + 16 + 2*3 = 0x2016.
            int addr = var.MemoryAddress;
            if (addr == 0)
            {
                addr = GetStartMemoryAddress(var);
                if (addr == 0)
                    return "n/a";

                int virtC = addr + var.Offset;
                // Bit variables add no vector stride; their position comes from BitIndex inside a
                // container of ByteDimension bytes.
                if (!var.IsBit)
                {
                    if (var.VectorIndex >= 0)
                    {
                        virtC = virtC + (var.ByteDimension * (var.VectorIndex));
                    }
                }
                addr = virtC;

            }

            var.MemoryAddress = addr;

            bool booRet;
            sbyte charRet;
            byte byteRet;
            short int16Ret;
            ushort uint16Ret;
            int int32Ret;
            double floatRet;

            switch (var.VarType)
            {
                case PxDebugVariable.VariableType.BIT:
                    if (ReadBit(var.MemoryAddress, var.ByteDimension, var.BitIndex, out booRet) == PxDebuggerCode.READ_OK)
                    {
                        return booRet;
                    }
                    break;
                case PxDebugVariable.VariableType.CHAR:
                    if (ReadChar(var.MemoryAddress, 0, out charRet) == PxDebuggerCode.READ_OK)
                    {
                        return charRet;
                    }
                    break;
                case PxDebugVariable.VariableType.UCHAR:
                    if (ReadByte(var.MemoryAddress, 0, out byteRet) == PxDebuggerCode.READ_OK)
                    {
                        return byteRet;
                    }
                    break;
                case PxDebugVariable.VariableType.INT:
                    if (ReadInt16(var.MemoryAddress, 0, out int16Ret) == PxDebuggerCode.READ_OK)
                    {
                        return int16Ret;
                    }
                    break;
                case PxDebugVariable.VariableType.UINT:
                    if (ReadUInt16(var.MemoryAddress, 0, out uint16Ret) == PxDebuggerCode.READ_OK)
                    {
                        return uint16Ret;
                    }
                    break;
                case PxDebugVariable.VariableType.LONG:
                    // The base read methods ignore page, so the 1 passed for LONG and FLOAT does
                    // not change the frame.
                    if (ReadInt32(var.MemoryAddress, 1, out int32Ret) == PxDebuggerCode.READ_OK)
                    {
                        return int32Ret;
                    }
                    break;
                case PxDebugVariable.VariableType.FLOAT:
                    if (ReadFloat(var.MemoryAddress, 1, out floatRet) == PxDebuggerCode.READ_OK)
                    {
                        return floatRet;
                    }
                    break;
            }

            return "n/a";
        }


        /// <summary>
        /// Resolves and caches the address as ReadVariableValue does, converts val to the width of
        /// VarType and writes it. A failed conversion, such as 300 for UCHAR or text that is not a
        /// number, is swallowed and nothing is sent; a null variable, no connection or no address
        /// also returns silently.
        /// </summary>
        public void WriteVariableValue(PxDebugVariable var, object val)
        {
            if (var == null)
                return;

            if (!IsConnected)
                return;

            // Calculate memory address
            int addr = var.MemoryAddress;
            if (addr == 0)
            {
                addr = GetStartMemoryAddress(var);
                if (addr == 0)
                    return;

                int virtC = addr + var.Offset;
                if (!var.IsBit)
                {
                    if (var.VectorIndex >= 0)
                    {
                        virtC = virtC + (var.ByteDimension * (var.VectorIndex));
                    }
                }
                addr = virtC;

            }

            var.MemoryAddress = addr;

            // Write value
            switch (var.VarType)
            {
                case PxDebugVariable.VariableType.BIT:
                    try
                    {
                        bool bVal = Convert.ToBoolean(val);
                        WriteBit(var.MemoryAddress, var.ByteDimension, var.BitIndex, bVal);
                    }
                    catch (Exception)
                    {}
                    break;
                case PxDebugVariable.VariableType.CHAR:
                    try
                    {
                        // Example: -1 becomes sbyte -1, then char 0xFFFF, and WriteChar keeps the
                        // low byte 0xFF.
                        sbyte cVal = Convert.ToSByte(val);
                        WriteChar(var.MemoryAddress, (char)(cVal));
                    }
                    catch (Exception)
                    { }
                    break;
                case PxDebugVariable.VariableType.UCHAR:
                    try
                    {
                        byte bVal = Convert.ToByte(val);
                        WriteByte(var.MemoryAddress, bVal);
                    }
                    catch (Exception)
                    { }
                    break;
                case PxDebugVariable.VariableType.INT:
                    try
                    {
                        Int16 si = Convert.ToInt16(val);
                        WriteInt16(var.MemoryAddress, si);
                    }
                    catch (Exception)
                    { }
                    break;
                case PxDebugVariable.VariableType.UINT:
                    try
                    {
                        UInt16 ui = Convert.ToUInt16(val);
                        WriteUInt16(var.MemoryAddress, ui);
                    }
                    catch (Exception)
                    { }
                    break;
                case PxDebugVariable.VariableType.LONG:
                    try
                    {
                        Int32 i32 = Convert.ToInt32(val);
                        WriteInt32(var.MemoryAddress, i32);
                    }
                    catch (Exception)
                    { }
                    break;
                case PxDebugVariable.VariableType.FLOAT:
                    try
                    {
                        // Strings parse with Provider.NI; with the default provider the decimal
                        // separator is a point, so "2.5" gives 2.5 whatever the current culture. A
                        // null Provider throws here and the catch drops the write.
                        Double fVal = Convert.ToDouble(val, Provider.NI);
                        WriteFloat(var.MemoryAddress, fVal);
                    }
                    catch (Exception)
                    { }

                    break;
            }
        }

        /// <summary>
        /// Returns true at once when already connected. On success it starts the polling thread; on
        /// failure ErrorMessage holds the reason and _comm is reset to null, so IsConnected stays
        /// false and a later call can retry.
        /// </summary>
        public bool Connect()
        {
            ErrorMessage = String.Empty;
            if (_comm != null) return true;

            _comm = CommManagerFactory.CreateManager(Settings.ConnectionType);
            if (_comm == null)
            {
                ErrorMessage = "Invalid connection type";
                return false;
            }

            bool bRet = true;
            try
            {
                ConnectionSettings sllSettings = new ConnectionSettings();

                // Enum.Parse throws when ConnectionType does not name a CommunicationType member;
                // the catch below turns that into a failed connect.
                sllSettings.ConnectionType = (CommunicationType)Enum.Parse(typeof(CommunicationType), Settings.ConnectionType);
                sllSettings.TargetName = Settings.TargetName;
                sllSettings.IpAddress = Settings.IpAddress;
                sllSettings.IpPort = Settings.IpPort;
                sllSettings.CommPort = Settings.CommPort;
                sllSettings.Baudrate = Settings.Baudrate;
                sllSettings.Timeout = Settings.Timeout;

                bRet = _comm.Connect(sllSettings);
                if (!bRet)
                {
                    // --- Not connected
                    ErrorMessage = _comm.ErrorMessage;
                    _comm = null;

                }
                else
                {
                    // --- Connected: Start loop process
                    StartRead();
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                _comm = null;
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Stops and joins the polling thread before closing the link, so no poll is still running
        /// when _comm is released.
        /// </summary>
        public bool Disconnect()
        {
            if (_comm == null) return true;
            StopRead();
            _comm.Disconnect();
            _comm = null;
            return true;
        }

        /// <summary>
        /// True whenever a manager object exists after a successful Connect; the link itself is not
        /// probed.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return (_comm != null);
            }
        }

        /// <summary>
        /// Starts at most one polling thread; if creation throws, the message goes to ErrorMessage
        /// and _rdThread stays null.
        /// </summary>
        public void StartRead()
        {
            if (_rdThread != null)
                return;

            try
            {
                _rdThread = new PxDebugThread(this);
                _rdThread.Start();
            }
            catch (Exception ex)
            {
                _rdThread = null;
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Blocks until the polling thread ends its current cycle, which can take one 100 ms sleep
        /// plus whatever ReadValues takes.
        /// </summary>
        public void StopRead()
        {
            if (_rdThread == null)
                return;

            _rdThread.Stop();
            _rdThread = null;
        }

        /// <summary>
        /// Called from the polling thread each cycle; system variables are read before ordinary
        /// variables.
        /// </summary>
        public void ReadValues()
        {
            if (!IsConnected)
                return;
            if (Provider != null)
            {
                Provider.ReadSystemVariablesValues();
                Provider.ReadVariablesValues();
            }
        }

        /// <summary>
        /// Reads the whole dim-byte container at addr and tests bit idx. Example: dim 2, idx 9,
        /// word 0x0200 gives true. An idx outside 0 to 8*dim-1 returns INVALID_INDEX, a failed read
        /// returns its code, and a dim other than 1, 2 or 4 leaves ret false yet reports READ_OK.
        /// </summary>
        public virtual PxDebuggerCode ReadBit(int addr, int dim, int idx, out bool ret)
        {
            ret = false;
            PxDebuggerCode code = PxDebuggerCode.READ_OK;

            switch (dim)
            {
                case 1:

                    if ((idx < 0) || (idx >= 8))
                        return PxDebuggerCode.INVALID_INDEX;

                    byte bRet;
                    code = ReadByte(addr, 0, out bRet);
                    if (code != PxDebuggerCode.READ_OK)
                        return code;

                    ret = ((bRet & (1 << idx)) != 0);

                    break;

                case 2:

                    if ((idx < 0) || (idx >= 16))
                        return PxDebuggerCode.INVALID_INDEX;

                    ushort sRet;
                    code = ReadUInt16(addr, 0, out sRet);
                    if (code != PxDebuggerCode.READ_OK)
                        return code;

                    ret = ((sRet & (1 << idx)) != 0);

                    break;

                case 4:

                    if ((idx < 0) || (idx >= 32))
                        return PxDebuggerCode.INVALID_INDEX;

                    int lRet;
                    code = ReadInt32(addr, 0, out lRet);
                    if (code != PxDebuggerCode.READ_OK)
                        return code;

                    // For idx 31, 1 << 31 is int.MinValue, and the mask still picks out the top
                    // bit.
                    ret = ((lRet & (1 << idx)) != 0);

                    break;
            }

            return PxDebuggerCode.READ_OK;
        }

        /// <summary>
        /// Reinterprets the byte as signed, e.g. 0xFF becomes -1; on timeout ret is 0.
        /// </summary>
        public virtual PxDebuggerCode ReadChar(int addr, int page, out sbyte ret)
        {
            byte uRet;
            PxDebuggerCode code = ReadByte(addr, page, out uRet);
            ret = (sbyte)uRet;
            return code;
        }

        /// <summary>
        /// Sends an 8-byte request for one byte and waits for the reply; a null or empty reply
        /// returns TIMEOUT with ret 0. The address goes out low byte first: 0x00012345 is sent as
        /// 45 23 01 00.
        /// </summary>
        public virtual PxDebuggerCode ReadByte(int addr, int page, out byte ret)
        {
            // --- RxFrame: [Buffer (Byte)]
            int dim = 1;

            // Holding the lock across both WriteData and ReadData keeps this request paired with
            // its own reply when the polling thread and a caller read at the same time.
            lock (_lockObject)
            {
                BuffTx[0] = 0x11;
                BuffTx[1] = 0x00;
                BuffTx[2] = (byte)(dim);
                BuffTx[3] = (byte)((dim & 0xFF00) >> 8);
                BuffTx[4] = (byte)(addr & 0xFF);
                BuffTx[5] = (byte)((addr & 0xFF00) >> 8);
                BuffTx[6] = (byte)((addr & 0xFF0000) >> 16);
                BuffTx[7] = (byte)((addr & 0xFF000000) >> 24);

                _comm.WriteData(BuffTx, 8);

                ret = 0x00;
                BuffRx = _comm.ReadData(dim);
                if (BuffRx == null)
                {
                    return PxDebuggerCode.TIMEOUT;
                }
                else if (BuffRx.Length == 0)
                {
                    return PxDebuggerCode.TIMEOUT;
                }
                else
                {
                    // ret is 0 here, so this is just the first reply byte.
                    ret = (byte)(ret + BuffRx[0]);
                }

            }

            return PxDebuggerCode.READ_OK;
        }

        /// <summary>
        /// Reinterprets the unsigned word, e.g. 0xFFFE becomes -2.
        /// </summary>
        public virtual PxDebuggerCode ReadInt16(int addr, int page, out Int16 ret)
        {
            UInt16 uRet;
            PxDebuggerCode code = ReadUInt16(addr, page, out uRet);
            ret = (Int16)uRet;
            return code;
        }

        /// <summary>
        /// Requests two bytes and assembles them low byte first.
        /// </summary>
        public virtual PxDebuggerCode ReadUInt16(int addr, int page, out UInt16 ret)
        {
            // --- RxFrame: [Buffer (Byte)]
            int dim = 2;

            lock (_lockObject)
            {
                BuffTx[0] = 0x3;
                BuffTx[1] = 0x00;
                BuffTx[2] = (byte)(dim);
                BuffTx[3] = (byte)((dim & 0xFF00) >> 8);
                BuffTx[4] = (byte)(addr & 0xFF);
                BuffTx[5] = (byte)((addr & 0xFF00) >> 8);
                BuffTx[6] = (byte)((addr & 0xFF0000) >> 16);
                BuffTx[7] = (byte)((addr & 0xFF000000) >> 24);

                _comm.WriteData(BuffTx, 8);

                ret = 0x0000;
                BuffRx = _comm.ReadData(dim);
                if (BuffRx == null)
                {
                    return PxDebuggerCode.TIMEOUT;
                }
                else if (BuffRx.Length == 0)
                {
                    return PxDebuggerCode.TIMEOUT;
                }
                else
                {
                    // Example: reply bytes 34 12 give 0x1234.
                    ret = (UInt16)(ret + (UInt16)BuffRx[1]);
                    ret = (UInt16)(ret << 8);
                    ret = (UInt16)(ret + (UInt16)BuffRx[0]);
                }

            }

            return PxDebuggerCode.READ_OK;
        }

        /// <summary>
        /// Requests four bytes with the same first byte as ReadUInt16; only the length field
        /// differs.
        /// </summary>
        public virtual PxDebuggerCode ReadInt32(int addr, int page, out int ret)
        {
            // --- RxFrame: [Buffer (Byte)]
            int dim = 4;

            lock (_lockObject)
            {
                BuffTx[0] = 0x3;
                BuffTx[1] = 0x00;
                BuffTx[2] = (byte)(dim);
                BuffTx[3] = (byte)((dim & 0xFF00) >> 8);
                BuffTx[4] = (byte)(addr & 0xFF);
                BuffTx[5] = (byte)((addr & 0xFF00) >> 8);
                BuffTx[6] = (byte)((addr & 0xFF0000) >> 16);
                BuffTx[7] = (byte)((addr & 0xFF000000) >> 24);

                _comm.WriteData(BuffTx, 8);

                ret = 0;
                BuffRx = _comm.ReadData(dim);
                if (BuffRx == null)
                {
                    return PxDebuggerCode.TIMEOUT;
                }
                else if (BuffRx.Length == 0)
                {
                    return PxDebuggerCode.TIMEOUT;
                }
                else
                {
                    // Low byte first: reply bytes 78 56 34 12 give 0x12345678.
                    ret = BuffRx[3];
                    ret = ret << 8;
                    ret = ret + BuffRx[2];
                    ret = ret << 8;
                    ret = ret + BuffRx[1];
                    ret = ret << 8;
                    ret = ret + BuffRx[0];
                }

            }

            return PxDebuggerCode.READ_OK;
        }

        /// <summary>
        /// Requests eight bytes and decodes them as a double, not a 4-byte float.
        /// </summary>
        public virtual PxDebuggerCode ReadFloat(int addr, int page, out double ret)
        {
            // --- RxFrame: [Buffer (Byte)]
            int dim = 8;

            byte[] BuffTemp;

            lock (_lockObject)
            {
                BuffTx[0] = 0x11;
                BuffTx[1] = 0x00;
                BuffTx[2] = (byte)(dim);
                BuffTx[3] = (byte)((dim & 0xFF00) >> 8);
                BuffTx[4] = (byte)(addr & 0xFF);
                BuffTx[5] = (byte)((addr & 0xFF00) >> 8);
                BuffTx[6] = (byte)((addr & 0xFF0000) >> 16);
                BuffTx[7] = (byte)((addr & 0xFF000000) >> 24);

                _comm.WriteData(BuffTx, 8);

                ret = 0;
                BuffRx = _comm.ReadData(dim);
                if (BuffRx == null)
                {
                    return PxDebuggerCode.TIMEOUT;
                }
                else if (BuffRx.Length == 0)
                {
                    return PxDebuggerCode.TIMEOUT;
                }
                else
                {
                    BuffTemp = new byte[8];
                    for (int i = 0; i < 8; i++) BuffTemp[i] = BuffRx[7 - i];
                    ret = BitConverter.ToDouble(BuffTemp, 0);
                }

            }

            return PxDebuggerCode.READ_OK;
        }

        /// <summary>
        /// Read-modify-write on the dim-byte container holding the bit. Returns false for an idx
        /// outside 0 to 8*dim-1 or a failed read, true otherwise, including for a dim other than 1,
        /// 2 or 4, where nothing is written. Example: dim 1, idx 3, byte 0x01, val true writes
        /// 0x09; val false on 0x09 writes 0x01.
        /// </summary>
        public virtual bool WriteBit(int addr, int dim, int idx, bool val)
        {
            switch (dim)
            {
                case 1:

                    if ((idx < 0) || (idx >= 8))
                        return false;

                    byte temp8;
                    if (ReadByte(addr, 0, out temp8) != PxDebuggerCode.READ_OK)
                        return false;

                    if (val == false)
                        temp8 &= (byte)(~(1 << idx));
                    else
                        temp8 |= (byte)(1 << idx);

                    WriteByte(addr, temp8);

                    break;

                case 2:

                    if ((idx < 0) || (idx >= 16))
                        return false;

                    ushort temp16;
                    if (ReadUInt16(addr, 0, out temp16) != PxDebuggerCode.READ_OK)
                        return false;

                    if (val == false)
                        temp16 &= (ushort)(~(1 << idx));
                    else
                        temp16 |= (ushort)(1 << idx);

                    WriteUInt16(addr, temp16);
                    break;

                case 4:

                    if ((idx < 0) || (idx >= 32))
                        return false;

                    int temp32;
                    if (ReadInt32(addr, 0, out temp32) != PxDebuggerCode.READ_OK)
                        return false;

                    if (val == false)
                        temp32 &= (~(1 << idx));
                    else
                        temp32 |= (1 << idx);

                    WriteInt32(addr, temp32);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Only the low 8 bits of the char are sent.
        /// </summary>
        public virtual bool WriteChar(int addr, char val)
        {
            return WriteByte(addr, (byte)val);
        }

        /// <summary>
        /// Sends a 9-byte frame, header plus the value, and reads no reply, so true does not
        /// confirm that the target applied the write.
        /// </summary>
        public virtual bool WriteByte(int addr, byte val)
        {
            // --- RFrame: None
            int dim = 1;

            lock (_lockObject)
            {
                BuffTx[0] = 0x2;
                BuffTx[1] = 0x00;
                BuffTx[2] = (byte)(dim);
                BuffTx[3] = (byte)((dim & 0xFF00) >> 8);
                BuffTx[4] = (byte)(addr & 0xFF);
                BuffTx[5] = (byte)((addr & 0xFF00) >> 8);
                BuffTx[6] = (byte)((addr & 0xFF0000) >> 16);
                BuffTx[7] = (byte)((addr & 0xFF000000) >> 24);
                BuffTx[8] = val;

                _comm.WriteData(BuffTx, 9);

            }

            return true;
        }

        /// <summary>
        /// Sends the two's-complement bits unchanged, e.g. -2 goes out as FE FF.
        /// </summary>
        public virtual bool WriteInt16(int addr, Int16 val)
        {
            return WriteUInt16(addr, (ushort)val);
        }

        /// <summary>
        /// Value bytes follow the header low byte first: 0x1234 is sent as 34 12.
        /// </summary>
        public virtual bool WriteUInt16(int addr, UInt16 val)
        {
            // --- RFrame: None
            int dim = 2;

            lock (_lockObject)
            {
                BuffTx[0] = 0x2;
                BuffTx[1] = 0x00;
                BuffTx[2] = (byte)(dim);
                BuffTx[3] = (byte)((dim & 0xFF00) >> 8);
                BuffTx[4] = (byte)(addr & 0xFF);
                BuffTx[5] = (byte)((addr & 0xFF00) >> 8);
                BuffTx[6] = (byte)((addr & 0xFF0000) >> 16);
                BuffTx[7] = (byte)((addr & 0xFF000000) >> 24);
                BuffTx[8] = (byte)(val & 0xFF);
                BuffTx[9] = (byte)((val & 0xFF00) >> 8);

                _comm.WriteData(BuffTx, 10);

            }

            return true;
        }

        /// <summary>
        /// Same layout with four value bytes, low first: -1 is sent as FF FF FF FF.
        /// </summary>
        public virtual bool WriteInt32(int addr, int val)
        {
            // --- RFrame: None
            int dim = 4;

            lock (_lockObject)
            {
                BuffTx[0] = 0x2;
                BuffTx[1] = 0x00;
                BuffTx[2] = (byte)(dim);
                BuffTx[3] = (byte)((dim & 0xFF00) >> 8);
                BuffTx[4] = (byte)(addr & 0xFF);
                BuffTx[5] = (byte)((addr & 0xFF00) >> 8);
                BuffTx[6] = (byte)((addr & 0xFF0000) >> 16);
                BuffTx[7] = (byte)((addr & 0xFF000000) >> 24);
                BuffTx[8] = (byte)((val & 0xFF) >> 00);
                BuffTx[9] = (byte)((val & 0xFF00) >> 08);
                BuffTx[10] = (byte)((val & 0xFF0000) >> 16);
                BuffTx[11] = (byte)((val & 0xFF000000) >> 24);

                _comm.WriteData(BuffTx, 12);

            }

            return true;
        }

        /// <summary>
        /// Sends the 8 bytes of the double in the reverse of BitConverter's order after a header
        /// whose first byte differs from the other writes; the frame is 16 bytes long.
        /// </summary>
        public virtual bool WriteFloat(int addr, double val)
        {
            // --- RFrame: None
            int dim = 8;

            byte[] buff = new byte[8];
            byte[] buff_le = new byte[8];

            buff = BitConverter.GetBytes(val);
            for (int i = 0; i < 8; i++)
                buff_le[i] = buff[7 - i];

            lock (_lockObject)
            {
                BuffTx[0] = 0x10;
                BuffTx[1] = 0x00;
                BuffTx[2] = (byte)(dim);
                BuffTx[3] = (byte)((dim & 0xFF00) >> 8);
                BuffTx[4] = (byte)(addr & 0xFF);
                BuffTx[5] = (byte)((addr & 0xFF00) >> 8);
                BuffTx[6] = (byte)((addr & 0xFF0000) >> 16);
                BuffTx[7] = (byte)((addr & 0xFF000000) >> 24);

                for (int i = 0; i < dim; i++)
                    BuffTx[8 + i] = buff_le[i];

                _comm.WriteData(BuffTx, 16);
            }

            return true;
        }

        #region <Log>

        /// <summary>
        /// Log iterator state set by ResetLogIterator: start of the log buffer, address of its
        /// 16-bit length word, and the number of bytes already consumed.
        /// </summary>
        protected int startAddr;
        protected int lenLogInfoAddr;
        protected int readOffset;

        /// <summary>
        /// Must run before ReadNextLogInfo; the dictionary indexer throws KeyNotFoundException when
        /// Settings has no area with id 100.
        /// </summary>
        public void ResetLogIterator()
        {
            readOffset = 0; // initial offset = 0
            startAddr = Settings.MemoryAreas[PxDebugMemoryIds.LOG_MEMORY].StartAddr; // Get start of the LOG buffer
            // The length word sits in the byte right after the area's EndAddr.
            lenLogInfoAddr = Settings.MemoryAreas[PxDebugMemoryIds.LOG_MEMORY].EndAddr + 1; // Get address of the LEN of the log

            if (_logItemDimension == null)
            {
                _logItemDimension = new List<int>();
                // Indexed by a log item's DataType to give its byte size; ReadNextLogInfo reads
                // only sizes 1, 2 and 4, so items sized 0 or 6 get no value and do not advance the
                // offset.
                _logItemDimension.AddRange(new int[] { 0, 1, 1, 2, 2, 4, 4, 6 });
            }
        }

        /// <summary>
        /// Returns the next record from the target's log buffer, or null when disconnected or when
        /// readOffset already equals the length word. Each record is a 4-byte time, a 1-byte type
        /// and a 1-byte size, then its data; every read advances readOffset by its size whether or
        /// not it succeeded.
        /// </summary>
        public PxDebugLogInfo ReadNextLogInfo()
        {
            PxDebugLogInfo ret = null;

            if (!IsConnected)
                return ret;

            ushort len = 0;
            // On timeout ReadUInt16 leaves len 0, so with readOffset 0 no record is read.
            ReadUInt16(lenLogInfoAddr, 0, out len);

            // The length word is compared as a byte count with readOffset; each call consumes one
            // record, so repeated calls walk the records until the two meet.
            if (readOffset != len)
            {
                // --- New Items
                int val32 = 0;
                ReadInt32(startAddr + readOffset, 0, out val32);
                readOffset += 4;
                byte logtype = 0;
                ReadByte(startAddr + readOffset, 0, out logtype);
                readOffset++;

                byte byteDim = 0;
                ReadByte(startAddr + readOffset, 0, out byteDim);
                readOffset++;

                string logstring = "";

                // A type without a LogDatas entry is shown raw: with size 2 and bytes 0A FF the
                // text is [0A][FF], and readOffset moves from 0 through 4, 5 and 6 to 8.
                if (!LogDatas.ContainsKey(logtype))
                {
                    // Raw Log
                    for (int i = 0; i < byteDim; i++)
                    {
                        byte rc = 0;
                        ReadByte(startAddr + readOffset, 0, out rc);
                        readOffset++;
                        logstring = logstring + "[" + rc.ToString("X2") + "]";
                    }

                } else
                {

                    // Converted Log
                    PxDebugLogData ld = LogDatas[logtype].Clone();
                    // With no items the text is the bare description and no data bytes are read.
                    logstring = ld.Description;
                    if ((ld.Items != null) && (ld.Items.Count > 0))
                    {

                        foreach (PxDebugLogItem it in ld.Items)
                        {
                            // In this branch the record's size byte is not used; readOffset
                            // advances only by the sizes of the item values, in item order.
                            int dim = GetLogItemDimension(it);
                            switch (dim)
                            {
                                case 1:
                                    byte bval = 0;
                                    ReadByte(startAddr + readOffset, 0, out bval);
                                    readOffset++;
                                    it.Value = bval;
                                    break;
                                case 2:
                                    UInt16 ui16val = 0;
                                    ReadUInt16(startAddr + readOffset, 0, out ui16val);
                                    readOffset += 2;
                                    it.Value = ui16val;
                                    break;
                                case 4:
                                    Int32 i32val = 0;
                                    ReadInt32(startAddr + readOffset, 0, out i32val);
                                    readOffset += 4;
                                    it.Value = i32val;
                                    break;
                            }
                        }

                        logstring = ld.ToString();
                    }
                }

                ret = new PxDebugLogInfo();
                ret.Time = val32;
                ret.LogType = logtype;
                ret.Description = logstring;
            }

            return ret;
        }

        /// <summary>
        /// Zeroes the target's length word and restarts the iterator, so the next ReadNextLogInfo
        /// finds no records until the target writes more. Returns false only when disconnected,
        /// since the base WriteUInt16 always reports true.
        /// </summary>
        public bool ResetLogInfo()
        {
            if (!IsConnected)
                return false;
            ushort nullLen = 0;
            if (!WriteUInt16(lenLogInfoAddr, nullLen))
                return false;
            this.ResetLogIterator();
            return true;
        }

        protected List<int> _logItemDimension;

        /// <summary>
        /// Returns 0 before ResetLogIterator has built the table or for a DataType past its end.
        /// </summary>
        public int GetLogItemDimension(PxDebugLogItem it)
        {
            if (_logItemDimension == null)
                return 0;
            if (it.DataType >= _logItemDimension.Count)
                return 0;

            return _logItemDimension[it.DataType];
        }
        
        #endregion
    }
}
