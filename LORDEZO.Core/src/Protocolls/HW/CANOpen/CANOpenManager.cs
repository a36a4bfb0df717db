/*
 * Reads a line-oriented, comma-separated CANOpen configuration text into a fixed table of 127 node
 * slots and 600 variable records, then packs those nodes into a byte stream. LoadCOPFile must run
 * first: it fills Nodi, NNodi, Vvcb and NVarvcb, and RiempiDatiCan then walks the first nNodi
 * nodes in that table. RiempiDatiCan advances both the caller's addr and the instance counter
 * _addrCan by every byte it lays out, and only stores the bytes when a BinaryWriter is supplied.
 * Multi-byte values pass through DividiByte, which leaves their bytes in the shared byte1..byte4
 * fields that the serializer reads straight after each call.
 */
using EldeTro.CANOpen.COP;
using System;
using System.Globalization;
using System.IO;

namespace LORDEZO.Core.Protocolls.HW.CANOpen
{
	public class CANOpenManager
	{
		/// <summary>
		/// Capacity of the Vvcb table filled by LoadCOPFile.
		/// </summary>
		public const int MAX_VAR = 600;
		public string CompilerPath { get; set; }

		/// <summary>
		/// Scratch bytes set by DividiByte; byte1 holds the lowest 8 bits and byte4 the highest on
		/// little-endian platforms.
		/// </summary>
		private byte byte1, byte2, byte3, byte4;
		private short _nNodi;
		private short _nvarvcb;
		/// <summary>
		/// Grows across every RiempiDatiCan call on this instance, because nothing in the class
		/// resets it, unlike the addr the caller passes in.
		/// </summary>
		private int _addrCan;

		/// <summary>
		/// All slots are created in the constructor, so LoadCOPFile can index any node up to 126
		/// without null checks.
		/// </summary>
		private Snodo [] _nodi = new Snodo[127];
		private Varplc [] _vvcb = new Varplc[CANOpenManager.MAX_VAR];

		public CANOpenManager()
		{
			int i;
			for (i = 0; i < _nodi.Length; i++)
			{
				_nodi[i] = new Snodo();
			}
			for (i = 0; i < _vvcb.Length; i++)
			{
				_vvcb[i] = new Varplc();
			}
		}


		public Snodo[] Nodi
		{
			get { return _nodi; }
		}

		public short NNodi
		{
			get { return _nNodi; }
		}

		public Varplc[] Vvcb
		{
			get { return _vvcb; }
		}

		public short NVarvcb
		{
			get { return _nvarvcb; }
		}

		public int AddrCan
		{
			get { return _addrCan; }
		}

