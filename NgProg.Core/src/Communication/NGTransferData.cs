namespace NgProg.Core.Communication
{
    /// <summary>
    /// Base of the transfers to the controller, one class for each communication type
    /// </summary>
    public abstract class NGTransferData
    {
        /// <summary>
        /// Receives the events of the transfer
        /// </summary>
        public INGTransferDataProvider Provider { get; set; }

        /// <summary>
        /// Creates the transfer for the communication type ("ETH" or "COM"); null for any other
        /// </summary>
        public static NGTransferData CreateTranferManager(string communicationType)
        {
            switch (communicationType)
            {
                case NgProgDefs.COMMTYPE_ETH:
                    return new EthernetTransfertData();
                case NgProgDefs.COMMTYPE_SERIAL:
                    return new SerialTransfertData();
            }
            return null;
        }

        public abstract bool Connect(SessionSettings sd);

        public abstract int StartUpload(SessionSettings session);

        public abstract int StartDownload(SessionSettings session);

        public abstract int StartCodeDownload(SessionSettings session);
    }
}
