/*
 * Translates the ARM linker's intermediate commands into emitted code, one line at a time. The
 * caller leaves the keyword in PxArmCod32Net.cmd and the whole line in dati, with j past the
 * keyword, then calls tab_compila, which offers the command to every handler. The matching handler
 * reads its operand through get_param, get_param1 or get_label into the static fields of var,
 * calls Arm emitters, and sets errore. Operand pushes are deferred: set_push_* store a kind in
 * flag_push with values in push_v1 and push_v2, and Arm.scrivi_push emits them, so most handlers
 * flush first. Label entries are looked up by cerca_label in files laid out as compila_LABEL
 * writes them, and breakpoint records pass through init_brk, file_brk and close_brk, in that
 * order.
 */
using System;
using System.IO;
using EvvaTo.Utility;
namespace EvvaTo.Linkers.Arm
{
    /// <summary>
    /// Every member is static, so the operand in var, the deferred push values, stack_size and the
    /// breakpoint state persist from one command to the next, and from one run to the next, until
    /// something resets them.
    /// </summary>
    public class Cp
    {
        /// <summary>
        /// The operand that get_param and get_param1 fill, as Cplc reads it (Cp.var).
        /// </summary>
        public class var : Linkers.var { }

        /// <summary>
        /// Directory prefix for STRING.$$$. It is joined by plain concatenation, so a non-empty
        /// value needs its trailing separator. When it is left empty, the file is opened relative
        /// to the current directory.
        /// </summary>
        public static string AppPath = String.Empty;
        /// <summary>
        /// Bit-set masks: entry n has only bit n set, so mskor[n] equals 1 &lt;&lt; n for n in
        /// 0..31. set_bit indexes it by var.bit, which is range-checked first.
        /// </summary>
        public static uint[] mskor = { 0x00000001, 0x00000002, 0x00000004, 0x00000008, 0x00000010, 0x00000020, 0x00000040, 0x00000080, 0x00000100, 0x00000200, 0x00000400, 0x00000800, 0x00001000, 0x00002000, 0x00004000, 0x00008000, 0x00010000, 0x00020000, 0x00040000, 0x00080000, 0x00100000, 0x00200000, 0x00400000, 0x00800000, 0x01000000, 0x02000000, 0x04000000, 0x08000000, 0x10000000, 0x20000000, 0x40000000, 0x80000000 };
        /// <summary>
        /// Bit-clear masks: entry n is the complement of mskor[n], so every bit except n is set.
        /// </summary>
        public static uint[] mskand = { 0xfffffffe, 0xfffffffd, 0xfffffffb, 0xfffffff7, 0xffffffef, 0xffffffdf, 0xffffffbf, 0xffffff7f, 0xfffffeff, 0xfffffdff, 0xfffffbff, 0xfffff7ff, 0xffffefff, 0xffffdfff, 0xffffbfff, 0xffff7fff, 0xfffeffff, 0xfffdffff, 0xfffbffff, 0xfff7ffff, 0xffefffff, 0xffdfffff, 0xffbfffff, 0xff7fffff, 0xfeffffff, 0xfdffffff, 0xfbffffff, 0xf7ffffff, 0xefffffff, 0xdfffffff, 0xbfffffff, 0x7fffffff };
        /// <summary>
        /// Writes the one breakpoint record that file_brk still holds, then closes fbp. file_brk
        /// only ever writes the previous record, so the last record of a run reaches the file only
        /// through this call.
        /// </summary>
        static public void close_brk()
        {
            BuilderUtils.fprintf(PxArmCod32Net.fbp, str_brk);
            PxArmCod32Net.fbp.Flush();
            // Closing writes the last held breakpoint record. The file must not be used
            // afterwards.
            PxArmCod32Net.fbp.Close();
        }
        /// <summary>
        /// Resets the breakpoint tracking kept in obrk1, obrk2 and on. These static fields survive
        /// between runs, so this call is needed before the first file_brk of each run.
        /// </summary>
        public static void init_brk()
        {
            // The negative sentinel for on makes the first file_brk call flush, which writes the
            // still-null str_brk.
            obrk1 = obrk2 = 0;
            // Trace: with obrk1 = obrk2 = 0 and on = -1, a first file_brk whose line number n is 1
            // or more fails every flush test. Nothing is written, and only its own record is held.
            // When n is 0 or less, the flush branch runs while str_brk is still null.
            on = -1;
        }

        /// <summary>
        /// Finds a label offset relative to the image start. Local LB.$$$ is searched first and
        /// wins over a global name. Returns -1 if the label is in neither file. Lines must be "name
        /// number", or Int32.Parse throws.
        /// </summary>
        public static int cerca_label(string str, string pth)
        {
            // pth is joined by plain concatenation, so it needs its trailing separator. The local
            // file is read to its end before the global file is opened.
            StreamReader reader = new StreamReader(pth + "LB.$$$");
            string str1;
            int val = 0;
            string dati;
            while ((dati = reader.ReadLine()) != null)
            {
                // Each line is split on single spaces. ps[0] is the name and ps[1] the number, and
                // later fields, such as the image and code starts in global entries, are ignored.
                // A line with no space makes ps[1] throw.
                string[] ps = dati.Split(' ');
                str1 = ps[0];
                // The number is parsed before the name is compared, so an unparsable line anywhere
                // ahead of the match throws instead of being skipped.
                val = Int32.Parse(ps[1]);
                if (str1 == str)
                {
                    reader.Close();
                    // Local entries hold the pc offset that compila_LABEL writes, so they are
                    // returned unchanged. The first matching line wins, and a later duplicate in
                    // the same file is never reached.
                    return val;
                }
            }
            reader.Close();
            reader = new StreamReader(pth + "global.$$$");
            val = 0;
            while ((dati = reader.ReadLine()) != null)
            {
                string[] ps = dati.Split(' ');
                str1 = ps[0];
                val = Int32.Parse(ps[1]);
                if (str1 == str)
                {
                    reader.Close();
                    // Global entries hold pc + start, so subtracting start gives the same
                    // image-relative offset as a local entry, provided start still has the value
                    // it had when the entry was written. For example, LOOP at pc 64 with start
                    // 4096 is stored as 4160 and returned as 64.
                    return (val - PxArmCod32Net.start);
                }
            }
            reader.Close();
            // -1 is the not-found result, so callers must test for it before using the value as an
            // offset.
            return (-1);
        }


