/*
 * Builds CANopen network configuration data. LoadCOPFile reads a comma-separated text description
 * of nodes, PDOs, mapped objects and parameters into a fixed array of Snodo slots, and collects
 * named process variables into a fixed Varplc array. RiempiDatiCan then lays out each loaded node
 * as bytes, advancing address counters and writing the bytes only when given a BinaryWriter.
 * DividiByte returns its result through the shared byte1 to byte4 fields, so callers read those
 * fields before the next call. LoadCOPFile must run first, because RiempiDatiCan relies on the
 * counts it stores.
 */
using System;
using System.IO;
using System.Collections.Generic;
using EvvaTo.Utility;
using EldeTro.Utils;

namespace EvvaTo.Protocols.CANOpen
{
    public class CANOpenManager
    {
        /// <summary>
        /// Sizes _vvcb; each LEN line of a PDO whose mode is neither MANUAL nor AXI uses one slot.
        /// </summary>
        public const int    MAX_VAR = 600; // max numero variabili visibili in debug
        /// <summary>
        /// Scratch output of DividiByte in BitConverter order; on a little-endian machine, byte1 is
        /// the least significant byte.
        /// </summary>
        byte                byte1;
        byte                byte2;
        byte                byte3;
        byte                byte4;

        /// <summary>
        /// Reset to 0 at the start of LoadCOPFile and set only after the whole file has parsed.
        /// </summary>
        short _nNodi;
        /// <summary>
        /// All slots are created up front and reused across loads; a NODO line clears the lists of
        /// the slot it reaches.
        /// </summary>
        Snodo[] _nodi = new Snodo[127];
        short _nvarvcb;
        Varplc[] _vvcb = new Varplc[MAX_VAR];
        /// <summary>
        /// Running total across calls; only RiempiDatiCan changes it, always by adding, starting
        /// from zero.
        /// </summary>
        private int _addrCan;

        // COSTRUTTORE DI NODO COP/CAN
        public CANOpenManager()
        {
            // Filling both arrays here lets the parser and the serialiser write into any slot
            // without null checks.
            for (int i = 0; i < _nodi.Length; i++)
            {
                _nodi[i] = new Snodo();
            }
            for (int i = 0; i < _vvcb.Length; i++)
            {
                _vvcb[i] = new Varplc();
            }
        }

        /// <summary>
        /// Folder for BuildCANData.log; when null or empty, no log is written.
        /// </summary>
        public string CompilerPath { get; set; }

        public Snodo[] Nodi
        {
            get { return _nodi; }
        }

        public Int16 NNodi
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

