/*
 * Links the modules named in list.cmd for an ARM Thumb target, writing a listing, a .COD text
 * image and an S-record file for each. Scanner first reads the memory start addresses from mem.cfg
 * and then calls compila_modulo for each compiled module. compila_modulo assembles the module into
 * the inherited codice buffer from offset 0, then fixes its branches and the calls it can already
 * resolve. A second pass over list.cmd runs PatchExternalCalls, which rewrites calls to labels
 * defined by later modules straight into their .COD text. The steps share inherited state, such as
 * start, pc, cmd, label, dati and the t stream, so they must run in this order.
 */
using System;
using System.IO;
using EvvaTo.Utility;
using EvvaTo.Linkers.ColdFire;

namespace EvvaTo.Linkers.Arm
{
    /// <summary>
    /// ARM counterpart of PxCod32Net: assembles each module listed in list.cmd into the shared
    /// static code buffer with the Arm code generator (Thumb-2, little-endian halfwords), resolves
    /// its branches and calls, then writes its listing, .COD and S-record files. The linker's
    /// state (code buffer, counters, streams) is PxCod32Net's; the Arm code reaches it through
    /// this class's name.
    /// </summary>
    public class PxArmCod32Net : PxCod32Net
    {
        /// <summary>
        /// Reader reused in turn for mem.cfg and for both passes over list.cmd.
        /// </summary>
        private StreamReader fc;
        /// <summary>
        /// Reader for a module's .OBJ in compila_modulo and for a .COD file in Scanner; the two
        /// uses never overlap.
        /// </summary>
        private StreamReader f;
        //
        public new static string versione = "PXARMCODNET32 v. 1.0.0.00";

        //
        private SByte stringhe;
        /// <summary>
        /// Upper bound for pc; when it is reached, errore 4 is reported and the module stops
        /// compiling.
        /// </summary>
        private const int LEN_CODE = 1048576;
        /// <summary>
        /// Running byte count of string data; the value before each string is written to STRING.$$$
        /// as that string's offset.
        /// </summary>
        private int cstr;

        /// <summary>
        /// Start addresses read from mem.cfg; DLF is optional and is not part of the required-key
        /// check.
        /// </summary>
        private int START_VCB, START_DATA, START_DLF;