		/// <summary>
		/// Each trimmed line is split on commas and its first field picks the action; unknown
		/// keywords are ignored. nodo, vx, map and par are cursors to the current node, PDO,
		/// mapping entry and parameter, and later keywords always write to the entry the cursors
		/// point at, so the file must give NODO before PDO and PDO before its fields. Any
		/// exception, such as a keyword before the first NODO (index -1) or a value too large for
		/// Int16, is logged and the method returns false with the tables partly filled.
		/// </summary>
		public bool LoadCOPFile(string filename)
		{
			StreamReader sr = null;
			bool bOk = true;
			int nodo;
			short map = 0;
			short par = 0;
			try
			{
				nodo = -1;
				_nvarvcb = 0;
				_nNodi = 0;
				short vx = 0;

				sr = new StreamReader(filename);

				string str;
				while ((str = sr.ReadLine()) != null)
				{
					str = str.Trim();
					if (str == null)
						break;

					var myarr = str.Split(new Char[] { ',' });
					string cmd = myarr[0];

					switch (cmd)
					{
						case "NODO":
							// NODO starts the next slot and sets the other cursors to -1, so the
							// next PDO, VCB or OBJ becomes index 0 of this node.
							nodo++;
							par = -1;
							map = -1;
							vx = -1;
							Nodi[nodo].IDNODO = Int16.Parse(myarr[1].Trim());
							// Clearing the lists lets a second load reuse the slots without
							// appending to old data.
							Nodi[nodo].Pdo.Clear();
							Nodi[nodo].Para.Clear();
							Nodi[nodo].NPDO = 0;
							Nodi[nodo].TOCFG = 0;
							Nodi[nodo].NPCFG = 0;
							break;
						case "CFGTO":
							Nodi[nodo].NPCFG = Int16.Parse(myarr[1].Trim());
							Nodi[nodo].TOCFG = Int16.Parse(myarr[2].Trim());
							break;
						case "PDO":
							{
								// vx advances with NPDO so the following COB-ID, MODO, BYTE and
								// similar lines fill this new PDO.
								Nodi[nodo].NPDO++;
								vx = vx= (short)(vx+1);
								Spdo pdoMapping = new Spdo();
								pdoMapping.TYPO = myarr[1];
								pdoMapping.INDPDO = Int16.Parse(myarr[2]);
								pdoMapping.NMAPPA = 0;
								map = -1;
								Nodi[nodo].Pdo.Add(pdoMapping);
								break;
							}
						case "COB-ID":
							// The h is stripped and 0x prepended, so "181h" becomes "0x181" and
							// parses as 385.
							myarr[1] = myarr[1].Replace("h", "");
							Nodi[nodo].Pdo[vx].COB_ID = Convert.ToInt16(ValueConverter.Val("0x" + myarr[1]));
							break;

						case "MODO":
							Nodi[nodo].Pdo[vx].MODO = myarr[1];
							break;
						case "BYTE":
							Nodi[nodo].Pdo[vx].BYTE = Int16.Parse(myarr[1]);
							break;
						case "PCFG":
							myarr[1] = myarr[1].Replace("h", "");
							Nodi[nodo].Pdo[vx].PCFG = Convert.ToInt16(ValueConverter.Val("0x" + myarr[1]));
							break;
						case "COMM":
							// COMM, INH_TIME, EVENT_TIME and NMAP get 0x without h stripping, so
							// "64" reads as 100, while a value ending in h matches none of Val's
							// patterns and becomes 0.
							Nodi[nodo].Pdo[vx].COMM = Convert.ToInt16(ValueConverter.Val("0x" + myarr[1]));
							break;
						case "INH_TIME":
							Nodi[nodo].Pdo[vx].INH = Convert.ToInt16(ValueConverter.Val("0x" + myarr[1]));
							break;
						case "EVENT_TIME":
							Nodi[nodo].Pdo[vx].EVENT = Convert.ToInt16(ValueConverter.Val("0x" + myarr[1]));
							break;

						case "NMAP":
							Nodi[nodo].Pdo[vx].NMAP = Convert.ToInt16(ValueConverter.Val("0x" + myarr[1]));
                            break;

						case "VCB":
							{
								// MODO of the current PDO must already be set, or ToUpper on null
								// throws and the load fails.
								Nodi[nodo].Pdo[vx].NMAPPA++;
								map = map= (short)(map+1);
								Map mappaPdo = new Map();
								mappaPdo.nome = myarr[1];
								// Only PDOs whose mode is neither MANUAL nor AXI produce a
								// variable record; the record's name is set here, and it is
								// completed and counted only at the following LEN line.
								if ((Nodi[nodo].Pdo[vx].MODO.ToUpper(CultureInfo.InvariantCulture) != "MANUAL") && 
									(Nodi[nodo].Pdo[vx].MODO.ToUpper(CultureInfo.InvariantCulture) != "AXI"))
								{
									Vvcb[_nvarvcb].nome = myarr[1];
								}
								Nodi[nodo].Pdo[vx].Mappa.Add(mappaPdo);
								break;
							}
						case "OBJECT":
							{
								myarr[1] = myarr[1].Replace("h", "");
								int hex = ValueConverter.Val("0x" + myarr[1]);
								Nodi[nodo].Pdo[vx].Mappa[map].IDX = Convert.ToInt16(hex);
								// Here the object index is hex but the subindex is decimal.
								Nodi[nodo].Pdo[vx].Mappa[map].SUB_IDX = Int16.Parse(myarr[2]);
								break;
							}
						case "LEN":
							Nodi[nodo].Pdo[vx].Mappa[map].LEN = Int16.Parse(myarr[1]);
							if ((Nodi[nodo].Pdo[vx].MODO.ToUpper(CultureInfo.InvariantCulture) != "MANUAL") && 
								(Nodi[nodo].Pdo[vx].MODO.ToUpper(CultureInfo.InvariantCulture) != "AXI"))
							{
								// Only lengths 8, 16 and 32 set tipo and vtype; any other length
								// leaves whatever the slot held before.
								if (myarr[1] == "8")
									{
									Vvcb[_nvarvcb].tipo = "CHAR";
									Vvcb[_nvarvcb].vtype = "1";
								}
								if (myarr[1] == "16")
								{
									Vvcb[_nvarvcb].tipo = "INT";
									Vvcb[_nvarvcb].vtype = "2";
								}
								if (myarr[1] == "32")
								{
									Vvcb[_nvarvcb].tipo = "LONG";
									Vvcb[_nvarvcb].vtype = "4";
								}

								// Pag packs node and PDO position: node 2, PDO 3 gives 2003.
								Vvcb[_nvarvcb].Pag = (short) (nodo*1000 + vx);
								_nvarvcb++;
							}
							break;

						case "NPAR":
							{
								Nodi[nodo].NPAR = Int16.Parse(myarr[1]);
								break;
							}
						case "OBJ":
							{
								par++;
								Par coppiaPar = new Par();
								myarr[1] = myarr[1].Replace("h", "");
								Nodi[nodo].Para.Add(coppiaPar);
								// Unlike OBJECT, both index and subindex of a parameter are read
								// as hex.
								Nodi[nodo].Para[par].IDX = Convert.ToInt16(ValueConverter.Val("0x" + myarr[1]));
								Nodi[nodo].Para[par].SUB_IDX = Convert.ToInt16(ValueConverter.Val("0x" + myarr[2]));
								break;
							}
						case "NBYTE":
							Nodi[nodo].Para[par].nb = Int16.Parse(myarr[1]);
							break;
						case "VAL":
							// The value is converted to Int16, so anything above 0x7FFF throws and
							// the load returns false.
							Nodi[nodo].Para[par].VALO = Convert.ToInt16(ValueConverter.Val("0x" + myarr[1]));
							break;
						default:
							break;
					}
				}
				// On failure this line is skipped and NNodi keeps the 0 set at the start.
				_nNodi = (short)(nodo + 1);
			}
			catch (Exception ex)
			{
				LORDEZO.Core.Services.ELSAVIAServiceManager.LoggingService.Warn(ex.StackTrace);
				bOk = false;
			}
			finally
			{
				if (sr != null)
					sr.Close();
			}
			return bOk;
		}


