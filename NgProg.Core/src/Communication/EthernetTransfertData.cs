#region Using directives

using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;

#endregion

namespace NgProg.Core.Communication
{
    /// <summary>
    /// Classe per il colloquio tramite rete ETHERNET
    /// </summary>
    public class EthernetTransfertData : NGTransferData
    {
     
		//************************************************		ETHERNET		****************************************
		/// <summary>
		/// Struttura di collegamento alla rete Ethernet
		/// </summary>
		private struct EthType
		{
			public string   IpAddr;             //Indirizzo IP
			public int      IpPort;             //Porta IP
			public int      TimeOutRisp;        //Tempo di timeout risposta          
		}
		/// <summary>
		/// Struttura di comunicazione del PC
		/// </summary>
		private struct SystemNg
		{
			public EthType  TypeEthernet;
			
		}

        private const int MAXLENDATI = 1024;

        private byte[] BuffOut;

        private Socket Ng35Connect;

		//const per IDCOMMAND
		private const int IDREADCHARMEMORY = 0x11;
		private const int IDREADINTMEMORY = 0x13;
		private const int IDREADINT32MEMORY = 0x3;
		private const int IDWRITECHARMEMORY = 0x10;
		private const int IDWRITEINTMEMORY = 0x12;
		private const int IDWRITEMEMORY = 0x02;

		private const int IDCALLIFS	= 0x4;		//System call
        private const int IDWRITEFLASH = 0x5;	//Scrivi Buffer su memoria flash
        private const int IDOPENDEVICEFLASH = 0x6;		//Apre un device
        private const int IDCLOSEDEVICEFLASH = 0x7;		//Chiude un device
        private const int IDREADFLASH = 0x8;		//lettura di una memoria flash

		//const per intPC296Error
		private const int INTPC296ERRORWRITEFLASH = 0x2;	//Errore sulla scrittura di un bit nella memoria flash
		private const int INTPC296ERROROWERFLOWFLASH = 0x3;	//Errore overflow su scrittura della memoria flash
		private const int INTPC296ERRORALLOCFLASH = 0x4;	//Errore di allocazione di memoria flash
		private const int INTPC296ERRORSTARTADDRESS = 71;	//Errore indirizzo di avvio errato
		private const int INTPC296ERRORALLOC1FLASH = 75;	//Errore di allocazione di memoria flash
		private const int INTPC296ERRORCONDFLASH = 76;		//Errore per condizione di multi scrittura sullo stesso db

	    private const int IDAUTOSTARTPGM = 100; // autostart pgm

	    internal const int ADDR_FLASH = 512;


        private SystemNg StruParNg;

		int BLOCK_SIZE = 512;
		int PSW_MAX_SIZE = 8;

        #region Public Methods

        /// <summary>
        /// Public Constructor
        /// </summary>
        public EthernetTransfertData() 
        {
            InitializeInternalResource();
        }

        #endregion Public Methods

        #region Private Methods

