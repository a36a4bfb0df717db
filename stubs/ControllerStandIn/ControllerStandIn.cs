// Stand-in for the controller (the PLC device) that NgProg.Core's EthernetTransfertData and
// Velrazo.Debug's NetworkComm/PxDebugger talk to over TCP. It is not the device's firmware: it
// keeps a flash and a memory in two arrays and answers the 8-byte frames (command, 0, length LE16,
// address LE32, then the payload) so that what is written can be read back:
//   0x06 open flash at address (no reply)      0x05 write <length> bytes of flash -> status byte
//   0x07 close flash -> status byte            0x08 read <length> bytes of flash -> the bytes
//   0x64 autostart (no reply)                  0x11/0x13/0x03 read memory -> the bytes
//   0x02/0x10/0x12 write memory (no reply)
// Memory addresses wrap around the memory array; a flash write past the end answers the
// controller's overflow status (3). Start: mono ControllerStandIn.exe [port] (127.0.0.1, port 6000).
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ControllerStandIn
{
    public class ControllerStandIn
    {
        private const byte StatusOk = 0;
        private const byte StatusOverflowFlash = 3;

        private TcpListener _listener;
        private int _flashPointer;

        public ControllerStandIn()
        {
            Flash = new byte[0x100000];
            for (int i = 0; i < Flash.Length; i++)
                Flash[i] = 0xFF;
            Memory = new byte[0x100000];
        }

        public byte[] Flash { get; private set; }

        public byte[] Memory { get; private set; }

        /// <summary>
        /// Number of autostart commands received
        /// </summary>
        public int AutostartCount { get; private set; }

        /// <summary>
        /// Writes one line for each frame received, when set
        /// </summary>
        public Action<string> Log { get; set; }

        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Thread accept = new Thread(AcceptLoop);
            accept.IsBackground = true;
            accept.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    Socket client = _listener.AcceptSocket();
                    Thread t = new Thread(() => Serve(client));
                    t.IsBackground = true;
                    t.Start();
                }
            }
            catch (SocketException)
            {
                // listener stopped
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(Socket client)
        {
            try
            {
                byte[] header = new byte[8];
                while (ReadExactly(client, header, 8))
                {
                    int cmd = header[0];
                    int len = header[2] | (header[3] << 8);
                    int addr = header[4] | (header[5] << 8) | (header[6] << 16) | (header[7] << 24);
                    if (Log != null)
                        Log(string.Format("cmd 0x{0:X2} len {1} addr 0x{2:X8}", cmd, len, addr));
                    lock (this)
                        Answer(client, cmd, len, addr);
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            client.Close();
        }

        private void Answer(Socket client, int cmd, int len, int addr)
        {
            byte[] payload;
            switch (cmd)
            {
                case 0x06:
                    _flashPointer = addr;
                    break;
                case 0x05:
                    payload = new byte[len];
                    if (!ReadExactly(client, payload, len))
                        return;
                    if (_flashPointer < 0 || _flashPointer + len > Flash.Length)
                    {
                        client.Send(new byte[] { StatusOverflowFlash });
                        return;
                    }
                    Array.Copy(payload, 0, Flash, _flashPointer, len);
                    _flashPointer += len;
                    client.Send(new byte[] { StatusOk });
                    break;
                case 0x07:
                    client.Send(new byte[] { StatusOk });
                    break;
                case 0x08:
                    payload = new byte[len];
                    for (int i = 0; i < len; i++)
                        payload[i] = (addr + i >= 0 && addr + i < Flash.Length) ? Flash[addr + i] : (byte)0xFF;
                    client.Send(payload);
                    break;
                case 0x64:
                    AutostartCount++;
                    break;
                case 0x11:
                case 0x13:
                case 0x03:
                    payload = new byte[len];
                    for (int i = 0; i < len; i++)
                        payload[i] = Memory[MemoryIndex(addr + i)];
                    client.Send(payload);
                    break;
                case 0x02:
                case 0x10:
                case 0x12:
                    payload = new byte[len];
                    if (!ReadExactly(client, payload, len))
                        return;
                    for (int i = 0; i < len; i++)
                        Memory[MemoryIndex(addr + i)] = payload[i];
                    break;
                default:
                    if (Log != null)
                        Log(string.Format("unknown command 0x{0:X2}", cmd));
                    break;
            }
        }

        private int MemoryIndex(int addr)
        {
            return (int)((uint)addr % (uint)Memory.Length);
        }

        private static bool ReadExactly(Socket client, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = client.Receive(buffer, read, count - read, SocketFlags.None);
                if (n == 0)
                    return false;
                read += n;
            }
            return true;
        }

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? Convert.ToInt32(args[0]) : 6000;
            ControllerStandIn standIn = new ControllerStandIn();
            standIn.Log = Console.WriteLine;
            standIn.Start(port);
            Console.WriteLine("Controller stand-in listening on 127.0.0.1:" + port + " (Ctrl+C to stop)");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
