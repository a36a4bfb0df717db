/*
 * Parses a comma-separated configuration file into a fixed table of CAN nodes, each with its PDOs,
 * their mapped objects and its parameters, and then serializes that table into a flat byte image.
 * LoadCOPFile must run first: it fills Nodi and the Vvcb variable table and sets NNodi.
 * RiempiDatiCan then walks the first nNodi nodes, writing bytes in a fixed record order and
 * advancing both the caller's address and the AddrCan counter. RitValModo packs each PDO's mode
 * and direction into one byte, and DividiByte splits integers into the shared byte1..byte4 fields
 * that the writer reads right after each call.
 */
using EldeTro.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace EldeTro.CANOpen.COP
{
    /// <summary>
    /// One mapped object inside a PDO: the name comes from a VCB record, index and subindex from
    /// OBJECT, and the length from LEN. RiempiDatiCan writes the length as a single byte.
    /// </summary>
    public class Map
    {
        public string nome;
        public short IDX;
        public short SUB_IDX;
        public short LEN;
    }

    /// <summary>
    /// One parameter for a node: index, subindex, nb and the value. nb is the number of value
    /// bytes, of which RiempiDatiCan writes at most four, least significant first.
    /// </summary>
    public class Par
    {
        public short IDX;
        public short SUB_IDX;
        public short nb;
        public int VALO;
    }

    /// <summary>
    /// NPDO stays equal to Pdo.Count because NODO resets both and each PDO record changes both.
    /// NPAR comes from the file and tells RiempiDatiCan how many Para entries to write. ADDNODO is
    /// filled by RiempiDatiCan with the node's start address.
    /// </summary>
    public class Snodo
    {
        public int ADDNODO;
        public short NPDO;
        public short NPAR;
        public short IDNODO;
        public short NPCFG;
        public short TOCFG;

        // lista PDO
        public List<Spdo> Pdo;

        /// <summary>
        /// Parameters in file order; RiempiDatiCan reads the first NPAR of them, so NPAR must not
        /// exceed Para.Count.
        /// </summary>
        public List<Par> Para;

        public Snodo()
        {
            Pdo = new List<Spdo>();
            Para = new List<Par>();
        }
    }

    public class CANOpenDataGenerator
    {
        public const int MAX_VAR = 600;

        /// <summary>
        /// Scratch bytes set by DividiByte. Each call overwrites all four, so they must be read
        /// before the next call.
        /// </summary>
        private byte byte1;
        private byte byte2;
        private byte byte3;
        private byte byte4;
        /// <summary>
        /// _nNodi and _nvarvcb are rewritten by LoadCOPFile, but _addrCan is never reset here, so
        /// it keeps growing across RiempiDatiCan calls.
        /// </summary>
        private short _nNodi;
        private short _nvarvcb;
        private int _addrCan;

        /// <summary>
        /// Fixed capacity of 127 nodes and 600 PLC variables. Every slot is created up front so the
        /// loader can index any of them directly. Input beyond these sizes throws inside
        /// LoadCOPFile, which then returns false.
        /// </summary>
        private Snodo[] _nodi = new Snodo[127];
        private Varplc[] _vvcb = new Varplc[600];

        public CANOpenDataGenerator()
        {
            int i = 0;
            for (; i < _nodi.Length; i++)
            {
                _nodi[i] = new Snodo();
            }

            for (i = 0; i < _vvcb.Length; i++)
            {
                _vvcb[i] = new Varplc();
            }
        }

        public string CompilerPath { get; set; }

        public Snodo[] Nodi
        {
            get
            {
                return _nodi;
            }
        }

        public short NNodi
        {
            get
            {
                return _nNodi;
            }
        }

        public Varplc[] Vvcb
        {
            get
            {
                return _vvcb;
            }
        }

        public short NVarvcb
        {
            get
            {
                return _nvarvcb;
            }
        }

        public int AddrCan
        {
            get
            {
                return _addrCan;
            }
        }

        /// <summary>
        /// Each record applies to the latest node, the latest PDO of that node and the latest map
        /// entry or parameter, so file order matters: NODO opens a node, PDO a PDO, VCB a map entry
        /// and OBJ a parameter. Any exception returns false, for example a record before the first
        /// NODO (node -1), a bad number or overflowing capacity. NNodi then stays 0, since it is
        /// cleared at the start.
        /// </summary>
        public bool LoadCOPFile(string filename)
        {
            int nDevice;
            short currMapIndx;
            short currParIndx = 0;
            short currPDOIndx = 0;
            nDevice = -1;
            _nvarvcb = 0;
            _nNodi = 0;
            currMapIndx = 0;
            string line, cmd;
            StreamReader rd = null;
            bool ret = true;
            try
            {
                rd = new StreamReader(filename);
                while (true)
                {
                    line = rd.ReadLine();
                    if (line == null)
                    {
                        break;
                    }

                    line = line.Trim();

                    if (line == null)
                    {
                        break;
                    }

                    // The keyword is compared exactly. A space before its comma, lowercase letters
                    // or a blank line all fall to the default case.
                    string[] data = line.Split(',');
                    cmd = data[0];
                    switch (cmd)
                    {
                        case "NODO":
                            {
                                // NODO reuses the next preallocated slot, so its lists are
                                // cleared. NPAR is not reset and keeps its earlier value until an
                                // NPAR record sets it.
                                nDevice++;
                                Nodi[nDevice].Pdo.Clear();
                                Nodi[nDevice].Para.Clear();

                                // Indices start at -1 so the first PDO, map entry or parameter
                                // record of this node moves them to 0.
                                currParIndx = -1;
                                currPDOIndx = -1;
                                currMapIndx = -1;

                                Nodi[nDevice].IDNODO = Int16.Parse(data[1].Trim());
                                Nodi[nDevice].NPDO = 0;
                                Nodi[nDevice].TOCFG = 0;
                                Nodi[nDevice].NPCFG = 0;
                            }
                            break;

                        case "CFGTO":
                            {
                                Nodi[nDevice].NPCFG = Int16.Parse(data[1].Trim());
                                Nodi[nDevice].TOCFG = Int16.Parse(data[2].Trim());
                            }
                            break;

                        case "PDO":
                            {
                                // currMapIndx follows the PDO just added, staying at NPDO - 1 for
                                // this node.
                                Nodi[nDevice].NPDO++;
                                currMapIndx = currMapIndx = (short)(currMapIndx + 1);

                                Spdo pdo = new Spdo();

                                // The direction field is compared by RitValModo against RX or TX;
                                // the PDO index is decimal.
                                pdo.TYPO = data[1];
                                pdo.INDPDO = Int16.Parse(data[2]);

                                // nmappa PDO 
                                pdo.NMAPPA = 0;

                                // Map entries are counted per PDO, so the entry index restarts.
                                currPDOIndx = -1;

                                Nodi[nDevice].Pdo.Add(pdo);
                            }
                            break;

                        case "COB-ID":
                            {
                                // Every 'h' is stripped and the rest given a 0x prefix, so 181h is
                                // read as 0x181, that is 385. Values above 32767 make
                                // Convert.ToInt16 throw.
                                data[1] = data[1].Replace("h", "");
                                Nodi[nDevice].Pdo[currMapIndx].COB_ID =
                                    Convert.ToInt16(ValueConverter.Val("0x" + data[1]));
                            }
                            break;

                        case "MODO":
                            {
                                // MODO must come before any VCB or LEN record of this PDO, because
                                // both read it.
                                Nodi[nDevice].Pdo[currMapIndx].MODO = data[1];
                            }
                            break;

                        case "BYTE":
                            {
                                Nodi[nDevice].Pdo[currMapIndx].BYTE = Int16.Parse(data[1]);
                            }
                            break;

                        case "PCFG":
                            {
                                data[1] = data[1].Replace("h", "");
                                Nodi[nDevice].Pdo[currMapIndx].PCFG =
                                    Convert.ToInt16(ValueConverter.Val("0x" + data[1]));
                            }
                            break;

                        case "COMM":
                            {
                                Nodi[nDevice].Pdo[currMapIndx].COMM =
                                    Convert.ToInt16(ValueConverter.Val("0x" + data[1]));
                            }
                            break;
                        case "INH_TIME":
                            {
                                Nodi[nDevice].Pdo[currMapIndx].INH =
                                    Convert.ToInt16(ValueConverter.Val("0x" + data[1]));
                            }
                            break;
                        case "EVENT_TIME":
                            {
                                Nodi[nDevice].Pdo[currMapIndx].EVENT =
                                    Convert.ToInt16(ValueConverter.Val("0x" + data[1]));
                            }
                            break;

                        case "NMAP":
                            {
                                Nodi[nDevice].Pdo[currMapIndx].NMAP =
                                    Convert.ToInt16(ValueConverter.Val("0x" + data[1]));
                            }
                            break;

                        case "VCB":
                            {
                                // NMAPPA counts VCB records, but RiempiDatiCan writes NMAP
                                // entries, so the file's NMAP must not exceed the number of VCB
                                // records of the PDO.
                                Nodi[nDevice].Pdo[currMapIndx].NMAPPA++;
                                currPDOIndx = currPDOIndx = (short)(currPDOIndx + 1);
                                Map map = new Map();
                                map.nome = data[1];
                                // Only objects of PDOs whose mode is neither MANUAL nor AXI become
                                // PLC variables. The name goes into the next free Vvcb slot, which
                                // the following LEN record completes and claims.
                                if ((Nodi[nDevice].Pdo[currMapIndx].MODO.ToUpper(CultureInfo.InvariantCulture) != "MANUAL") &&
                                    (Nodi[nDevice].Pdo[currMapIndx].MODO.ToUpper(CultureInfo.InvariantCulture) != "AXI"))
                                {
                                    Vvcb[_nvarvcb].nome = data[1];
                                }

                                Nodi[nDevice].Pdo[currMapIndx].Mappa.Add(map);
                            }
                            break;

                        case "OBJECT":
                            {
                                data[1] = data[1].Replace("h", "");
                                // Fills the entry opened by the latest VCB: the index is
                                // hexadecimal after stripping 'h', the subindex is decimal.
                                int idx = ValueConverter.Val("0x" + data[1]);
                                Nodi[nDevice].Pdo[currMapIndx].Mappa[currPDOIndx].IDX = Convert.ToInt16(idx);
                                Nodi[nDevice].Pdo[currMapIndx].Mappa[currPDOIndx].SUB_IDX = Int16.Parse(data[2]);
                            }
                            break;

                        case "LEN":
                            {
                                Nodi[nDevice].Pdo[currMapIndx].Mappa[currPDOIndx].LEN = Int16.Parse(data[1]);
                                // MANUAL and AXI entries keep only their length; continue moves to
                                // the next line without touching Vvcb.
                                if (Nodi[nDevice].Pdo[currMapIndx].MODO.ToUpper(CultureInfo.InvariantCulture) == "MANUAL")
                                {
                                    continue;
                                }

                                if (Nodi[nDevice].Pdo[currMapIndx].MODO.ToUpper(CultureInfo.InvariantCulture) == "AXI")
                                {
                                    continue;
                                }

                                // 8, 16 or 32 give CHAR, INT or LONG with vtype 1, 2 or 4. Any
                                // other length leaves the type fields unchanged but still claims
                                // the slot.
                                if (data[1] == "8")
                                {
                                    Vvcb[_nvarvcb].tipo = "CHAR";
                                    Vvcb[_nvarvcb].vtype = "1";
                                }

                                if (data[1] == "16")
                                {
                                    Vvcb[_nvarvcb].tipo = "INT";
                                    Vvcb[_nvarvcb].vtype = "2";
                                }

                                if (data[1] == "32")
                                {
                                    Vvcb[_nvarvcb].tipo = "LONG";
                                    Vvcb[_nvarvcb].vtype = "4";
                                }

                                // Pag encodes node and PDO position: the third PDO (index 2) of
                                // the second node (index 1) gives 1 * 1000 + 2 = 1002.
                                // Incrementing _nvarvcb here pairs each VCB name with its LEN
                                // record.
                                Vvcb[_nvarvcb].Pag = nDevice * 1000 + currMapIndx;
                                _nvarvcb++;
                            }
                            break;

                        case "NPAR":
                            {
                                Nodi[nDevice].NPAR = Int16.Parse(data[1]);
                            }
                            break;

                        case "OBJ":
                            {
                                // Opens a parameter. Index and subindex are both read as
                                // hexadecimal after the 0x prefix.
                                currParIndx++;

                                Par par = new Par();
                                data[1] = data[1].Replace("h", "");
                                Nodi[nDevice].Para.Add(par);
                                Nodi[nDevice].Para[currParIndx].IDX = Convert.ToInt16(ValueConverter.Val("0x" + data[1]));
                                Nodi[nDevice].Para[currParIndx].SUB_IDX = Convert.ToInt16(ValueConverter.Val("0x" + data[2]));
                            }
                            break;

                        case "NBYTE":
                            {
                                Nodi[nDevice].Para[currParIndx].nb = Int16.Parse(data[1]);
                            }
                            break;

                        case "VAL":
                            {
                                // Either branch converts the text with a 0x prefix; a leading 'h'
                                // is removed first. An empty value field throws on the index,
                                // ending the load with false.
                                if (data[1][0] == 'h')
                                {
                                    data[1] = data[1].Replace("h", "");
                                    Nodi[nDevice].Para[currParIndx].VALO =
                                        Convert.ToInt32(ValueConverter.Val("0x" + data[1]));
                                }
                                else
                                {
                                    Nodi[nDevice].Para[currParIndx].VALO =
                                        Convert.ToInt32(ValueConverter.Val("0x" + data[1]));
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }

                // The node count is set only after the whole file has been read.
                _nNodi = (short)(nDevice + 1);
            }
            catch (Exception)
            {
                ret = false;
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }
            }

            return ret;
        }

        /// <summary>
        /// For each node, writes every PDO record (index, COB-ID, mode byte, PCFG, optional COMM,
        /// INH and EVENT, NMAP, then four bytes per map entry), then a zero byte, NPAR and each
        /// parameter. addr and _addrCan advance by the same amounts. addr ends at the caller's
        /// start plus the image size, while the return value is _addrCan, which also counts earlier
        /// calls. With a null writer, only the counting and the text log run.
        /// </summary>
        public int RiempiDatiCan(BinaryWriter bw, int nNodi, ref int addr)
        {
            short nodi, pdos, param;
            sbyte valo = 0;
            bool write = bw != null;
            StringBuilder builder = new StringBuilder(); ;
            ByteList bytes = new ByteList();
            for (nodi = 0; nodi < nNodi; nodi++)
            {
                // ADDNODO keeps where this node's data starts in the caller's address space.
                Nodi[nodi].ADDNODO = addr;
                builder.AppendLine("------------------------------------------------------------");
                builder.AppendFormat("--- Dati nodo {0} - Addr:{1}\n", Nodi[nodi].IDNODO, _addrCan);
                builder.AppendLine("------------------------------------------------------------");
                for (pdos = 0; pdos < Nodi[nodi].NPDO; pdos++)
                {
                    // Narrowing to sbyte and then byte keeps only the low eight bits, so a field
                    // of 200 is written as the byte 0xC8.
                    valo = (sbyte)Nodi[nodi].Pdo[pdos].INDPDO;
                    if (write)
                    {
                        bytes.Add((byte)valo);
                    }

                    builder.AppendFormat("INDPDO:{0} - Addr:{1} - Dim:1\n", valo, _addrCan);
                    addr = addr + 1;
                    _addrCan++;

                    // COB_ID goes out as two bytes, byte1 then byte2; on little-endian hardware
                    // 0x0181 is written as 0x81, 0x01.
                    DividiByte(Nodi[nodi].Pdo[pdos].COB_ID);
                    if (write)
                    {
                        bytes.Add(byte1);
                    }

                    if (write)
                    {
                        bytes.Add(byte2);
                    }

                    builder.AppendFormat("COD_ID:{0:X4} - Addr:{1} - Dim:2\n", Nodi[nodi].Pdo[pdos].COB_ID, _addrCan);
                    addr = addr + 2;
                    _addrCan = _addrCan + 2;
                    // The mode byte and the low byte of PCFG form the two-byte block logged as
                    // PCFG.
                    valo = RitValModo(nodi, pdos);
                    if (write)
                    {
                        bytes.Add((byte)valo);
                    }

                    valo = (sbyte)Nodi[nodi].Pdo[pdos].PCFG;
                    if (write)
                    {
                        bytes.Add((byte)valo);
                    }

                    builder.AppendFormat("PCFG:{0} - Addr:{1} - Dim:2\n", Nodi[nodi].Pdo[pdos].PCFG, _addrCan);
                    addr = addr + 2;
                    _addrCan = _addrCan + 2;

                    // PCFG bits 2, 4 and 8 select whether COMM (one byte), INH (two bytes) and
                    // EVENT (two bytes) follow. For PCFG 6 the record gets COMM and INH, three
                    // extra bytes.
                    if ((Nodi[nodi].Pdo[pdos].PCFG & 2) != 0)
                    {
                        valo = (sbyte)Nodi[nodi].Pdo[pdos].COMM;
                        if (write)
                        {
                            bytes.Add((byte)valo);
                        }

                        builder.AppendFormat("COMM:{0} - Addr:{1} - Dim:1\n", Nodi[nodi].Pdo[pdos].COMM, _addrCan);
                        addr = addr + 1;
                        _addrCan++;
                    }

                    if ((Nodi[nodi].Pdo[pdos].PCFG & 4) != 0)
                    {
                        DividiByte(Nodi[nodi].Pdo[pdos].INH);
                        if (write)
                        {
                            bytes.Add(byte1);
                        }

                        if (write)
                        {
                            bytes.Add(byte2);
                        }

                        builder.AppendFormat("INH:{0} - Addr:{1} - Dim:2\n", Nodi[nodi].Pdo[pdos].INH, _addrCan);
                        addr = addr + 2;
                        _addrCan = _addrCan + 2;
                    }

                    if ((Nodi[nodi].Pdo[pdos].PCFG & 8) != 0)
                    {
                        DividiByte(Nodi[nodi].Pdo[pdos].EVENT);
                        if (write)
                        {
                            bytes.Add(byte1);
                        }

                        if (write)
                        {
                            bytes.Add(byte2);
                        }

                        builder.AppendFormat("EVENT:{0} - Addr:{1} - Dim:2\n", Nodi[nodi].Pdo[pdos].EVENT, _addrCan);
                        addr = addr + 2;
                        _addrCan = _addrCan + 2;
                    }

                    valo = (sbyte)Nodi[nodi].Pdo[pdos].NMAP;
                    if (write)
                    {
                        bytes.Add((byte)valo);
                    }

                    builder.AppendFormat("NMAP:{0} - Addr:{1} - Dim:1\n", Nodi[nodi].Pdo[pdos].NMAP, _addrCan);
                    addr = addr + 1;
                    _addrCan++;

                    // Each map entry takes four bytes: two of index, one of subindex, one of
                    // length. The loop runs NMAP times, so Mappa must hold that many entries.
                    for (param = 0; param < Nodi[nodi].Pdo[pdos].NMAP; param++)
                    {
                        DividiByte(Nodi[nodi].Pdo[pdos].Mappa[param].IDX);
                        if (write)
                        {
                            bytes.Add(byte1);
                        }

                        if (write)
                        {
                            bytes.Add(byte2);
                        }

                        valo = (sbyte)Nodi[nodi].Pdo[pdos].Mappa[param].SUB_IDX;
                        if (write)
                        {
                            bytes.Add((byte)valo);
                        }

                        valo = (sbyte)Nodi[nodi].Pdo[pdos].Mappa[param].LEN;
                        if (write)
                        {
                            bytes.Add((byte)valo);
                        }

                        builder.AppendFormat("Map IDX:{0:X4} - Addr:{1} - Dim:4\n", Nodi[nodi].Pdo[pdos].Mappa[param].IDX, _addrCan);
                        addr = addr + 4;
                        _addrCan = _addrCan + 4;
                    }
                }

                // A zero byte closes the node's PDO list before the parameter count.
                valo = 0;
                if (write)
                {
                    bytes.Add((byte)valo);
                }

                builder.AppendFormat("--- Fine PDO - Addr:{0} - Dim:1\n", _addrCan);
                addr = addr + 1;
                _addrCan++;
                valo = (sbyte)Nodi[nodi].NPAR;
                if (write)
                {
                    bytes.Add((byte)valo);
                }

                builder.AppendFormat("--- Parametri nodo {0}\n", Nodi[nodi].IDNODO);
                builder.AppendFormat("NPAR:{0} - Addr:{1} - Dim:1\n", Nodi[nodi].NPAR, _addrCan);
                addr = addr + 1;
                _addrCan++;
                // Each parameter takes four header bytes plus nb value bytes. For example, nb 2
                // and VALO 0x1234 add 0x34, 0x12 on little-endian hardware, six bytes in all. An
                // nb above 4 still writes only four value bytes, and an nb of 0 or less writes
                // none.
                for (param = 0; param < Nodi[nodi].NPAR; param++)
                {
                    DividiByte(Nodi[nodi].Para[param].IDX);
                    if (write)
                    {
                        bytes.Add(byte1);
                    }

                    if (write)
                    {
                        bytes.Add(byte2);
                    }

                    valo = (sbyte)Nodi[nodi].Para[param].SUB_IDX;
                    if (write)
                    {
                        bytes.Add((byte)valo);
                    }

                    valo = (sbyte)Nodi[nodi].Para[param].nb;
                    if (write)
                    {
                        bytes.Add((byte)valo);
                    }

                    builder.AppendFormat("Para IDX:{0:X4} - SUBID:{1} - DIM:{2} - Addr:{3} - Dim:4\n",
                        Nodi[nodi].Para[param].IDX,
                        Nodi[nodi].Para[param].SUB_IDX,
                        Nodi[nodi].Para[param].nb,
                        _addrCan);
                    addr = addr + 4;
                    _addrCan = _addrCan + 4;
                    builder.AppendFormat("Val:{0} - Addr:{1} - Dim:{2}\n",
                        Nodi[nodi].Para[param].VALO,
                        _addrCan,
                        Nodi[nodi].Para[param].nb);
                    DividiByte(Nodi[nodi].Para[param].VALO);
                    if (Nodi[nodi].Para[param].nb >= 1)
                    {
                        if (write)
                        {
                            bytes.Add(byte1);
                        }

                        addr = addr + 1;
                        _addrCan++;
                    }

                    if (Nodi[nodi].Para[param].nb >= 2)
                    {
                        if (write)
                        {
                            bytes.Add(byte2);
                        }

                        addr = addr + 1;
                        _addrCan++;
                    }

                    if (Nodi[nodi].Para[param].nb >= 3)
                    {
                        if (write)
                        {
                            bytes.Add(byte3);
                        }

                        addr = addr + 1;
                        _addrCan++;
                    }

                    if (Nodi[nodi].Para[param].nb >= 4)
                    {
                        if (write)
                        {
                            bytes.Add(byte4);
                        }

                        addr = addr + 1;
                        _addrCan++;
                    }
                }
            }

            builder.AppendLine("------------------------------------------------------------------");
            builder.AppendFormat("Dimensione finale:{0}", _addrCan);
            // The writer gets the whole image in one call, after all nodes are built.
            if (bw != null)
            {
                bw.Write(bytes.ToArray());
            }

            // Both logs are written whenever CompilerPath is set, even with a null writer, in
            // which case the byte list is empty.
            if (!string.IsNullOrEmpty(CompilerPath))
            {
                bytes.Log(Path.Combine(CompilerPath, "BuildCANData.log"));
                File.WriteAllText(Path.Combine(CompilerPath, "DetailedCANData.log"), 
                    builder.ToString());
            }

            return _addrCan;
        }

        /// <summary>
        /// Metodo per modificare il byte per il tipooperativo abbinato
        /// </summary>
        /// <param name="i">Indice del nodo</param>
        /// <param name="j">Indice dell'oggetto PDO </param>
        public sbyte RitValModo(short i, short j)
        {
            // The upper nibble picks the mode: MANUAL RX 0x50, other MANUAL 0x60, AXI 0x40, FAST
            // TX 0x00, other FAST 0x20, SLOW TX 0x10, other SLOW 0x30, SOFT RX 0x70, other SOFT
            // 0x80. AXI and the non-TX FAST and SLOW cases add BYTE, so SLOW RX with BYTE 3 gives
            // 0x33. Matching is case-insensitive, and an unknown mode leaves 0.
            short dat = 0;
            if (Nodi[i].Pdo[j].MODO.ToUpper(CultureInfo.InvariantCulture) == "MANUAL")
            {
                if (Nodi[i].Pdo[j].TYPO.ToUpper(CultureInfo.InvariantCulture) == "RX")
                {
                    dat = 0x50;
                }
                else
                {
                    dat = 0x60;
                }
            }

            if (Nodi[i].Pdo[j].MODO.ToUpper(CultureInfo.InvariantCulture) == "AXI")
            {
                dat = 0x40;
                dat += Nodi[i].Pdo[j].BYTE;
            }

            if (Nodi[i].Pdo[j].MODO.ToUpper(CultureInfo.InvariantCulture) == "FAST")
            {
                if (Nodi[i].Pdo[j].TYPO.ToUpper(CultureInfo.InvariantCulture) == "TX")
                {
                    dat = 0x00;
                }
                else
                {
                    dat = 0x20;
                    dat += Nodi[i].Pdo[j].BYTE;
                }
            }

            if (Nodi[i].Pdo[j].MODO.ToUpper(CultureInfo.InvariantCulture) == "SLOW")
            {
                if (Nodi[i].Pdo[j].TYPO.ToUpper(CultureInfo.InvariantCulture) == "TX")
                {
                    dat = 0x10;
                }
                else
                {
                    dat = 0x30;
                    dat += Nodi[i].Pdo[j].BYTE;
                }
            }

            if (Nodi[i].Pdo[j].MODO.ToUpper(CultureInfo.InvariantCulture) == "SOFT")
            {
                if (Nodi[i].Pdo[j].TYPO.ToUpper(CultureInfo.InvariantCulture) == "RX")
                {
                    dat = 0x70;
                }
                else
                {
                    dat = 0x80;
                }
            }

            return (sbyte)dat;
        }

        /// <summary>
        /// Splits an int into its four bytes in machine order through BitConverter, so byte1 is the
        /// least significant byte on little-endian hardware. Short arguments are widened first, and
        /// for them only byte1 and byte2 are used.
        /// </summary>
        private void DividiByte(int Valo)
        {
            byte[] intBytes = BitConverter.GetBytes(Valo);
            byte4 = intBytes[3];
            byte3 = intBytes[2];
            byte2 = intBytes[1];
            byte1 = intBytes[0];
        }
    }
}