        private void InitializeInternalResource()
        {
            // Twenty bytes more than MAXLENDATI, so a full 1024-byte write fits after the 8-byte
            // command header.
            BuffOut = new byte[MAXLENDATI + 20];
        }
		/// <summary>
		/// Starts application upload
		/// </summary>
		/// <param name="session"></param>
		/// <returns></returns>
		public override int StartUpload(SessionSettings session)
		{
			// Return codes used here: 0 done, 1 no session, 2 exception already reported, 3
			// application file not found.
			if(session == null) return 1;
			string fn = session.ApplicationFilename;

			if(Provider != null)Provider.TextUpdate(new TextArgs(NgProgLocalizer.Translate("@_Caricamento applicazione...")));
			try
			{
				// The device is opened before the file check, so the not-found branch must close
				// it again before returning.
				OpenDeviceFlashEth(session.Target.UploadEthAddress);
				//trova il file
				if(!File.Exists(fn))
				{
					if(Provider != null)Provider.ErrorTx(new ErrorTxArgs(NgProgLocalizer.Translate("@_File non trovato")+"\n"+fn,-6));
					CloseDeviceFlashEth();
					return 3;
				}
				byte[] fileBuff = File.ReadAllBytes(fn);

				//calcola la dimensione del buffer
				//provvede ad eseguire l'upload a blocchi
				//si allineamo ai blocchi di memoria flash

				byte[] bufTx = new byte[BLOCK_SIZE];
				int pos = 0;

				bool  end_tx = false;
				do
				{
					// Only whole blocks advance pos. The last block leaves pos unchanged and ends
					// the loop, so a file whose length is an exact multiple of 512 still sends one
					// more block.
					if (fileBuff.Length - pos >= BLOCK_SIZE) 
					{
						Array.Copy(fileBuff, pos, bufTx, 0, BLOCK_SIZE);
						pos += BLOCK_SIZE;
					}
					else 
					{
						// The tail of bufTx keeps bytes from the previous block, because the
						// buffer is not cleared. A full 512 bytes is always sent, so up to 511
						// stale bytes follow the file's last byte.
						Array.Copy(fileBuff, pos, bufTx, 0, fileBuff.Length - pos); 
						end_tx = true;
					}
				
					// The length is always BLOCK_SIZE, whatever is left in the file. Each call
					// waits for the one-byte status from the controller.
					WriteFlashEth(BLOCK_SIZE, bufTx);
					Thread.Sleep(10);

					if(Provider != null)Provider.BlocTxTransfer(new BlocTxTransferArgs(fileBuff.Length,pos ,NgProgLocalizer.Translate("@_Caricamento applicazione")));
				}while(!end_tx);
				// The in-loop report stops at the last full-block position, so a final report with
				// total = length is needed to show completion.
				if(Provider != null)Provider.BlocTxTransfer(new BlocTxTransferArgs(fileBuff.Length, fileBuff.Length, NgProgLocalizer.Translate("@_Caricamento applicazione")));
				CloseDeviceFlashEth();
				//verifica se è da eseguire anche l'upload del codice
				if(session.IsCodeFileValid)
				{
					//Calcola il nuovo indirizzo di memoria in cui è necessario iniziare
					//la scrittura del file del codice
					int dim = ReadApplicationDimension(session.Target.UploadEthAddress);
					// The code area starts on the block after the application, found from the size
					// read back from flash and not from the local file.
					int startAddr = CalculateStartCodeAddress(session.Target.UploadEthAddress, dim);

					OpenDeviceFlashEth(startAddr);

					fileBuff = File.ReadAllBytes(session.CodeFilename);

					//calcola la dimensione del buffer
					//provvede ad eseguire l'upload a blocchi
					//si allineamo ai blocchi di memoria flash

					bufTx = new byte[BLOCK_SIZE];
					pos = 0;
					end_tx = false;
					if(Provider != null)Provider.TextUpdate(new TextArgs(NgProgLocalizer.Translate("@_Caricamento codice...")));
					// The 8-byte password field is prepended to the code file. Unused bytes stay
					// zero, and ReadPasswordData strips them on read-back.
					byte[] psW = new byte[PSW_MAX_SIZE];
					for(int i = 0;i < psW.Length;i++) psW[i] = 0;
					List<byte> ldata = new List<byte>();
					string psW_Str = session.CodePassword;
					if(!string.IsNullOrEmpty(psW_Str))
					{
						byte[] bp = ASCIIEncoding.ASCII.GetBytes(psW_Str);
						// A password longer than PSW_MAX_SIZE bytes makes this copy throw, and the
						// catch reports it as error -7.
						Array.Copy(bp, psW, bp.Length);
					}
					ldata.AddRange(psW);
					ldata.AddRange(fileBuff);
					fileBuff = ldata.ToArray();
					do
					{
						if (fileBuff.Length - pos >= BLOCK_SIZE) 
						{
							Array.Copy(fileBuff, pos, bufTx, 0, BLOCK_SIZE);
							pos += BLOCK_SIZE;
						}
						else 
						{
							Array.Copy(fileBuff, pos, bufTx, 0, fileBuff.Length - pos); 
							end_tx = true;
						}
					
						WriteFlashEth(BLOCK_SIZE, bufTx);
						Thread.Sleep(10);
						if(Provider != null)Provider.BlocTxTransfer(new BlocTxTransferArgs(fileBuff.Length,pos ,NgProgLocalizer.Translate("@_Caricamento codice")));
					}while(!end_tx);
					if(Provider != null)Provider.BlocTxTransfer(new BlocTxTransferArgs(fileBuff.Length, fileBuff.Length, NgProgLocalizer.Translate("@_Caricamento codice")));
					CloseDeviceFlashEth();
				}
				//avvia il programma se il comando è presente
				AutostartPgm(0);
				//termina la sessione
				if(Provider!= null)Provider.EndTx(new InitTxArgs(DateTime.Now));
				return 0;
			}
			catch(Exception fex)
			{
				if(Provider != null)Provider.ErrorTx(new ErrorTxArgs(fex.Message,-7));
				return 2;
			}
		}
        /// <summary>
        /// Effettua lo scarica dell'applicativo
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
		public override int StartDownload(SessionSettings session)
        {
            if(session == null) return 1;
            // Return 5 means the session has no target.
            if(session.Target == null) return 5;
			string fn = session.ApplicationFilename;
            try
            {
                int startAddr = session.Target.UploadEthAddress;
                //legge la dimensione della memoria
				int dim = 0;
				// The size is read from flash only when the first byte at the start address is the
				// 0x21 project record. Otherwise a fixed length of 0x3E800 bytes is read.
				if(IsRecordPresent(startAddr, 0x21) == true)//Dati progetto presenti
				{
					dim = ReadApplicationDimension(startAddr);
				}
				else dim = 0x3E800;
                int currStartAddr = startAddr; //indirizzi finali di lettura
                int endAddr = session.Target.UploadEthAddress + dim;
                List<byte> ldata = new List<byte>(); 
                int blockLen = ADDR_FLASH;
                bool end_tx = false;
                bool last_step = false;
                if(Provider != null)Provider.TextUpdate(new TextArgs(NgProgLocalizer.Translate("@_Scaricamento applicazione...")));
                do
                {
                    // A block that would overrun endAddr is cut to end exactly there.
                    // Example: dim = 1300 gives reads of 512, 512, then 276 bytes, 1300 in total.
                    if(currStartAddr + blockLen >= endAddr)
                    {
                        blockLen = endAddr - currStartAddr;
                        last_step = true;
                    }
					byte[] data = ReadFlashMemory(currStartAddr, blockLen);
                    ldata.AddRange(data);
                    if(Provider != null)Provider.BlocTxTransfer(new BlocTxTransferArgs(dim, ldata.Count, NgProgLocalizer.Translate("@_Scaricamento applicazione")));
                    //avanza nelle posizione
                    currStartAddr += blockLen;
                    if(last_step == true) end_tx = true;
                    Thread.Sleep(0);
                }while(!end_tx);
				// An existing file is deleted first; a missing folder is created.
				string path = Path.GetDirectoryName(Path.GetFullPath(fn));
				if(Directory.Exists(path))
				{
					if(File.Exists(fn))File.Delete(fn);
				}
				else Directory.CreateDirectory(path);
				File.WriteAllBytes(fn, ldata.ToArray());
            }
            catch(Exception fex)
            {
                if(Provider != null)Provider.ErrorTx(new ErrorTxArgs(fex.Message,-8));
                return 2;
            }
            return 0;
        }
        /// <summary>
        /// Effettua lo scarica dell'codice PLC
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
		public override int StartCodeDownload(SessionSettings session)
        {
            if(session == null) return 1;
            if(session.Target == null) return 5;
			string fn = session.CodeFilename;
            try
            {
				//legge i dati presenti flash
				if(IsRecordPresent(session.Target.UploadEthAddress, 0x21) == false)//Dati progetto non presenti
				{
					if(Provider != null)Provider.ErrorTx(new ErrorTxArgs(NgProgLocalizer.Translate("@_Dati progetto non  presenti"),-9));
					// Return 7 means the flash holds no project record or no code.
					return 7;
				}
				int dimCode = ReadCodeDomension(session.Target.UploadEthAddress);
				if(dimCode == 0)
				{
					if(Provider != null)Provider.ErrorTx(new ErrorTxArgs(NgProgLocalizer.Translate("@_Progetto non presente"),-9));
					return 7;
				}
				int dim = ReadApplicationDimension(session.Target.UploadEthAddress);
				int startAddr = CalculateStartCodeAddress(session.Target.UploadEthAddress, dim);
				// The stored password is the first 8 bytes of the code area. When it is empty, no
				// password is asked for.
				string dbPsw = ReadPasswordData(startAddr).Trim();
				if(!string.IsNullOrEmpty(dbPsw))
				{
					if(string.Compare(dbPsw, session.InsertedPassword) != 0)
					{
						if(Provider != null)Provider.ErrorTx(new ErrorTxArgs(NgProgLocalizer.Translate("@_Password errata"),-10));
						return 6;
					}
				}
				//Calcola il nuovo indirizzo di memoria in cui è necessario iniziare
				//la lettura del file del codice
				startAddr += PSW_MAX_SIZE;
                int currStartAddr = startAddr; //indirizzi finali di lettura
                int endAddr = currStartAddr + dimCode;
                List<byte> ldata = new List<byte>(); 
                int blockLen = ADDR_FLASH;
                bool end_tx = false;
                bool last_step = false;
                if(Provider != null)Provider.TextUpdate(new TextArgs(NgProgLocalizer.Translate("@_Scaricamento codice...")));
                do
                {
                    if(currStartAddr + blockLen >= endAddr)
                    {
                        blockLen = endAddr - currStartAddr;
                        last_step = true;
                    }
					byte[] data = ReadFlashMemory(currStartAddr, blockLen);
                    ldata.AddRange(data);
                    if(Provider != null)Provider.BlocTxTransfer(new BlocTxTransferArgs(dimCode, ldata.Count, NgProgLocalizer.Translate("@_Scaricamento codice")));
                    //avanza nelle posizione
                    currStartAddr += blockLen;
                    if(last_step == true) end_tx = true;
                    Thread.Sleep(0);
                }while(!end_tx);

				string path = Path.GetDirectoryName(Path.GetFullPath(fn));
				if(Directory.Exists(path))
				{
					if(File.Exists(fn))File.Delete(fn);
				}
				else Directory.CreateDirectory(path);
				File.WriteAllBytes(fn, ldata.ToArray());
            }
            catch(Exception fex)
            {
                if(Provider != null)Provider.ErrorTx(new ErrorTxArgs(fex.Message,-5));
                return 2;
            }
            return 0;
        }
		#region Read Write Device

