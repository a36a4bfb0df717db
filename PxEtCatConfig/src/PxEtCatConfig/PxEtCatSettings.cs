namespace PxEtCatConfig
{
    /// <summary>
    /// Settings of the configurator, shared by its form and control for the whole run.
    /// </summary>
    public class PxEtCatSettings
    {
        private static PxEtCatSettings _instance;

        public static PxEtCatSettings Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new PxEtCatSettings();
                return _instance;
            }
        }

        private PxEtCatSettings()
        {
            Arguments = new PxEtCatArguments();
            ELSAVIATau = -1.0;
        }

        /// <summary>
        /// The cycle time (ms) given by the IDE or read from the registry; -1 when unknown.
        /// </summary>
        public double ELSAVIATau { get; set; }

        /// <summary>
        /// The cycle time applied to the configuration; one of zero or less leaves the loaded
        /// cycle times as they are.
        /// </summary>
        public double TAU
        {
            get { return ELSAVIATau; }
        }

        /// <summary>
        /// The XML configuration imported last.
        /// </summary>
        public string LastPathXml { get; set; }

        public PxEtCatArguments Arguments { get; private set; }
    }

    /// <summary>
    /// The command line the program was started with.
    /// </summary>
    public class PxEtCatArguments
    {
        private string[] _args = new string[0];

        public void Parse(string[] args)
        {
            _args = args ?? new string[0];
        }
    }
}
