namespace EldeTro.Ethercat
{
	/// <summary>
	/// Classe contenitore delle informazioni del Master ethercat
	/// </summary>

	public class ELSAVIAEthercatInfoMaster
	{
        /// <summary>
        /// The four identity fields are plain strings with no format check, so a MAC address is
        /// stored exactly as passed.
        /// </summary>
        private string m_Destination;
		private string m_Source;
		private string m_EtherType;
		private string m_Name;
        
        /// <summary>
        /// Leaves every field null, so callers must set all four before reading them.
        /// </summary>
        public ELSAVIAEthercatInfoMaster()
        {
        }           
        /// <summary>
        /// Stores the values in the order destination, source, ether type, name; swapping the
        /// arguments swaps the addresses.
        /// </summary>
        public ELSAVIAEthercatInfoMaster(string dst, string src, string ethType, string name)
        {
            m_Destination = dst;
            m_Source = src;
            m_EtherType = ethType;
            m_Name = name;
        }
        /// <summary>
        /// Imposta destinazione indirizzo MAC dst
        /// </summary>
        public string Destination
        {
            set
            {
                m_Destination = value;
            }
            get
            {
                return m_Destination;
            }
            
        }
		/// <summary>
		/// Imposta la source address indirizzo MAC (src)
		/// </summary>
		public string Source
		{
			get
			{
				return m_Source;
			}
			set
			{
				m_Source = value;
			}
		}
		/// <summary>
		/// Imposta eth type
		/// </summary>
		public string EtherType
		{
			get
			{
				return m_EtherType;
			}
			set
			{
				m_EtherType = value;
			}
		}
	
		/// <summary>
		/// Imposta nome interface di comunicazione
		/// </summary>
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}
	}

}