		/// <summary>
		/// Calcola l'indirizzo di partenza del codice
		/// </summary>
		/// <param name="startAddr"></param>
		/// <param name="dim"></param>
		/// <returns></returns>
		private int CalculateStartCodeAddress(int startAddr, int dim)
		{
			// Always rounds up by a whole block, even when dim is an exact multiple. Example: dim
			// 1024 gives start + 1536, and dim 1000 gives start + 1024.
			int blocks = dim / BLOCK_SIZE;
			blocks++;
			return startAddr + blocks * BLOCK_SIZE;
		}
		/// <summary>
		/// Restituisce la dimensione dell'applicazione
		/// </summary>
		/// <param name="startAddr"></param>
		/// <returns></returns>
		private int ReadApplicationDimension(int startAddr)
		{
			// The application size is a little-endian 32-bit value at offsets 1 to 4 after the
			// record id byte.
			byte[] data = ReadFlashMemory(startAddr + 1, 4);
			return data[0] + (data[1] << 8) + (data[2] << (8 * 2)) + (data[3] << (8 * 3));
		}
		/// <summary>
		/// Verifica se il record del progetto è presente
		/// </summary>
		/// <param name="startAddr"></param>
		/// <returns></returns>
		public bool IsRecordPresent(int startAddr, int id)
		{
			byte[] data = ReadFlashMemory(startAddr, 1);
			return data[0] == id;
		}
		/// <summary>
		/// Restituisce la dimensione codice
		/// </summary>
		/// <param name="startAddr"></param>
		/// <returns></returns>
		private int ReadCodeDomension(int startAddr)
		{
			// The code size is a little-endian 32-bit value at offsets 5 to 8 from the start
			// address.
			byte[] data = ReadFlashMemory(startAddr + 6 - 1, 4);
			return data[0] + (data[1] << 8) + (data[2] << (8 * 2)) + (data[3] << (8 * 3));
		}
		/// <summary>
		/// Restituisce il campo password
		/// </summary>
		/// <param name="startAddr"></param>
		/// <returns></returns>
		private string ReadPasswordData(int startAddr)
		{
			//legge 8 byte
			byte[] data = ReadFlashMemory(startAddr, PSW_MAX_SIZE);
			List<byte> ld = new List<byte>(data);
			// Every zero byte is removed, not only trailing ones, so embedded NULs vanish too.
			for(int i = ld.Count - 1;i >= 0;i--) if(ld[i] == 0) ld.RemoveAt(i);
            data = ld.ToArray();
            return ASCIIEncoding.ASCII.GetString(data);
		}
		#endregion
		#region TestComm
		/// <summary>
		/// Effettua il test per il collegamento ETHERNET
		/// </summary>
		/// <param name="sd"></param>
		/// <returns></returns>
		public override bool Connect(SessionSettings sd)
		{
			if(sd == null)return false;
            string ip = "";
            bool sync = false;
            string interfaceAddress = "";
			bool ret = true;
			try
			{
                // ip stays "" if this throws, and then the method returns false.
                ip = sd.IpAddress;
			}
			catch
			{
				ret = false;
			}
			if(ret == false)return false;
			//Tenta il collegamento al pc 
			Connect(ip, sync, interfaceAddress);
			// Returns true once ConnectEth has not thrown. Socket errors escape as a plain
			// Exception.
			return true;

		}
    
