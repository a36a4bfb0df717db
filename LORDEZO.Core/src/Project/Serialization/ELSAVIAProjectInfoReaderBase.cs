namespace LORDEZO.Core.Project.Serialization
{
    /// <summary>
    /// Classe base per la lettura delle informazioni del progetto
    /// </summary>
    public class ELSAVIAProjectInfoReaderBase
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public ELSAVIAProjectInfoReaderBase()
        {
        }

        /// <summary>
        /// Legge le info su un progetto
        /// </summary>
        /// <returns></returns>
        public virtual ELSAVIAProjectInfoData ReadProjectData(string pth)
        {
            // The base reader knows no format and returns null, the same result the XML reader
            // gives for a missing or unreadable file, so callers must handle null.
            return null;
        }
    }

    /// <summary>
    /// Dati di progetto
    /// </summary>
    public class ELSAVIAProjectInfoData
    {
        /// <summary>
        /// Percorso
        /// </summary>
        public string Path
        {
            // The XML reader does not fill this, so it stays null unless the caller sets it.
            get;
            set;
        }

        /// <summary>
        /// Target
        /// </summary>
        public string TargetName
        {
            get;
            set;
        }

        /// <summary>
        /// Descrizione
        /// </summary>
        public string Description
        {
            get;
            set;
        }
    }
}
