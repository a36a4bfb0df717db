using System.Collections.Generic;

namespace EldeTro.Ethercat
{
    /// <summary>
    /// Classe contenitore di i comandi di inizializzazione Ethercat
    /// </summary>
    public class ELSAVIAEthercatInitCmdSlave
    {
        /// <summary>
        /// The list is created here and the setter is protected, so callers fill it but never
        /// replace it.
        /// </summary>
        public ELSAVIAEthercatInitCmdSlave()
        {
            InitCmdSlave = new ELSAVIAEthercatInitCmdCollection();
        }

        public ELSAVIAEthercatInitCmdCollection InitCmdSlave { get; protected set; }
    }

    /// <summary>
    /// One entry for each group of slave init commands, in the order added.
    /// </summary>
    public class ELSAVIAEthercatInitCmdSlaveCollection : List<ELSAVIAEthercatInitCmdSlave>
    {}
}
