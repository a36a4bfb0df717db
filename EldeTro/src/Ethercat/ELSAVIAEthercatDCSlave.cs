namespace EldeTro.Ethercat
{
	/// <summary>
	/// Classe che incapsula le informazioni di DC di a un Slave
	/// </summary>

	public class ELSAVIAEthercatDCSlave
	{
		/// <summary>
		/// All four values are kept as the text they were given; nothing here parses or checks
		/// them.
		/// </summary>
		private string m_ReferenceClock;
		private string m_CycleTime0;
		private string m_CycleTime1;
		private string m_ShiftTime;
		/// <summary>
		/// Imposta clock
		/// </summary>
		public string ReferenceClock
		{
			get
			{
				return m_ReferenceClock;
			}
			set
			{
				m_ReferenceClock = value;
			}
		}
		/// <summary>
		/// Imposta ciclotime 0 (1 tempo base del master)
		/// </summary>
		public string CycleTime0
		{
			// Per the summary, this is one base period of the master; it stays a string and is
			// never converted.
			get
			{
				return m_CycleTime0;
			}
			set
			{
				m_CycleTime0 = value;
			}
		}
		/// <summary>
		/// Imposta ciclo time 1 (se il tempo ciclico è due volte quello del master)
		/// </summary>
		public string CycleTime1
		{
			// Per the summary, used when the cycle is twice the master's; there is no check
			// against CycleTime0.
			get
			{
				return m_CycleTime1;
			}
			set
			{
				m_CycleTime1 = value;
			}
		}
		/// <summary>
		/// Imposta shift time
		/// </summary>
		public string ShiftTime
		{
			get
			{
				return m_ShiftTime;
			}
			set
			{
				m_ShiftTime = value;
			}
		}
	}
}
