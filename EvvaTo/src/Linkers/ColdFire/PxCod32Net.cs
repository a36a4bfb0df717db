/*
 * Assembles every module named in list.cmd and links the results. Scanner first reads mem.cfg for
 * the region start addresses. It then walks list.cmd, has compila_modulo assemble each module's
 * .OBJ source into the static codice buffer at offset 0, and moves the load address start on by
 * the module's size. compila_modulo passes each source line to Cp.tab_compila and resolves the
 * references read back from JP.$$$ with Cp.cerca_label. It writes the module's .$$$ listing, .BRK,
 * .ext, .COD hex dump and .srec files. A JMP it cannot resolve goes to the .ext file, and a second
 * pass over list.cmd patches its bytes directly into the text of that module's .COD file. Almost
 * all state is public static (codice, pc, start, the writers and the scratch strings dati, cmd and
 * label), so Scanner must set start before each module is compiled, and overlapping runs would
 * share one buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EvvaTo.Utility;

namespace EvvaTo.Linkers.ColdFire
{
    /// <summary>
    /// Assembles each module listed in list.cmd into the shared static code buffer, then writes its
    /// listing, .COD and S-record files.
    /// </summary>
    public class PxCod32Net
    {
        /// <summary>
        /// Each reader is reassigned per file. fc reads mem.cfg and then list.cmd twice. f reads a
        /// module's .OBJ source, or an existing .COD for COD entries. notfound reads a module's
        /// .ext and jpR reads JP.$$$ back.
        /// </summary>
        private StreamReader fc;
        private StreamReader f;
        private StreamReader notfound;
        private StreamReader jpR;
        //
        public static StreamWriter lb;
        /// <summary>
        /// compila_modulo opens these writers again for each module. jp is read back after the
        /// source loop as lines of offset, kind and label. global is opened in append mode, so
        /// global.$$$ grows across modules. notfoundW receives the unresolved JMPs that make up the
        /// .ext file.
        /// </summary>
        public static StreamWriter jp;
        public static StreamWriter global;
        public static StreamWriter notfoundW;
        /// <summary>
        /// fstr is opened only by a STRING line and closed by ENDS. A quoted string line writes its
        /// offset through it, so it must be open when such a line arrives.
        /// </summary>
        public static StreamWriter fstr;
        public static StreamWriter fbp;
        /// <summary>
        /// t is whichever output file is current: the .$$$ listing while the module is read, then
        /// the .COD and then the .srec file. PxLinkerMessages.Stream is pointed at it for each file
        /// and set back to null after each close.
        /// </summary>
        public static StreamWriter t;
        /// <summary>
        /// These are shared scratch strings. dati holds the line being read, cmd its keyword and
        /// label a label name. Scanner and compila_modulo both overwrite them, so their values do
        /// not survive a call to compila_modulo.
        /// </summary>
        public static string dati;
        public static string label;
        public static string cmd;
        //
        public static string versione = "PXCODNET32 v. 1.0.0.00";

        /// <summary>
        /// Scanner hands this to PxLinkerMessages and also uses it to report the message of any
        /// exception it catches. When it is null, such a failure shows only as the -1 result.
        /// </summary>
        public IPxLinkVerbose Verbose { get; set; }

        //
        private SByte flag_orc, flag_push_push, stringhe;
        /// <summary>
        /// These are per-module flags. compila_modulo clears flag_push, flag_cv and expr_float
        /// before each module, and PROPF and PROPL set and clear expr_float. Scanner sets fglobal
        /// for each list.cmd line before compiling it.
        /// </summary>
        public static SByte flag_push, flag_cv, fglobal, expr_float;
        /// <summary>
        /// Holds one module at a time. It has 100 bytes of slack over LEN_CODE because an
        /// instruction can start just before the limit and still write a few more bytes.
        /// </summary>
        public static SByte[] codice = new SByte[(1048576 + 100)];
        //
        public static Int16 cerr, labela, labelb, errore, k;
        /// <summary>
        /// pc is both the next write index into codice and the module's size in bytes. It restarts
        /// at 0 for every module, so each module is assembled at offset 0 and placed by start. task
        /// and init must both be non-zero once a module has been read.
        /// </summary>
        public static int j, pc, task, init, ad_var, ad_vsd, ad_vcb;
        private const int LEN_CODE = 1048576;
        /// <summary>
        /// start is the load address of the module being compiled. The START_ values come from
        /// mem.cfg, and a DLF entry moves START_CODE.
        /// </summary>
        public static int start, START_CODE, START_VSTATIC, START_VSYS;
        private int cstr;
        //
        public static SByte ngm13, ng29;

        /// <summary>
        /// Scanner sets this, and compila_modulo takes its ApplicationPath as the folder for the
        /// shared .$$$ files.
        /// </summary>
        public PxBuildFileManager MyParam;

        private int phi, phic;
        /// <summary>
        /// This is the running S-record checksum. The count, address bytes and data bytes are added
        /// to it, and only its inverted low byte is written.
        /// </summary>
        private UInt16 chk;

        /// <summary>
        /// These are region starts from mem.cfg. START_DATA and START_VCB seed ad_var and ad_vcb.
        /// START_DLF is used only by a DLF entry, and mem.cfg need not contain it.
        /// </summary>
        private int START_VCB, START_DATA, START_DLF;


        /* 
         * restituisce:
         *  0  sono stati generati i file per la compilazione
         * -1  mancano dei file necessari per la compilazione
         */
        public Int16 Scanner(PxBuildFileManager Par)
        {
            // Returns -1 when mem.cfg lacks a required region or any exception is caught,
            // including one from a missing file. Otherwise it returns the sum of the error counts
            // of the modules compiled from list.cmd, so two modules with 1 and 2 errors give 3,
            // and any value above 0 means errors were reported.
            Int16 retCode = 0;
            // PxLinkerMessages is reached through static members, so its verbose target is set
            // again for every run before any message can be raised.
            PxLinkerMessages.Verbose = Verbose;
            PxLinkerMessages.Reset();
            try
            {
                MyParam = Par;
                string s;
                string filename;
                string fileix;
                Int32 ii;
                Int32 joff, nr, aid, var;
                //
                string appPath = BuilderUtils.NormalizzaPath(MyParam.ApplicationPath);
                Cp.AppPath = appPath;

                string spath = BuilderUtils.NormalizzaPath(MyParam.SystemPath);
                //
                ngm13 = 0;
                ng29 = 0;
                // carica le info per la memoria
                s = appPath + "mem.cfg";
                // A missing mem.cfg makes this constructor throw, and the catch at the end of
                // Scanner turns that into -1.
                fc = new StreamReader(s);
                Char[] sep = { ' ', '\t' };
                if (fc != null)
                {
                    // Each required keyword sets one bit: CODE 0x01, DATA 0x02, VCB 0x04, SYSTEM
                    // 0x08, STATIC 0x10. A keyword seen twice keeps its bit and takes its last
                    // value. DLF and unknown keywords set no bit.
                    retCode = 0x00;
                    while (true)
                    {
                        dati = fc.ReadLine();
                        if (dati == null)
                            break;
                        string[] towords = BuilderExtension.Split(dati, sep, true);
                        s = towords[0];
                        // Every mem.cfg line needs at least two words, or the index throws and the
                        // catch below reports it.
                        var = Val(towords[1]);
                        // Keywords are compared case-sensitively, so a line starting with "code"
                        // is ignored.
                        if (s == "CODE")
                        {
                            retCode |= 0x01;
                            START_CODE = var;
                            // A CODE start below 1 MiB (LEN_CODE) sets ngm13. A start above
                            // 0x40000000 sets ng29.
                            if (var < LEN_CODE)
                                ngm13 = 1;
                            if (var > 0x40000000)
                                ng29 = 1;
                        }
                        if (s == "DLF")
                        {
                            START_DLF = var;
                        }
                        if (s == "DATA")
                        {
                            retCode |= 0x02;
                            START_DATA = var;
                        }
                        if (s == "VCB")
                        {
                            retCode |= 0x04;
                            START_VCB = var;
                        }

                        if (s == "SYSTEM")
                        {
                            retCode |= 0x08;
                            START_VSYS = var;
                        }
                        if (s == "STATIC")
                        {
                            retCode |= 0x10;
                            START_VSTATIC = var;
                        }
                    }
                    fc.Close();
                    // All five bits give 0x1F. A file without STATIC, for example, gives 0x0F, and
                    // the link stops with -1 before list.cmd is opened.
                    if (retCode != 0x1F)
                        return -1;
                }
                else
                    return -1;
                // analizza lista per generare il file di riferimento

                s = appPath + "list.cmd";

                // From here retCode holds the running total of module error counts.
                retCode = 0;

                // phi and phic only count up here.
                phi = 512;
                phic = (16 * 64);
                fc = new StreamReader(s);
                // Creating the file empty clears global labels left from an earlier run; each
                // module then appends to it.
                lb = new StreamWriter(appPath + "global.$$$");
                lb.Flush();
                lb.Close();
                if (fc != null)
                {
                    // The first line of list.cmd is a header and is skipped.
                    dati = fc.ReadLine();
                    //
                    start = START_CODE;
                    // ad_var can move forward through the Dati lines of COD entries further down
                    // this loop.
                    ad_var = START_DATA; ;
                    ad_vcb = START_VCB;
                    ad_vsd = 0;
                    //
                    while (true)
                    {
                        // fglobal is cleared for every entry, so only ABS and DLF modules compile
                        // with it set.
                        fglobal = 0;
                        dati = fc.ReadLine();
                        if (dati == null)
                            break;
                        // Lines are split on single spaces, so "name CMD" needs exactly one space.
                        // With a double space the command word is empty and matches no branch, so
                        // the module is skipped. A one-word line throws and ends the scan with -1.
                        string[] towords = dati.Split(' ');
                        //
                        filename = towords[0];
                        cmd = towords[1];
                        // Both paths come from the first word: fileix keeps the module's .COD path
                        // and filename becomes the .OBJ source path.
                        fileix = filename + ".COD";
                        s = appPath + fileix;
                        fileix = s;
                        //
                        filename += ".OBJ";
                        s = appPath + filename;
                        filename = s;
                        //
                        if (cmd == "ABS")
                        {
                            // fglobal=1 marks the module's labels as global.
                            fglobal = 1;
                            compila_modulo(filename);
                            retCode += cerr;
                            // ABS and ABL modules are placed back to back, since pc already
                            // includes the padding byte for odd sizes. A 0x120-byte module at
                            // 0x10000 makes the next one start at 0x10120.
                            start += pc;
                        }
                        if (cmd == "ABL")
                        {
                            compila_modulo(filename);
                            retCode += cerr;
                            start += pc;
                        }
                        // An OVL module is compiled at the current start but does not advance it,
                        // so the next module is placed at the same addresses.
                        if (cmd == "OVL")
                        {
                            compila_modulo(filename);
                            retCode += cerr;
                        }
                        if (cmd == "DLF")
                        {
                            fglobal = 1;
                            // A DLF module is placed at the DLF address and also moves START_CODE
                            // there.
                            start = START_DLF;
                            START_CODE = START_DLF;
                            compila_modulo(filename);
                            // start is not advanced after a DLF module, so a following ABS or ABL
                            // module starts at the DLF address too.
                            retCode += cerr;
                        }
                        //
                        if (cmd == "COD")
                        {
                            // A COD entry is not compiled. Its existing .COD file is read only to
                            // move the data address past its data and to take a VSD address.
                            f = new StreamReader(fileix);
                            while (true)
                            {
                                dati = f.ReadLine();
                                if (dati == null)
                                    break;
                                // Words here are split on spaces and tabs with empty entries
                                // removed, unlike the single-space split used for list.cmd.
                                string[] codwords = dati.Split(sep, StringSplitOptions.RemoveEmptyEntries);
                                if (codwords.Length < 4)
                                    continue;
                                // cmd is taken from the first word of the .COD line, so the
                                // "Dati" and "VSD" tests below compare the .COD line keyword.
                                cmd = codwords[0];
                                // Numbers on .COD lines are read as hex, matching the X08 format
                                // that compila_modulo writes.
                                joff = HexVal(codwords[1]);
                                nr = HexVal(codwords[2]);
                                aid = HexVal(codwords[3]);
                                // A Dati line as compila_modulo writes it has "????????" for the
                                // end address, which gives 0 and leaves the data address as it is.
                                if (cmd == "Dati" && nr != 0)
                                {
                                    // The next data address is the end address plus one, rounded
                                    // up to a multiple of 4: 0x1001 becomes 0x1004.
                                    ad_var = nr += 1;
                                    while ((ad_var & 0x03) != 0)
                                        ad_var += 1;
                                }
                                ;
                                // A VSD line sets ad_vsd from its second word.
                                if (cmd == "VSD")
                                    ad_vsd = joff;
                            } /* per ogni modulo */
                            f.Close();
                        } // ok COD
                    }
                    fc.Close();
                }
                else
                {
                    return -1;      // errore lista index
                }
                //
                fc = new StreamReader(appPath + "list.cmd");
                // The second pass starts only after every module has been compiled, so
                // Cp.cerca_label runs with every module's output files already written. Its first
                // line, the header, is skipped again.
                dati = fc.ReadLine();
                while (true)
                {
                    dati = fc.ReadLine();
                    if (dati == null)
                        break;
                    string[] towords = dati.Split(' ');
                    //
                    filename = towords[0];
                    cmd = towords[1];
                    fileix = filename + ".COD";
                    s = appPath + fileix;
                    fileix = s;
                    //
                    filename += ".ext";
                    // filename now names the module's .ext file of unresolved references. Every
                    // entry, COD ones included, needs one, and a missing file throws, so Scanner
                    // returns -1.
                    s = appPath + filename;
                    //
                    filename = s;
                    //
                    notfound = new StreamReader(filename);
                    if (notfound != null)
                    {
                        while (true)
                        {
                            s = notfound.ReadLine();
                            if (s == null)
                                break;
                            towords = s.Split(' ');
                            // Only four-word lines are patch entries: kind, label, decimal offset
                            // and marker. The blank line produced by each entry's leading CRLF
                            // splits into one word and is skipped.
                            if (towords.Length == 4)
                            {
                                cmd = towords[0];
                                label = towords[1];
                                ii = Val(towords[2]);
                                //
                                FileStream f = new FileStream(fileix, FileMode.Open, FileAccess.ReadWrite);
                                // cerca l'inizio TASK
                                while (true)
                                {
                                    // The .COD file is reopened for every entry and read with the
                                    // byte-by-byte ReadLine, so the stream position stays exact
                                    // for the in-place writes below.
                                    dati = ReadLine(f);
                                    if (dati == null)
                                        break;
                                    towords = dati.Split(' ');
                                    if (towords.Length >= 4)
                                    {
                                        s = towords[0];
                                        // The Modulo line is skipped before parsing, since its
                                        // quoted path could split into four or more words.
                                        if (String.Compare(s, "Modulo", true) == 0)
                                            continue;
                                        joff = Val(towords[1]);
                                        nr = Val(towords[2]);
                                        aid = Val(towords[3]);
                                        // The "Codice" header line gives this module's base
                                        // address, which is added to JMP targets.
                                        if (s == "Codice")
                                            start = HexVal(towords[1]);
                                        // The header ends with the Task line, so breaking here
                                        // leaves the stream at the first byte of the hex dump,
                                        // where offset counting starts.
                                        if (s == "Task")
                                            break;
                                    }
                                }
                                /* * * * * * * ora cerca label  * * * * */
                                var = Cp.cerca_label(label, appPath);
                                if (var == -1)
                                {// label not found
                                    s = filename;
                                    j = s.Length;
                                    string s2;
                                    // s2 is built from the .ext name but is never used.
                                    s2 = s.Remove(j - 3, 3) + "err";
                                    PxLinkerMessages.SetVerboseError(1, label);
                                    // The FileStream has to be closed before the StreamWriter
                                    // below opens the same .COD path, because it was opened
                                    // without write sharing.
                                    f.Flush();
                                    f.Close();
                                    // When a label is missing, the .COD file is rewritten as an
                                    // error-only header, and the remaining entries of this .ext
                                    // are skipped.
                                    StreamWriter t = new StreamWriter(fileix);
                                    // The header values are the static fields as they stand now:
                                    // start from this .COD's Codice line, and pc, ad_var, init and
                                    // task as the first pass left them.
                                    BuilderUtils.fprintf(t, "{0} {1}\r\n", "Modulo", appPath);
                                    BuilderUtils.fprintf(t, "{0} 1\r\n", "Errori");
                                    BuilderUtils.fprintf(t, "{0} {1:X08} {2:X08}  {3:X08} \r\n", "Codice", start, start + pc - 1, pc);
                                    BuilderUtils.fprintf(t, "{0}   {1:X08}  ???????? ????????\r\n", "Dati", ad_var);
                                    BuilderUtils.fprintf(t, "{0}   {1:X08} \r\n", "Init", init);
                                    BuilderUtils.fprintf(t, "{0}   {1:X08} \r\n", "Task", task);
                                    t.Flush();
                                    t.Close();
                                    // This break ends only the loop over this .ext file. The outer
                                    // loop goes on with the next list.cmd entry.
                                    break;
                                }
                                else
                                {
                                    // Example: offset 37 skips two full 16-byte lines and leaves
                                    // nr = 5. The seek then moves 15 characters into the third
                                    // line, onto its sixth byte.
                                    nr = ii;
                                    while (nr >= 16)
                                    {
                                        dati = ReadLine(f);
                                        nr -= 16;
                                    }
                                    // The seek is relative to the start of the current line. This
                                    // works only because ReadLine consumes the line's LF.
                                    f.Seek(nr * 3, SeekOrigin.Current);
                                    if (cmd == "JMP")
                                    {
                                        // start is the base read from this .COD's Codice line, so
                                        // a JMP target is that base plus the label's value.
                                        aid = start + var;
                                        // A JMP writes a 4-byte big-endian absolute address. When
                                        // the bytes cross a 16-byte line, a line break is placed
                                        // where the listing has one: at column 13 one byte goes on
                                        // the next line.
                                        if (nr < 13)
                                            BuilderUtils.fsprintf(f, "{0:X02} {1:X02} {2:X02} {3:X02}", ((aid >> 24) & (0xFF)), ((aid >> 16) & (0xFF)), ((aid >> 8) & (0xFF)), (aid & (0xFF)));
                                        if (nr == 13)
                                            BuilderUtils.fsprintf(f, "{0:X02} {1:X02} {2:X02} \r\n{3:X02}", ((aid >> 24) & (0xFF)), ((aid >> 16) & (0xFF)), ((aid >> 8) & (0xFF)), (aid & (0xFF)));
                                        // At column 14 the last two bytes go on the next line.
                                        if (nr == 14)
                                            BuilderUtils.fsprintf(f, "{0:X02} {1:X02} \r\n{2:X02} {3:X02}", ((aid >> 24) & (0xFF)), ((aid >> 16) & (0xFF)), ((aid >> 8) & (0xFF)), (aid & (0xFF)));
                                        if (nr == 15)
                                            BuilderUtils.fsprintf(f, "{0:X02} \r\n{1:X02} \r\n{2:X02} {3:X02}", ((aid >> 24) & (0xFF)), ((aid >> 16) & (0xFF)), ((aid >> 8) & (0xFF)), (aid & (0xFF)));
                                    }
                                    // PUSH_H writes the label value itself as two bytes, low byte
                                    // first, unlike the big-endian JMP, and only its low 16 bits
                                    // are kept. At column 15 the second byte goes on the next
                                    // line.
                                    if (cmd == "PUSH_H")
                                    {
                                        aid = var;
                                        if (nr < 15)
                                            BuilderUtils.fsprintf(f, "{0:X02} {1:X02}", (aid & (0xFF)), ((aid >> 8) & (0xFF)));
                                        else
                                        if (nr == 15)
                                            BuilderUtils.fsprintf(f, "{0:X02} \r\n{1:X02}", (aid & (0xFF)), ((aid >> 8) & (0xFF)));
                                    }
                                    //
                                    if (cmd == "PUSH_L")
                                    {
                                        // PUSH_L stores the offset from the reference itself:
                                        // label 0x120, reference at 0x100 gives 0x120 - 0x100 - 3
                                        // = 0x1D.
                                        aid = var - ii - 3;
                                        if (nr < 15)
                                            BuilderUtils.fsprintf(f, "{0:X02} {1:X02}", (aid & (0xFF)), ((aid >> 8) & (0xFF)));
                                        else
                                        if (nr == 15)
                                            BuilderUtils.fsprintf(f, "{0:X02} \r\n{1:X02}", (aid & (0xFF)), ((aid >> 8) & (0xFF)));
                                    }
                                    //
                                    f.Flush();
                                    // Closing after each entry writes the patch out before the
                                    // next entry reopens the same .COD file.
                                    f.Close();
                                }
                                ;
                            }
                        } // ok loop files di file
                        notfound.Close();
                        //
                    } // ok
                }
                fc.Close();

            }
            catch (Exception e)
            {
                // Any exception, such as a missing file or a malformed line, ends the scan with -1
                // and drops the error total counted so far.
                retCode = -1;
                if (Verbose != null)
                    Verbose.AddError(-1, e.Message);
            }
            return retCode;
        }
        //
        //
        protected string ReadLine(FileStream File)
        {
            // Reads up to LF, drops CR and takes each byte as one character. An empty line returns
            // null just like end of file, so a blank line also stops the header search. Afterwards
            // the stream sits just past the LF, which the seek in Scanner relies on.
            string s = "";
            while (true)
            {
                int i = File.ReadByte();
                if ((i == (-1)) || (i == 0x0A))
                    break;
                if (i != 0x0D)
                    s += ((Char)i).ToString();
            }
            if (s == "")
                return null;
            return s;
        }

        //
        //
        public static int Val(string Str)
        {
            // Parses decimal, or hex with a 0x prefix, and one-character strings are read as
            // decimal. If parsing fails and the string has exactly one dot, the integer part is
            // kept: "12.7" gives 12, while ".5" and "-.5" give 0. Other failures, including an
            // empty string, give 0, but a non-numeric part before a dot, as in "a.b", throws to
            // the caller.
            int i;
            if (Str.Length < 2)
            {
                try
                {
                    i = Convert.ToInt32(Str);
                }
                catch
                {
                    i = 0;
                }
                return i;
            }
            else
            {
                if (Str[0] == '0')
                {
                    // Convert.ToInt32 with base 16 accepts the 0x prefix, so "0x1F" gives 31.
                    if ((Str[1] == 'X') || (Str[1] == 'x'))
                    {
                        try
                        {
                            i = Convert.ToInt32(Str, 16);
                        }
                        catch
                        {
                            i = 0;
                        }
                        return i;
                    }
                }
                try
                {
                    i = Convert.ToInt32(Str);
                }
                catch
                {
                    string[] tow = Str.Split('.');
                    if (tow.Length != 2)
                        i = 0;
                    else
                    {
                        i = (tow[0].Length == 0 || tow[0] == "-") ? 0 : Convert.ToInt32(tow[0]);
                    }
                }
            }
            return i;
        }

        //
        //
        protected static int HexVal(string Str)
        {
            // Parses plain hex with no range check. Anything that fails to parse, such as
            // "????????", gives 0, and values such as FFFFFFFF come back negative.
            int i;
            try
            {
                i = Convert.ToInt32(Str, 16);
            }
            catch
            {
                i = 0;
            }
            return i;
        }

        /// <summary>
        /// Compiles one module from path into codice, starting at offset 0, and writes all its
        /// output files. Every output name replaces the last three characters of path. On return,
        /// cerr holds the module's error count, which Scanner adds to its total, and pc holds the
        /// padded size.
        /// </summary>
        private void compila_modulo(string path)
        {
            Int32 of, of1, aid;
            SByte sealbrk;
            string nspath = EvvaTo.Utility.BuilderUtils.NormalizzaPath(MyParam.ApplicationPath);
            // All per-module state is reset here, so flags, entry points and size from the
            // previous module do not carry over.
            expr_float = flag_cv = flag_push_push = flag_push = flag_orc = 0;
            task = init = pc = 0;
            labelb = labela = 0;
            f = new StreamReader(path);
            string s;
            s = path;
            j = s.Length;
            string s2;
            // Output files take the path without its last three characters plus a new extension,
            // so the input must end in a three-letter extension.
            s2 = s.Remove(j - 3, 3) + "$$$";
            // PxLinkerMessages.Stream points at the listing while the source is read and is set
            // back to null when the listing is closed.
            t = new StreamWriter(s2);
            PxLinkerMessages.Stream = t;
            //
            s = path;
            j = s.Length;
            s2 = s.Remove(j - 3, 3) + "BRK";
            fbp = new StreamWriter(s2);
            Cp.init_brk();
            // JP.$$$ and LB.$$$ are recreated for each module. global.$$$ is opened for appending,
            // so it builds up over the run after Scanner has emptied it.
            jp = new StreamWriter(nspath + "JP.$$$");
            global = new StreamWriter(nspath + "global.$$$", true);
            lb = new StreamWriter(nspath + "LB.$$$");
            s = path;
            j = s.Length;
            notfoundW = new StreamWriter(s.Remove(j - 3, 3) + "ext");
            //
            BuilderUtils.fprintf(t, versione);

            cerr = 0;
            if (f != null)
            {
                expr_float = 0;
                stringhe = 0;
                cstr = 0;
                while (true)
                {
                    // errore starts at 1 for every line, so the line counts as an error unless
                    // something before the check below sets it to 0.
                    errore = 1;
                    dati = f.ReadLine();
                    if (dati == null)
                        break;
                    if (dati.Length >= 1)
                    {
                        // A line starting with a quote is string data. It is emitted as its
                        // characters plus a 0 terminator, and its offset inside the string table
                        // goes to STRING.$$$. Outside a STRING...ENDS block this is error 5.
                        if (dati[0] == '"')
                        {
                            //dopo la virgoletta c'e' la stringa
                            label = "";
                            try
                            {
                                label = dati.Substring(1);
                            }
                            catch
                            {
                            }
                            BuilderUtils.fprintf(t, "\r\n    dcb {0}\t\t;", label);

                            // The offset written is cstr before this string's bytes, and each
                            // string is followed by a 0 terminator: strings "AB" then "C" record 0
                            // and 3.
                            BuilderUtils.fprintf(fstr, "{0}\r\n", cstr);

                            for (k = 0; k < label.Length; k++)
                            {
                                asm_8(label[k]);
                                cstr++;
                            }
                            asm_8(0);
                            cstr++;
                            errore = 0;
                            if (stringhe != 0)
                                continue;
                            errore = 5;
                        } /* finisce con  " */
                        // CR and LF inside the line become spaces, so the echo stays on one
                        // listing line.
                        for (j = 0; j < dati.Length; j++)
                            if ((dati[j] == '\n') || (dati[j] == '\r')) BuilderUtils.SetChar(ref dati, j, ' ');
                        //
                        BuilderUtils.fprintf(t, "\r\n; {0} ", dati);
                        //
                        cmd = "";
                        // cmd is the leading run of characters from '!' to '~'. A line starting
                        // with a space or tab gives an empty cmd.
                        for (j = 0; j < dati.Length; j++)
                        {
                            if ((dati[j] > ' ') && (dati[j] <= '~'))
                                cmd += dati[j].ToString();
                            else
                                break;
                        }
                        if (cmd == "STRING")
                        {
                            stringhe = 1;
                            // Each STRING line creates STRING.$$$ anew, so a new block overwrites
                            // the offsets of the previous one.
                            fstr = new StreamWriter(nspath + "STRING.$$$");
                            errore = 0;
                        }
                        if (cmd == "ENDS")
                        {
                            stringhe = 0;
                            fstr.Flush();
                            fstr.Close();
                            errore = 0;
                            // ENDS pads pc to an even value, so code that follows string bytes
                            // starts on a 16-bit boundary.
                            if ((pc & 1) != 0)
                            {
                                pc++;
                            }
                        }
                        if (cmd == "PROPF")
                        {
                            expr_float = 1;
                            errore = 0;
                        }
                        if (cmd == "PROPL")
                        {
                            expr_float = 0;
                            errore = 0;
                        }
                        //
                        Cp.tab_compila();
                        //
                        if (pc >= LEN_CODE)
                        {
                            errore = 4;
                        }
                        // Each failing line adds one to cerr. Errors 1 to 6 raise message errore +
                        // 1, and 7 or any other value raises message 8.
                        if (errore != 0)
                        {
                            cerr += 1;
                            switch (errore)
                            {
                                case 1:
                                    PxLinkerMessages.SetVerboseError(2, dati);
                                    break;
                                case 2:
                                    PxLinkerMessages.SetVerboseError(3, dati);
                                    break;
                                case 3:
                                    PxLinkerMessages.SetVerboseError(4, dati);
                                    break;
                                case 4:
                                    PxLinkerMessages.SetVerboseError(5, dati);
                                    break;
                                case 5:
                                    PxLinkerMessages.SetVerboseError(6, dati);
                                    break;
                                case 6:
                                    PxLinkerMessages.SetVerboseError(7, dati);
                                    break;
                                case 7:
                                    PxLinkerMessages.SetVerboseError(8, dati);
                                    break;
                                default:
                                    PxLinkerMessages.SetVerboseError(8, dati);
                                    break;
                            }
                        }
                        // Only the size overflow stops the module early. Other errors move on to
                        // the next line.
                        if (errore == 4)
                            break;
                    }
                } /* finisce insieme tutte le istruzioni generate */
            }
            // Every module must define both an init and a task entry; missing either counts as one
            // error.
            if ((task == 0) || (init == 0))
            {
                cerr += 1;
                PxLinkerMessages.SetVerboseError(9);
            }
            BuilderUtils.fprintf(t, "\r\n");
            f.Close();
            jp.Flush();
            jp.Close();
            lb.Flush();
            lb.Close();
            global.Flush();
            global.Close();
            // JP.$$$ is read back only after it has been flushed and closed above. Each line holds
            // a decimal offset into codice, a kind and a label, separated by single spaces.
            jpR = new StreamReader(nspath + "JP.$$$");
            sealbrk = 0;
            while (true)
            {
                dati = jpR.ReadLine();
                if (dati == null)
                    break;
                //
                string[] tows = dati.Split(' ');
                of = Int32.Parse(tows[0]);
                cmd = tows[1];
                label = tows[2];
                if (cmd == "JMP")
                {
                    of1 = Cp.cerca_label(label, nspath);
                    if (of1 == -1)
                    {
                        if (sealbrk == 0)
                        {
                            // An unresolved JMP becomes a "JMP label offset ****" entry in the
                            // .ext file for Scanner's second pass, and it is not counted as an
                            // error here.
                            BuilderUtils.fprintf(notfoundW, "\r\nJMP {0} {1} ****\t\t;", label, of);
                        }
                        else
                        {
                            PxLinkerMessages.SetVerboseError(1, label);
                            cerr++;
                        }
                    }
                    // When of1 is -1 the placeholder becomes start - 1 until the .ext pass patches
                    // it.
                    aid = start + of1;
                    // The four bytes go to codice[of] through codice[of + 3], big-endian: target
                    // 0x00012340 gives 00 01 23 40.
                    codice[of] = (SByte)(aid >> 24);
                    codice[of + 1] = (SByte)(aid >> 16);
                    codice[of + 2] = (SByte)(aid >> 8);
                    codice[of + 3] = (SByte)(aid);
                }
                if (cmd == "BR")
                {
                    of1 = Cp.cerca_label(label, nspath);
                    if (of1 == -1)
                    {
                        PxLinkerMessages.SetVerboseError(1, label);
                        cerr++;
                    }
                    // A 16-bit branch stores target minus site, big-endian, and must fit from
                    // -32768 to 32767. An 8-bit branch must fit from -128 to 127 and is stored in
                    // the byte before the site.
                    aid = of1 - of;
                    if ((aid > 32767) || (aid < -32768))
                    {
                        PxLinkerMessages.SetVerboseError(11, label);
                        cerr++;
                    }
                    // Example: label 0x40 at site 0x10 gives 0x30, written as 00 30. A distance
                    // out of range is still written, cut to its low 16 bits.
                    codice[of] = (sbyte)(aid >> 8);
                    codice[of + 1] = (sbyte)(aid);
                }
                if (cmd == "BR8")
                {
                    of1 = Cp.cerca_label(label, nspath);
                    if (of1 == -1)
                    {
                        PxLinkerMessages.SetVerboseError(1, label);
                        cerr++;
                    }
                    aid = of1 - of;
                    if ((aid > 127) || (aid < -128))
                    {
                        PxLinkerMessages.SetVerboseError(11, label);
                        cerr++;
                    }
                    of1 = (Int16)codice[of - 2];
                    // Example: label 0x20 at site 0x12 gives 0x0E, which is stored at 0x11.
                    codice[of - 1] = (SByte)(aid);

                }
                
            }
            jpR.Close();
            t.Flush();
            t.Close();
            PxLinkerMessages.Stream = null;
            if (fbp != null)
                Cp.close_brk();
            notfoundW.Flush();
            notfoundW.Close();

            //
            j = path.Length;
            // The .COD file uses the source path with a COD extension.
            path = path.Remove(j - 3, 3);
            path += "COD";
            t = new StreamWriter(path);
            PxLinkerMessages.Stream = t;
            //
            BuilderUtils.fprintf(t, "{0} \"{1}\"\r\n", "Modulo", path);
            BuilderUtils.fprintf(t, "{0} {1}\r\n", "Errori", cerr);
            // These values are taken before padding: pc 0x11 at start 0x1000 gives "Codice
            // 00001000 00001010 00000011", while the dump below has 0x12 bytes.
            BuilderUtils.fprintf(t, "{0} {1:X08} {2:X08} {3:X08}\r\n", "Codice", start, start + pc - 1, pc);
            BuilderUtils.fprintf(t, "{0}   {1:X08} ???????? ????????\r\n", "Dati", ad_var);
            BuilderUtils.fprintf(t, "{0}   {1:X08}\r\n", "Init", init);
            BuilderUtils.fprintf(t, "{0}   {1:X08}\r\n", "Task", task);
            // Odd-sized code is padded by one byte. That byte is whatever codice already holds at
            // that position.
            if ((pc & 1) != 0)
            {
                pc++; // aka nop
            }
            of = 0;
            while (of < pc)
            {
                // Each byte is written as two hex digits and a space, giving 48 characters per
                // 16-byte line before the CRLF. This is the width the .ext patch offsets count on.
                BuilderUtils.fprintf(t, "{0:X02} ", (codice[of] & (0xFF)));
                phic++;
                // A line break after every 16 bytes gives the fixed layout that the .ext patch
                // pass relies on.
                if ((of + 1 & 0x0F) == 0)
                    BuilderUtils.fprintf(t, "\r\n");
                of++;
            }
            t.Flush();
            t.Close();
            PxLinkerMessages.Stream = null;
            phi += 21;
            // genera file srecord
            j = path.Length;
            // The .srec name replaces the COD extension of the path just written.
            path = path.Remove(j - 3, 3);
            path += "srec";
            t = new StreamWriter(path);
            PxLinkerMessages.Stream = t;
            of = 0;
            while (of < pc)
            {
                // Each S2 record carries up to 16 data bytes. Its count is data + 3 address bytes
                // + 1 checksum byte, so 16 bytes give 20 (0x14). The checksum is the inverted low
                // byte of the sum of count, address and data.
                if ((of & 0x0F) == 0)
                {
                    // A record's checksum is written when the next record starts, and the last one
                    // after the loop.
                    if (of != 0)
                    {
                        BuilderUtils.fprintf(t, "{0:X02}\r\n", ~chk & (0xFF));
                    }
                    if ((pc - of) >= 16) {
                        chk = 20;
                    }
                    else {
                        // A short last record counts its data bytes plus 4, so five bytes left
                        // give 9.
                        chk = (UInt16)((pc - of) + 4);
                    }
                    // Example: bytes 4E 71 at address 0x000100 give S2 06 000100 4E71 with
                    // checksum ~(06+00+01+00+4E+71) = ~C6 = 39.
                    BuilderUtils.fprintf(t, "S2{0:X02}{1:X06}", chk, (start + of));
                    chk += (UInt16)((((start + of) >> 16) & 0xFF) + (((start + of) >> 8) & 0xFF) + ((start + of) & 0xFF));
                }
                // The cast to byte takes the two's-complement value of the stored sbyte, so a
                // stored 0xFF adds 255.
                chk += (byte)codice[of];
                BuilderUtils.fprintf(t, "{0:X02}", (codice[of] & 0xFF));
                of++;
            }
            BuilderUtils.fprintf(t, "{0:X02}\r\n", ~chk & (0xFF));
            // A fixed S8 termination record.
            BuilderUtils.fprintf(t, "S804020008F1\r\n");
            t.Flush();
            t.Close();
            PxLinkerMessages.Stream = null;
        }

        /// <summary>
        /// Appends a 16-bit word at pc, high byte first (c / 256 for a non-negative c), then low
        /// byte. It advances pc by 2 and writes four hex digits to the listing. Like the other asm_
        /// helpers it does no bounds check, and compila_modulo checks pc only after each line.
        /// </summary>
        public static void asm_code(Int32 c)
        {
            // asm_code and asm_16 both write big-endian 16-bit words.
            codice[pc++] = (SByte)((c / 256));
            codice[pc++] = (SByte)(c);
            BuilderUtils.fprintf(t, "{0:X04} ", (c & 0xFFFF));
        }

        /// <summary>
        /// Appends the low 8 bits of c and advances pc by 1. asm_24 and asm_32 are built from it.
        /// </summary>
        public static void asm_8(Int32 c)
        {
            codice[pc++] = (SByte)c;
            BuilderUtils.fprintf(t, "{0:X02} ", (c & (0xFF)));
        }

        /// <summary>
        /// Writes the same big-endian word as asm_code, but takes the high byte by shifting and
        /// lists it as two separate bytes: 0x1234 gives 12 34.
        /// </summary>
        public static void asm_16(Int32 i)
        {
            UInt16 f;
            //
            f = (ushort)(i >> 8);
            codice[pc++] = (SByte)(f);
            codice[pc++] = (SByte)(i);
            BuilderUtils.fprintf(t, "{0:X02} {1:X02} ", (f & (0xFF)), (i & (0xFF)));
        }

        /// <summary>
        /// Writes the low 24 bits big-endian through three asm_8 calls and advances pc by 3:
        /// 0x012345 gives 01 23 45.
        /// </summary>
        public static void asm_24(Int32 of)
        {
            asm_8(of >> 16);
            asm_8(of >> 8);
            asm_8(of);
        }

        /// <summary>
        /// Writes all 32 bits big-endian through four asm_8 calls and advances pc by 4: 0x12345678
        /// gives 12 34 56 78.
        /// </summary>
        public static void asm_32(Int32 of)
        {
            asm_8(of >> 24);
            asm_8(of >> 16);
            asm_8(of >> 8);
            asm_8(of);
        }
    } 
}
