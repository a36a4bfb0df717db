/*
 * Reads a comma-separated CANopen node description file into node objects. LinesData.Load pulls
 * the raw file into a list of lines, ELSAVIACopNodoCollection.Load splits that list into one group
 * per NODO line, and ELSAVIACopNodo.CreateFromDefs turns each group into a node with its parameter
 * entries, PDO list and configuration timeout. ELSAVIACopFileManager runs these steps behind a
 * single Load call. Parsing depends on line order: parameter records fill the slot chosen by the
 * last OBJ line, and PDO records edit the PDO opened by the last PDO line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using LORDEZO.Core.Services.Target;

namespace LORDEZO.Core.HWConfig.CAN
{
    /// <summary>
    /// One parsed node: its identifier, parameter count, the parameter entries written to it, the
    /// PDOs it exchanges and its configuration timeout.
    /// </summary>
    public class ELSAVIACopNodo
    {
        public int ADDNODO;
        public Int16 NPDO;
        public Int16 NPAR;
        public Int16 IDNODO;
        public ELSAVIACopSpdoCollection Pdos = new ELSAVIACopSpdoCollection();
        public ELSAVIACopParCollection Para = new ELSAVIACopParCollection();
        public ELSAVIACopTmo Tmo = new ELSAVIACopTmo();

        /// <summary>
        /// Walks the group line by line and dispatches on the first comma token, skipping lines
        /// with fewer than two tokens. Returns null for a null or empty group, otherwise a node
        /// even when no line matched.
        /// </summary>
        public static ELSAVIACopNodo CreateFromDefs(LinesData defs)
        {
            if (defs == null)
                return null;
            if (defs.Count <= 0)
                return null;

            ELSAVIACopNodo node = new ELSAVIACopNodo();
            // PDO currently being filled; every PDO-level record (COB-ID, MODO, BYTE and the rest)
            // writes to it and is ignored while it is still null.
            ELSAVIACopSpdo lastPdo = null;
            // Index into node.Para of the parameter being filled; NPAR sets it to -1 so that the
            // first OBJ line moves it to 0.
            int idxPara = 0;

            foreach (string line in defs)
            {
                string[] tokens = line.Split(',');
                if (tokens.Length < 2)
                    continue;

                if (tokens[0] == "NODO")
                {
                    node.IDNODO = Convert.ToInt16(tokens[1]);
                    continue;
                }

                if (tokens[0] == "CFGTO")
                {
                    // The timeout is taken only from a line with exactly three tokens, e.g.
                    // CFGTO,3,500 gives NPCFG 3 and TOCFG 500.
                    if (tokens.Length == 3)
                    {
                        if (node != null)
                        {
                            node.Tmo.NPCFG = Convert.ToInt16(tokens[1]);
                            node.Tmo.TOCFG = Convert.ToInt16(tokens[2]);
                        }
                    }
                    continue;
                }

                if (tokens[0] == "NPAR")
                {
                    if (tokens.Length < 2)
                        continue;
                    Int16 npar = Convert.ToInt16(tokens[1]);
                    // A zero count adds no parameter slots, so later OBJ, NBYTE and VAL lines are
                    // skipped by their Para.Count check.
                    if (npar == 0)
                    {
                        idxPara = -1;
                        continue;
                    }
                    node.NPAR = npar;
                    // Slots are preallocated here and each later OBJ line advances idxPara to the
                    // next one, so NPAR must come before its OBJ lines.
                    for (int i = 0; i < npar; i++)
                    {
                        node.Para.Add(new ELSAVIACopPar());
                    }
                    idxPara = -1;
                    continue;
                }

                if (tokens[0] == "OBJ")
                {
                    if (tokens.Length < 3)
                        continue;
                    if (node.Para.Count <= 0)
                        continue;
                    idxPara++;
                    // A trailing "h" becomes a "0x" prefix, so "1017h" turns into "0x1017"; any
                    // other "h" becomes "0x".
                    string str_obj = tokens[1].EndsWith("h") ? "0x" + tokens[1].Substring(0, tokens[1].Length - 1) : tokens[1].Replace("h", "0x");
                    node.Para[idxPara].Idx = str_obj;
                    str_obj = tokens[2].EndsWith("h") ? "0x" + tokens[2].Substring(0, tokens[2].Length - 1) : tokens[2].Replace("h", "0x");
                    node.Para[idxPara].SubIdx = str_obj;
                }
                if (tokens[0] == "NBYTE")
                {
                    if (tokens.Length < 2)
                        continue;
                    if (node.Para.Count <= 0)
                        continue;
                    // NBYTE, like VAL below, updates the slot chosen by the last OBJ line, so it
                    // has to follow that OBJ line.
                    node.Para[idxPara].Nbytes = Convert.ToInt16(tokens[1]);
                }

                if (tokens[0] == "VAL")
                {
                    if (tokens.Length < 2)
                        continue;
                    if (node.Para.Count <= 0)
                        continue;
                    if (string.IsNullOrEmpty(tokens[1]))
                    {
                        node.Para[idxPara].Val = "0";
                    }
                    else
                    {
                        // Values containing "h" get a "0x" prefix in its place, e.g. "64h"
                        // becomes "0x64".
                        if (tokens[1].IndexOf("h") >= 0)
                            node.Para[idxPara].Val = "0x" + tokens[1].Replace("h", "");
                        else
                            node.Para[idxPara].Val = tokens[1];
                    }
                }

                if (tokens[0] == "PDO")
                {
                    // Only a three-token PDO line opens a new PDO and appends it to node.Pdos;
                    // e.g. PDO,TX,1 sets TYPO to "TX" and INDPDO to 1 on the new entry.
                    if (tokens.Length == 3)
                    {
                        lastPdo = new ELSAVIACopSpdo();
                        node.Pdos.Add(lastPdo);
                    }
                    lastPdo.TYPO = tokens[1];
                    lastPdo.INDPDO = Convert.ToInt16(tokens[2]);
                    continue;
                }

                if (tokens[0] == "COB-ID")
                {
                    if (tokens.Length < 2)
                        continue;
                    if (lastPdo == null)
                        continue;
                    // Drops the first character and parses the rest as hexadecimal, so a token
                    // whose remaining text is 181 gives COB_ID 0x181 = 385.
                    string str0x = tokens[1].Remove(0, 1);
                    lastPdo.COB_ID = Convert.ToInt16(str0x, 16);
                    continue;
                }

                if (tokens[0] == "MODO")
                {
                    if (tokens.Length < 2)
                        continue;
                    if (lastPdo == null)
                        continue;
                    lastPdo.MODO = tokens[1];
                    continue;
                }

                if (tokens[0] == "BYTE")
                {
                    if (tokens.Length < 2)
                        continue;
                    if (lastPdo == null)
                        continue;
                    lastPdo.BYTE = Convert.ToInt16(tokens[1]);
                    continue;
                }

                if (tokens[0] == "PCFG")
                {
                    if (tokens.Length < 2)
                        continue;
                    if (lastPdo == null)
                        continue;
                    // Same one-character prefix removal as COB-ID, but here the rest is parsed as
                    // decimal.
                    string str0x = tokens[1].Remove(0, 1);
                    lastPdo.PCFG = Convert.ToInt16(str0x);
                    continue;
                }

                if (tokens[0] == "COMM")
                {
                    if (tokens.Length < 2)
                        continue;
                    if (lastPdo == null)
                        continue;
                    // A COMM value that cannot be parsed as a 16-bit integer falls back to 1
                    // instead of aborting the whole node.
                    try
                    {
                        lastPdo.COMM = Convert.ToInt16(tokens[1]);
                    }
                    catch
                    {
                        lastPdo.COMM = 1;
                    }
                    continue;
                }

                if (tokens[0] == "INH_TIME")
                {
                    if (tokens.Length < 2)
                        continue;
                    if (lastPdo == null)
                        continue;
                    lastPdo.INH = Convert.ToInt32(tokens[1]);
                    continue;
                }

                if (tokens[0] == "EVENT_TIME")
                {
                    if (tokens.Length < 2)
                        continue;
                    if (lastPdo == null)
                        continue;
                    lastPdo.EVENT = Convert.ToInt32(tokens[1]);
                    continue;
                }

                if (tokens[0] == "NMAP")
                {
                    if (tokens.Length < 2)
                        continue;
                    if (lastPdo == null)
                        continue;
                    Int16 map = Convert.ToInt16(tokens[1]);
                    // A zero mapping count leaves Mappa unchanged; otherwise that many empty
                    // entries are appended for the VCB lines to fill.
                    if (map == 0)
                        continue;
                    lastPdo.NMAP = map;
                    for (int i = 0; i < map; i++)
                    {
                        lastPdo.Mappa.Add(new ELSAVIACopMap());
                    }
                    continue;
                }

                if (tokens[0] == "VCB")
                {
                    if (tokens.Length < 2)
                        continue;
                    if (lastPdo == null)
                        continue;
                    // Each VCB line advances NMAPPA to the next mapping entry and appends a new
                    // entry when Mappa has none at that index, so a PDO can take more VCB lines
                    // than its NMAP count.
                    lastPdo.NMAPPA++;
                    if (lastPdo.Mappa.Count <= lastPdo.NMAPPA)
                    {
                        lastPdo.Mappa.Add(new ELSAVIACopMap());
                    }
                    lastPdo.Mappa[lastPdo.NMAPPA].Name = tokens[1];
                    continue;
                }

                if (tokens[0] == "OBJECT")
                {
                    if (tokens.Length < 3)
                        continue;
                    if (lastPdo == null)
                        continue;
                    string str_obj = tokens[1].EndsWith("h") ? "0x" + tokens[1].Substring(0, tokens[1].Length - 1) : tokens[1].Replace("h", "0x");
                    // OBJECT and LEN write to the entry selected by the last VCB line, using the
                    // same h-to-0x rewrite as OBJ.
                    lastPdo.Mappa[lastPdo.NMAPPA].Idx = str_obj;
                    str_obj = tokens[2].EndsWith("h") ? "0x" + tokens[2].Substring(0, tokens[2].Length - 1) : tokens[2].Replace("h", "0x");
                    lastPdo.Mappa[lastPdo.NMAPPA].SubIdx = str_obj;
                    continue;
                }

                if (tokens[0] == "LEN")
                {
                    if (tokens.Length < 2)
                        continue;
                    if (lastPdo == null)
                        continue;
                    lastPdo.Mappa[lastPdo.NMAPPA].Len = Convert.ToInt16(tokens[1]);
                    continue;
                }

            }

            return node;
        }
    }

    #region Collections
    /// <summary>
    /// Holds every node read from one file; Load replaces the whole contents.
    /// </summary>
    public class ELSAVIACopNodoCollection : List<ELSAVIACopNodo>
    {
        public void Load(LinesData lines)
        {
            if (lines == null)
                return;

            // Existing nodes are dropped first, so a reload never appends to an earlier load.
            Clear();

            List<LinesData> liste = new List<LinesData>();
            LinesData sub = null;

            for (int i = 0; i < lines.Count; i++)
            {
                // Blank lines, lines with fewer than two comma tokens and lines before the first
                // NODO line are discarded; the lines that remain are stored trimmed.
                if (!string.IsNullOrEmpty(lines[i]))
                {
                    string line = lines[i].Trim();
                    string[] tokens = line.Split(',');
                    if (tokens.Length >= 2)
                    {
                        // Each NODO line starts a new group that runs up to the next NODO line,
                        // e.g. NODO,2 then PDO lines then NODO,3 yields two groups.
                        if (tokens[0] == "NODO")
                        {
                            sub = new LinesData();
                            liste.Add(sub);
                        }
                        if (sub != null)
                        {
                            sub.Add(line);
                        }
                    }
                }
            }

            foreach (LinesData sub_lines in liste)
            {
                ELSAVIACopNodo node = ELSAVIACopNodo.CreateFromDefs(sub_lines);
                if (node != null)
                    Add(node);
            }
        }
    }
    #endregion
    #region Tools
    public class LinesData : List<string>
    {
        public void Load(string filename)
        {
            this.Clear();

            // A missing file leaves the list empty, which ELSAVIACopFileManager.Load reports as
            // false.
            if (!File.Exists(filename))
                return;

            StreamReader sr = null;
            try
            {
                sr = new StreamReader(filename);
                string data = sr.ReadToEnd();
                sr.Close();
                // Splitting on both CR and LF turns each CRLF into an extra empty entry; these
                // blanks are kept here and skipped later by ELSAVIACopNodoCollection.Load.
                string[] tokens = data.Split(new char[] { '\n', '\r' });
                this.AddRange(tokens);
                return;
            }
            catch
            {
                // A read error also leaves the list empty rather than partly filled.
                this.Clear();
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
        
        }
    }
    #endregion
    #region File manager
    /// <summary>
    /// Entry point for reading a node description file into Nodes.
    /// </summary>
    public class ELSAVIACopFileManager
    {
        ELSAVIACopNodoCollection _nodes = new ELSAVIACopNodoCollection();

        public ELSAVIACopNodoCollection Nodes
        {
            get
            {
                return _nodes;
            }
        }

        public void Clear()
        {
            Nodes.Clear();
        }

        public bool Load(string filename)
        {

            LinesData lines = new LinesData();
            lines.Load(filename);
            // False only when the file is missing or unreadable; an existing empty file still
            // yields one empty line, so it returns true with no nodes loaded.
            if (lines.Count <= 0)
                return false;

            this.Nodes.Load(lines);

            return true;
        }
    }
    #endregion
}
