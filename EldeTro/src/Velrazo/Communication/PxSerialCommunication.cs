/*
 * Implements IPxCommunication under the serial name, member for member like the Ethernet class:
 * Connected can only be set, ConnectionString can be read and written, Connect and Disconnect
 * return bool, and ReadData and WriteData each take a byte buffer with a length and return an int.
 */
using System;
using System.IO.Ports;

namespace EldeTro.Velrazo.Communication
{
    public class PxSerialCommunication : IPxCommunication
    {
        public bool Connected
        {
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ConnectionString
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        public bool Connect()
        {
            throw new NotImplementedException();
        }

        public bool Disconnect()
        {
            throw new NotImplementedException();
        }

        public int ReadData(byte[] buff, int len)
        {
            throw new NotImplementedException();
        }

        public int WriteData(byte[] buff, int len)
        {
            throw new NotImplementedException();
        }
    }
}
