using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using EvvaTo;
using EvvaTo.Utility;
using EvvaTo.Linkers;
using Microsoft.Win32;
using EvvaTo.Protocols.CANOpen;

namespace EvvaTo.Linkers
{
	/// <summary>
	/// Genera un unico file binario che contiene il programma e il puntatore alle pagine
	/// </summary>
	public class Build
	{
		/// <summary>
		/// Percorso da?mem.cfg
		/// </summary>
		private string CompilerPath;

		/// <summary>
		/// Percorso della for?System
		/// </summary>
		private string ELSAVIASysPath;

		/// <summary>
		/// Definisce lâdimensione massima di byte da leggere in memoria
		/// </summary>
		private const int MAX_VAR = 600;

		private bool dispari;


		private int AddEthercat;

		private int vall;						//Valore
		private int templ;

		
		
		private int addrcan;

		private Protocols.CANOpen.CANOpenManager _canopenMng = new Protocols.CANOpen.CANOpenManager();
		



		
		private Stream Fst;
		private BinaryWriter File1;

		
		
		
		private int addr;					//Indirizzo di partenza delle pagine
		private int lheader;				//Lunghezza dellâheader
		private byte byte1;
		private byte byte2;
		private byte byte3;
		private byte byte4;

		private PxBuildFileManager Param;	//Parametri di compilazione

		private StructPag[] pspag = new StructPag[10];		//Struttura
		private StructPag pscan = new StructPag();			//Struttura

		private Bin2Srec MyBin2Srec;

		#region "Metodi Privati"

