using LORDEZO.Core.Project;


namespace LORDEZO.Core.Project.Serialization
{
    /// <summary>
    /// Serializzatore di base del progetto
    /// </summary>
    public class ELSAVIAProjectSerializerBase
    {
        /// <summary>
        /// Progetto
        /// </summary>
        protected ELSAVIAProjectManager _project;

        /// <summary>
        /// Costruttore
        /// </summary>
        public ELSAVIAProjectSerializerBase() : this(null)
        {
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="project">Progetto</param>
        public ELSAVIAProjectSerializerBase(ELSAVIAProjectManager project)
        {
            // The parameterless constructor leaves the project null.
            _project = project;
        }

        /// <summary>
        /// Progetto
        /// </summary>
        public ELSAVIAProjectManager Project
        {
            get { return _project; }
            set { _project = value; }
        }

        /// <summary>
        /// In caso di ritorno false di Load o Save contiene il testo dell'errore
        /// </summary>
        public string ErrorText
        {
            // Load and Save here never set or clear this, so it keeps whatever a derived class or
            // caller last stored.
            get;
            set;
        }

        /// <summary>
        /// Legge un progetto da file
        /// </summary>
        /// <param name="filename">Filename</param>
        /// <returns>true se ok</returns>
        public virtual bool Load(string filename)
        {
            // The base cannot load anything: it returns false and leaves ErrorText unchanged.
            return false;
        }

        /// <summary>
        /// Salva un progetto sul file
        /// </summary>
        /// <param name="filename">Filename</param>
        /// <returns>true se ok</returns>
        public virtual bool Save(string filename)
        {
            // Saving is the same: it returns false without writing anything or setting ErrorText.
            return false;
        }

    }
}