        private void Connect(string Ip, bool sync, string interfaceAddress)
        {
            StruParNg.TypeEthernet.IpAddr = Ip;
            // Receive timeout is 10 s and the controller port is 6000. Both are fixed here.
            StruParNg.TypeEthernet.TimeOutRisp = 10000;
            StruParNg.TypeEthernet.IpPort = 6000;

            ConnectEth(interfaceAddress);
            if(Provider != null)Provider.InitTx(new InitTxArgs(DateTime.Now));
        }
		/// <summary>
		/// Chiude il collegamento Ethernet
		/// </summary>
		public void Close()
		{
			Ng35Connect.Close();
		}
		/// <summary>
		/// Effettua il collegamento con la scheda PC
		/// </summary>
        /// <param name="interfaceAddress">Indirizzo interfaccia PC su 
        /// cui eseguire il bind del socket.Se nullo o vuoto non viene
        /// eseguito il bing del socket sull'interfaccia</param>
		private void ConnectEth(string interfaceAddress)
		{
			try
			{
				//Creates a new client Stream
				Ng35Connect= new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
				Ng35Connect.SetSocketOption(SocketOptionLevel.Socket,SocketOptionName.ReuseAddress, true);//Previene errore sulla bind socket
				IPEndPoint endpt = new IPEndPoint( (IPAddress.Parse(StruParNg.TypeEthernet.IpAddr)), (StruParNg.TypeEthernet.IpPort) );
                if(!string.IsNullOrEmpty(interfaceAddress))
                {
                    try
                    {
                        IPEndPoint local = new IPEndPoint((IPAddress.Parse(interfaceAddress)), (StruParNg.TypeEthernet.IpPort));
                        // The local bind reuses the remote port number, which is why ReuseAddress
                        // is set first.
                        Ng35Connect.Bind(local);
                        
                    }
                    catch(Exception fex)
                    {
                        throw new Exception(fex.Message); 
                    }
                }
				Ng35Connect.ReceiveTimeout = StruParNg.TypeEthernet.TimeOutRisp;
				Ng35Connect.Connect(endpt);
			}
			catch(SocketException sex)
			{
				//Errore
				throw new Exception(sex.Message); 
			}
		}

