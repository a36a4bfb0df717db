/*
 * Turns a configured connection type into a byte transport and moves raw bytes over it.
 * CommManagerFactory maps a CommunicationType, or its name as text, to SerialComm, NetworkComm or
 * VirtualComm. Each of these derives from BaseComm, whose virtual defaults refuse to connect,
 * accept writes without sending and read nothing. Callers use ICommManager in order: Connect with
 * a ConnectionSettings, then WriteData and ReadData, then Disconnect. Most failures come back as
 * false or an empty array, with the exception text or a short code such as RX TIMEOUT left in
 * ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.IO.Ports;
using Velrazo.Debug.Data;
using Velrazo.Debug.LogData;

namespace Velrazo.Debug.Communication
{
    public enum CommunicationType
    {
        SERIAL = 0,
        ETHERNET = 1,
        VIRTUAL = 100
    }

    public enum CommCommands
    {
        Read = 0x01
    }

    public enum CommReturn
    {
        ReadOk = 0x01
    }

    public interface ICommManager
    {
        string ErrorMessage { get; }
        bool Connect(ConnectionSettings settings);
        bool Disconnect();
        bool WriteData(byte[] buff, int len);
        byte[] ReadData(int numBytes);
    }

    public class BaseComm : ICommManager
    {
        public BaseComm()
        {
        }

        /// <summary>
        /// Keeps the last failure text. NetworkComm clears it at the start of Connect and
        /// WriteData. SerialComm never clears it, so an old message can outlive a later success.
        /// </summary>
        public string ErrorMessage
        {
            get;
            protected set;
        }

        public virtual bool Connect(ConnectionSettings settings)
        {
            return false;
        }

        public virtual bool Disconnect()
        {
            return false;
        }

        public virtual bool WriteData(byte[] buff, int len)
        {
            return true;
        }

        public virtual byte[] ReadData(int numBytes)
        {
            List<byte> ret = new List<byte>();
            return ret.ToArray();
        }

        /// <summary>
        /// Builds a read request of seven bytes: command, page, the address low byte first, then
        /// the byte count. Example: addr 0x00012345, nPage 2 and numByte 4 give 01 02 45 23 01 00
        /// 04. nPage and numByte are cut to their low byte, so a count of 300 is sent as 44. Any
        /// command other than Read yields an empty array.
        /// </summary>
        protected virtual byte[] CreateSendBuffer(CommCommands cmd, int addr, int nPage, int numByte)
        {
            List<byte> buff = new List<byte>();

            if(cmd == CommCommands.Read)
            {
                buff.Add((byte)cmd);
                buff.Add((byte)nPage);
                buff.Add((byte)addr);
                buff.Add((byte)(addr >> 8));
                buff.Add((byte)(addr >> 16));
                buff.Add((byte)(addr >> 24));
                buff.Add((byte)numByte);
            }

            return buff.ToArray();
        }
    }

    public class CommManagerFactory
    {
        /// <summary>
        /// Enum.Parse accepts a member name in exact case or a number. "ETHERNET" gives a
        /// NetworkComm, while "ethernet", null or unknown text throws, and the catch turns that
        /// into null. A number with no member, such as "5", parses, but the enum overload then
        /// returns null.
        /// </summary>
        public static ICommManager CreateManager(string ct)
        {
            try
            {
                return CreateManager((CommunicationType)Enum.Parse(typeof(CommunicationType), ct));
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Returns a new manager on every call. A value outside the three members gives null, which
        /// callers must check before Connect.
        /// </summary>
        public static ICommManager CreateManager(CommunicationType ct)
        {
            if(ct == CommunicationType.SERIAL)
            {
                return new SerialComm();
            }

            if (ct == CommunicationType.ETHERNET)
            {
                return new NetworkComm();
            }

            if(ct == CommunicationType.VIRTUAL)
            {
                return new VirtualComm();
            }

            return null;
        }
    }

    #region SERIAL

    public class SerialComm : BaseComm
    {
        public SerialComm()
        {
        }

        /// <summary>
        /// A port that is already open is reused and reported as connected. A closed leftover
        /// object is dropped and a new port is built. On any exception during setup or Open, the
        /// message is kept, _serial goes back to null and false is returned, so WriteData and
        /// ReadData then fail at their null check.
        /// </summary>
        public override bool Connect(ConnectionSettings settings)
        {
            if(_serial != null)
            {
                if (_serial.IsOpen == true)
                {
                    return true;
                }
                _serial = null;
            }

            bool ret = true;

            try
            {
                _serial = new SerialPort();
                _serial.DtrEnable = false;
                _serial.RtsEnable = false;
                _serial.Handshake = Handshake.None;
                // Only the port number is configurable: CommPort 3 opens "COM3". The frame is
                // fixed at 8 data bits, no parity and one stop bit, with DTR, RTS and handshaking
                // off.
                _serial.PortName = "COM" + settings.CommPort;
                _serial.BaudRate = settings.Baudrate;
                _serial.DataBits = 8;
                _serial.Parity = Parity.None;
                _serial.StopBits = StopBits.One;
                _serial.ReadTimeout = settings.Timeout;
                _serial.WriteTimeout = settings.Timeout;
                _serial.Open();

                //add events
                _serial.DataReceived += new SerialDataReceivedEventHandler(_serial_DataReceived);
                _serial.ErrorReceived += new SerialErrorReceivedEventHandler(_serial_ErrorReceived);

            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                _serial = null;
                ret = false;
            }

            return ret;
        }

        #region SerialPort

        private void _serial_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
        }

        private void _serial_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Closes an open port and releases it. A port that is already closed returns true and the
        /// object stays in _serial; the next Connect discards it.
        /// </summary>
        public override bool Disconnect()
        {
            if(_serial != null)
            {
                if (_serial.IsOpen == false)
                {
                    return true;
                }
                _serial.Close();
            }
            _serial = null;

            return true;
        }

        public override bool WriteData(byte[] buff, int len)
        {
            if (_serial == null)
            {
                return false;
            }

            try
            {
                _serial.Write(buff, 0, len);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Polls BytesToRead and takes one byte at a time until numBytes are collected, spinning
        /// without a pause while it waits. The timeout counts from the start of the whole read, not
        /// from the last byte. With ReadTimeout 1000 and 7 bytes requested, if only 5 arrive within
        /// one second the result is an empty array and ErrorMessage is RX TIMEOUT.
        /// </summary>
        public override byte[] ReadData(int numBytes)
        {
            List<byte> data = new List<byte>();

            if (_serial == null)
            {
                return data.ToArray();
            }

            try
            {

                //wait for read
                DateTime startTime = DateTime.Now;
                while (true)
                {
                    if (_serial.BytesToRead > 0)
                    {
                        byte b = (byte)_serial.ReadByte();
                        data.Add(b);
                        // The count check comes after the read, so a request for zero bytes still
                        // consumes and returns one byte when one is waiting.
                        if (data.Count >= numBytes)
                        {
                            break;
                        }
                    }
                    if ((DateTime.Now - startTime) > TimeSpan.FromMilliseconds(_serial.ReadTimeout))
                    {
                        ErrorMessage = "RX TIMEOUT";
                        data.Clear();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                data.Clear();
            }

            return data.ToArray();
        }

        private SerialPort _serial;
        private int _timeout;
    }

    #endregion

    #region NETWORK

    public class NetworkComm : BaseComm
    {
        public NetworkComm()
        {
        }

        /// <summary>
        /// Each call builds a new IPv4 TCP socket and connects it synchronously. _comm is assigned
        /// before Connect runs, so after a failure it holds an unconnected socket, which Disconnect
        /// still closes.
        /// </summary>
        public override bool Connect(ConnectionSettings settings)
        {
            bool ret = true;
            ErrorMessage = "";

            try
            {
                _comm = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // IpAddress must be a dotted IPv4 literal. A host name makes IPAddress.Parse
                // throw, and Connect then returns false with the parse error in ErrorMessage.
                IPEndPoint Reportendpoint = new IPEndPoint(IPAddress.Parse(settings.IpAddress), settings.IpPort);

                _comm.ReceiveTimeout = settings.Timeout;
                _comm.SendTimeout = settings.Timeout;
                _comm.Connect(Reportendpoint);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                ret = false;
            }

            return ret;
        }

        public override bool Disconnect()
        {
            if (_comm == null)
            {
                return true;
            }

            _comm.Close();
            _comm = null;

            return true;
        }

        public override bool WriteData(byte[] buff, int len)
        {
            bool ret = true;
            ErrorMessage = "";

            try
            {
                _comm.Send(buff, len, SocketFlags.None);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Loops on Receive into the shared buffer until numBytes have arrived, because one Receive
        /// may deliver only part of the data. A return of 0 means the peer closed the connection
        /// and ends the loop. Anything short of numBytes clears the result and sets RX INCOMPLETE.
        /// A receive timeout or a request above 1024 bytes throws inside Receive and also yields an
        /// empty array.
        /// </summary>
        public override byte[] ReadData(int numBytes)
        {
            List<byte> ret = new List<byte>();

            try
            {
                int numRead = 0;
                while (numRead < numBytes)
                {
                    int n = _comm.Receive(data, numRead, numBytes - numRead, SocketFlags.None);
                    if (n <= 0)
                    {
                        break;
                    }
                    numRead += n;
                }
                if (numRead == numBytes)
                {
                    for (int i = 0; i < numRead; i++)
                    {
                        ret.Add(data[i]);
                    }
                }
                else
                {
                    ErrorMessage = "RX INCOMPLETE";
                    ret.Clear();
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                ret.Clear();
            }

            return ret.ToArray();
        }

        private Socket _comm;
        /// <summary>
        /// Every ReadData call on this instance reuses this buffer; its length caps one read at
        /// 1024 bytes.
        /// </summary>
        byte[] data = new byte[1024];
    }

    #endregion

    #region VIRTUAL

    /// <summary>
    /// Connects and disconnects with no transport at all. Through BaseComm, writes report success
    /// and reads return an empty array.
    /// </summary>
    public class VirtualComm : BaseComm
    {
        public VirtualComm()
        {
        }

        public override bool Connect(ConnectionSettings settings)
        {
            return true;
        }

        public override bool Disconnect()
        {
            return true;
        }
    }

    #endregion

    /// <summary>
    /// The managers here read CommPort, Baudrate and Timeout for serial, and IpAddress, IpPort and
    /// Timeout for network.
    /// </summary>
    public class ConnectionSettings
    {
        public ConnectionSettings()
        {
            IpPort = 6001;
        }

        protected CommunicationType _connectionType;
        protected string _targetName = "";

        public string TargetName
        {
            get
            {
                return _targetName;
            }
            set
            {
                _targetName = value;
            }
        }

        public CommunicationType ConnectionType
        {
            get
            {
                return _connectionType;
            }
            set
            {
                _connectionType = value;
            }
        }

        public int BaseAddress { get; set; }

        public int CommPort { get; set; }

        public int Baudrate { get; set; }

        public string IpAddress { get; set; }

        public int IpPort { get; set; }

        public int Timeout { get; set; }
    }
}
