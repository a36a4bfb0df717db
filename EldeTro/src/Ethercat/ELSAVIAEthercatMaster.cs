namespace EldeTro.Ethercat
{
    /// <summary>
    /// Insieme di tutti i dati di un Master ethercat
    /// </summary>
    public class ELSAVIAEthercatMaster
    {
        public ELSAVIAEthercatMaster()
        {
            // All three are created here, so none of them is null right after construction.
            Config = new ELSAVIAEthercatMasterCfgData();
            Info = new ELSAVIAEthercatInfoMaster();
            InitCmds = new ELSAVIAEthercatInitCmdCollection();
        }

        /// <summary>
        /// Accesso alle caratteristiche proprietarie del master
        /// </summary>
        public ELSAVIAEthercatMasterCfgData Config { get; set; }

        /// <summary>
        /// Legge le informazioni di setup del master
        /// </summary>
        public ELSAVIAEthercatInfoMaster Info { get; private set; }

        /// <summary>
        /// Accesso a i comandi di inizializzazione per il master
        /// </summary>
        public ELSAVIAEthercatInitCmdCollection InitCmds { get; set; }

        /// <summary>
        /// Setta le info del master
        /// </summary>
        public void SetInfo(string dst, string src, string ethType, string name)
        {
            // Replaces the whole Info object rather than updating its fields.
            Info = new ELSAVIAEthercatInfoMaster(dst, src, ethType, name);
        }

        /// <summary>
        /// Aggiunge un comando di inizializzazione
        /// </summary>
        public virtual void AddInitCmd(ELSAVIAEthercatInitCmd Init)
        {
            InitCmds.Add(Init);
        }
    }
}
