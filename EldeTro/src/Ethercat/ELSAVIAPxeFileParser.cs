namespace EldeTro.Ethercat
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Globalization;
	/// <summary>
	/// Classe per effettuare il parsing di un file PXE
	/// </summary>
	public class ELSAVIAPxeFileParser
	{
		/// <summary>
		/// Chiave del record degli slave
		/// </summary>
		public const string SLAVES_REC = "SLAVES";
		/// <summary>
		/// Chiave del record degli INIT_CMD
		/// </summary>
		public const string INIT_CMD_REC = "INIT_CMD";
		/// <summary>
		/// Chiave del record delle variabili di input
		/// </summary>
		public const string VAR_INPUT_REC = "VAR_INPUT";
		/// <summary>
		/// Chiave del record delle variabili di output
		/// </summary>
		public const string VAR_OUTPUT_REC = "VAR_OUTPUT";
		/// <summary>
		/// Chiave del record delle dimensioni
		/// </summary>
		public const string DIMENSION_REC = "DIMENSION";
		/// <summary>
		/// Chiave del record del codice
		/// </summary>
		public const string CODE_REC = "CODE";
		/// <summary>
		/// Chiave del record del codice di inizializzazione dei task plc
		/// </summary>
		public const string TASKPLC_INIT_CODE_REC = "CODE INIT TASK";

		/// <summary>
		/// Public field; Records returns this same instance.
		/// </summary>
		public ELSAVIAPxeRecordsCollection _records = new ELSAVIAPxeRecordsCollection();
		/// <summary>
		/// Ottiene la collezione dei record
		/// </summary>
		public ELSAVIAPxeRecordsCollection Records { get { return _records; } }
		/// <summary>
		/// Indirizzo da cui iniziano i dati del file Ethercat
		/// </summary>
		public Int32 StartAddress { get; private set; }
		
		/// <summary>
		/// Caria un file
		/// </summary>
		public bool Load(string filename)
		{
			Boolean isok = true;
			try
			{
				EldeTroLoggerManager.Write(LoggingLevel.Debug, "Load file:" + filename);

				Records.Clear();
				string[] lines = File.ReadAllLines(filename);
				ELSAVIAPxeRecord rec = null;

				string endRecord = string.Empty;
				string nextEndRecord = string.Empty;
				string nextNextEndRecord = string.Empty;
				
				foreach (string line in lines)
				{
					if (!string.IsNullOrEmpty(line))
					{
						
						// Upper-cased only for matching; the original line is what gets stored.
						string appline = line.ToUpper(CultureInfo.InvariantCulture);
					
						if (appline[0] == '#')
						{
							// Removes every '#', not just the first, so "#A#B" gives the name
							// "AB".
							appline = appline.Replace("#","");
							
							if (rec == null)
							{
								rec = new ELSAVIAPxeRecord();
								rec.Name = appline;
								// Throws on a repeated section name, and Load then returns false.
								Records.Add(rec.Name, rec);
								
								endRecord = "END" + rec.Name;
								nextEndRecord = "END_" + rec.Name;
								nextNextEndRecord = "END " + rec.Name;
							}
							else
							{
								if (string.Compare(appline, endRecord, true) == 0)
								{
									rec = null;
									endRecord = string.Empty;
									nextEndRecord = string.Empty;
									nextNextEndRecord = string.Empty;
								} else
									if (string.Compare(appline, nextEndRecord, true) == 0)
									{
										rec = null;
										endRecord = string.Empty;
										nextEndRecord = string.Empty;
										nextNextEndRecord = string.Empty;
									}
									else
										if (string.Compare(appline, nextNextEndRecord, true) == 0)
										{
											rec = null;
											endRecord = string.Empty;
											nextEndRecord = string.Empty;
											nextNextEndRecord = string.Empty;
										}
										else
										{
											// A '#' line inside a section that is not its end
											// marker is kept as data.
											rec.Data.Add(line);
										}
							}
						}
						else
						{
							if (rec != null)
							{
								rec.Data.Add(line);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				EldeTroLoggerManager.Write(LoggingLevel.Error, ex.Message, ex);
				isok = false;
			}
			return isok;
		}
		
		/// <summary>
		/// Riempie i dati di Ethercat
		/// </summary>
		public int RiempiDatiEthercat(BinaryWriter bw, ref int addr)
		{
			// Writes each comma-separated hex byte of SLAVES and then INIT_CMD, and advances addr
			// by the count.
			SByte x;
			StreamReader sr = null;
			Int32 beginDataAddr = 0;
			StartAddress = addr;
			EldeTroLoggerManager.Write(LoggingLevel.Debug, "Add Ethercat data at address:" + addr);
			try
			{
				List<string> lines = new List<string>();
				// Throws KeyNotFoundException when either section is missing; that is logged and
				// the count so far is returned.
				lines.AddRange(Records[SLAVES_REC].Data);
				lines.AddRange(Records[INIT_CMD_REC].Data);
				
				for (int i = 0; i < lines.Count; i++)
				{
					var appLine = lines[i].Split(',');
					for (var k = 0; k < appLine.Length; k++)
					{
						if (appLine[k] != "")
						{
							// "0x7F" becomes "7F"; values 80 to FF parse as negative SByte but are
							// written as the same single byte.
							string app2 = appLine[k].Replace("0x", "");
							// With a null writer this only counts the bytes, which lets callers
							// measure the size.
							if (bw != null)
							{
								// An invalid token stops the loop here; the bytes already written
								// stay in the stream.
								x = Convert.ToSByte(app2, 16);
								bw.Write(x);
							}
							beginDataAddr++;
							addr++;
						}
					}
				}
			}
			catch (Exception ex)
			{
				EldeTroLoggerManager.Write(LoggingLevel.Error, ex.Message, ex);
				if (sr != null)
					sr.Close();
				if (ex is FormatException)
					throw;
			}
			
			EldeTroLoggerManager.Write(LoggingLevel.Debug, "End Ethercat data at address:" + addr);
			return beginDataAddr;
		}
		
	}
}