		/// <summary>
		/// Per PDO the layout is INDPDO (1), COB_ID low and high (2), mode byte (1), PCFG (1), COMM
		/// (1) if PCFG bit value 2, INH (2) if 4, EVENT (2) if 8, NMAP (1), then NMAP entries of
		/// IDX (2), SUB_IDX (1) and LEN (1). A PDO with PCFG 6 and NMAP 1 takes 1+2+2+1+2+1+4 = 13
		/// bytes. With bw null the counters still advance, so a call can size the data without
		/// writing it.
		/// </summary>
		public int RiempiDatiCan(BinaryWriter bw, int nNodi, ref int addr)
		{
			short i;
			short j;
			short k;
			sbyte n = 0;
			bool valWriter;

			valWriter = (bw != null);
			ByteList bl = new ByteList();

			for (i = 0; i < nNodi; i++)
			{
				// ADDNODO records the address where this node's bytes begin.
				Nodi[i].ADDNODO = addr;
				for (j = 0; j < Nodi[i].NPDO; j++)
				{
					// Only the low 8 bits of each field are written.
					n = (sbyte)Nodi[i].Pdo[j].INDPDO;
					if (valWriter)
						bl.Add((byte)n);

					addr++;
					_addrCan++;
					DividiByte(Nodi[i].Pdo[j].COB_ID);

					if (valWriter)
						bl.Add(byte1);

					if (valWriter)
						bl.Add(byte2);
					
                    addr += 2;
					_addrCan += 2;
					n = RitValModo(i, j);

					if (valWriter)
						bl.Add((byte)n);

					n = (sbyte)Nodi[i].Pdo[j].PCFG;

					if (valWriter)
						bl.Add((byte)n);

					addr += 2;
					_addrCan += 2;

					if ((Nodi[i].Pdo[j].PCFG & 2) != 0)
					{
						n = (sbyte)Nodi[i].Pdo[j].COMM;

						if (valWriter)
							bl.Add((byte)n);

						addr++;
						_addrCan++;
					}
					if ((Nodi[i].Pdo[j].PCFG & 4) != 0)
					{
						DividiByte(Nodi[i].Pdo[j].INH);

						if (valWriter)
							bl.Add(byte1);

						if (valWriter)
							bl.Add(byte2);

						addr += 2;
						_addrCan += 2;
					}
					if ((Nodi[i].Pdo[j].PCFG & 8) != 0)
					{
						DividiByte(Nodi[i].Pdo[j].EVENT);

						if (valWriter)
							bl.Add(byte1);

						if (valWriter)
							bl.Add(byte2);

						addr += 2;
						_addrCan += 2;
					}

					n = (sbyte)Nodi[i].Pdo[j].NMAP;

					if (valWriter)
						bl.Add((byte)n);

					addr++;
					_addrCan++;

					for (k = 0; k < Nodi[i].Pdo[j].NMAP; k++)
					{
						DividiByte(Nodi[i].Pdo[j].Mappa[k].IDX);

						if (valWriter)
							bl.Add(byte1);

						if (valWriter)
							bl.Add(byte2);

						n = (sbyte)Nodi[i].Pdo[j].Mappa[k].SUB_IDX;

						if (valWriter)
							bl.Add((byte)n);

						n = (sbyte)Nodi[i].Pdo[j].Mappa[k].LEN;

						if (valWriter)
							bl.Add((byte)n);

						addr += 4;
						_addrCan += 4;
					}
				}
				// A zero byte closes the PDO list, followed by the parameter count.
				n = 0;

				if (valWriter)
					bl.Add((byte)n);

				addr++;
				_addrCan++;
				n = (sbyte)Nodi[i].NPAR;

				if (valWriter)
					bl.Add((byte)n);

				addr++;
				_addrCan++;

				for (k = 0; k < Nodi[i].NPAR; k++)
				{
					DividiByte(Nodi[i].Para[k].IDX);

					if (valWriter)
						bl.Add(byte1);

					if (valWriter)
						bl.Add(byte2);

					n = (sbyte)Nodi[i].Para[k].SUB_IDX;

					if (valWriter)
						bl.Add((byte)n);

					n = (sbyte)Nodi[i].Para[k].nb;

					if (valWriter)
						bl.Add((byte)n);
					
                    addr += 4;
					_addrCan += 4;
					// nb picks how many low bytes of VALO follow: nb 2 with VALO 0x1234 writes
					// 0x34 then 0x12; nb above 4 still writes only four.
					DividiByte(Nodi[i].Para[k].VALO);

					if (Nodi[i].Para[k].nb >= 1)
					{
						if (valWriter)
							bl.Add(byte1);

						addr++;
						_addrCan++;
					}

					if (Nodi[i].Para[k].nb >= 2)
					{
						if (valWriter)
							bl.Add(byte2);

						addr++;
						_addrCan++;
					}

					if (Nodi[i].Para[k].nb >= 3)
					{
						if (valWriter)
							bl.Add(byte3);

						addr++;
						_addrCan++;
					}

					if (Nodi[i].Para[k].nb >= 4)
					{
						if (valWriter)
							bl.Add(byte4);

						addr++;
						_addrCan++;
					}

				}
			}

            if (bw != null)
			{
				// The log is written next to CompilerPath before the bytes go to bw, and only when
				// that path is set.
				if (!string.IsNullOrEmpty(this.CompilerPath))
				{
					bl.Log(Path.Combine(this.CompilerPath, "BuildCANData.log"));
				}
				bw.Write(bl.ToArray());

			}
			// Returns the running instance total, not the caller's addr.
			return _addrCan;
		}