        // carica nodi COP o CAN dal file .CPF se COP o da file.CAN se CAN
        public Boolean LoadCOPFile(string filename)
        {
            // Works as a state machine over four cursors: i is the current node, j its PDO, map
            // the PDO's mapped object and par the node's parameter. Unknown keywords are ignored.
            // Any throw returns false, for example a keyword line before the first NODO, which
            // indexes slot -1; data read before the failure stays in the arrays while _nNodi
            // remains 0.
            int i = -1;
            short j;
            short map = 0;
            short par = 0;
            _nvarvcb = 0;
            _nNodi = 0;
            i = -1;
            j = 0;
            string linea, op;
            StreamReader filein = null;
            Boolean blnRetValue = true;
            try
            {
                filein = new StreamReader(filename);
                string line;
                while ((line = filein.ReadLine()) != null)
                {
                    linea = line.Trim();

                    if (linea == null) break;
                    string[] fld;
                    fld = linea.Split(',');
                    op = fld[0];
                    switch (op)
                    {
                        // Resetting the cursors to -1 makes the next PDO, VCB or OBJ line move to
                        // index 0.
                        case "NODO":
                            i++;
                            par = -1;
                            map = -1;
                            j = -1;
                            _nodi[i].IDNODO = short.Parse(fld[1].Trim());
                            _nodi[i].Pdo.Clear();
                            _nodi[i].Para.Clear();
                            _nodi[i].NPDO = 0;
                            _nodi[i].TOCFG = 0;
                            _nodi[i].NPCFG = 0;
                            break;

                        // fld[1] goes to NPCFG and fld[2] to TOCFG.
                        case "CFGTO":
                            _nodi[i].NPCFG = short.Parse(fld[1].Trim());
                            _nodi[i].TOCFG = short.Parse(fld[2].Trim());
                            break;

                        // NPDO counts PDO lines and is the count RiempiDatiCan uses; map is reset
                        // so the first VCB line fills Mappa[0].
                        case "PDO":
                            _nodi[i].NPDO++;
                            j = j=(short)(j+1);
                            Spdo ss = new Spdo();
                            ss.TYPO = fld[1];
                            ss.INDPDO = short.Parse(fld[2]);
                            ss.NMAPPA = 0;
                            map = -1;
                            _nodi[i].Pdo.Add(ss);
                            break;

                        case "COB-ID":
                            // A value such as "181h" becomes "0x181" before conversion; every 'h'
                            // in the field is removed, not only a trailing one.
                            fld[1] = fld[1].Replace("h", "");
                            _nodi[i].Pdo[j].COB_ID = Convert.ToInt16(ValueConverter.Val("0x" + fld[1]));
                            break;

                        case "MODO":
                            _nodi[i].Pdo[j].MODO = fld[1];
                            break;

                        case "BYTE":
                            _nodi[i].Pdo[j].BYTE = short.Parse(fld[1]);
                            break;

                        case "PCFG":
                            fld[1] = fld[1].Replace("h", "");
                            _nodi[i].Pdo[j].PCFG = Convert.ToInt16(ValueConverter.Val("0x" + fld[1]));
                            break;

                        case "COMM":
                            _nodi[i].Pdo[j].COMM = Convert.ToInt16(ValueConverter.Val("0x" + fld[1]));
                            break;

                        case "INH_TIME":
                            _nodi[i].Pdo[j].INH = Convert.ToInt16(ValueConverter.Val("0x" + fld[1]));
                            break;

                        case "EVENT_TIME":
                            _nodi[i].Pdo[j].EVENT = Convert.ToInt16(ValueConverter.Val("0x" + fld[1]));
                            break;

                        case "NMAP":
                            // NMAP, not the VCB count kept in NMAPPA, sets how many mapped objects
                            // RiempiDatiCan writes, so the PDO needs at least that many VCB lines.
                            _nodi[i].Pdo[j].NMAP = Convert.ToInt16(ValueConverter.Val("0x" + fld[1]));
                            break;

                        // The PDO's MODO line must come before its VCB lines, because MODO is read
                        // here. For modes other than MANUAL and AXI, the name goes into the next
                        // free _vvcb slot, which is only counted when the matching LEN line
                        // arrives.
                        case "VCB":
                            _nodi[i].Pdo[j].NMAPPA++;
                            map = map=(short)(map+1);
                            Map mm = new Map();
                            mm.nome = fld[1];
                            if ((_nodi[i].Pdo[j].MODO.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "MANUAL") && (_nodi[i].Pdo[j].MODO.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "AXI"))
                            {
                                _vvcb[_nvarvcb].nome = fld[1];
                            }
                            _nodi[i].Pdo[j].Mappa.Add(mm);
                            break;

                        case "OBJECT":
                            op = fld[1].Replace("h", "");
                            _nodi[i].Pdo[j].Mappa[map].IDX = Convert.ToInt16(ValueConverter.Val("0x" + op));
                            op = fld[2].Replace("h", "");
                            _nodi[i].Pdo[j].Mappa[map].SUB_IDX = Convert.ToInt16(ValueConverter.Val("0x" + op));
                            break;

                        case "LEN":
                            _nodi[i].Pdo[j].Mappa[map].LEN = short.Parse(fld[1]);
                            // Same mode test as for VCB, so the slot named there is completed
                            // here: 8, 16 and 32 bits become CHAR, INT and LONG with vtype 1, 2
                            // and 4; other lengths leave tipo and vtype unchanged but still use up
                            // the slot.
                            if ((_nodi[i].Pdo[j].MODO.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "MANUAL") && (_nodi[i].Pdo[j].MODO.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != "AXI"))
                            {
                                if (fld[1] == "8")
                                {
                                    _vvcb[_nvarvcb].tipo = "CHAR";
                                    _vvcb[_nvarvcb].vtype = "1";
                                }
                                if (fld[1] == "16")
                                {
                                    _vvcb[_nvarvcb].tipo = "INT";
                                    _vvcb[_nvarvcb].vtype = "2";
                                }
                                if (fld[1] == "32")
                                {
                                    _vvcb[_nvarvcb].tipo = "LONG";
                                    _vvcb[_nvarvcb].vtype = "4";
                                }
                                // Packs the node and PDO indexes together; for example, node 2 and
                                // PDO 3 give 2003.
                                _vvcb[_nvarvcb].Pag = (1000 * i) + j;
                                _nvarvcb++;
                            }
                            break;

                        case "NPAR":
                            // Taken as given rather than counted from OBJ lines; RiempiDatiCan
                            // writes this many parameters, so it must not exceed the node's OBJ
                            // lines.
                            _nodi[i].NPAR = short.Parse(fld[1]);
                            break;

                        case "OBJ":
                            par++;
                            Par ss2 = new Par();
                            fld[1] = fld[1].Replace("h", "");
                            _nodi[i].Para.Add(ss2);
                            op = fld[1].Replace("h", "");
                            _nodi[i].Para[par].IDX = Convert.ToInt16(ValueConverter.Val("0x" + op));
                            op = fld[2].Replace("h", "");
                            _nodi[i].Para[par].SUB_IDX = Convert.ToInt16(ValueConverter.Val("0x" + op));
                            break;

                        case "NBYTE":
                            // Number of value bytes RiempiDatiCan emits for this parameter; only 1
                            // to 4 have an effect.
                            _nodi[i].Para[par].nb = short.Parse(fld[1]);
                            break;

                        case "VAL":
                            // Both branches add "0x"; the first also strips 'h' characters, so
                            // "h1F" and "1F" both become "0x1F".
                            if (fld[1][0] == 'h')
                            {
                                fld[1] = fld[1].Replace("h", "");
                                _nodi[i].Para[par].VALO = Convert.ToInt32(ValueConverter.Val("0x" + fld[1]));
                            }
                            else
                            {
                                _nodi[i].Para[par].VALO = Convert.ToInt32(ValueConverter.Val("0x" + fld[1]));
                            }
                            break;
                        default:
                            break;
                    }
                }
                // i indexes the last NODO line, so the count is i + 1, and 0 when the file has no
                // NODO line.
                _nNodi = (short)(i + 1);
            }
            catch (Exception)
            {
                blnRetValue = false;
            }
            finally
            {
                if (filein != null)
                {
                    filein.Close();
                }
            }

            return blnRetValue;
        }