        /* 
         * restituisce:
         *  0  sono stati generati i file per la compilazione
         * -1  mancano dei file necessari per la compilazione
         */
        public new Int16 Scanner(PxBuildFileManager Par)
        {
            // Used first as a bitmask of the mem.cfg keys found (CODE 0x01, DATA 0x02, VCB 0x04,
            // SYSTEM 0x08, STATIC 0x10), so all five give 0x1F.
            Int16 retCode = 0;
            PxLinkerMessages.Verbose = Verbose;
            PxLinkerMessages.Reset();
            try
            {
                MyParam = Par;
                string appPath = BuilderUtils.NormalizzaPath(MyParam.ApplicationPath);
                Cp.AppPath = appPath;
                // carica le info per la memoria
                fc = new StreamReader(appPath + "mem.cfg");
                Char[] sep = { ' ', '\t' };
                while ((dati = fc.ReadLine()) != null)
                {
                    string[] towords = BuilderExtension.Split(dati, sep, true);
                    // Lines with fewer than two words, such as blank lines, are ignored; unknown
                    // keys fall through the switch.
                    if (towords.Length < 2)
                        continue;
                    int var = PxCod32Net.Val(towords[1]);
                    switch (towords[0])
                    {
                        case "CODE": retCode |= 0x01; START_CODE = var; break;
                        case "DLF": START_DLF = var; break;
                        case "DATA": retCode |= 0x02; START_DATA = var; break;
                        case "VCB": retCode |= 0x04; START_VCB = var; break;
                        case "SYSTEM": retCode |= 0x08; START_VSYS = var; break;
                        case "STATIC": retCode |= 0x10; START_VSTATIC = var; break;
                    }
                }
                fc.Close();
                // A missing key ends the link with -1; for example, without STATIC the mask is
                // only 0x0F.
                if (retCode != 0x1F)
                    return -1;

                // From here on it sums each module's error count.
                retCode = 0;
                // Empties global.$$$, because compila_modulo opens it in append mode and labels
                // from an earlier link would otherwise remain.
                lb = new StreamWriter(appPath + "global.$$$");
                lb.Close();
                // start is the address of the module being linked; ABS and ABL advance it by the
                // module's size, while OVL and DLF do not. For example, START_CODE 0x8000 and an
                // ABS module of 0x120 bytes put the next module at 0x8120.
                start = START_CODE;
                ad_var = START_DATA;
                ad_vcb = START_VCB;
                ad_vsd = 0;
                // The first line of list.cmd is a header and is skipped.
                fc = new StreamReader(appPath + "list.cmd");
                fc.ReadLine();
                while ((dati = fc.ReadLine()) != null)
                {
                    fglobal = 0;
                    // A line with no second word throws here, and the catch turns the whole result
                    // into -1.
                    string[] towords = dati.Split(' ');
                    string module = appPath + towords[0];
                    // cmd is reused by compila_modulo for each instruction, so the list
                    // command is kept apart.
                    string listCmd = cmd = towords[1];
                    if (listCmd == "ABS" || listCmd == "DLF")
                        fglobal = 1;
                    // A DLF module rebases the running address to START_DLF, and the next modules
                    // follow from there.
                    if (listCmd == "DLF")
                        start = START_CODE = START_DLF;
                    if (listCmd == "ABS" || listCmd == "ABL" || listCmd == "OVL" || listCmd == "DLF")
                    {
                        compila_modulo(module + ".OBJ");
                        retCode += cerr;
                        if (listCmd == "ABS" || listCmd == "ABL")
                            start += pc;
                    }
                    // COD modules are not assembled; their existing .COD file only sets the data
                    // and VSD addresses for the modules that follow.
                    if (listCmd == "COD")
                    {
                        f = new StreamReader(module + ".COD");
                        while ((dati = f.ReadLine()) != null)
                        {
                            string[] codwords = dati.Split(sep, StringSplitOptions.RemoveEmptyEntries);
                            if (codwords.Length < 4)
                                continue;
                            // As in PxCod32Net, the word tested is the first of the .COD line.
                            cmd = codwords[0];
                            int joff = HexVal(codwords[1]);
                            int nr = HexVal(codwords[2]);
                            // The next data address is the byte after the Dati value, rounded up
                            // to a multiple of 4; for example, 0x1FFE gives 0x1FFF, which rounds
                            // up to 0x2000.
                            if (cmd == "Dati" && nr != 0)
                            {
                                ad_var = nr + 1;
                                while ((ad_var & 0x03) != 0)
                                    ad_var += 1;
                            }
                            if (cmd == "VSD")
                                ad_vsd = joff;
                        }
                        f.Close();
                    }
                }
                fc.Close();

                // Calls to labels of modules linked later are patched now, in each .COD file.
                fc = new StreamReader(appPath + "list.cmd");
                fc.ReadLine();
                while ((dati = fc.ReadLine()) != null)
                {
                    string module = appPath + dati.Split(' ')[0];
                    if (File.Exists(module + ".ext"))
                        PatchExternalCalls(module + ".ext", module + ".COD", appPath);
                }
                fc.Close();
            }
            catch (Exception e)
            {
                // Any exception, such as a missing file or a bad number, makes the result -1 and
                // is reported through Verbose when one is set.
                retCode = -1;
                if (Verbose != null)
                    Verbose.AddError(-1, e.Message);
            }
            return retCode;
        }