		#region "Crea bin"
		/// <summary>
		/// Crea il file *.bin unendo i vari *.cod, le informazioni sulle pagine e qualche
		///	parametro
		/// </summary>
		private void CreaBin()
		{
			//Apertura di path\nomeprogetto .bin
			ELSAVIASysPath = BuilderUtils.NormalizzaPath(Param.TargetPath);
			Fst = File.Create(ELSAVIASysPath + Param.ProjectName + ".bin");
			File1 = new BinaryWriter(Fst);

			//Indica il PLC
			File1.Write((byte)0x21);
			
			//Punta file
			vall =  0;
			
			
			
			DividiByte(vall);
			File1.Write(byte1);
			File1.Write(byte2);
			File1.Write(byte3);
			File1.Write(byte4);
			
			//Lunghezza file
			
			DividiByte(vall);
			File1.Write(byte1);
			File1.Write(byte2);
			File1.Write(byte3);
			File1.Write(byte4);
			
			
			
			//Scrive la struttura dello scan
			File1.Write(pscan.ID);
			// Each table entry is 21 bytes: ID plus five little-endian ints (Punta, nbyte, Dest,
			// Init, Task), matching the 21 added to addr per entry in TabellaFlash.
			DividiByte(pscan.Punta);
			File1.Write(byte1);
			File1.Write(byte2);
			File1.Write(byte3);
			File1.Write(byte4);
			DividiByte(pscan.nbyte);
			File1.Write(byte1);
			File1.Write(byte2);
			File1.Write(byte3);
			File1.Write(byte4);
			DividiByte(pscan.Dest);
			File1.Write(byte1);
			File1.Write(byte2);
			File1.Write(byte3);
			File1.Write(byte4);
			DividiByte(pscan.Init);
			File1.Write(byte1);
			File1.Write(byte2);
			File1.Write(byte3);
			File1.Write(byte4);
			DividiByte(pscan.Task);
			File1.Write(byte1);
			File1.Write(byte2);
			File1.Write(byte3);
			File1.Write(byte4);



			//Scrive la struttura delle pagine
			for (int iPag = 1; iPag <= Param.ContaPag + 1; iPag++)
			{
				File1.Write(pspag[iPag].ID);
				DividiByte(pspag[iPag].Punta);
				File1.Write(byte1);
				File1.Write(byte2);
				File1.Write(byte3);
				File1.Write(byte4);
				DividiByte(pspag[iPag].nbyte);
				File1.Write(byte1);
				File1.Write(byte2);
				File1.Write(byte3);
				File1.Write(byte4);
				DividiByte(pspag[iPag].Dest);
				File1.Write(byte1);
				File1.Write(byte2);
				File1.Write(byte3);
				File1.Write(byte4);
				DividiByte(pspag[iPag].Init);
				File1.Write(byte1);
				File1.Write(byte2);
				File1.Write(byte3);
				File1.Write(byte4);
				DividiByte(pspag[iPag].Task);
				File1.Write(byte1);
				File1.Write(byte2);
				File1.Write(byte3);
				File1.Write(byte4);
			}
			//Carica i parametri di sistema
			File1.Write((byte)40);				//Aggiunto valore tau
			// Tau is scaled by 1000 before truncation, e.g. 2.5 becomes 2500.
			DividiByte((int)(Param.Tau * 1000.0));	//valore in microsecondi
			File1.Write(byte1);
			File1.Write(byte2);
			File1.Write(byte3);
			File1.Write(byte4);
			File1.Write((byte)43);
			DividiByte(0);
			File1.Write(byte1);
			File1.Write(byte2);
			File1.Write(byte3);
			File1.Write(byte4);
			File1.Write((byte)44);								//TauTime test 10 = 43ms,200 = 520ms,20 = 103ms,30 = 170ms,40 = 232ms,50 = 287ms,60 = 350ms, 70 = 413ms, 80 = 471ms, 90 = 541ms
			// Only the low two bytes of TauTime are written, so values above 65535 lose their high
			// bits.
			DividiByte((int)Param.TauTime);						//1000 = 4.9seC
			File1.Write(byte1);
			File1.Write(byte2);
			
			//Carica i parametri di sistema
			
			File1.Write((byte)0x0A);
			
			
			//Carica lâinizializzazione delle variabili rete
			RiempiCan(File1);	

			//Carica lâinizializzazione delle variabili rete
			RiempiEthercat(true);

			//Carica lo spazio se dispari
			if (dispari)
			{
				File1.Write((byte)0);
			}
			//Carica i *.cod delle singole pagine da list.cmd
			StreamReader rd = new StreamReader(CompilerPath + "list.cmd");
			// The first line of list.cmd is a header and is skipped, as in LeggiCod.
			string rdatalin = rd.ReadLine();
			while (true)
			{
				rdatalin = rd.ReadLine();
				if (rdatalin == null)
				{
					break;
				}
				string[] array = rdatalin.Split(' ');
				// Entries marked DLF are not appended here; LeggiCod writes page 99 to a separate
				// file instead.
				if (array[1] != "DLF")
				{
					string nomefile1 = array[0];
					RiempiCodice(CompilerPath + nomefile1 + ".COD");
				}
			}

			//Aggiorna la lunghezza del File
			File1.Seek(0, SeekOrigin.Begin);
			// Seeking to the end returns the total length, which is then written over the
			// placeholder at offset 1 (after the one-byte marker).
			int lfile = (int)File1.Seek(0, SeekOrigin.End);
			File1.Seek(1, SeekOrigin.Begin);
			DividiByte(lfile);
			File1.Write(byte1);
			File1.Write(byte2);
			File1.Write(byte3);
			File1.Write(byte4);

			// Eveentuale upload dati:
			if (Param.UploadData.IsEnabled)
			{
				string updFilename = Param.UploadData.Filename;
				if (File.Exists(updFilename))
				{
					FileInfo info = new FileInfo(updFilename);
					// When an upload file exists its length is written at offset 5, overwriting
					// the second header field that was left zero.
					DividiByte((int)info.Length);
					File1.Write(byte1);
					File1.Write(byte2);
					File1.Write(byte3);
					File1.Write(byte4);
				}
			}
			//Chiude il file
			File1.Flush();
			File1.Close();
			rd.Close();
		}
		#endregion