		/// <summary>
		/// Mode and direction compare case-insensitively: MANUAL gives 0x50 for RX and 0x60
		/// otherwise, AXI gives 0x40+BYTE, FAST gives 0x00 for TX and 0x20+BYTE otherwise, SLOW
		/// gives 0x10 for TX and 0x30+BYTE otherwise, and any other mode gives 0. SLOW RX with BYTE
		/// 3 gives 0x33; a sum above 0x7F wraps negative in the sbyte cast.
		/// </summary>
		public sbyte RitValModo(short i, short j)
		{
			short bptr = 0;

			if (Nodi[i].Pdo[j].MODO.ToUpper(CultureInfo.InvariantCulture) == "MANUAL")
			{
				if (Nodi[i].Pdo[j].TYPO.ToUpper(CultureInfo.InvariantCulture) == "RX")
					bptr = (short)0x50;
				else
					bptr = (short)0x60;
			}
			if (Nodi[i].Pdo[j].MODO.ToUpper(CultureInfo.InvariantCulture) == "AXI")
			{
				bptr = (short)0x40;
				bptr += Nodi[i].Pdo[j].BYTE;
			}
			if (Nodi[i].Pdo[j].MODO.ToUpper(CultureInfo.InvariantCulture) == "FAST")
			{
				if (Nodi[i].Pdo[j].TYPO.ToUpper(CultureInfo.InvariantCulture) == "TX")
					bptr = (short)0x00;
				else
				{
					bptr = (short)0x20;
					bptr += Nodi[i].Pdo[j].BYTE;
				}
			}
			if (Nodi[i].Pdo[j].MODO.ToUpper(CultureInfo.InvariantCulture) == "SLOW")
			{
				if (Nodi[i].Pdo[j].TYPO.ToUpper(CultureInfo.InvariantCulture) == "TX")
					bptr = (short)0x10;
				else
				{
					bptr = (short)0x30;
					bptr += Nodi[i].Pdo[j].BYTE;
				}
			}

			return (sbyte)bptr;
		}

		private void DividiByte(int Valo)
		{
			// GetBytes follows the platform's byte order, so buff[0] is the low byte on
			// little-endian machines.
			byte[] buff = BitConverter.GetBytes(Valo);
			byte4 = buff[3];
			byte3 = buff[2];
			byte2 = buff[1];
			byte1 = buff[0];
		}


	}
}