        /// <summary>
        /// Fills the movw/movt pairs listed in the .ext file ("CALL label offset") with the
        /// address of their label, now that every global label is known.
        /// </summary>
        private void PatchExternalCalls(string extFile, string codFile, string appPath)
        {
            string[] entries = File.ReadAllLines(extFile);
            foreach (string entry in entries)
            {
                string[] towords = entry.Split(' ');
                // compila_modulo writes each entry as "CALL label offset ****", which is why
                // exactly four words are required.
                if (towords.Length != 4 || towords[0] != "CALL")
                    continue;
                label = towords[1];
                int of = PxCod32Net.Val(towords[2]);
                // The .COD file is reopened for each entry, and the using block closes it even on
                // the continue below.
                using (FileStream cod = new FileStream(codFile, FileMode.Open, FileAccess.ReadWrite))
                {
                    // The header ends with the "Task" line; the code follows as "XX " bytes,
                    // sixteen to a line ended by CR LF.
                    string line;
                    int modStart = 0;
                    // The Codice line gives the module's load address, so the call target is
                    // computed against where that module was placed.
                    while ((line = ReadLine(cod)) != null)
                    {
                        string[] words = BuilderExtension.Split(line, new char[] { ' ' }, true);
                        if (words[0] == "Codice")
                            modStart = Convert.ToInt32(words[1], 16);
                        if (words[0] == "Task")
                            break;
                    }
                    // The first byte of code data is taken to begin where the header reader stops,
                    // just after the Task line.
                    long dataStart = cod.Position;
                    // Sets the inherited start to the module's address so that start + of1 is the
                    // absolute target, as it is in compila_modulo.
                    start = modStart;
                    int of1 = Cp.cerca_label(label, appPath);
                    if (of1 == -1)
                    {
                        PxLinkerMessages.SetVerboseError(1, label);
                        // An unknown label is reported but leaves the bytes unchanged, and it is
                        // not added to any error count.
                        continue;
                    }
                    byte[] hex = new byte[2];
                    // Reads the 8 bytes of the movw/movt pair from their hex text into
                    // codice[0..7], which serves as scratch space now that compiling is done.
                    // asm_call_code rewrites them at offset 0, and the loop below writes them back
                    // over the same text.
                    for (int n = 0; n < 8; n++)
                    {
                        cod.Seek(CodBytePosition(dataStart, of + n), SeekOrigin.Begin);
                        cod.Read(hex, 0, 2);
                        codice[n] = (SByte)Convert.ToByte(System.Text.Encoding.ASCII.GetString(hex), 16);
                    }
                    Arm.asm_call_code(0, start + of1);
                    for (int n = 0; n < 8; n++)
                    {
                        cod.Seek(CodBytePosition(dataStart, of + n), SeekOrigin.Begin);
                        BuilderUtils.fsprintf(cod, "{0:X02}", codice[n] & 0xFF);
                    }
                }
            }
        }

        private static long CodBytePosition(long dataStart, int offset)
        {
            return dataStart + (offset / 16) * 50 + (offset % 16) * 3;
        }

