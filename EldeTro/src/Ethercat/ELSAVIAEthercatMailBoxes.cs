using System;

namespace EldeTro.Ethercat
{
    /// <summary>
    /// A slave's mailbox settings: one send area, one receive area, a protocol name and its init
    /// commands.
    /// </summary>
    public class ELSAVIAEthercatMailBoxes
    {
        /// <summary>
        /// Costruttore 
        /// </summary>
        public ELSAVIAEthercatMailBoxes()
        {
            // Created here with a protected setter, so AddInitCmd always has a list to add to.
            InitCmd = new ELSAVIAEthercatInitCmdMailBoxCollections();
        }

        /// <summary>
        /// Imposta i dati di invio
        /// </summary>
        /// <param name="send">The send.</param>
        public void AddSend(ELSAVIAEthercatSendReceiveMailBox send)
        {
            // Replaces any earlier send area; only one is kept.
            SendData = send;
        }
        /// <summary>
        /// Imposta i dati di ricezione
        /// </summary>
        /// <param name="recv">The recv.</param>
        public void AddReceive(ELSAVIAEthercatSendReceiveMailBox recv)
        {
            // Replaces any earlier receive area; only one is kept.
            ReceiveData = recv;
        }
        /// <summary>
        /// Aggiunge un comando di inizializzazione
        /// </summary>
        /// <param name="Init">The init.</param>
        public void AddInitCmd(ELSAVIAEthercatInitCmdMailBox Init)
        {
            // Commands are kept in the order they are added.
            InitCmd.Add(Init);
        }
        /// <summary>
        /// Imposta il protocollo
        /// </summary>
        public String Protocol { get; set; }

        public ELSAVIAEthercatInitCmdMailBoxCollections InitCmd { get; protected set; }
        
        public ELSAVIAEthercatSendReceiveMailBox SendData { get; protected set; }
        
        public ELSAVIAEthercatSendReceiveMailBox ReceiveData { get; protected set; }
    }
}