		#region "Riempi codice"
		/// <summary>
		/// Appends the hex bytes of one .cod listing to the image; the first six lines are header
		/// and reading stops at end of file or at the "Simboli" line.
		/// </summary>
		private void RiempiCodice(string nomefile)
		{
			string carlet = string.Empty;
			int temp2 = 0;

			//Apre il file sorgente
			StreamReader rd = new StreamReader(nomefile);
			
			//Legge la prima riga
			string rdatalin = rd.ReadLine();
			rdatalin = rd.ReadLine();
			rdatalin = rd.ReadLine();
			rdatalin = rd.ReadLine(); //prog length
			rdatalin = rd.ReadLine(); //underlined line
			rdatalin = rd.ReadLine();
			while (true)
			{
				rdatalin = rd.ReadLine();
				if (rdatalin == null)
				{
					break;
				}
				else if (rdatalin == "Simboli")
				{
					break;
				}
                
				
                string[] fieldsList = rdatalin.Split(' ');
                foreach (string field in fieldsList)
                {
                    if (field != "")
                    {
                        //Carica sul file del .bin
                        byte val = Convert.ToByte(field, 16);
                        File1.Write(val);
                        // carlet and temp2 only group bytes into rows of 16 and do not affect the
                        // output.
                        if (temp2 >= 16)
                        {
                            carlet = field + " ";
                            temp2 = 1;
                        }
                        else
                        {
                            carlet = carlet + field + " ";
                            temp2 = temp2 + 1;
                        }
                    }
                }
			}
			rd.Close();
		}
		#endregion

        #region "Compila"
		/// <summary>
		/// Crea il file binario *.bin unendo i vari *.cod, le informazioni sulle pagine e qualche
		///	parametro von Project
		/// </summary>
		/// <param name="Ps">Project</param>
		/// <returns>True se la compilazione Ã¨ andata a buon fine</returns>
		public bool Compila(PxBuildFileManager Ps)
		{
			Param = Ps;
			dispari = false;
			ELSAVIASysPath = BuilderUtils.NormalizzaPath(Param.SystemPath);
			CompilerPath = BuilderUtils.NormalizzaPath(Param.ApplicationPath);

			//Manager per la creazione di file S-RECORD
			MyBin2Srec = new Bin2Srec(Ps);

			//Inizializza la tabella delle informazioni del programma
			InitStruct();

			//Carica file di configurazione CanOpen
			if (!string.IsNullOrEmpty(Param.CANOpenProtocollName))
			{
				if (Param.CANOpenProtocollName.ToUpper(CultureInfo.InvariantCulture) == "CANOPEN")
				{
					CaricaCfg();
				}
			}

			//Prepara il nuovo file mem.cfg
			string memcfgname = Param.TargetMemFile;
			if (string.IsNullOrEmpty(memcfgname))
				return false;

			// Seeds mem.cfg with the unchanged target file; CambiaCfg later rewrites it.
			File.Copy(ELSAVIASysPath + memcfgname,CompilerPath + "mem.cfg",true);

			//Riempie la tabella flash dello scan e delle pagine
			TabellaFlash();

			//Predisposizione trasmissioni CAN
			RiempiCan(null);

			//Predisposizione trasmissioni Ethercat
			RiempiEthercat(false);

			//Cambia il file di configurazione da flash a memoria di programma
			CambiaCfg();

			//Legge il codice di pagine e vettori
			LeggiCod();

			//Aggiorna i puntatori dei programmi in linguaggio ladder
			AggiornaPuntatori();

			//Crea il file binary (.bin)
			CreaBin();

			//Crea il file s-record (.s37)
			MyBin2Srec.CreateSrec();

			return true;
		}
        #endregion

        #region "AggiornaPuntatori"
        /// <summary>
        /// Aggiorna i puntatori dei programmi in linguaggio ladder
        /// </summary> 
		private void AggiornaPuntatori()
		{
			//PSPAG1
			pspag[1].Punta = addr;
			addr = addr + pspag[1].nbyte;

			//Scan
			pscan.Punta = addr;
			addr = addr + pscan.nbyte;

			//PSPAG2+
			for (int i = 2; i <= (Param.ContaPag + 1); i++)
			{
				pspag[i].Punta = addr;
				addr = addr + pspag[i].nbyte;
			}
		}
        #endregion

