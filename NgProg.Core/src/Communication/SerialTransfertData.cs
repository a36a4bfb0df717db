/*
 * Connect opens the session's port and reports InitTx. StartUpload then sends the .srec file one
 * line at a time over that port, pausing after each line, reporting progress, and closing the port
 * whatever the result. Downloads are refused over serial. Return values are plain integers: 0
 * success, 1 no session, 2 transfer error or unsupported operation, 3 file missing, 4 invalid
 * line, 5 no target.
 */
#region Using directives

using System;
using System.IO;
using System.IO.Ports;
using System.Threading;

#endregion

namespace NgProg.Core.Communication
{
	/// <summary>
	/// Classe per il colloquio tramite porta seriale: invia il file .srec riga per riga,
	/// attendendo dopo ogni riga il SerialWaitCmdTime del target
	/// </summary>
	public class SerialTransfertData : NGTransferData
	{
		/// <summary>
		/// Set by Connect and used by StartUpload without being opened again, so Connect must
		/// succeed before an upload.
		/// </summary>
		private SerialPort _serial;

		public override bool Connect(SessionSettings sd)
		{
			if(sd == null) return false;
			_serial = new SerialPort(sd.SerialPort);
			// An exception from Open is not caught here and reaches the caller.
			_serial.Open();
			if(Provider != null) Provider.InitTx(new InitTxArgs(DateTime.Now));
			return true;
		}

		public override int StartUpload(SessionSettings session)
		{
			if(session == null) return 1;
			// These early returns send no ErrorTx.
			if(session.Target == null) return 5;
			string fn = session.ApplicationFilename;
			if(!File.Exists(fn))
			{
				if(Provider != null) Provider.ErrorTx(new ErrorTxArgs(NgProgLocalizer.Translate("@_File non trovato") + "\n" + fn, NgProgExitCodes.FileNotFound));
				return 3;
			}
			try
			{
				string[] lines = File.ReadAllLines(fn);
				if(Provider != null) Provider.TextUpdate(new TextArgs(NgProgLocalizer.Translate("@_Caricamento applicazione...")));
				for(int i = 0; i < lines.Length; i++)
				{
					// Solo record S (S0..S9) o righe vuote
					if(lines[i].Length > 0 && lines[i][0] != 'S')
					{
						// Lines before the invalid one have already been sent to the target.
						if(Provider != null) Provider.ErrorTx(new ErrorTxArgs(NgProgLocalizer.Translate("@_File non valido") + "\n" + fn, NgProgExitCodes.FileNotValidError));
						return 4;
					}
					// Empty lines are not sent but still count in lines.Length. A 10-line file
					// whose last line is empty reports 9 of 10 as its final progress.
					if(lines[i].Length == 0) continue;
					_serial.Write(lines[i] + "\r\n");
					// The target's SerialWaitCmdTime is the minimum time per line: 1000 lines at 5
					// ms take at least 5 seconds.
					Thread.Sleep(session.Target.SerialWaitCmdTime);
					if(Provider != null) Provider.BlocTxTransfer(new BlocTxTransferArgs(lines.Length, i + 1, NgProgLocalizer.Translate("@_Caricamento applicazione")));
				}
				if(Provider != null) Provider.EndTx(new InitTxArgs(DateTime.Now));
				return 0;
			}
			catch(Exception ex)
			{
				if(Provider != null) Provider.ErrorTx(new ErrorTxArgs(ex.Message, NgProgExitCodes.SerialTransferError));
				return 2;
			}
			finally
			{
				// The port is closed after every outcome inside the try, so another upload needs a
				// new Connect.
				_serial.Close();
			}
		}

		/// <summary>
		/// La lettura dal target è possibile solo via ETHERNET
		/// </summary>
		public override int StartDownload(SessionSettings session)
		{
			return NotAvailable();
		}

		public override int StartCodeDownload(SessionSettings session)
		{
			return NotAvailable();
		}

		private int NotAvailable()
		{
			// Closes any port left open by Connect, then reports the error. Both download methods
			// return 2 through this method.
			if(_serial != null) _serial.Close();
			if(Provider != null) Provider.ErrorTx(new ErrorTxArgs(NgProgLocalizer.Translate("@_Tipo di comunicazione non valido") + "(" + NgProgDefs.COMMTYPE_SERIAL + ")", NgProgExitCodes.ConnectionTypeError));
			return 2;
		}
	}
}