        private void EthPut(int Ndati, byte[] BufferOut)
        {
            try
            {
						//Sends data to a connected Socket
                Ng35Connect.Send(BufferOut, Ndati, SocketFlags.None);
            }
            catch(SocketException sex)
            {
                throw new Exception(sex.Message);  //Se time out genera eccezione
            }
        }
        


        private byte[] EthRead(int LenDati)
        {
            byte[] BufferIn;  
            BufferIn = new byte[LenDati];

            try
            {
                // A single Receive may return fewer bytes than asked for, so it is repeated. A
                // closed connection shortens the array, which callers' length checks detect.
                int numRead = 0;
                while (numRead < LenDati)
                {
                    int n = Ng35Connect.Receive(BufferIn, numRead, LenDati - numRead, SocketFlags.None);
                    if (n <= 0)
                    {
                        Array.Resize(ref BufferIn, numRead);
                        break;
                    }
                    numRead += n;
                }
                return BufferIn;
            }
            catch(SocketException ex)
            {
                BufferIn = null;
                throw new Exception(ex.Message); //Se time out genera eccezione
            }
        }
#endregion
		#region Comandi per flash
		/// <summary>
		/// Apre la memoria flash
		/// </summary>
		/// <param name="Addr"></param>
		public void OpenDeviceFlashEth(int Addr)
		{
			try
			{
                // Command frame: byte 0 is the command id, bytes 2 to 3 are the length, and bytes
                // 4 to 7 are the little-endian address. This command has no reply.
                BuffOut[0] = IDOPENDEVICEFLASH;
				BuffOut[1] = 0;
				BuffOut[2] = 0;
				BuffOut[3] = 0;
				BuffOut[4] = (byte)(Addr);
				BuffOut[5] = (byte)(Addr >> 8);
				BuffOut[6] = (byte)(Addr >> (8 * 2));
				BuffOut[7] = (byte)(Addr >> (8 * 3));
                EthPut(8, BuffOut);
			}
			catch(SocketException ex)
			{
				throw new Exception(ex.Message); //Se time out genera eccezione
			}
		}