        #region "LeggiCodice"
        /// <summary>
        /// Legge il file .cod
        /// </summary> 
		private void LeggiCod()
		{
			string rdatalin, nomefile;

			pspag[0].nbyte = 0;

			//apre il file di testo
			StreamReader rd = new StreamReader(CompilerPath + "list.cmd");

			//legge la prima riga e scarta
            rdatalin = rd.ReadLine();
			//continua a leggere le righe e le stampa nel file indipendente *.ass
			while (true)
			{
				rdatalin = rd.ReadLine();
				if (rdatalin == null)
				{
					break;
				}
				else
				{
					nomefile = rdatalin.Split(' ')[0];
					switch (nomefile)
					{
                        case "taskplc": RiempiStructCan(CompilerPath + nomefile + ".COD"); break;//AggiungoCanopen
						// pagina0 goes in slot 2 and pagina1 in slot 1; the table is written in
						// this slot order, not by page number.
						case "pagina0": RiempiStruct(CompilerPath + nomefile + ".COD",2);break;
						case "pagina1": RiempiStruct(CompilerPath + nomefile + ".COD",1);break;
						default:
                            // Any other name is taken as a six-character prefix followed by a page
                            // number N, stored in slot N+1. Names that do not parse are ignored
                            // silently by the empty catch.
                            string strnumpag = nomefile.Remove(0, 6);
                            try
                            {
                                // Page 99 is not placed in the table; it is written out as a
                                // separate ProgDLF.bin.
                                if (short.Parse(strnumpag) != 99)
                                    RiempiStruct(CompilerPath + nomefile + ".COD", (short)(short.Parse(strnumpag) + 1));
                                else
                                {
                                    CodFileManager dlfMng = new CodFileManager();
                                    dlfMng.Load(CompilerPath + nomefile + ".COD");
                                    dlfMng.SaveToBin(CompilerPath + "ProgDLF.bin");
                                }
                            }
                            catch
                            {
                            }
                            break;
					}
				}
			}
			//Chiude il file
			rd.Close();
        }
        #endregion

        #region "RiempiStruct"
        /// <summary>
        /// Riempie le strutture pspag con i dati letti sui file .cod
        /// </summary> 
		///	singole pagine
		/// <param name="ind">Indice corrente per la lettura</param>
		private void RiempiStruct(string nomefile,short ind)
		{
			//Apre il file sorgente
			StreamReader rd = new StreamReader(nomefile);

			//Legge la prima riga
			rd.ReadLine();
			rd.ReadLine();

            string riga = rd.ReadLine();
            string[] rdat = BuilderExtension.Split(riga, new char[1] { ' ' }, true);
            pspag[ind].Dest = Convert.ToInt32(rdat[1], 16);
            pspag[ind].nbyte = Convert.ToInt32(rdat[2], 16);
            // The end address is inclusive, e.g. start 0x100 and end 0x1FF give 0x100 bytes.
            pspag[ind].nbyte = pspag[ind].nbyte - pspag[ind].Dest + 1;
			rd.ReadLine();
            rdat = BuilderExtension.Split(rd.ReadLine(), new char[1] { ' ' }, true);
            pspag[ind].Init = Convert.ToInt32(rdat[1], 16);
            rdat = BuilderExtension.Split(rd.ReadLine(), new char[1] { ' ' }, true);
            pspag[ind].Task = Convert.ToInt32(rdat[1], 16);
			rd.Close();
		}
        #endregion

