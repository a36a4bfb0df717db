/*
 * Reads the whole firmware file, opens the named serial port and writes the bytes in chunks of
 * NgUpdaterDefs.UFLASH, reporting cumulative progress after each chunk. Every outcome is returned
 * as an NgProgExitCodes value.
 */
#region Using directives

using System;
using System.IO;
using System.IO.Ports;

#endregion

namespace NgProg.Core.Communication
{
	/// <summary>
	/// Invia il file del firmware sulla porta seriale a blocchi di NgUpdaterDefs.UFLASH byte
	/// </summary>
	public class FirmwareSerialTransfertData
	{
		public IFirmwareTransferProvider Provider { get; set; }

		/// <summary>
		/// Returns a NgProgExitCodes value
		/// </summary>
		public int StartUploadFirmware(string filename, int targetType, string comPort)
		{
			// A missing file returns before any port is opened.
			if(!File.Exists(filename)) return NgProgExitCodes.FileNotFound;
			byte[] data = File.ReadAllBytes(filename);

			SerialPort serial = new SerialPort(comPort);
			try
			{
				serial.Open();
			}
			catch(Exception ex)
			{
				NgProgServices.Logger.Log(LoggerType.ERROR, ex.Message, ex);
				// Open failed, so there is no port to close. The finally block below covers only
				// the write phase.
				return NgProgExitCodes.SerialPortError;
			}
			try
			{
				CurrentDataArgs args = new CurrentDataArgs(0, data.Length);
				args.CurrentState = NgProgDefs.BlockTransferState;
				args.Description = NgProgLocalizer.Translate("@_Aggiornamento in corso...");
				for(int pos = 0; pos < data.Length; pos += NgUpdaterDefs.UFLASH)
				{
					// The last chunk can be shorter than UFLASH. For example, 2500 bytes with
					// UFLASH 1024 are written as 1024, 1024, then 452. An empty file skips the
					// loop and returns Ok.
					int len = Math.Min(NgUpdaterDefs.UFLASH, data.Length - pos);
					serial.Write(data, pos, len);
					// The same args object is reused for every call, and CurrentBytesNum reaches
					// data.Length after the final chunk.
					args.CurrentBytesNum = pos + len;
					if(Provider != null) Provider.SendTransferData(args);
				}
				return NgProgExitCodes.Ok;
			}
			catch(Exception ex)
			{
				NgProgServices.Logger.Log(LoggerType.ERROR, ex.Message, ex);
				return NgProgExitCodes.SerialTransferError;
			}
			finally
			{
				serial.Close();
			}
		}
	}
}