        // crea array bytes dei dati CAN
        public int RiempiDatiCan(BinaryWriter bw, int nNodi, ref int addr)
        {
            // Serialises the first nNodi loaded nodes in order. The counters advance even when bw
            // is null, so a call with null measures the layout and sets each ADDNODO without
            // writing anything. addr advances through ref by the same amounts as _addrCan, but the
            // return value is _addrCan, which also includes earlier calls.
            short i, j, k;
            sbyte ch = 0;
            bool binary;
            ByteList bytes = new ByteList();

            binary = (bw != null);
            for (i = 0; i < nNodi; i++)
            {
                _nodi[i].ADDNODO = addr;
                for (j = 0; j < _nodi[i].NPDO; j++)
                {
                    // Casting through sbyte keeps only the low 8 bits of each value.
                    ch = (sbyte)_nodi[i].Pdo[j].INDPDO;
                    if (binary)
                    {
                        bytes.Add((byte)ch);
                    }
                    addr++;
                    _addrCan++;

                    DividiByte(_nodi[i].Pdo[j].COB_ID);
                    if (binary) bytes.Add(byte1);
                    if (binary) bytes.Add(byte2);
                    addr += 2;
                    _addrCan += 2;

                    // The mode byte and the PCFG byte are written back to back, and the single
                    // addr += 2 below counts both.
                    ch = RitValModo(i, j);
                    if (binary) bytes.Add((byte)ch);

                    ch = (sbyte)_nodi[i].Pdo[j].PCFG;

                    if (binary) bytes.Add((byte)ch);
                    addr += 2;
                    _addrCan += 2;
                    // PCFG bits select optional fields: 2 adds a one-byte COMM, 4 a two-byte INH
                    // and 8 a two-byte EVENT. For example, PCFG 6 with NMAP 1 gives 1 + 2 + 2 + 1
                    // + 2 + 1 + 4 = 13 bytes for the PDO.
                    if ((_nodi[i].Pdo[j].PCFG & 2) != 0)
                    {
                        ch = (sbyte)_nodi[i].Pdo[j].COMM;
                        if (binary) bytes.Add((byte)ch);
                        addr += 1;
                        _addrCan++;

                    }
                    if ((_nodi[i].Pdo[j].PCFG & 4) != 0)
                    {
                        DividiByte(_nodi[i].Pdo[j].INH);
                        if (binary) bytes.Add(byte1);
                        if (binary) bytes.Add(byte2);
                        addr += 2;
                        _addrCan += 2;


                    }
                    if ((_nodi[i].Pdo[j].PCFG & 8) != 0)
                    {
                        DividiByte(_nodi[i].Pdo[j].EVENT);
                        if (binary) bytes.Add(byte1);
                        if (binary) bytes.Add(byte2);
                        addr += 2;
                        _addrCan += 2;


                    }
                    ch = (sbyte)_nodi[i].Pdo[j].NMAP;
                    if (binary) bytes.Add((byte)ch);
                    addr += 1;
                    _addrCan++;

                    // Each mapped object takes four bytes: two for IDX, one for SUB_IDX and one
                    // for LEN.
                    for (k = 0; k < _nodi[i].Pdo[j].NMAP; k++)
                    {
                        DividiByte(_nodi[i].Pdo[j].Mappa[k].IDX);
                        if (binary) bytes.Add(byte1);
                        if (binary) bytes.Add(byte2);
                        ch = (sbyte)_nodi[i].Pdo[j].Mappa[k].SUB_IDX;
                        if (binary) bytes.Add((byte)ch);
                        ch = (sbyte)_nodi[i].Pdo[j].Mappa[k].LEN;
                        if (binary) bytes.Add((byte)ch);
                        addr += 4;
                        _addrCan += 4;
                    }
                }
                // A zero byte follows the node's last PDO, ahead of the parameter count.
                ch = 0;
                if (binary) bytes.Add((byte)ch);
                addr += 1;
                _addrCan++;

                ch = (sbyte)_nodi[i].NPAR;
                if (binary)
                {
                    bytes.Add((byte)ch);
                }
                addr += 1;
                _addrCan++;

                // Each parameter takes four header bytes (IDX twice, SUB_IDX, nb), then the low nb
                // bytes of VALO. For example, nb 2 with VALO 0x1234 adds 0x34 and 0x12 on a
                // little-endian machine, six bytes in all.
                for (k = 0; k < _nodi[i].NPAR; k++)
                {
                    DividiByte(_nodi[i].Para[k].IDX);
                    if (binary) bytes.Add(byte1);
                    if (binary) bytes.Add(byte2);

                    ch = (sbyte)_nodi[i].Para[k].SUB_IDX;
                    if (binary) bytes.Add((byte)ch);

                    ch = (sbyte)_nodi[i].Para[k].nb;
                    if (binary) bytes.Add((byte)ch);

                    addr += 4;
                    _addrCan += 4;
                    DividiByte(_nodi[i].Para[k].VALO);
                    if (_nodi[i].Para[k].nb >= 1)
                    {
                        if (binary) bytes.Add(byte1);
                        addr += 1;
                        _addrCan++;
                    }

                    if (_nodi[i].Para[k].nb >= 2)
                    {
                        if (binary) bytes.Add(byte2);
                        addr += 1;
                        _addrCan++;
                    }
                    if (_nodi[i].Para[k].nb >= 3)
                    {
                        if (binary) bytes.Add(byte3);
                        addr += 1;
                        _addrCan++;
                    }
                    if (_nodi[i].Para[k].nb >= 4)
                    {
                        if (binary) bytes.Add(byte4);
                        addr += 1;
                        _addrCan++;
                    }
                }
            }
            // All bytes are buffered and written in one call; when CompilerPath is set, the same
            // buffer is logged first.
            if (bw != null)
            {
                if (!string.IsNullOrEmpty(this.CompilerPath))
                {
                    bytes.Log(Path.Combine(this.CompilerPath, "BuildCANData.log"));
                }
                bw.Write(bytes.ToArray());
            }
            return _addrCan;
        }