        #region "RiempiStructCan"
        /// <summary>
        /// Riempie le strutture pscan con i dati letti sui file .cod
        /// </summary> 
        ///	singole pagine
        private void RiempiStructCan(string nomefile)
        {
            //Apre il file sorgente
            StreamReader rd = new StreamReader(nomefile);

            //Legge la prima riga
            rd.ReadLine();
            rd.ReadLine();

            string riga = rd.ReadLine();
            string[] rdat = BuilderExtension.Split(riga, new char[1] { ' ' }, true);
            pscan.Dest = Convert.ToInt32(rdat[1], 16);
            pscan.nbyte = Convert.ToInt32(rdat[2], 16);
            pscan.nbyte = pscan.nbyte - pscan.Dest + 1;
            rd.ReadLine();
            rdat = BuilderExtension.Split(rd.ReadLine(), new char[1] { ' ' }, true);
            pscan.Init = Convert.ToInt32(rdat[1], 16);
            rdat = BuilderExtension.Split(rd.ReadLine(), new char[1] { ' ' }, true);
            pscan.Task = Convert.ToInt32(rdat[1], 16);
            rd.Close();
        }
        #endregion

        #region "CambiaCfg"
        /// <summary>
        /// Cambia il file di configurazione da flash a memoria di programma
        /// </summary> 		
		private void CambiaCfg()
		{
			string linea, temp3;
			int lfile;

			//Apre file di memory config
			string memcfgname = Param.TargetMemFile;
			StreamReader MyFile = new StreamReader( ELSAVIASysPath + memcfgname);
			
			//Dalla resistenza o da scheda di programmazione
			if (Param.TipoScheda == 2 | Param.TipoScheda == 3)
			{
				//Nuovo file per il compilatore
				StreamWriter FileNew = new StreamWriter(CompilerPath + "mem.cfg");
				//legge la prima riga e scarta
				linea = MyFile.ReadLine();
				linea = MyFile.ReadLine();
				while (true)
				{
					if (linea == null)
					{
						break;
					}
					FileNew.WriteLine(linea);
					linea = MyFile.ReadLine();
				}
				//Chiude i file
				MyFile.Close();
				FileNew.Flush();
				FileNew.Close();
			}
			else
			{
				//Esclude la flash

				//Nuovo file per il compilatore
				StreamWriter FileNew = new StreamWriter(CompilerPath + "mem.cfg");
				//legge la prima riga e scarta
				linea = MyFile.ReadLine();
				linea = MyFile.ReadLine();
				// The second line is expected to be a tab followed by two 0x-prefixed hex numbers;
				// the first one is the code start.
				string[] param = linea.Split('\t')[1].Split(' ');
				param[0] = param[0].Replace("0x","");
				param[1] = param[1].Replace("0x","");
				temp3 = param[1];
				linea = param[0];
				templ = Convert.ToInt32((param[0]), 16);
				//PLC Kernel
				if (Param.TipoScheda != 40)
				{
					//Aggiunge la lunghezza dellâheader
					templ = templ + lheader + addrcan;
					//Verifica se la lunghezza (compreso lâheader ) Ã¨ dispari. La stessa
					//verifica la fa nel file .bin.
					if (templ / 2 * 2 != templ)
					{
						dispari = true;
						addr = addr + 1;
						templ = templ + 1;
					}
				}
				//OPL Thread
				else
				{
					if (addr / 2 * 2 != addr)
					{
						dispari = true;
						addr = addr + 1;
					}
				}
				
				
				//Aggiorna linea
				lfile = templ;

                string strlfile = string.Format("{0:X08}", lfile);

				// The rewritten CODE line keeps the original second value unchanged.
				linea = "CODE    0x" + strlfile + " 0x" + temp3;

				do
				{
					FileNew.WriteLine(linea);
					linea = MyFile.ReadLine();
				}
				while (linea != null);

				MyFile.Close();
				FileNew.Flush();
				FileNew.Close();
			}
		}
		#endregion