		/// <summary>
		/// Autostart Programma applicativo
		/// </summary>
		/// <param name="Addr"></param>
		public void AutostartPgm(int Addr)
		{
			try
			{
                BuffOut[0] = IDAUTOSTARTPGM;
				BuffOut[1] = 0;
				BuffOut[2] = 0;
				BuffOut[3] = 0;
				BuffOut[4] = (byte)(Addr);
				BuffOut[5] = (byte)(Addr >> 8);
				BuffOut[6] = (byte)(Addr >> (8 * 2));
				BuffOut[7] = (byte)(Addr >> (8 * 3));
                EthPut(8, BuffOut);
			}
			catch(SocketException ex)
			{
				throw new Exception(ex.Message); //Se time out genera eccezione
			}
		}

		/// <summary>
		/// Chiude la memoria Flash
		/// </summary>
		public void CloseDeviceFlashEth()
		{
			try
			{
                BuffOut[0] = IDCLOSEDEVICEFLASH;
				BuffOut[1] = 0;
				BuffOut[2] = 0;
				BuffOut[3] = 0;
				BuffOut[4] = 0;
				BuffOut[5] = 0;
				BuffOut[6] = 0;
				BuffOut[7] = 0;
                EthPut(8, BuffOut);
				byte [] risp;
				risp = EthRead(1);
				if(risp.Length == 0)throw new Exception("ERROR CLOSE DEVICE FLASH");
				// A status of 0 is success. Unlisted non-zero codes return without an error.
				if(risp[0] == 0) return;
				if(risp[0] == INTPC296ERRORWRITEFLASH) throw new Exception("ERROR WRITE FLASH");
				if(risp[0] == INTPC296ERROROWERFLOWFLASH) throw new Exception("ERROR OVERFLOW FLASH");
				if(risp[0] == INTPC296ERRORALLOCFLASH || (risp.Length > 1 && risp[1] == INTPC296ERRORALLOC1FLASH)) throw new Exception("ERROR ALLOCATION FLASH");
				if(risp[0] == INTPC296ERRORCONDFLASH) throw new Exception("ERROR MULTICONDIVISION FLASH");
			}
			catch(SocketException ex)
			{
				throw new Exception(ex.Message); //Se time out genera eccezione
			}
		}

