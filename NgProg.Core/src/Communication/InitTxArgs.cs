/*
 * Event data holding one timestamp, fixed at construction; the Ethernet transfer passes
 * DateTime.Now on connecting and after an upload.
 */
#region Using directives

using System; 

#endregion

namespace NgProg.Core.Communication
{
	/// <summary>
	/// Description of InitTxArgs.
	/// </summary>
	public class InitTxArgs : EventArgs
	{
		System.DateTime m_Time;
		public InitTxArgs(DateTime Times)
		{
			m_Time = Times;
		}
		public DateTime TimeStart
		{
			get { return m_Time; }
		}
	}
}
