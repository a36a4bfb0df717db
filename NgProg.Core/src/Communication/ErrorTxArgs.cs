#region Using directives

using System;

#endregion

namespace NgProg.Core.Communication
{
	/// <summary>
	/// Errore durante il trasferimento: messaggio e codice (NgProgExitCodes)
	/// </summary>
	public class ErrorTxArgs : EventArgs
	{
		public ErrorTxArgs(string error, int errorCode)
		{
			Error = error;
			ErrorCode = errorCode;
		}

		public string Error { get; private set; }

		public int ErrorCode { get; private set; }
	}
}
