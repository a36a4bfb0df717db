/*
 * ELSAVIAEthercatSendReceive pairs a start bit and a length as strings.
 * ELSAVIAEthercatProcessDataSlave holds one send and one receive pair, both null until set.
 * AddSend and AddReceive replace the stored reference rather than accumulating.
 */
using System;

namespace EldeTro.Ethercat
{
    public class ELSAVIAEthercatSendReceive
    {
        public ELSAVIAEthercatSendReceive(String BitS, string BitL)
        {
            BitStart = BitS;
            BitLength = BitL;
        }

        public String BitStart { get; set; }
        public String BitLength { get; set; }
    }

    
        /// <summary>
        /// Classe contenitore dei dati su process data di un mio slave
        /// </summary>

        public class ELSAVIAEthercatProcessDataSlave
        {
            public ELSAVIAEthercatProcessDataSlave()
            {
            }
            public ELSAVIAEthercatSendReceive SendData { get; set; }
            public ELSAVIAEthercatSendReceive ReceiveData { get; set; }
            public void AddSend(ELSAVIAEthercatSendReceive Mys)
            {
                SendData = Mys;
            }
            public void AddReceive(ELSAVIAEthercatSendReceive Mys)
            {
                ReceiveData = Mys;
            }
        }

    }