		#region "TabellaFlash"
        /// <summary>
        /// Riempie la tabella della flash con i puntatori a tutto
        /// </summary> 		
		private void TabellaFlash()
		{
			short i;

            if (Param.TipoScheda == 1 || Param.TipoScheda == 0) // LOC o RS485
                addr = 0;
            else
                addr = 512;

			//Scan

			pscan.ID = 21;
			pscan.Punta = 0;
			pscan.nbyte = 0;
			pscan.Dest = 0;
			pscan.Init = 0;
			pscan.Task = 0;
			addr = addr + 21;
			
			//Pagina 1

			pspag[1].ID = 18;
			pspag[1].Punta = 0;
			pspag[1].nbyte = 0;
			pspag[1].Dest = 0;
			pspag[1].Init = 0;
			pspag[1].Task = 0;
			addr = addr + 21;

			//Pagina 0
			

			pspag[2].ID = 22;
			pspag[2].Punta = 0;
			pspag[2].nbyte = 0;
			pspag[2].Dest = 0;
			pspag[2].Init = 0;
			pspag[2].Task = 0;
			addr = addr + 21;

			//Pagine 2...x
			
			for (i = 3;i <= Param.ContaPag + 1;i++)
			{
				pspag[i].ID = 20;
				pspag[i].Punta = 0;
				pspag[i].nbyte = 0;
				pspag[i].Dest = 0;
				pspag[i].Init = 0;
				pspag[i].Task = 0;
				addr = addr + 21;
			}

			//Size
			addr = addr + 9;

			//Tau
			addr = addr + 5;

			//TauTime
			addr = addr + 5;

			//Calibratore
			addr = addr + 3;

			//Zero finale
			addr = addr + 1;

			if (Param.TipoScheda == 1 || Param.TipoScheda == 0) // LOC o RS485
                lheader = addr;
		}
        #endregion