        /// <summary>
        /// Derives the mode byte from MODO and TYPO, compared case-insensitively. MANUAL gives 0x50
        /// for RX, else 0x60; AXI gives 0x40 plus BYTE; FAST gives 0x00 for TX, else 0x20 plus
        /// BYTE; SLOW gives 0x10 for TX, else 0x30 plus BYTE; SOFT gives 0x70 for RX, else 0x80;
        /// any other mode gives 0. For example, SLOW with RX and BYTE 4 gives 0x34.
        /// </summary>
        public sbyte RitValModo(short i, short j)
        {
            short ValRet = 0;
            // NETWORK_PDO_MANUAL_RX
            if (_nodi[i].Pdo[j].MODO.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "MANUAL")
            {
                if (_nodi[i].Pdo[j].TYPO.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RX")
                {
                    ValRet = 0x50;
                }
                else
                {
                    ValRet = 0x60;
                }

            }
            // FAST_PDO_AXI_RX1
            if (_nodi[i].Pdo[j].MODO.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "AXI")
            {
                ValRet = 0x40;
                ValRet += _nodi[i].Pdo[j].BYTE;
            }
            if (_nodi[i].Pdo[j].MODO.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FAST")
            {
                if (_nodi[i].Pdo[j].TYPO.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "TX")
                {
                    ValRet = 0x00;

                }
                else
                {
                    ValRet = 0x20;
                    ValRet += _nodi[i].Pdo[j].BYTE;
                }
            }
            // SLOW_PDO
            if (_nodi[i].Pdo[j].MODO.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SLOW")
            {
                if (_nodi[i].Pdo[j].TYPO.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "TX")
                {
                    ValRet = 0x10;
                }
                else
                {
                    ValRet = 0x30;
                    ValRet += _nodi[i].Pdo[j].BYTE;
                }
            }
            // SOFT NETWORK
            if (_nodi[i].Pdo[j].MODO.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SOFT")
            {
                if (_nodi[i].Pdo[j].TYPO.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "RX")
                {
                    ValRet = 0x70;
                }
                else
                {
                    ValRet = 0x80;
                }
            }
            // 0x80 becomes -128 as an sbyte; RiempiDatiCan casts it back to byte, so 0x80 is
            // written.
            return (sbyte)ValRet;
        }

        // suddivide variabili in bytes
        void DividiByte(int Valo)
        {
            // Uses BitConverter.GetBytes and returns nothing directly. Short arguments widen to
            // int first, so a negative one fills byte3 and byte4 with 0xFF.
            byte[] txbd;

            txbd = BitConverter.GetBytes(Valo);
            byte4 = txbd[3];
            byte3 = txbd[2];
            byte2 = txbd[1];
            byte1 = txbd[0];
        }
    }

    //--------------------------------------------------------------------------------------

    public class Map
    {
        /// <summary>
        /// One object mapped into a PDO: nome comes from a VCB line, IDX and SUB_IDX from an OBJECT
        /// line, and LEN, in bits, from a LEN line.
        /// </summary>
        public String nome;

        public short IDX;

        public short SUB_IDX;

        public short LEN;
    }

    //--------------------------------------------------------------------------------------

    public class Par
    {
        /// <summary>
        /// A parameter written to a node: object index and sub-index, the number of value bytes nb,
        /// and the value VALO.
        /// </summary>
        public short IDX;

        public short SUB_IDX;

        public short nb;

        public int VALO;
    }

    //--------------------------------------------------------------------------------------

    public class Snodo
    {
        /// <summary>
        /// ADDNODO is set by RiempiDatiCan and the rest by LoadCOPFile: NPDO counts PDO lines, NPAR
        /// is read from the file, and NPCFG and TOCFG come from CFGTO.
        /// </summary>
        public int ADDNODO;
        public short NPDO;
        public short NPAR;
        public short IDNODO;
        public short NPCFG;
        public short TOCFG;
        public List<Spdo> Pdo;
        public List<Par> Para;

        public Snodo()
        {
            Pdo = new List<Spdo>();
            Para = new List<Par>();
        }
    }

    //--------------------------------------------------------------------------------------

    public class Spdo
    {
        /// <summary>
        /// TYPO and INDPDO come from the PDO line; NMAPPA counts VCB lines, while NMAP, read from
        /// the file, is what RiempiDatiCan uses.
        /// </summary>
        public string TYPO;
        public short INDPDO;
        public short COB_ID;
        public string MODO;
        public short BYTE;
        public short PCFG;
        public short COMM;
        public int INH;
        public int EVENT;
        public short NMAP;
        public short NMAPPA;
        public List<Map> Mappa;
        public Spdo()
        {
            Mappa = new List<Map>();
        }
    }

    //--------------------------------------------------------------------------------------

    public class Varplc
    {
        /// <summary>
        /// LoadCOPFile sets only nome, tipo, vtype and Pag in these entries.
        /// </summary>
        public String nome;

        public String tipo;

        public String reg;

        public String rsv1;

        public String rsv2;

        public String rsv3;

        public String nodo;

        public String blk;

        public String vtype;

        public String shared;
        public String nomeexp;
        public int Pag;
    }
}