		/// <summary>
		/// Scrivi memoria Flash
		/// </summary>
		/// <param name="LenData"></param>
		/// <param name="BuffTx"></param>
		private void WriteFlashEth(int LenData, byte[] BuffTx)
		{
			// Only LenData up to 1024 fits in BuffOut after the 8-byte header.
			if(LenData > MAXLENDATI)throw new Exception("MAX LEN DATA");

			try
			{
                BuffOut[0] = IDWRITEFLASH;
				BuffOut[1] = 0;
				// The low length byte is sent as LenData * 4 truncated to a byte. For 512 that
				// gives 0, and byte 3 gives 2.
				BuffOut[2] =(byte)(LenData * 4);
				BuffOut[3] =(byte)(LenData >> 8);
				BuffOut[4] = 0;
				BuffOut[5] = 0;
				BuffOut[6] = 0;
				BuffOut[7] = 0; 

				for(int i = 0; i < LenData; i++)
				{
					BuffOut[8 + i] = BuffTx[i];
				}

                EthPut(8 + LenData, BuffOut);
				byte [] risp;
				risp = EthRead(1);
				if(risp.Length == 0)throw new Exception("ERROR CLOSE DEVICE FLASH");

				if(risp[0] == 0) return;
				if(risp[0] == INTPC296ERRORWRITEFLASH) throw new Exception("ERROR WRITE FLASH");
				if(risp[0] == INTPC296ERROROWERFLOWFLASH) throw new Exception("ERROR OVERFLOW FLASH");
				if(risp[0] == INTPC296ERRORCONDFLASH) throw new Exception("ERROR MULTICONDIVISION FLASH");
				if(risp[0] == INTPC296ERRORSTARTADDRESS) throw new Exception("ERROR START ADDRESS");
				if(risp.Length > 1)
				{
					if(risp[0] == INTPC296ERRORALLOCFLASH || risp[1] == INTPC296ERRORALLOC1FLASH) throw new Exception("ERROR ALLOCATION FLASH");
				}
			}
			catch(SocketException ex)
			{
				throw new Exception(ex.Message); //Se time out genera eccezione
			}
		}

		/// <summary>
		/// leggi memoria flash
		/// </summary>
		/// <param name="Addr"></param>
		/// <param name="LenData"></param>
		/// <returns></returns>
		private byte[] ReadFlashMemory(int Addr, int LenData)
		{
			byte[] risp = null;
			List<byte> lret = new List<byte>();

			if(LenData > MAXLENDATI)throw new Exception("MAX LEN DATA");

			try
			{
                BuffOut[0] = IDREADFLASH;
				BuffOut[1] = 0;
				BuffOut[2] =(byte)LenData;
				BuffOut[3] =(byte)(LenData >> 8);
				BuffOut[4] = (byte)(Addr);
				BuffOut[5] = (byte)(Addr >> 8);
				BuffOut[6] = (byte)(Addr >> (8 * 2));
				BuffOut[7] = (byte)(Addr >> (8 * 3));
                EthPut(8, BuffOut);
				// The controller replies with raw data of exactly LenData bytes and no status
				// byte.
				risp = EthRead(LenData);
				if(risp.Length < LenData) 
				{
					throw new Exception("ERROR READ FLASH");
				}
				for(int i = 0; i < risp.Length; i++)
				{
                    lret.Add(risp[i]);
				}
			}
			catch(SocketException ex)
			{
				throw new Exception(ex.Message); //Se time out genera eccezione
			}
			return lret.ToArray();
		}
		#endregion

        #endregion Private Methods
	}

}
