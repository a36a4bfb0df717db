#region Using directives

using System;

#endregion

namespace NgProg.Core.Communication
{
	/// <summary>
	/// Gestisce il passaggio di parametri per l'aggiornamento delle progress bar sul trasferimento dei blocchi
	/// sulla memoria flash
	/// </summary>
	public class BlocTxTransferArgs : EventArgs
	{
		int m_Total;
		int m_Actual;
		/// <summary>
		/// Callers pass byte counts, not block counts, despite the names.
		/// </summary>
		public BlocTxTransferArgs(int TotalBlocs, int ActualBlocs, string msg)
		{
            Message = msg;
			m_Total = TotalBlocs;
			m_Actual = ActualBlocs;
		}
        public string Message { get; private set;}
		public int TotalBlock
		{
            get{ return m_Total; }
        }
        public int ActualBlock
        {
            get{ return m_Actual; }
		}
		
	}
}