        /// <summary>
        /// Offers the current command to every handler. Each handler acts only when cmd matches its
        /// own keyword, so the order matters only where two handlers share a keyword. The caller is
        /// expected to preset errore, which stays as it was if no handler matches.
        /// </summary>
        public static void tab_compila()
        {
            // Every handler is called for every command. Each handler in this class tests cmd
            // before touching dati, j or var, so one that does not match leaves the shared state
            // as it found it.
            Arm.compila_PROT();
            Arm.compila_UNPROT();
            compila_DEBUG();
            compila_LABEL();
            compila_PUSH();
            compila_PUSHB();
            compila_PUSHBN();
            compila_PUSHP();
            compila_PUSHX();
            compila_PUSHY();
            compila_VECT();
            compila_VECTP();
            compila_ASSIGN();
            compila_ASSIGNV();
            compila_ASSIGNP();
            compila_ASSIGNY();
            compila_ADD();
            compila_SUB();
            compila_MUL();
            compila_DIV();
            compila_SQR();
            compila_SIN();
            compila_COS();
            compila_TAN();
            compila_ASIN();
            compila_ACOS();
            compila_ATAN();
            compila_NEG();
            compila_AND();
            compila_OR();
            compila_XOR();
            compila_NOT();
            compila_SHR();
            compila_SHL();
            compila_EQ();
            compila_NEQ();
            compila_GT();
            compila_GE()
  ;
            compila_LT();
            compila_LE();
            compila_ANDC();
            compila_ORC();
            compila_NOTC();
            compila_PUSA();
            compila_JMP();
            compila_JMPF();
            compila_JMPV();
            compila_JMPE();
            compila_JMPNE();
            compila_JMPLT();
            compila_JMPLE();
            compila_JMPGT();
            compila_JMPGE();
            compila_CALL();
            compila_GOSUB();
            compila_RETURN();
            compila_RETF();
            compila_STACK();
            compila_INC();
            compila_DEC();
            compila_TOFLOAT();
            compila_TOLONG();
            compila_SETB();
            compila_RESB();
            Cplc.compila_plcLD();
            Cplc.compila_plcLDN();
            Cplc.compila_plcAND();
            Cplc.compila_plcANDN();
            Cplc.compila_plcOR();
            Cplc.compila_plcORN();
            Cplc.compila_plcPUSH();
            Cplc.compila_plcANDS();
            Cplc.compila_plcORS();
            Cplc.compila_plcOUT();
            Cplc.compila_plcOUTN();
            Cplc.compila_plcSET();
            Cplc.compila_plcRES();
            Cplc.compila_plcTON();
            Cplc.compila_plcTOFF();
            Cplc.compila_plcTP();
            Cplc.compila_plcUP();
            Cplc.compila_plcDOWN();
            Cplc.compila_plcCUP();
            Cplc.compila_plcCDOWN();
            Cplc.compila_plcCRES();
        }
        /// <summary>
        /// Emits an in-place increment: it loads the operand at var.ad into d0 at the width its
        /// form selects, adds one, and stores the result back at the same address. Only form 3
        /// takes the word path, so other long forms such as 19 report error 2, and the error path
        /// emits nothing after the flush.
        /// </summary>
        static void compila_INC()
        {
            if (PxArmCod32Net.cmd == "INC")
            {
                // Emits any push still deferred from an earlier command, so that push lands in the
                // code ahead of the load that follows.
                Arm.scrivi_push();
                // dati.Substring(j) is the operand text after the keyword. j is expected to point
                // past the keyword when tab_compila is called.
                get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                switch (var.form)
                {
                    case 3:
                        Arm.ld_d0_mem(var.ad);
                        Arm.inc_d0();
                        Arm.ld_mem_d0(var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    // 4 and 5 are UINT and INT, and 20 and 21 are the same types after get_param
                    // adds 16 for storage class 3. All four use halfword access.
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                        Arm.ldw_d0_mem(var.ad);
                        Arm.inc_d0();
                        Arm.ldw_mem_d0(var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    // 6 and 7 are UCHAR and CHAR, 22 and 23 their class-3 forms, and 86 and 87
                    // their class-5 forms (+80). All use byte access.
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 86:
                    case 87:
                        Arm.ldb_d0_mem(var.ad);
                        Arm.inc_d0();
                        Arm.ldb_mem_d0(var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    default:
                        PxArmCod32Net.errore = 2;
                        break;
                }
            }
        }
        /// <summary>
        /// Unlike the CV* integer conversions in compila_TOLONG, CVFLOAT flushes a deferred push
        /// before it emits anything.
        /// </summary>
        static void compila_TOFLOAT()
        {
            if (PxArmCod32Net.cmd == "CVFLOAT")
            {
                Arm.scrivi_push();
                // In a float expression the value is already float, so it is converted only from a
                // long.
                if (PxArmCod32Net.expr_float == 0) Arm.cv_ltof();
                PxArmCod32Net.errore = 0;
            }
        }
        /// <summary>
        /// SETBIT takes a bit operand, so it parses with get_param1, which also fills var.bit,
        /// before set_bit emits the read-modify-write.
        /// </summary>
        static void compila_SETB()
        {
            if (PxArmCod32Net.cmd == "SETBIT")
            {
                Arm.scrivi_push();
                get_param1(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                set_bit();
            }
        }
        /// <summary>
        /// Same flow as SETBIT, with res_bit in place of set_bit. The bit number is the second
        /// field of the operand text.
        /// </summary>
        static void compila_RESB()
        {
            if (PxArmCod32Net.cmd == "RESBIT")
            {
                Arm.scrivi_push();
                get_param1(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                res_bit();
            }
        }
        /// <summary>
        /// Emits load, OR with the one-bit mask, then store, at the width chosen by var.form. For
        /// example, form 7 (CHAR) with bit 5 ORs 0x20 into the byte, while bit 8 on that form
        /// reports error 7 and emits nothing. Unlike INC, form 19 shares the word path with form 3,
        /// and the class-5 byte forms 86 and 87 are not accepted.
        /// </summary>
        public static void set_bit()
        {
            switch (var.form)
            {
                case 3:
                case 19:
                    // Bit range follows the operand width: 0..31 for long, 0..15 for int, and 0..7
                    // for char. Error 7 means the bit is out of range and error 2 means an
                    // unsupported form; no code is emitted for either.
                    if (var.bit >= 0 && var.bit < 32)
                    {
                        Arm.ld_d0_mem(var.ad);
                        // mskor[31] is 0x80000000, which the cast to int turns into int.MinValue
                        // under C#'s default unchecked conversion. The bit pattern passed to or_d0
                        // is the same.
                        Arm.or_d0((int)mskor[var.bit]);
                        Arm.ld_mem_d0(var.ad);
                        PxArmCod32Net.errore = 0;
                    }
                    else
                    { PxArmCod32Net.errore = 7; }
                    break;
                case 4:
                case 5:
                case 20:
                case 21:
                    if (var.bit >= 0 && var.bit < 16)
                    {
                        Arm.ldw_d0_mem(var.ad);
                        Arm.or_d0((int)mskor[var.bit]);
                        Arm.ldw_mem_d0(var.ad);
                        PxArmCod32Net.errore = 0;
                    }
                    else
                    { PxArmCod32Net.errore = 7; }
                    break;
                case 6:
                case 7:
                case 22:
                case 23:
                    if (var.bit >= 0 && var.bit < 8)
                    {
                        Arm.ldb_d0_mem(var.ad);
                        Arm.or_d0((int)mskor[var.bit]);
                        Arm.ldb_mem_d0(var.ad);
                        PxArmCod32Net.errore = 0;
                    }
                    else
                    { PxArmCod32Net.errore = 7; }
                    break;
                default:
                    PxArmCod32Net.errore = 2;
                    break;
            }
        }
        /// <summary>
        /// Uses the same form and range checks as set_bit, with the same error codes 7 and 2. The
        /// middle step calls clear_bits with var.bit as both of its arguments instead of OR-ing a
        /// mask.
        /// </summary>
        public static void res_bit()
        {
            switch (var.form)
            {
                case 3:
                case 19:
                    if (var.bit >= 0 && var.bit < 32)
                    {
                        Arm.ld_d0_mem(var.ad);
                        Arm.clear_bits(var.bit, var.bit);
                        Arm.ld_mem_d0(var.ad);
                        PxArmCod32Net.errore = 0;
                    }
                    else
                    { PxArmCod32Net.errore = 7; }
                    break;
                case 4:
                case 5:
                case 20:
                case 21:
                    if (var.bit >= 0 && var.bit < 16)
                    {
                        Arm.ldw_d0_mem(var.ad);
                        Arm.clear_bits(var.bit, var.bit);
                        Arm.ldw_mem_d0(var.ad);
                        PxArmCod32Net.errore = 0;
                    }
                    else
                    { PxArmCod32Net.errore = 7; }
                    break;
                case 6:
                case 7:
                case 22:
                case 23:
                    if (var.bit >= 0 && var.bit < 8)
                    {
                        Arm.ldb_d0_mem(var.ad);
                        Arm.clear_bits(var.bit, var.bit);
                        Arm.ldb_mem_d0(var.ad);
                        PxArmCod32Net.errore = 0;
                    }
                    else
                    { PxArmCod32Net.errore = 7; }
                    break;
                default:
                    PxArmCod32Net.errore = 2;
                    break;
            }
        }
        /// <summary>
        /// Handles CVLONG, CVINT, CVUINT, CVCHAR and CVUCHAR. None of them flushes a deferred push,
        /// and in an integer expression none emits code, though each still clears errore.
        /// </summary>
        static void compila_TOLONG()
        {
            // All integer targets share one float-to-long conversion. Narrowing to int or char is
            // left to the later store.
            if (PxArmCod32Net.cmd == "CVLONG") { if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol(); PxArmCod32Net.errore = 0; }
            if (PxArmCod32Net.cmd == "CVINT") { if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol(); PxArmCod32Net.errore = 0; }
            if (PxArmCod32Net.cmd == "CVUINT") { if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol(); PxArmCod32Net.errore = 0; }
            if (PxArmCod32Net.cmd == "CVCHAR") { if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol(); PxArmCod32Net.errore = 0; }
            if (PxArmCod32Net.cmd == "CVUCHAR") { if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol(); PxArmCod32Net.errore = 0; }
        }

        /// <summary>
        /// Same structure as compila_INC, with dec_d0 in place of inc_d0: identical forms and
        /// widths, and error 2 for anything else. A change to one of the two handlers usually
        /// belongs in the other as well.
        /// </summary>
        static void compila_DEC()
        {
            if (PxArmCod32Net.cmd == "DEC")
            {
                Arm.scrivi_push();
                get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                switch (var.form)
                {
                    case 3:
                        Arm.ld_d0_mem(var.ad);
                        Arm.dec_d0();
                        Arm.ld_mem_d0(var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                        Arm.ldw_d0_mem(var.ad);
                        Arm.dec_d0();
                        Arm.ldw_mem_d0(var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 86:
                    case 87:
                        Arm.ldb_d0_mem(var.ad);
                        Arm.dec_d0();
                        Arm.ldb_mem_d0(var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    default:
                        PxArmCod32Net.errore = 2;
                        break;
                }
            }
        }
        /// <summary>
        /// The set_push_* helpers emit no code. They record a deferred push kind in flag_push, with
        /// the operand in push_v1. The next Arm.scrivi_push call emits the matching instruction,
        /// which is why most commands call scrivi_push first.
        /// </summary>
        public static void set_push_vf(int var)
        {
            // Inside these helpers the parameter named var hides the nested type var, so push_v1
            // receives the argument. Each helper overwrites the pending kind, so a second
            // set_push_* before scrivi_push replaces the first push instead of adding a second
            // one.
            PxArmCod32Net.flag_push = 23; push_v1 = var;
        }
        public static void set_push_v(int var)
        {
            // Kind codes set by these helpers: 1 to 5 are long, int, uint, char and uchar
            // variables; 6 is an integer constant; 7 to 11 are the register as long, uint, int,
            // uchar and char; 12 is an address; 21 is a float constant; 22 is the float register;
            // 23 is a float variable.
            PxArmCod32Net.flag_push = 1; push_v1 = var;
        }
        public static void set_pushwe_v(int var)
        {
            PxArmCod32Net.flag_push = 2; push_v1 = var;
        }
        public static void set_pushw_v(int var)
        {
            PxArmCod32Net.flag_push = 3; push_v1 = var;
        }
        public static void set_pushbe_v(int var)
        {
            PxArmCod32Net.flag_push = 4; push_v1 = var;
        }
        public static void set_pushb_v(int var)
        {
            PxArmCod32Net.flag_push = 5; push_v1 = var;
        }
        public static void set_push_ad(int var)
        {
            PxArmCod32Net.flag_push = 12; push_v1 = var;
        }
        public static void set_push_k(int var)
        {
            PxArmCod32Net.flag_push = 6; push_v1 = var;
        }
        public static void set_push_reg()
        {
            // The register kinds set no operand, so push_v1 and push_v2 keep whatever the previous
            // push left in them.
            PxArmCod32Net.flag_push = 7;
        }
        public static void set_push_regb()
        {
            PxArmCod32Net.flag_push = 10;
        }
        public static void set_push_regbe()
        {
            PxArmCod32Net.flag_push = 11;
        }
        public static void set_push_regw()
        {
            PxArmCod32Net.flag_push = 8;
        }
        public static void set_push_regwe()
        {
            PxArmCod32Net.flag_push = 9;
        }
        public static void set_push_kf(double var)
        {
            byte[] lb = new byte[8];
            PxArmCod32Net.flag_push = 21;
            lb = BitConverter.GetBytes(var);
            // Splits the IEEE 754 double into its low and high 32-bit words, in little-endian byte
            // order. For example, 1.0 gives push_v1 = 0 and push_v2 = 0x3FF00000.
            push_v1 = lb[0] + lb[1] * 256 + lb[2] * 65536 + lb[3] * 16777216;
            // When the top byte is 128 or more, the sum passes int.MaxValue. Under C#'s default
            // unchecked arithmetic it wraps to a negative int with the intended bits, so for -1.0
            // push_v2 holds the pattern 0xBFF00000. No other helper sets push_v2.
            push_v2 = lb[4] + lb[5] * 256 + lb[6] * 65536 + lb[7] * 16777216;
        }
        /// <summary>
        /// Returns the integer on line ns (0-based) of STRING.$$$. A short file sets error 6, but
        /// Int32.Parse then throws on the null line before that error is reported.
        /// </summary>
        public static int cerca_stringa(int ns)
        {
            // Opens STRING.$$$ afresh on every call and skips ns lines, so ns = 0 returns the
            // first line and ns = 3 returns the fourth.
            int i;
            StreamReader reader = new StreamReader(AppPath + "STRING.$$$");
            for (i = 0; i < ns; i++)
            {
                // The lines are read into PxArmCod32Net.dati, so on return dati no longer holds
                // the command being compiled. Nothing after this call may parse the command line
                // again.
                PxArmCod32Net.dati = reader.ReadLine();
                if (PxArmCod32Net.dati == null) { PxArmCod32Net.errore = 6; }
            }
            PxArmCod32Net.dati = reader.ReadLine(); if (PxArmCod32Net.dati == null) { PxArmCod32Net.errore = 6; }
            // The line must be a whole decimal integer with nothing else on it, or Int32.Parse
            // throws.
            int adr = Int32.Parse(PxArmCod32Net.dati);
            reader.Close();
            return adr;
        }
        /// <summary>
        /// The binary operators take their operands from the run-time stack. expr_float, which this
        /// class only reads, selects float or integer code. None of them calls scrivi_push, so a
        /// deferred push is still pending when the Arm emitter runs.
        /// </summary>
        static void compila_ADD()
        {
            if (PxArmCod32Net.cmd == "+")
            {
                if (PxArmCod32Net.expr_float != 0) Arm.addf();
                else Arm.add();
                PxArmCod32Net.errore = 0;
            }
        }
        static void compila_SUB()
        {
            if (PxArmCod32Net.cmd == "-")
            {
                if (PxArmCod32Net.expr_float != 0) Arm.subf();
                else Arm.sub();
                PxArmCod32Net.errore = 0;
            }
        }
        static void compila_MUL()
        {
            if (PxArmCod32Net.cmd == "*")
            {
                if (PxArmCod32Net.expr_float != 0) Arm.mulf();
                else Arm.mul();
                PxArmCod32Net.errore = 0;
            }
        }
        static void compila_DIV()
        {
            if (PxArmCod32Net.cmd == "/")
            {
                if (PxArmCod32Net.expr_float != 0) Arm.divf();
                else Arm.div();
                PxArmCod32Net.errore = 0;
            }
        }
        static void compila_SQR()
        {
            if (PxArmCod32Net.cmd == "SQR")
            {
                // Math functions are float-only, and error 3 means a float operator was used in an
                // integer expression, or the reverse. Bitwise and logical operators below reject
                // float with error 3 in the same way; "||" is the only exception.
                if (PxArmCod32Net.expr_float != 0) { Arm.f_sqr(); PxArmCod32Net.errore = 0; }
                else PxArmCod32Net.errore = 3;
            }
        }
        static void compila_SIN()
        {
            if (PxArmCod32Net.cmd == "SIN")
            {
                if (PxArmCod32Net.expr_float != 0) { Arm.f_sin(); PxArmCod32Net.errore = 0; }
                else PxArmCod32Net.errore = 3;
            }
        }
        static void compila_COS()
        {
            if (PxArmCod32Net.cmd == "COS")
            {
                if (PxArmCod32Net.expr_float != 0) { Arm.f_cos(); PxArmCod32Net.errore = 0; }
                else PxArmCod32Net.errore = 3;
            }
        }
        static void compila_TAN()
        {
            if (PxArmCod32Net.cmd == "TAN")
            {
                if (PxArmCod32Net.expr_float != 0) { Arm.f_tan(); PxArmCod32Net.errore = 0; }
                else PxArmCod32Net.errore = 3;
            }
        }
        static void compila_ASIN()
        {
            if (PxArmCod32Net.cmd == "ASIN")
            {
                if (PxArmCod32Net.expr_float != 0) { Arm.f_asin(); PxArmCod32Net.errore = 0; }
                else PxArmCod32Net.errore = 3;
            }
        }
        static void compila_ACOS()
        {
            if (PxArmCod32Net.cmd == "ACOS")
            {
                if (PxArmCod32Net.expr_float != 0) { Arm.f_acos(); PxArmCod32Net.errore = 0; }
                else PxArmCod32Net.errore = 3;
            }
        }
        static void compila_ATAN()
        {
            if (PxArmCod32Net.cmd == "ATAN")
            {
                if (PxArmCod32Net.expr_float != 0) { Arm.f_atan(); PxArmCod32Net.errore = 0; }
                else PxArmCod32Net.errore = 3;
            }
        }
        /// <summary>
        /// NEG is the only unary arithmetic command with both integer and float code. The math
        /// functions above are float-only, and '~' and '!' below reject float.
        /// </summary>
        static void compila_NEG()
        {
            if (PxArmCod32Net.cmd == "NEG")
            {
                if (PxArmCod32Net.expr_float != 0) Arm.negf();
                else Arm.neg();
                PxArmCod32Net.errore = 0;
            }
        }
        static void compila_AND()
        {
            if (PxArmCod32Net.cmd == "&")
            {
                if (PxArmCod32Net.expr_float != 0) PxArmCod32Net.errore = 3;
                else
                {
                    Arm.and();
                    PxArmCod32Net.errore = 0;
                }
            }
        }
        static void compila_OR()
        {
            if (PxArmCod32Net.cmd == "|")
            {
                if (PxArmCod32Net.expr_float != 0) PxArmCod32Net.errore = 3;
                else
                {
                    Arm.or();
                    PxArmCod32Net.errore = 0;
                }
            }
        }
        static void compila_XOR()
        {
            if (PxArmCod32Net.cmd == "^")
            {
                if (PxArmCod32Net.expr_float != 0) PxArmCod32Net.errore = 3;
                else
                {
                    Arm.xor();
                    PxArmCod32Net.errore = 0;
                }
            }
        }
        static void compila_NOT()
        {
            if (PxArmCod32Net.cmd == "~")
            {
                if (PxArmCod32Net.expr_float != 0) PxArmCod32Net.errore = 3;
                else
                {
                    Arm.not();
                    PxArmCod32Net.errore = 0;
                }
            }
        }
        static void compila_SHR()
        {
            if (PxArmCod32Net.cmd == ">>")
            {
                if (PxArmCod32Net.expr_float != 0) PxArmCod32Net.errore = 3;
                else
                {
                    Arm.shiftr();
                    PxArmCod32Net.errore = 0;
                }
            }
        }
        static void compila_SHL()
        {
            if (PxArmCod32Net.cmd == "<<")
            {
                if (PxArmCod32Net.expr_float != 0) PxArmCod32Net.errore = 3;
                else
                {
                    Arm.shiftl();
                    PxArmCod32Net.errore = 0;
                }
            }
        }
        static void compila_EQ()
        {
            if (PxArmCod32Net.cmd == "=")
            {
                // Comparison pops both operands in the current mode, then the condition sets the
                // result.
                if (PxArmCod32Net.expr_float != 0) Arm.cmp_stackf();
                else Arm.cmp_stack();
                Arm.cmp_eq();
                PxArmCod32Net.errore = 0;
            }
        }
        static void compila_NEQ()
        {
            if (PxArmCod32Net.cmd == "<>")
            {
                if (PxArmCod32Net.expr_float != 0) Arm.cmp_stackf();
                else Arm.cmp_stack();
                Arm.cmp_ne();
                PxArmCod32Net.errore = 0;
            }
        }
        static void compila_GT()
        {
            if (PxArmCod32Net.cmd == ">")
            {
                if (PxArmCod32Net.expr_float != 0) Arm.cmp_stackf();
                else Arm.cmp_stack();
                Arm.cmp_gt();
                PxArmCod32Net.errore = 0;
            }
        }
        static void compila_GE()
        {
            if (PxArmCod32Net.cmd == ">=")
            {
                if (PxArmCod32Net.expr_float != 0) Arm.cmp_stackf();
                else Arm.cmp_stack();
                Arm.cmp_ge();
                PxArmCod32Net.errore = 0;
            }
        }
        static void compila_LT()
        {
            if (PxArmCod32Net.cmd == "<")
            {
                if (PxArmCod32Net.expr_float != 0) Arm.cmp_stackf();
                else Arm.cmp_stack();
                Arm.cmp_lt();
                PxArmCod32Net.errore = 0;
            }
        }
        static void compila_LE()
        {
            if (PxArmCod32Net.cmd == "<=")
            {
                if (PxArmCod32Net.expr_float != 0) Arm.cmp_stackf();
                else Arm.cmp_stack();
                Arm.cmp_le();
                PxArmCod32Net.errore = 0;
            }
        }
        static void compila_ANDC()
        {
            if (PxArmCod32Net.cmd == "&&")
            {
                if (PxArmCod32Net.expr_float != 0) PxArmCod32Net.errore = 3;
                else
                {
                    Arm.and_stack();
                    PxArmCod32Net.errore = 0;
                }
            }
        }
        static void compila_ORC()
        {
            if (PxArmCod32Net.cmd == "||")
            {
                Arm.or_stack();
                PxArmCod32Net.errore = 0;
            }
        }
        static void compila_NOTC()
        {
            if (PxArmCod32Net.cmd == "!")
            {
                if (PxArmCod32Net.expr_float != 0) PxArmCod32Net.errore = 3;
                else
                {
                    Arm.not_stack();
                    PxArmCod32Net.errore = 0;
                }
            }
        }
        /// <summary>
        /// Only the unconditional jump flushes a deferred push first. The conditional jumps below
        /// call get_label and emit at once, without scrivi_push.
        /// </summary>
        static void compila_JMP()
        {
            if (PxArmCod32Net.cmd == "JMP")
            {
                Arm.scrivi_push();
                get_label();
                Arm.jump(PxArmCod32Net.label);
                PxArmCod32Net.errore = 0;
            }
        }
        /// <summary>
        /// JMPF and JMPV each test a single value, so they emit no compare, and expr_float picks
        /// the float form of the test. The label text is used as read, with no lookup here.
        /// </summary>
        static void compila_JMPF()
        {
            if (PxArmCod32Net.cmd == "JMPF")
            {
                get_label();
                if (PxArmCod32Net.expr_float != 0) Arm.jumpf_f(PxArmCod32Net.label);
                else Arm.jump_f(PxArmCod32Net.label);
                PxArmCod32Net.errore = 0;
            }
        }
        static void compila_JMPV()
        {
            if (PxArmCod32Net.cmd == "JMPV")
            {
                get_label();
                if (PxArmCod32Net.expr_float != 0) Arm.jumpf_v(PxArmCod32Net.label);
                else Arm.jump_v(PxArmCod32Net.label);
                PxArmCod32Net.errore = 0;
            }
        }
        /// <summary>
        /// Pops and compares the two top values as the comparison operators do, then emits a
        /// conditional jump to the label in place of the cmp_* result step that '=' and the other
        /// comparisons use.
        /// </summary>
        static void compila_JMPE()
        {
            if (PxArmCod32Net.cmd == "JMPE")
            {
                get_label();
                if (PxArmCod32Net.expr_float != 0) Arm.cmp_stackf();
                else Arm.cmp_stack();
                PxArmCod32Net.errore = 0;
                Arm.jump_eq(PxArmCod32Net.label);
            }
        }
        static void compila_JMPNE()
        {
            // The keywords of this handler and the next four are JMNE, JMLT, JMLE, JMGT and JMGE,
            // four letters each, not the JMP-prefixed method names.
            if (PxArmCod32Net.cmd == "JMNE")
            {
                get_label();
                if (PxArmCod32Net.expr_float != 0) Arm.cmp_stackf();
                else Arm.cmp_stack();
                PxArmCod32Net.errore = 0;
                Arm.jump_ne(PxArmCod32Net.label);
            }
        }
        static void compila_JMPLT()
        {
            if (PxArmCod32Net.cmd == "JMLT")
            {
                get_label();
                if (PxArmCod32Net.expr_float != 0) Arm.cmp_stackf();
                else Arm.cmp_stack();
                PxArmCod32Net.errore = 0;
                Arm.jump_lt(PxArmCod32Net.label);
            }
        }
        static void compila_JMPLE()
        {
            if (PxArmCod32Net.cmd == "JMLE")
            {
                get_label();
                if (PxArmCod32Net.expr_float != 0) Arm.cmp_stackf();
                else Arm.cmp_stack();
                PxArmCod32Net.errore = 0;
                Arm.jump_le(PxArmCod32Net.label);
            }
        }
        static void compila_JMPGT()
        {
            if (PxArmCod32Net.cmd == "JMGT")
            {
                get_label();
                if (PxArmCod32Net.expr_float != 0) Arm.cmp_stackf();
                else Arm.cmp_stack();
                PxArmCod32Net.errore = 0;
                Arm.jump_gt(PxArmCod32Net.label);
            }
        }
        static void compila_JMPGE()
        {
            if (PxArmCod32Net.cmd == "JMGE")
            {
                get_label();
                if (PxArmCod32Net.expr_float != 0) Arm.cmp_stackf();
                else Arm.cmp_stack();
                PxArmCod32Net.errore = 0;
                Arm.jump_ge(PxArmCod32Net.label);
            }
        }
        /// <summary>
        /// Flushes any deferred push, then emits push_label, so the value pushed comes from the
        /// label named on the line, not from an operand.
        /// </summary>
        static void compila_PUSA()
        {
            if (PxArmCod32Net.cmd == "PUSA")
            {
                Arm.scrivi_push();
                get_label();
                Arm.push_label(PxArmCod32Net.label);
                PxArmCod32Net.errore = 0;
            }
        }
        /// <summary>
        /// Calls a label with an argument-area size of 0, whereas CALL passes the size it sums from
        /// the argument types.
        /// </summary>
        static void compila_GOSUB()
        {
            if (PxArmCod32Net.cmd == "GOSUB")
            {
                Arm.scrivi_push();
                get_label();
                Arm.call_label(PxArmCod32Net.label, 0);
                PxArmCod32Net.errore = 0;
            }
        }
        /// <summary>
        /// Stores the frame size in stack_size. get_param needs it for negative stack offsets, and
        /// RETURN_FUNCTION passes it to end_fun, so the command must come before any local-variable
        /// operand or function return in the same function. The size text must be a plain integer,
        /// or Int32.Parse throws.
        /// </summary>
        static void compila_STACK()
        {
            if (PxArmCod32Net.cmd == "_$STACK_SIZE")
            {
                Arm.scrivi_push();
                get_label();
                stack_size = Int32.Parse(PxArmCod32Net.label);
                Arm.begin_fun(stack_size);
                PxArmCod32Net.errore = 0;
            }
        }
        /// <summary>
        /// Emits return_val with the byte size of the declared type, 8 for FLOAT down to 1 for CHAR
        /// and UCHAR, then end_fun and the return. A type outside this list, such as STRING, emits
        /// no return_val but still emits end_fun and the return.
        /// </summary>
        static void compila_RETF()
        {
            if (PxArmCod32Net.cmd == "RETURN_FUNCTION")
            {
                Arm.scrivi_push();
                get_label();
                if (PxArmCod32Net.label == "FLOAT") Arm.return_val(8);
                if (PxArmCod32Net.label == "LONG" || PxArmCod32Net.label == "ULONG") Arm.return_val(4);
                if (PxArmCod32Net.label == "INT" || PxArmCod32Net.label == "UINT") Arm.return_val(2);
                if (PxArmCod32Net.label == "CHAR" || PxArmCod32Net.label == "UCHAR") Arm.return_val(1);
                Arm.end_fun(stack_size);
                // When the last _$STB was a "BRK-2" record, its breakpoint is placed at the return
                // instruction rather than at the statement position.
                if (debug_ret != 0) { file_brk(debug_str, PxArmCod32Net.pc + PxArmCod32Net.start); }
                Arm.return_call();
                PxArmCod32Net.errore = 0;
            }
        }
        /// <summary>
        /// Plain RETURN emits neither return_val nor end_fun, only the flush, an optional
        /// breakpoint record and the return itself.
        /// </summary>
        static void compila_RETURN()
        {
            if (PxArmCod32Net.cmd == "RETURN")
            {
                Arm.scrivi_push();
                // debug_ret is cleared only by the next _$STB, so every RETURN or RETURN_FUNCTION
                // before then records debug_str again, each at its own address.
                if (debug_ret != 0) { file_brk(debug_str, PxArmCod32Net.pc + PxArmCod32Net.start); }
                Arm.return_call();
                PxArmCod32Net.errore = 0;
            }
        }
        /// <summary>
        /// Parses "CALL target rettype argtype..." and emits the call, then records how the
        /// returned register is pushed. For example, "CALL FN LONG INT FLOAT CHAR" gives str1 =
        /// LONG, j = 8 from INT and CHAR, and la2 = 1 from FLOAT. It then emits call_label("FN", 8)
        /// and defers a long register push.
        /// </summary>
        static void compila_CALL()
        {
            int la1, la2, j, i;
            char[] delimiters = { ' ', ',' };
            string str1 = "";
            if (PxArmCod32Net.cmd == "CALL")
            {
                la1 = 0; i = la1; la2 = la1; j = la1; string[] param = PxArmCod32Net.dati.Split(delimiters, true);
                // Field 0 is the command and field 1 is the target. Field 2 is the return type;
                // the rest are argument types. Each non-float argument adds 4 bytes to j, the byte
                // size of the argument area, while floats are only counted in la2.
                for (int k = 2; k < param.Length; k++)
                {
                    PxArmCod32Net.label = param[k];
                    if (i == 0) { str1 = PxArmCod32Net.label; i = 1; }
                    else
                    {
                        if (PxArmCod32Net.label == "FLOAT") la2++;
                        if (PxArmCod32Net.label == "LONG") { j += 4; }
                        if (PxArmCod32Net.label == "ULONG") { j += 4; }
                        if (PxArmCod32Net.label == "INT") { j += 4; }
                        if (PxArmCod32Net.label == "UINT") { j += 4; }
                        if (PxArmCod32Net.label == "CHAR") { j += 4; }
                        if (PxArmCod32Net.label == "UCHAR") { j += 4; }
                        if (PxArmCod32Net.label == "STRING") { j += 4; }
                        if (PxArmCod32Net.label == "PUNT") { j += 4; }
                    }
                }
                // A target with '#' is an absolute address, or the run-time stack when it contains
                // "STACK". Without '#' it is a label, and any deferred push must be flushed before
                // the call.
                if (param[1].Contains("#"))
                {
                    if (param[1].Contains("STACK"))
                    {
                        // Only the argument-area size reaches call_stack; the float count and
                        // return type are not passed on this path.
                        Arm.call_stack(j);
                    }
                    else
                    {
                        param[1] = param[1].Replace("#", "").Trim();
                        // After the '#' is removed, a target such as "#4096" is parsed as decimal.
                        // la2 and the return type are passed to the emitter only on this
                        // absolute-address path.
                        Arm.call_ad(Int32.Parse(param[1]), j, la2, str1);
                    }
                }
                else { Arm.scrivi_push(); Arm.call_label(param[1], j); }
                // The callee returns in a register. Its declared return type picks the deferred
                // push kind, and conversion makes the value match the current expression mode:
                // float results are truncated in an integer expression, and integers are widened
                // in a float expression.
                if (str1 == "FLOAT") { if (PxArmCod32Net.expr_float != 0) set_push_regf(); else Arm.cv_ftol(); }
                if (str1 == "LONG") { set_push_reg(); if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof(); }
                if (str1 == "INT") { set_push_regwe(); if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof(); }
                if (str1 == "UINT") { set_push_regw(); if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof(); }
                // For CHAR the deferred push is flushed before cv_ltof. The other integer types
                // emit the conversion while their push kind is still pending.
                if (str1 == "CHAR") { set_push_regbe(); if (PxArmCod32Net.expr_float != 0) { Arm.scrivi_push(); Arm.cv_ltof(); } }
                if (str1 == "UCHAR") { set_push_regb(); if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof(); }
                // If str1 matched none of the six types, for instance when the line lists no types
                // and str1 stays empty, this command sets no push kind and nothing from the call
                // is pushed.
                PxArmCod32Net.errore = 0;
            }
        }
        /// <summary>
        /// Kind 22, the float result register. It is set only for a FLOAT call result in a float
        /// expression.
        /// </summary>
        static void set_push_regf()
        {
            PxArmCod32Net.flag_push = 22;
        }
        /// <summary>
        /// Stores to the operand at var.ad through the _punt pop emitters with a last argument of
        /// 0, where ASSIGP uses 1 after loading an index with ld_punt. Float targets get cv_ltof in
        /// an integer expression, and integer targets get cv_ftol in a float expression.
        /// </summary>
        static void compila_ASSIGNY()
        {
            if (PxArmCod32Net.cmd == "ASSIGY")
            {
                get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                switch (var.form)
                {
                    case 1:
                        if (PxArmCod32Net.expr_float == 0) Arm.cv_ltof();
                        Arm.popf_punt(var.ad, 0);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 3:
                    case 19:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.pop_punt(var.ad, 0);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.popw_punt(var.ad, 0);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 86:
                    case 87:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.popb_punt(var.ad, 0);
                        PxArmCod32Net.errore = 0;
                        break;
                    // The band-64 forms convert and flush, then report error 2 without a store
                    // from the switch. The trailer after the switch still runs for them.
                    case 67:
                    case 68:
                    case 69:
                    case 70:
                    case 71:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.scrivi_push();
                        PxArmCod32Net.errore = 2;
                        break;
                    default:
                        PxArmCod32Net.errore = 2;
                        break;
                }
                // The mask tests only the band bits, so it matches every form from 64 to 79. Here
                // var.ad was not shifted as it is in ASSIGN, so the byte 5 below the relocated
                // address is set. With ad_vsd 8192 and offset 8, var.ad is 8220 and the byte at
                // 8215 is written.
                if ((var.form & 0xf0) == 64)
                { Arm.scrivi_push(); Arm.ldb_mem_k(var.ad - 5, 1); }
            }
        }
        /// <summary>
        /// Indexed store. ld_punt is given the element width in bytes (4, 2 or 1), and the pop
        /// emitters are then called with a last argument of 1. A float target (form 1) is rejected
        /// with error 2 before any code is emitted.
        /// </summary>
        static void compila_ASSIGNP()
        {
            if (PxArmCod32Net.cmd == "ASSIGP")
            {
                get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                switch (var.form)
                {
                    case 1:
                        PxArmCod32Net.errore = 2;
                        break;
                    case 3:
                    case 19:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.ld_punt(4);
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.pop_punt(var.ad, 1);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.ld_punt(2);
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.popw_punt(var.ad, 1);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 86:
                    case 87:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.ld_punt(1);
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.popb_punt(var.ad, 1);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 67:
                    case 68:
                    case 69:
                    case 70:
                    case 71:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        // ld_puntvsd emits no code and only logs a message. These forms therefore
                        // produce the conversions and a flush, followed by error 2.
                        ld_puntvsd();
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.scrivi_push();
                        PxArmCod32Net.errore = 2;
                        break;
                    default:
                        PxArmCod32Net.errore = 2;
                        break;
                }
                // Same band-64 trailer as ASSIGY: var.ad is unshifted, so the byte 5 below the
                // relocated address is set, even after an error 2 from the switch.
                if ((var.form & 0xf0) == 64)
                { Arm.scrivi_push(); Arm.ldb_mem_k(var.ad - 5, 1); }
            }
        }
        /// <summary>
        /// Vector store. A float element goes through push_pvet(var.ad, 3) and popf_vet. Integer
        /// elements use ld_punt with their byte width, then the pop_vet emitter of that width.
        /// </summary>
        static void compila_ASSIGNV()
        {
            if (PxArmCod32Net.cmd == "ASSIGV")
            {
                get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                switch (var.form)
                {
                    case 1:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.push_pvet(var.ad, 3);
                        if (PxArmCod32Net.expr_float == 0)
                            Arm.cv_ltof();
                        Arm.popf_vet(var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 3:
                    case 19:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.ld_punt(4);
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.pop_vet(var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.ld_punt(2);
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.popw_vet(var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 86:
                    case 87:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.ld_punt(1);
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.popb_vet(var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 67:
                    case 68:
                    case 69:
                    case 70:
                    case 71:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.scrivi_push();
                        PxArmCod32Net.errore = 2;
                        break;
                    default:
                        PxArmCod32Net.errore = 2;
                        break;
                }
                // As in ASSIGY and ASSIGP, the trailer writes the byte 5 below the unshifted
                // address and runs whatever errore the switch left.
                if ((var.form & 0xf0) == 64)
                { Arm.scrivi_push(); Arm.ldb_mem_k(var.ad - 5, 1); }
            }
        }
        /// <summary>
        /// Direct store to the relocated address in var.ad. It accepts more forms than the other
        /// ASSIGN variants: the band-64 forms 67 to 71 store normally, and the class-7 forms 98 to
        /// 103 go to pop_can.
        /// </summary>
        static void compila_ASSIGN()
        {
            // bit holds the width in bytes handed to pop_can, not a bit number. It stays 0 outside
            // the class-7 case.
            int bit = 0;
            if (PxArmCod32Net.cmd == "ASSIGN")
            {
                get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                // Classes in band 64 are shifted 4 bytes before the store. The trailing ldb_mem_k
                // at var.ad - 5 then writes 1 to the byte 1 below the original address, that is
                // ad_vsd + 20 + offset - 1.
                if ((var.form & 0xf0) == 64) var.ad = var.ad + 4;
                switch (var.form)
                {
                    // Only the plain float form 1 is stored as float. Float forms in other
                    // classes, such as 17 or 65, fall to error 2.
                    case 1:
                        if (PxArmCod32Net.expr_float == 0) Arm.cv_ltof();
                        Arm.pop_vf(var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 3:
                    case 19:
                    case 67:
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol();
                        Arm.pop_v(var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                    case 68:
                    case 69:
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol();
                        Arm.popw_v(var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 70:
                    case 71:
                    case 86:
                    case 87:
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol();
                        Arm.popb_v(var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 98:
                    case 99:
                    case 100:
                    case 101:
                    case 102:
                    case 103:
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol();
                        Arm.scrivi_push();
                        // pop_can is given a width in bytes from the form code. 102/103 are
                        // UCHAR/CHAR, so width 1. 100/101 are UINT/INT, so width 2. 98/99 are
                        // ULONG/LONG, so width 4.
                        if ((var.form == 103 || var.form == 102)) bit = 1;
                        if ((var.form == 101 || var.form == 100)) bit = 2;
                        if ((var.form == 99 || var.form == 98)) bit = 4;
                        Arm.pop_can(bit, var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    default:
                        PxArmCod32Net.errore = 2;
                        break;
                }
                // Runs even when the switch set error 2, as for form 65. With ad_vsd 8192 and
                // offset 8, var.ad went from 8220 to 8224 above, so the byte written is at 8219.
                if ((var.form & 0xf0) == 64)
                { Arm.scrivi_push(); Arm.ldb_mem_k(var.ad - 5, 1); }
            }
        }
        /// <summary>
        /// Emits push_pvet with a code of 3, 2, 1 or 0 for float, long, int and char elements,
        /// which matches their sizes of 8, 4, 2 and 1 bytes as powers of two.
        /// </summary>
        static public void compila_VECTP()
        {
            if (PxArmCod32Net.cmd == "VETP")
            {
                get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                switch (var.form)
                {
                    case 1:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.push_pvet(var.ad, 3);
                        PxArmCod32Net.errore = 2;
                        break;
                    case 3:
                    case 19:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.push_pvet(var.ad, 2);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.push_pvet(var.ad, 1);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 86:
                    case 87:
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ftol();
                        Arm.push_pvet(var.ad, 0);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 67:
                    case 68:
                    case 69:
                    case 70:
                    case 71:
                        ld_puntvsd();
                        PxArmCod32Net.errore = 0;
                        break;
                    default:
                        PxArmCod32Net.errore = 2;
                        break;
                }
            }
        }
        /// <summary>
        /// Emits no code and leaves errore alone. Each handler that calls it sets the error code
        /// itself.
        /// </summary>
        static void ld_puntvsd()
        {
            PxLinkerMessages.SetVerboseMessage("\r\n**** ERRORE: PUNTVSD;");
        }
        /// <summary>
        /// Pushes a vector element at the width and signedness its form gives: 5, 21 and 69 signed
        /// halfword; 4, 20 and 68 unsigned halfword; 7, 23, 71 and 87 signed byte; 6, 22, 70 and 86
        /// unsigned byte. Band-64 forms skip the ld_punt index step.
        /// </summary>
        static void compila_VECT()
        {
            if (PxArmCod32Net.cmd == "VECT")
            {
                get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                // Only form 67 gets the byte store at var.ad + 10 before and after the access, as
                // in PUSH. The other band-64 forms go through the switch without it.
                if (var.form == 67) Arm.ldb_mem_k(var.ad + 10, 1);
                // Band-64 vector access is not supported and only logs a message. The switch below
                // still runs for form 67.
                if ((var.form & 0xf0) == 64)
                {
                    ld_puntvsd();
                }
                switch (var.form)
                {
                    case 1:
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol();
                        Arm.pushf_vet(var.ad, 1);
                        // The float element is pushed, and in an integer expression it is
                        // truncated afterwards.
                        if (PxArmCod32Net.expr_float == 0) Arm.cv_ftol();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 3:
                    case 19:
                    case 67:
                        if (var.form != 67)
                        {
                            if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol();
                            Arm.ld_punt(4);
                        }
                        Arm.push_vet(var.ad);
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 5:
                    case 21:
                    case 69:
                        if (var.form != 69)
                        {
                            if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol();
                            Arm.ld_punt(2);
                        }
                        Arm.pushwe_vet(var.ad);
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 4:
                    case 20:
                    case 68:
                        if (var.form != 68)
                        {
                            if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol();
                            Arm.ld_punt(2);
                        }
                        Arm.pushw_vet(var.ad);
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 7:
                    case 23:
                    case 71:
                    case 87:
                        if (var.form != 71)
                        {
                            if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol();
                            Arm.ld_punt(1);
                        }
                        Arm.pushbe_vet(var.ad, 1);
                        if (PxArmCod32Net.expr_float != 0) { Arm.scrivi_push(); Arm.cv_ltof(); }
                        PxArmCod32Net.errore = 0;
                        break;
                    case 6:
                    case 22:
                    case 70:
                    case 86:
                        if (var.form != 70)
                        {
                            if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol();
                            Arm.ld_punt(1);
                        }
                        Arm.pushb_vet(var.ad);
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    default:
                        PxArmCod32Net.errore = 2;
                        break;
                }
                if (var.form == 67) { Arm.scrivi_push(); Arm.ldb_mem_k(var.ad + 10, 1); }
            }
        }
        /// <summary>
        /// Pushes the value read through a _punt emitter with an offset argument of 0, chosen by
        /// width and signedness. It clears errore before the switch and, unlike PUSH, does not
        /// flush a deferred push first.
        /// </summary>
        static public void compila_PUSHY()
        {
            if (PxArmCod32Net.cmd == "PUSY")
            {
                get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                PxArmCod32Net.errore = 0;
                switch (var.form)
                {
                    case 1:
                        Arm.pushf_punt(var.ad, 0);
                        if (PxArmCod32Net.expr_float == 0) Arm.cv_ftol();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 2:
                    case 3:
                    case 19:
                    case 67:
                        Arm.push_punt(var.ad, 0);
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 5:
                    case 21:
                        Arm.pushwe_punt(var.ad, 0);
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 4:
                    case 20:
                        Arm.pushw_punt(var.ad, 0);
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 7:
                    case 23:
                    case 71:
                    case 87:
                        Arm.pushbe_punt(var.ad, 0);
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 6:
                    case 22:
                    case 70:
                    case 86:
                        Arm.pushb_punt(var.ad, 0);
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    default:
                        PxArmCod32Net.errore = 2;
                        break;
                }
            }
        }
        /// <summary>
        /// Indexed variant of PUSY: ld_punt loads the index, then the _punt emitter is called with
        /// a last argument of 1. A float element (form 1) reports error 2 and emits nothing.
        /// </summary>
        static public void compila_PUSHX()
        {
            if (PxArmCod32Net.cmd == "PUSX")
            {
                get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                PxArmCod32Net.errore = 0;
                switch (var.form)
                {
                    case 1:
                        PxArmCod32Net.errore = 2;
                        break;
                    case 2:
                    case 3:
                    case 19:
                    case 67:
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol();
                        Arm.ld_punt(4);
                        Arm.push_punt(var.ad, 1);
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 5:
                    case 21:
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol();
                        Arm.ld_punt(2);
                        Arm.pushwe_punt(var.ad, 1);
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 4:
                    case 20:
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol();
                        Arm.ld_punt(2);
                        Arm.pushw_punt(var.ad, 1);
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 7:
                    case 23:
                    case 71:
                    case 87:
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol();
                        Arm.ld_punt(4);
                        Arm.pushbe_punt(var.ad, 1);
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 6:
                    case 22:
                    case 70:
                    case 86:
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ftol();
                        Arm.ld_punt(4);
                        Arm.pushb_punt(var.ad, 1);
                        if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    default:
                        PxArmCod32Net.errore = 2;
                        break;
                }
            }
        }
        /// <summary>
        /// Pushes one bit of the operand, with the bit number read by get_param1. The allowed range
        /// is 0 to 31, 15 or 7 by width, as in set_bit.
        /// </summary>
        static public void compila_PUSHB()
        {
            if (PxArmCod32Net.cmd == "PUSB")
            {
                Arm.scrivi_push();
                get_param1(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                if (var.form == 67) Arm.ldb_mem_k(var.ad + 10, 1);
                switch (var.form)
                {
                    case 3:
                    case 19:
                    case 67:
                        // Unlike set_bit, push_bit below is emitted even when the bit or form
                        // check fails. The caller must act on errore.
                        if (var.bit < 0 || var.bit > 31) PxArmCod32Net.errore = 7;
                        else
                            PxArmCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                    case 68:
                    case 69:
                        if (var.bit < 0 || var.bit > 15) PxArmCod32Net.errore = 7;
                        else
                            PxArmCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 70:
                    case 71:
                    case 86:
                    case 87:
                        if (var.bit < 0 || var.bit > 7) PxArmCod32Net.errore = 7;
                        else
                            PxArmCod32Net.errore = 0;
                        break;
                    default:
                        PxArmCod32Net.errore = 2;
                        break;
                }
                Arm.push_bit(var.ad, var.bit);
                if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                if (var.form == 67) { Arm.scrivi_push(); Arm.ldb_mem_k(var.ad + 10, 1); }
            }
        }
        /// <summary>
        /// Defers a push of the operand's relocated address instead of its value. Nothing is
        /// emitted until the next scrivi_push.
        /// </summary>
        static public void compila_PUSHP()
        {
            if (PxArmCod32Net.cmd == "PUSP")
            {
                Arm.scrivi_push();
                get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                PxArmCod32Net.errore = 0;
                // For stack-class operands, only integer and pointer forms may have their address
                // pushed. For other classes the address is pushed unchecked.
                if (var.tipo == 9)
                {

                    switch (var.form)
                    {
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 67:
                        case 70:
                        case 71:
                        case 86:
                        case 87:
                            set_push_ad(var.ad);
                            break;
                        default:
                            PxArmCod32Net.errore = 2;
                            break;
                    }
                }
                else { set_push_ad(var.ad); }
            }
        }
        /// <summary>
        /// Same checks and band-64 stores as PUSB, but it emits push_bitn in place of push_bit.
        /// </summary>
        static public void compila_PUSHBN()
        {
            if (PxArmCod32Net.cmd == "PUSN")
            {
                Arm.scrivi_push();
                get_param1(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                if (var.form == 67) Arm.ldb_mem_k(var.ad + 10, 1);
                switch (var.form)
                {
                    case 3:
                    case 19:
                    case 67:
                        if (var.bit < 0 || var.bit > 31) PxArmCod32Net.errore = 7;
                        else
                            PxArmCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                    case 68:
                    case 69:
                        if (var.bit < 0 || var.bit > 15) PxArmCod32Net.errore = 7;
                        else
                            PxArmCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 70:
                    case 71:
                    case 86:
                    case 87:
                        if (var.bit < 0 || var.bit > 7) PxArmCod32Net.errore = 7;
                        else
                            PxArmCod32Net.errore = 0;
                        break;
                    default:
                        PxArmCod32Net.errore = 2;
                        break;
                }
                Arm.push_bitn(var.ad, var.bit);
                if (PxArmCod32Net.expr_float != 0) Arm.cv_ltof();
                if (var.form == 67) { Arm.scrivi_push(); Arm.ldb_mem_k(var.ad + 10, 1); }
            }
        }
        /// <summary>
        /// Direct operand push. Variables and constants are not emitted here but deferred through
        /// set_push_*, so the push instruction appears at the next scrivi_push. Only the class-7
        /// forms call an emitter for the load itself.
        /// </summary>
        static public void compila_PUSH()
        {
            // PUSH and PUSW share one handler, and the form alone decides the width.
            if (PxArmCod32Net.cmd == "PUSH" || PxArmCod32Net.cmd == "PUSW")
            {
                Arm.scrivi_push();
                get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
                // Forms in band 64 that use index 67 store 1 in the byte 10 past the address
                // before the access, and store it again after. The second store is preceded by
                // scrivi_push, so that the deferred push is emitted first.
                if (var.form == 67) Arm.ldb_mem_k(var.ad + 10, 1);
                switch (var.form)
                {
                    case 1:
                        set_push_vf(var.ad);
                        if (PxArmCod32Net.expr_float == 0)
                            Arm.cv_ftol();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 3:
                    case 19:
                    case 67:
                        set_push_v(var.ad);
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 5:
                    case 21:
                    case 69:
                        set_pushwe_v(var.ad);
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 4:
                    case 20:
                    case 68:
                        set_pushw_v(var.ad);
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 7:
                    case 23:
                    case 71:
                    case 87:
                        set_pushbe_v(var.ad);
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 6:
                    case 22:
                    case 70:
                    case 86:
                        set_pushb_v(var.ad);
                        if (PxArmCod32Net.expr_float != 0)
                            Arm.cv_ltof();
                        PxArmCod32Net.errore = 0;
                        break;
                    case 33:
                    case 35:
                        // In a float expression the constant goes out as a double even when it is
                        // written as an integer. For example, "#5" typed LONG gives var.f 5.0, so
                        // push_v1 = 0 and push_v2 = 0x40140000. Other immediate types, such as INT
                        // at form 37, fall to error 2.
                        if (PxArmCod32Net.expr_float != 0) set_push_kf(var.f);
                        else set_push_k(var.ad);
                        PxArmCod32Net.errore = 0;
                        break;
                    case 40:
                        // For a string literal, var.ad is the string's index. It is replaced by
                        // the stored offset from STRING.$$$ plus the image start, so that an
                        // absolute address is pushed.
                        PxArmCod32Net.errore = 0; var.ad = Cp.cerca_stringa(var.ad) + PxArmCod32Net.start;
                        set_push_k(var.ad);
                        break;
                    case 98:
                    case 99:
                    case 100:
                    case 101:
                    case 102:
                    case 103:
                        Arm.push_can(var.ad);
                        // After push_can the result is in the register. The push kind must match
                        // the width and signedness so that later code extends it correctly: 102 is
                        // zero-extended byte, 103 sign-extended byte, 100/101 halfword, and the
                        // rest full word.
                        if (var.form == 102) set_push_regb();
                        else if (var.form == 103) set_push_regbe();
                        else if (var.form == 100) set_push_regw();
                        else if (var.form == 101) set_push_regwe();
                        else set_push_reg();
                        if (PxArmCod32Net.expr_float != 0) { Arm.scrivi_push(); Arm.cv_ltof(); }
                        PxArmCod32Net.errore = 0;
                        break;
                    default:
                        PxArmCod32Net.errore = 2;
                        break;
                }
                if (var.form == 67) { Arm.scrivi_push(); Arm.ldb_mem_k(var.ad + 10, 1); }
            }
        }
        /// <summary>
        /// Same as get_param, but for bit operands laid out as "value,bit,class,type". It has no
        /// stack storage class 9 and no class 7, so those become form -1.
        /// </summary>
        static public void get_param1(string ps)
        {
            // la1 ends as 32 if the last field carrying a marker had '#', and as 0 if it had '@'.
            // A field with both counts as '#', because that test comes second.
            int la1 = 0;
            string str;
            string[] pars = ps.Split(',');
            for (int i = 0; i < pars.Length; i++)
            {
                if (pars[i].Contains("@"))
                {
                    la1 = 0;
                    pars[i] = pars[i].Replace("@", "").Trim();
                }
                if (pars[i].Contains("#"))
                {
                    la1 = 32;
                    pars[i] = pars[i].Replace("#", "").Trim();
                }
            }

            // The float test is made on the class field, pars[2], while the type name is in
            // pars[3]. For any integer operand var.ad is parsed from pars[0].
            if (pars[2] == "FLOAT") var.f = BuilderUtils.atof(pars[0]);
            else var.ad = Int32.Parse(pars[0]);
            // var.bit is parsed as an sbyte, so the text must be within -128 to 127. The range
            // checks against the form come later, in set_bit, res_bit and the PUSB and PUSN
            // handlers.
            var.bit = sbyte.Parse(pars[1]);
            var.tipo = sbyte.Parse(pars[2]);
            str = pars[3];
            if (str == "FLOAT") var.form = (sbyte)(1 + la1);
            else if (str == "LONG") var.form = (sbyte)(3 + la1);
            else if (str == "ULONG") var.form = (sbyte)(2 + la1);
            else if (str == "INT") var.form = (sbyte)(5 + la1);
            else if (str == "UINT") var.form = (sbyte)(4 + la1);
            else if (str == "CHAR") var.form = (sbyte)(7 + la1);
            else if (str == "UCHAR") var.form = (sbyte)(6 + la1);
            else if (str == "STRING") var.form = (sbyte)(8 + la1);
            else var.form = -1;
            // Immediate operands keep their form in the +32 band and skip both relocation and
            // test_align.
            if (la1 == 32) return;

            // Worked example: "12,3,1,INT" gives var.ad 12 + ad_var, bit 3, class 1 and form 5.
            // The same text with class 4 gives var.ad 12 + ad_vsd + 20 and form 69.
            if (var.tipo == 1) var.ad = var.ad + PxArmCod32Net.ad_var;
            else if (var.tipo == 8) var.ad = var.ad + PxArmCod32Net.START_VSTATIC;
            else if (var.tipo == 6) var.ad = var.ad + PxArmCod32Net.START_VSYS;
            else if (var.tipo == 4) { var.ad = var.ad + PxArmCod32Net.ad_vsd + 20; var.form += 64; if (PxArmCod32Net.ad_vsd == 0) var.form = -1; }
            else if (var.tipo == 3) { var.ad = var.ad + PxArmCod32Net.ad_vcb; var.form += 16; if (PxArmCod32Net.ad_vcb == 0) var.form = -1; }
            else if (var.tipo == 5) { var.ad = var.ad + PxArmCod32Net.ad_vsd; var.form += 80; if (PxArmCod32Net.ad_vsd == 0) var.form = -1; }
            else var.form = -1;
            test_align();
        }
        /// <summary>
        /// Parses the operand list "value,class,type" that follows the command, and fills var.ad,
        /// var.f, var.tipo and var.form. Fewer than three comma-separated fields throws.
        /// </summary>
        static public void get_param(string ps)
        {
            // Marker handling is the same as in get_param1: the last marker seen across the fields
            // decides between direct (0) and immediate (32).
            int la1 = 0;
            string str;
            string[] pars = ps.Split(',');
            // Markers are stripped from every field, so a '#' on the class or type field also
            // makes the operand immediate.
            for (int i = 0; i < pars.Length; i++)
            {
                if (pars[i].Contains("@"))
                {
                    la1 = 0;
                    pars[i] = pars[i].Replace("@", "").Trim();
                }
                if (pars[i].Contains("#"))
                {
                    la1 = 32;
                    pars[i] = pars[i].Replace("#", "").Trim();
                }
            }

            // A float constant does not parse as an integer, so its address falls back to 0. The
            // value itself is then taken from var.f on the next line.
            try
            {
                // For "#5,1,LONG" the '#' is already stripped, so var.ad is 5 and var.f is 5.0.
                // Class 1 is parsed but not applied, and form 35 is returned before relocation.
                var.ad = Int32.Parse(pars[0]);
            }
            catch
            {
                var.ad = 0;
            }
            // var.f is filled for every operand, so integer text also yields its float value. PUSH
            // uses that value for a long constant in a float expression.
            var.f = BuilderUtils.atof(pars[0]);
            // Class 9 is the stack frame. A non-negative value becomes PARSTACK_OFFSET + value +
            // START_VSTACK. A negative one becomes VARSTACK_OFFSET + START_VSTACK - stack_size -
            // value, so with stack_size 16 and value -8 it is VARSTACK_OFFSET + START_VSTACK - 8.
            var.tipo = sbyte.Parse(pars[1]);
            // The type name must match exactly, in upper case. An unknown name leaves form -1, and
            // the band offsets then turn it into 15, 63, 79 or 95 instead of keeping it at -1.
            str = pars[2];
            if (str == "FLOAT") var.form = (sbyte)(1 + la1);
            else if (str == "LONG") var.form = (sbyte)(3 + la1);
            else if (str == "ULONG") var.form = (sbyte)(2 + la1);
            else if (str == "INT") var.form = (sbyte)(5 + la1);
            else if (str == "UINT") var.form = (sbyte)(4 + la1);
            else if (str == "CHAR") var.form = (sbyte)(7 + la1);
            else if (str == "UCHAR") var.form = (sbyte)(6 + la1);
            else if (str == "STRING") var.form = (sbyte)(8 + la1);
            else var.form = -1;
            // A '#' operand is an immediate: form is scalar code + 32 (33 for float, 35 for long).
            // It needs no relocation, so the storage-class mapping is skipped.
            if (la1 == 32) return;

            // Addresses are relocated by storage class. Classes 4, 3 and 5 also move form into
            // bands +64, +16 and +80, which the compila_* switches match on. If the base for the
            // class is zero, form becomes -1, and every caller then reports error 2.
            if (var.tipo == 1) var.ad = var.ad + PxArmCod32Net.ad_var;
            else if (var.tipo == 8) var.ad = var.ad + PxArmCod32Net.START_VSTATIC;
            else if (var.tipo == 9) { if (var.ad >= 0) var.ad = Arm.PARSTACK_OFFSET + var.ad + Arm.START_VSTACK; else var.ad = -var.ad - stack_size + Arm.VARSTACK_OFFSET + Arm.START_VSTACK; }
            else if (var.tipo == 6) var.ad = var.ad + PxArmCod32Net.START_VSYS;
            else if (var.tipo == 4) { var.ad = var.ad + PxArmCod32Net.ad_vsd + 20; var.form += 64; if (PxArmCod32Net.ad_vsd == 0) var.form = -1; }
            else if (var.tipo == 3) { var.ad = var.ad + PxArmCod32Net.ad_vcb; var.form += 16; if (PxArmCod32Net.ad_vcb == 0) var.form = -1; }
            else if (var.tipo == 5) { var.ad = var.ad + PxArmCod32Net.ad_vsd; var.form += 80; if (PxArmCod32Net.ad_vsd == 0) var.form = -1; }
            else if (var.tipo == 7) { var.form += 96; }
            else var.form = -1;
            test_align();
        }
        static void test_align()
        {
        }
        static public void compila_LABEL()
        {
            if (PxArmCod32Net.cmd == "LABEL")
            {
                // g copies fglobal, so the per-label overrides below never change the shared
                // setting.
                sbyte g = PxArmCod32Net.fglobal;
                sbyte to = 0;
                // scrivi_push runs before the label is recorded, so a pending push is emitted
                // ahead of the label, in the code that falls into it.
                Arm.scrivi_push(); get_label();
                // $TASK and $INIT record their absolute entry addresses and emit push_pc. Any
                // label starting with '$' is kept local even when fglobal is set.
                // PxArmCod32Net.label must be non-empty, or label[0] throws.
                if (PxArmCod32Net.label == "$TASK")
                {
                    PxArmCod32Net.task = PxArmCod32Net.pc + PxArmCod32Net.start;
                    to = 1;
                    g = 0;
                }
                if (PxArmCod32Net.label == "$INIT")
                {
                    PxArmCod32Net.init = PxArmCod32Net.pc + PxArmCod32Net.start;
                    to = 1;
                    g = 0;
                }
                if (PxArmCod32Net.label[0] == '$') g = 0;
                // The listing line goes to t for every label, local or global. For LOOP at pc 64
                // with start 4096, a global entry reads "LOOP 4160 4096" followed by START_CODE,
                // and a local entry reads "LOOP 64". Numbers are written in decimal.
                BuilderUtils.fprintf(PxArmCod32Net.t, "\r\n{0}:\t\t;", PxArmCod32Net.label);
                // A label is a jump target, so register contents cached from straight-line code
                // cannot be trusted here. Both caches are invalidated.
                Arm.opt_r6 = -1; Arm.opt_r5 = -1;
                // Global labels are written with absolute address, image start and code start.
                // Local labels are written with their pc offset only. cerca_label relies on this,
                // subtracting start from global entries only.
                if (g != 0)
                { BuilderUtils.fprintf(PxArmCod32Net.global, "{0} {1} {2} {3}\r\n", PxArmCod32Net.label, PxArmCod32Net.pc + PxArmCod32Net.start, PxArmCod32Net.start, PxArmCod32Net.START_CODE); }
                else { BuilderUtils.fprintf(PxArmCod32Net.lb, "{0} {1}\r\n", PxArmCod32Net.label, PxArmCod32Net.pc); }
                // push_pc is emitted only for $TASK and $INIT, after their entry address has been
                // stored in task or init.
                if (to == 1) Arm.push_pc();
                PxArmCod32Net.errore = 0;
            }
        }
        /// <summary>
        /// Handles breakpoint markers of the form "_$STB field1 field2 ...". The first get_label
        /// skips field1, and the second reads field2 into label, while file_brk parses the whole
        /// line. No scrivi_push runs here, so the address recorded is pc before any push still
        /// deferred.
        /// </summary>
        static public void compila_DEBUG()
        {
            if (PxArmCod32Net.cmd == "_$STB")
            {
                // Cleared on every marker, so a BRK-2 deferral lasts only until the next _$STB.
                debug_ret = 0;
                get_label();
                get_label();
                // The second token decides placement: "BRK-2" defers the record to the next
                // RETURN/RETURN_FUNCTION, and anything else records it at the current pc.
                if (PxArmCod32Net.label == "BRK-2") { debug_ret = 1; debug_str = PxArmCod32Net.dati; }
                else { file_brk(PxArmCod32Net.dati, PxArmCod32Net.pc + PxArmCod32Net.start); }
                // With "BRK-2" as field2, file_brk later strips three characters from it, so brk2
                // becomes -2. obrk1 is then negative, and the file_brk call after that always
                // writes this record.
                PxArmCod32Net.errore = 0;
            }
        }
        /// <summary>
        /// Set by a BRK-2 marker and cleared by every _$STB. While it is set, RETURN and
        /// RETURN_FUNCTION each call file_brk with debug_str.
        /// </summary>
        public static sbyte debug_ret = 0;
        /// <summary>
        /// The whole _$STB line, saved for the deferred breakpoint record.
        /// </summary>
        public static string debug_str;
        /// <summary>
        /// Reads one token from dati starting at j. Leading spaces are skipped, then characters
        /// above space, up to 127 and other than ',' are collected. j is left on the first
        /// character not taken, and k holds the token length.
        /// </summary>
        static public void get_label()
        {
            // For "JMP  L5,x" with j at 3, the label is "L5", j ends at 7 on the comma and k is 2.
            // A token that stops on a comma leaves j there, so a following call returns an empty
            // label. The space-skip loop has no length check, so dati must hold a non-space
            // character at or after j.
            string label1 = "";
            while (PxArmCod32Net.dati[PxArmCod32Net.j] == ' ') PxArmCod32Net.j++;
            for (PxArmCod32Net.k = 0; (PxArmCod32Net.j < PxArmCod32Net.dati.Length && (PxArmCod32Net.dati[PxArmCod32Net.j] > ' ' && PxArmCod32Net.dati[PxArmCod32Net.j] <= 127 && PxArmCod32Net.dati[PxArmCod32Net.j] != ',')); PxArmCod32Net.j++, PxArmCod32Net.k++)
                label1 += PxArmCod32Net.dati[PxArmCod32Net.j];
            PxArmCod32Net.label = label1;
        }
        /// <summary>
        /// The one breakpoint record that file_brk holds back, with its address suffix and CRLF. It
        /// is null until the first call.
        /// </summary>
        static string str_brk;
        /// <summary>
        /// obrk1 and obrk2 keep the previous record's breakpoint numbers, and on keeps its line
        /// number. file_brk compares them with the next record.
        /// </summary>
        static int obrk1, obrk2, on;
        /// <summary>
        /// Operands for the pending push that flag_push describes. Both keep their old values when
        /// a push kind does not use them.
        /// </summary>
        public static int push_v1 = 0, push_v2 = 0;
        /// <summary>
        /// Frame size from the last _$STACK_SIZE, read by get_param and RETURN_FUNCTION. It is not
        /// reset between functions.
        /// </summary>
        public static int stack_size = 0;
        /// <summary>
        /// Parses a debugger breakpoint line laid out as space-separated fields. Field 1 loses its
        /// first character and becomes the line number n. Field 2 loses three characters and
        /// becomes brk2. Field 3, if it contains "BRK", loses three characters and becomes brk1;
        /// otherwise brk1 stays at -1. Fewer than three fields, or non-numeric text, throws.
        /// </summary>
        static public void file_brk(string dbs, int ad)
        {
            // brk1 stays -1 when the fourth field has no BRK. The stored obrk2 is then negative,
            // which by itself makes the next call write this record.
            int brk1 = -1;
            string[] dati = dbs.Split(' ');
            // Remove(0, 1) and Remove(0, 3) cut the first one and the first three characters,
            // whatever they are. For example, "L12" becomes 12 and "BRK15" becomes 15.
            dati[1] = dati[1].Remove(0, 1);
            int n = int.Parse(dati[1]);
            dati[2] = dati[2].Remove(0, 3);
            int brk2 = int.Parse(dati[2]);
            // dati[3] is read whether or not the line has it, so dbs needs at least four
            // space-separated fields.
            if (dati[3].Contains("BRK"))
            {
                dati[3] = dati[3].Remove(0, 3);
                brk1 = int.Parse(dati[3]);
            }
            // A pending record is written only when the new record breaks this rule: the previous
            // breakpoint numbers must lie in the range from the previous line number up to, but
            // not including, the new line number n. If either number is negative, not below n, or
            // not above the old line number, the held text is flushed. Otherwise the held text is
            // overwritten by the new record and never written.
            if (obrk1 >= n || obrk2 >= n || obrk1 < 0 || obrk2 < 0 || obrk1 <= on || obrk2 <= on)
            {
                // Trace: a held record "X L12 BRK15 BRK16" leaves obrk1 15, obrk2 16 and on 12. A
                // next record with n 20 passes no test, so the held record is dropped. One with n
                // 14 hits 15 >= 14, so the held record is written before it is replaced.
                BuilderUtils.fprintf(PxArmCod32Net.fbp, str_brk);
            }
            // The current record is only kept here, not written. It is emitted by the next
            // file_brk call that passes the test above, or by close_brk. Format example: dbs "X
            // L12 BRK3 BRK4" with ad 4096 is stored as "X L12 BRK3 BRK4 #4096".
            str_brk = dbs + " #" + ad.ToString() + "\r\n";
            // obrk1 takes brk2 from field 2, and obrk2 takes brk1 from field 3. The test treats
            // both alike, so this order does not change which records are written.
            obrk1 = brk2; obrk2 = brk1; on = n;
        }
    }
}