	#region "RiempiEthercat"
	/// <summary>
	/// With se false this only counts the bytes into addr; with se true it also writes them. Both
	/// passes must read the same file so the counts agree.
	/// </summary>
	private void RiempiEthercat(bool se)
		{
			string riga = string.Empty;
			sbyte val;
			string temp;
			List<string> stringhe = new List<string>();
			StreamReader file = null;
			try
			{
				if (Param.EthercatProtocollName.ToUpper(CultureInfo.InvariantCulture) == "NESSUNO")
				{
					return;
				}
                
                
				file = new StreamReader(Param.EthercatFile);
				AddEthercat = addr;

				// Lines until #ENDINIT_CMD# are collected; the marker lines themselves are
				// skipped. Reaching end of file throws, and the catch ends the method quietly.
				while (true)
				{
					temp = file.ReadLine().Trim();
					if (temp != "#SLAVES#")
					{
						if (temp != "#ENDSLAVES#")
						{
							if (temp != "#INIT_CMD#")
							{
								if (temp == "#ENDINIT_CMD#")
								{
									file.Close();
									break;
								}
								else
								{
									stringhe.Add(temp);
								}
							}
						}
					}
				}

				for (int i = 0; i < stringhe.Count; i++)
				{
					string[] tmpparam = stringhe[i].Split(',');
					for (int m = 0; m < tmpparam.Length; m++)
					{
						if (tmpparam[m] != "")
						{
							addr++;
							if (se)
							{
								// Each non-empty comma-separated field is one signed hex byte.
								val = Convert.ToSByte(tmpparam[m].Replace("0x",""), 16);
								File1.Write(val);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (file != null)
				{
					file.Close();
				}
				if (ex is FormatException)
					throw;
			}
		}
		#endregion

		#region "RiempiCan"
		/// <summary>
		/// With bw null this only sizes the CAN data; addrcan is reset first so a fieldbus setting
		/// of "NESSUNO" leaves it at 0.
		/// </summary>
		private void RiempiCan(BinaryWriter bw)
        {
			addrcan = 0;

			if (Param.CANOpenProtocollName == null || Param.CANOpenProtocollName.ToUpper(CultureInfo.InvariantCulture) == "NESSUNO")
			{
				return;
			}
			
			
			_canopenMng.CompilerPath = CompilerPath;
			addrcan = _canopenMng.RiempiDatiCan(bw, Param.nNodi, ref addr);
        } // fine RIEMPI CAN
		#endregion

		#region "CaricaCfg"
		private void CaricaCfg()
		{
			_canopenMng.LoadCOPFile(Param.CanopenFile);
		}
		#endregion

		#region "Instr"
		/// <summary>
		/// Returns a 1-based position, or -1 when not found; a negative start is clamped to 0.
		/// </summary>
		private short InStr(int StartIdx, string src, string find)
        {
            if (StartIdx < 0)
            {
                StartIdx = 0;
            }
            int idx = src.IndexOf(find,StartIdx);
            if (idx == -1)
                return -1;
            idx++;
            return (short)idx;
        }
        #endregion

        #region "RitModo"
        /// <summary>
        /// Builds the PDO mode code: the upper bits encode MODO and TYPO, and for some modes the
        /// BYTE value is added. An unknown MODO yields 0.
        /// </summary>
        private sbyte RitValModo(short i, short j)
        {
            short ris = 0;

            if (_canopenMng.Nodi[i].Pdo[j].MODO.ToUpper(CultureInfo.InvariantCulture) == "MANUAL")
            {
                if (_canopenMng.Nodi[i].Pdo[j].TYPO.ToUpper(CultureInfo.InvariantCulture) == "RX")
                {
	                ris = 0x50;//80;
                }
                else
                {
                    ris = 0x60;//96;
                }
            }
            if (_canopenMng.Nodi[i].Pdo[j].MODO.ToUpper(CultureInfo.InvariantCulture) == "AXI")
            {
	            ris = 0x40;//64;
                ris += _canopenMng.Nodi[i].Pdo[j].BYTE;//8;
            }
            if (_canopenMng.Nodi[i].Pdo[j].MODO.ToUpper(CultureInfo.InvariantCulture) == "FAST")
            {
                if (_canopenMng.Nodi[i].Pdo[j].TYPO.ToUpper(CultureInfo.InvariantCulture) == "TX")
                {
	                ris = 0x00;//0;
                }
                else
                {
	                ris = 0x20;//32;
                    ris += _canopenMng.Nodi[i].Pdo[j].BYTE;//8;
                }
            }
            if (_canopenMng.Nodi[i].Pdo[j].MODO.ToUpper(CultureInfo.InvariantCulture) == "SLOW")
            {
                if (_canopenMng.Nodi[i].Pdo[j].TYPO.ToUpper(CultureInfo.InvariantCulture) == "TX")
                {
	                ris = 0x10;//16;
                }
                else
                {
	                ris = 0x30;//48;
                    ris += _canopenMng.Nodi[i].Pdo[j].BYTE;//8;
                }
            }
            if (_canopenMng.Nodi[i].Pdo[j].MODO.ToUpper(CultureInfo.InvariantCulture) == "SOFT")
            {
                if (_canopenMng.Nodi[i].Pdo[j].TYPO.ToUpper(CultureInfo.InvariantCulture) == "TX")
                {
	                ris = 0x80;//128;
                }
                else
                {
	                ris = 0x70;//112;
                    ris+= _canopenMng.Nodi[i].Pdo[j].BYTE;//8;
                }
            }
            return (sbyte)ris;
        }
        #endregion
        
        #region "DividiByte"
        /// <summary>
        /// Splits into bytes in machine byte order, which is little-endian on the .NET Framework
        /// platforms, so byte1 is the least significant byte.
        /// </summary>
        private void DividiByte(int Valo)
        {
            byte[] data = BitConverter.GetBytes(Valo);
            byte4 = data[3];
            byte3 = data[2];
            byte2 = data[1];
            byte1 = data[0];
        }
        #endregion

        #region "InitStruct"
        /// <summary>
        /// Inizializza le strutture di pagine e scan
        /// </summary> 
        private void InitStruct()
        {
            // The base address must match the one in TabellaFlash, which sets addr again.
            if (Param.TipoScheda == 1 || Param.TipoScheda == 0) // 1 LOC o 0 RS485 
                addr = 0; 
            else
                addr = 512;

            for (int i = 0; i < pspag.Length; i++)
            {
                pspag[i] = new StructPag();
            }
        }
        #endregion
        #endregion
    }
}