        private void compila_modulo(string path)
        {
            int of, of1, aid;
            string nspath = BuilderUtils.NormalizzaPath(MyParam.ApplicationPath);
            // Removes "OBJ" but keeps the dot, so basePath + "COD" yields name.COD.
            string basePath = path.Remove(path.Length - 3, 3);
            // Per-module state is reset here so that nothing carries over from the previous
            // module.
            expr_float = flag_cv = flag_push = 0;
            task = init = pc = 0;
            labela = 0;
            Arm.opt_r5 = Arm.opt_r6 = -1;
            f = new StreamReader(path);
            t = new StreamWriter(basePath + "$$$");
            PxLinkerMessages.Stream = t;
            fbp = new StreamWriter(basePath + "BRK");
            Cp.init_brk();
            jp = new StreamWriter(nspath + "JP.$$$");
            // Opened for append so that labels from all modules build up, while JP.$$$ and LB.$$$
            // are rewritten for each module.
            global = new StreamWriter(nspath + "global.$$$", true);
            lb = new StreamWriter(nspath + "LB.$$$");
            // The .ext file is created for every compiled module, even when it stays empty.
            notfoundW = new StreamWriter(basePath + "ext");
            BuilderUtils.fprintf(t, versione);

            cerr = 0;
            stringhe = 0;
            cstr = 0;
            while ((dati = f.ReadLine()) != null)
            {
                // Each line starts as an error, and it counts as one unless some step clears
                // errore.
                errore = 1;
                if (dati.Length < 1)
                    continue;
                // A line starting with a quote is string data, as in PxCod32Net.
                if (dati[0] == '"')
                {
                    label = dati.Substring(1);
                    BuilderUtils.fprintf(t, "\r\n    dcb {0}\t\t;", label);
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
                }
                // Line breaks are blanked so that the echoed source stays on one listing line.
                dati = dati.Replace('\n', ' ').Replace('\r', ' ');
                BuilderUtils.fprintf(t, "\r\n; {0} ", dati);
                cmd = "";
                // The command is the leading run of printable, non-space ASCII characters.
                for (j = 0; j < dati.Length && dati[j] > ' ' && dati[j] <= '~'; j++)
                    cmd += dati[j].ToString();
                if (cmd == "STRING")
                {
                    stringhe = 1;
                    fstr = new StreamWriter(nspath + "STRING.$$$");
                    errore = 0;
                }
                if (cmd == "ENDS")
                {
                    stringhe = 0;
                    fstr.Close();
                    errore = 0;
                    // Thumb code must start on a 16-bit boundary.
                    if ((pc & 1) != 0)
                        pc++;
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
                // tab_compila runs for every line, including the directives handled above, and may
                // change errore.
                Cp.tab_compila();
                if (pc >= LEN_CODE)
                    errore = 4;
                if (errore != 0)
                {
                    cerr += 1;
                    // errore 1..7 map to the messages EL0002..EL0008.
                    PxLinkerMessages.SetVerboseError((errore >= 1 && errore <= 7) ? errore + 1 : 8, dati);
                }
                if (errore == 4)
                    break;
            }
            // Every module must define both an init and a task entry.
            if ((task == 0) || (init == 0))
            {
                cerr += 1;
                PxLinkerMessages.SetVerboseError(9);
            }
            BuilderUtils.fprintf(t, "\r\n");
            f.Close();
            jp.Close();
            lb.Close();
            global.Close();

            // Branch and call records: "<pc> BR|BR8|BRL|CALL <label>".
            StreamReader jpR = new StreamReader(nspath + "JP.$$$");
            while ((dati = jpR.ReadLine()) != null)
            {
                string[] tows = dati.Split(' ');
                // of is the byte offset in codice of the instruction to be filled.
                of = Int32.Parse(tows[0]);
                cmd = tows[1];
                label = tows[2];
                of1 = Cp.cerca_label(label, nspath);
                // A resolved call gets the absolute address start + of1; an unresolved one is left
                // for Scanner, with "****" filling the fourth word.
                if (cmd == "CALL")
                {
                    // A label of a module linked later is patched by Scanner through the .ext file.
                    if (of1 == -1)
                        BuilderUtils.fprintf(notfoundW, "CALL {0} {1} ****\r\n", label, of);
                    else
                        Arm.asm_call_code(of, start + of1);
                    continue;
                }
                if (of1 == -1)
                {
                    PxLinkerMessages.SetVerboseError(1, label);
                    cerr++;
                    continue;
                }
                // The branch base is the instruction address plus 4.
                aid = of1 - of;
                bool inRange = true;
                if (cmd == "BR8")
                {
                    inRange = (aid - 4 >= 0) && (aid - 4 <= 0x1FE);
                    if (inRange) Arm.asm_branch_short_code(of, aid);
                }
                if (cmd == "BR")
                {
                    inRange = (aid - 4 >= -0x100000) && (aid - 4 < 0x100000);
                    if (inRange) Arm.asm_branch_code(of, aid);
                }
                if (cmd == "BRL")
                {
                    inRange = (aid - 4 >= -0x1000000) && (aid - 4 < 0x1000000);
                    if (inRange) Arm.asm_branch_long_code(of, aid);
                }
                // An out-of-range branch is left as it was assembled and counts as an error.
                if (!inRange)
                {
                    PxLinkerMessages.SetVerboseError(11, label);
                    cerr++;
                }
            }
            jpR.Close();
            t.Close();
            PxLinkerMessages.Stream = null;
            if (fbp != null)
                Cp.close_brk();
            notfoundW.Close();

            // .COD: six header lines, then the code bytes sixteen to a line.
            t = new StreamWriter(basePath + "COD");
            BuilderUtils.fprintf(t, "{0} \"{1}\"\r\n", "Modulo", basePath + "COD");
            BuilderUtils.fprintf(t, "{0} {1}\r\n", "Errori", cerr);
            // For example, start 0x8000 with pc 0x120 writes 00008000 0000811F 00000120.
            BuilderUtils.fprintf(t, "{0} {1:X08} {2:X08} {3:X08}\r\n", "Codice", start, start + pc - 1, pc);
            BuilderUtils.fprintf(t, "{0}   {1:X08} ???????? ????????\r\n", "Dati", ad_var);
            BuilderUtils.fprintf(t, "{0}   {1:X08}\r\n", "Init", init);
            BuilderUtils.fprintf(t, "{0}   {1:X08}\r\n", "Task", task);
            // Pads an odd length with a zero byte so that the .COD and S-record data hold whole
            // halfwords.
            if ((pc & 1) != 0)
                codice[pc++] = 0;
            for (of = 0; of < pc; of++)
            {
                BuilderUtils.fprintf(t, "{0:X02} ", (codice[of] & (0xFF)));
                if ((of + 1 & 0x0F) == 0)
                    BuilderUtils.fprintf(t, "\r\n");
            }
            t.Close();

            // S-records of up to 16 bytes: S2 with 3 address bytes, S3 with 4 from 0x1000000 on.
            t = new StreamWriter(basePath + "srec");
            // The record type depends on the last byte's address; for example, start 0xFFFFF0 with
            // 0x20 bytes ends at 0x100000F, which needs S3.
            bool s3 = (start + pc - 1) >= 0x1000000;
            UInt16 chk = 0;
            for (of = 0; of < pc; of++)
            {
                if ((of & 0x0F) == 0)
                {
                    // Each record's checksum is written when the next record begins, and the last
                    // one after the loop.
                    if (of != 0)
                        BuilderUtils.fprintf(t, "{0:X02}\r\n", ~chk & (0xFF));
                    int addr = start + of;
                    // The count covers the data bytes, the address bytes (3 or 4) and the checksum
                    // byte, so a full S2 record gives 0x14. The checksum then adds the count, the
                    // address bytes and the data, and its low byte is written complemented.
                    chk = (UInt16)(Math.Min(16, pc - of) + (s3 ? 5 : 4));
                    if (s3)
                        BuilderUtils.fprintf(t, "S3{0:X02}{1:X08}", chk, addr);
                    else
                        BuilderUtils.fprintf(t, "S2{0:X02}{1:X06}", chk, addr);
                    chk += (UInt16)(((addr >> 24) & 0xFF) + ((addr >> 16) & 0xFF) + ((addr >> 8) & 0xFF) + (addr & 0xFF));
                }
                // The byte cast maps negative SByte values to 128..255, so the sum uses unsigned
                // byte values.
                chk += (byte)codice[of];
                BuilderUtils.fprintf(t, "{0:X02}", (codice[of] & 0xFF));
            }
            if (pc > 0)
                BuilderUtils.fprintf(t, "{0:X02}\r\n", ~chk & (0xFF));
            // The same fixed termination records as Bin2Srec.
            BuilderUtils.fprintf(t, s3 ? "S705402000009A\r\n" : "S804020008F1\r\n");
            t.Close();
        }

        /// <summary>
        /// Emits a 16-bit Thumb instruction (or the first halfword of a 32-bit one), low byte first.
        /// </summary>
        public static void asm_code_(Int32 c)
        {
            // Writes two bytes low first and advances pc by 2, so 0xBF00 is stored as 00 BF; the
            // listing shows the halfword as four hex digits.
            codice[pc++] = (SByte)(c);
            codice[pc++] = (SByte)(c >> 8);
            BuilderUtils.fprintf(t, "{0:X04} ", (c & 0xFFFF));
        }

        public new static void asm_code(Int32 c)
        {
            // Because the method is static and marked new, only calls made through this class's
            // name reach the Thumb emitter.
            asm_code_(c);
        }

        /// <summary>
        /// Emits the second halfword of a 32-bit Thumb instruction, low byte first.
        /// </summary>
        public static void asm_16_(Int32 i)
        {
            // Shares the halfword encoding, so a 32-bit instruction shows in the listing as two
            // separate four-digit groups.
            asm_code_(i);
        }
    }
}
