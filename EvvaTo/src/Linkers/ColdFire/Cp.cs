/*
 * Translates one intermediate command at a time into ColdFire output. tab_compila offers the
 * current command, held in PxCod32Net.cmd with its operand text in PxCod32Net.dati from index
 * PxCod32Net.j, to every handler, and each handler in this class acts only when the command equals
 * its own string, emitting code through ColdFire and setting PxCod32Net.errore. Operand text is
 * parsed by get_param or get_param1 into the shared @var record: address, float value, bit, kind,
 * and a numeric form that combines the data type with the storage kind. Operand handlers switch on
 * that form to pick width-specific ColdFire calls, and plain value pushes are often only recorded
 * as a mode in PxCod32Net.flag_push with operands in push_v1 and push_v2. Some state carries from
 * one command to later ones: stack_size from _$STACK_SIZE, the deferred breakpoint set by _$STB,
 * and one buffered breakpoint line that file_brk holds and close_brk writes.
 */
using EvvaTo.Utility;
using System;
using System.IO;

/// <summary>
/// Compilatore di programmi PX
/// </summary>
namespace EvvaTo.Linkers.ColdFire
{
    /// <summary>
    /// All members are static and there is no per-instance state, so a value set by one command,
    /// such as stack_size or debug_ret, stays in force for every later command until it is
    /// overwritten.
    /// </summary>
    public class Cp
    {
        /// <summary>
        /// Joined by plain string concatenation with STRING.$$$ in cerca_stringa, so a directory
        /// value needs its trailing separator.
        /// </summary>
        public static string AppPath = string.Empty;

        /// <summary>
        /// Entry i equals 1 &lt;&lt; i for i from 0 to 31, so set_bit can OR a single bit into
        /// memory; for example mskor[5] is 32 and mskor[31] is 2147483648.
        /// </summary>
        public static uint[] mskor = new uint[]{
        1U, 2U, 4U, 8U, 16U, 32U, 64U,
        128U, 256U, 512U, 1024U, 2048U, 4096U, 8192U, 16384U, 32768U,
        65536U, 131072U, 262144U, 524288U, 1048576U, 2097152U, 4194304U, 8388608U, 16777216U, 33554432U, 67108864U,
        134217728U, 268435456U, 536870912U, 1073741824U, 2147483648U
        };
        /// <summary>
        /// Entry i is the bitwise complement of mskor[i], all ones except bit i, so res_bit can AND
        /// a single bit out; for example mskand[0] is 4294967294 (0xFFFFFFFE) and mskand[5] is
        /// 4294967263.
        /// </summary>
        public static uint[] mskand = new uint[]{
        4294967294U, 4294967293U, 4294967291U, 4294967287U, 4294967279U, 4294967263U, 4294967231U,
        4294967167U, 4294967039U, 4294966783U, 4294966271U, 4294965247U, 4294963199U, 4294959103U, 4294950911U, 4294934527U,
        4294901759U, 4294836223U, 4294705151U, 4294443007U, 4293918719U, 4292870143U, 4290772991U, 4286578687U, 4278190079U, 4261412863U, 4227858431U,
        4160749567U, 4026531839U, 3758096383U, 3221225471U, 2147483647U
        };

        /// <summary>
        /// Breakpoint line that file_brk holds back until the next call decides whether to write
        /// it; close_brk writes whatever line is still held at the end.
        /// </summary>
        private static string str_brk;
        /// <summary>
        /// obrk1 and obrk2 keep the line numbers parsed from the held breakpoint line, its third
        /// field and its optional BRK field; obrk2 is -1 when that line had no BRK field.
        /// </summary>
        private static int obrk1;
        private static int obrk2;
        /// <summary>
        /// Line number from the second field of the held breakpoint line. init_brk sets it to -1
        /// and both obrk values to 0, so for a first line number above 0 the first file_brk call
        /// finds nothing to flush.
        /// </summary>
        private static int on;
        /// <summary>
        /// Operand recorded by the set_push_* methods. push_v2 is written only by set_push_kf,
        /// which stores the low four bytes of a double there and the high four bytes here.
        /// </summary>
        static public int push_v1;
        static public int push_v2;
        /// <summary>
        /// Set to 1 by a _$STB command whose second token is BRK-2. Every later RETURN or
        /// RETURN_FUNCTION then calls file_brk with debug_str at its own address, until the next
        /// _$STB resets the flag to 0.
        /// </summary>
        static public sbyte debug_ret;
        /// <summary>
        /// Whole command line saved from that _$STB. It reaches file_brk unchanged, so it must keep
        /// the space-separated layout that file_brk parses.
        /// </summary>
        static public string debug_str;
        /// <summary>
        /// Set by _$STACK_SIZE and read by begin_fun, by end_fun in RETURN_FUNCTION, and by
        /// get_param for negative tipo 9 offsets. It keeps its last value across functions until
        /// the next _$STACK_SIZE.
        /// </summary>
        static public int stack_size;

        /// <summary>
        /// Writes the last held breakpoint line, then flushes and closes PxCod32Net.fbp. It must
        /// run after the final file_brk call; once the writer is closed, file_brk can no longer
        /// write to it.
        /// </summary>
        public static void close_brk()
        {
            BuilderUtils.fprintf(PxCod32Net.fbp, str_brk);
            PxCod32Net.fbp.Flush();
            PxCod32Net.fbp.Close();
        }

        /// <summary>
        /// Resets the breakpoint buffer before a compilation. With obrk1 = obrk2 = 0 and on = -1,
        /// none of the flush conditions in file_brk hold when the first line number is above 0, so
        /// the still-empty str_brk is not written.
        /// </summary>
        public static void init_brk()
        {
            obrk1 = obrk2 = 0;
            on = -1;
        }

        public static int cerca_label(string str, string pth)
        {
            string s;
            string lbl;
            int n = 0;

            // pth is concatenated directly with the file name, so it must end with a directory
            // separator.
            StreamReader fin = new StreamReader(pth + "LB.$$$");

            while ((s = fin.ReadLine()) != null)
            {
                string[] arrayStr1 = s.Split(new char[] { ' ' });
                lbl = arrayStr1[0];
                // Field 1 is parsed before the name is compared, so every line read before a match
                // must have a numeric second field, not just the matching one; a malformed line
                // throws.
                n = int.Parse(arrayStr1[1]);
                if (lbl == str)
                {
                    fin.Close();
                    return n;
                }
            }

            fin.Close();

            // Reached only when no local entry matched; the first reader is closed before the
            // second file is opened.
            fin = new StreamReader(pth + "global.$$$");

            if (fin == null)
                return -1;

            n = 0;

            while ((s = fin.ReadLine()) != null)
            {
                string[] arrayStr2 = s.Split(new char[] { ' ' });
                lbl = arrayStr2[0];
                n = int.Parse(arrayStr2[1]);
                if (lbl == str)
                {
                    fin.Close();
                    // Global entries store pc + start of the defining code, so subtracting the
                    // current start gives an offset comparable to the local entries. For example,
                    // a stored 4196 with start 4096 returns 100.
                    return n - PxCod32Net.start;
                }
            }

            fin.Close();
            return -1;
        }

        #region Compila Comandi

        /// <summary>
        /// Offers the current command to every handler in turn. Each handler in this class compares
        /// PxCod32Net.cmd with its own command string, and no two of those strings are equal, so at
        /// most one of them acts for a command and their relative order here does not matter. When
        /// none matches, PxCod32Net.errore keeps the value it had on entry. Handlers that read
        /// operands expect PxCod32Net.j to index the text that follows the command in
        /// PxCod32Net.dati.
        /// </summary>
        public static void tab_compila()
        {
            ColdFire.compila_PROT();
            ColdFire.compila_UNPROT();
            Cp.compila_DEBUG();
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

            compila_ADD(); /* + */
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

            compila_AND(); /* & */
            compila_OR();
            compila_XOR();
            compila_NOT();
            compila_SHR();
            compila_SHL();

            compila_EQ(); /* = */
            compila_NEQ();
            compila_GT(); /* > */
            compila_GE(); /* >= */
            compila_LT(); /* < */
            compila_LE(); /* <= */

            compila_ANDC(); /* && */
            compila_ORC(); /* || */
            compila_NOTC(); /* ! */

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
        /// Reads one memory operand and increments it in place with a load, inc_d0 and store
        /// sequence whose width follows the form: form 3 as a long; forms 4, 5, 20 and 21 as words;
        /// forms 6, 7, 22, 23, 86 and 87 as bytes. Any other form, including # constants and
        /// unresolved operands (form -1), sets errore 2 and emits nothing.
        /// </summary>
        private static void compila_INC()
        {
            if (PxCod32Net.cmd.Equals("INC"))
            {
                ColdFire.scrivi_push();
                // get_param parses from PxCod32Net.j to the end of dati, so j must already point
                // past the command word.
                get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
                switch (@var.form)
                {
                    case 3:
                        ColdFire.ld_d0_mem(@var.ad);
                        ColdFire.inc_d0();
                        ColdFire.ld_mem_d0(@var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    case 4: //UINT
                    case 5: //INT
                    case 20:
                    case 21:
                        ColdFire.ldw_d0_mem(@var.ad);
                        ColdFire.inc_d0();
                        ColdFire.ldw_mem_d0(@var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    case 6: //UCHAR
                    case 7: //CHAR
                    case 22:
                    case 23:
                    case 86:
                    case 87:
                        ColdFire.ldb_d0_mem(@var.ad, 0);
                        ColdFire.inc_d0();
                        ColdFire.ldb_mem_d0(@var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    default:
                        PxCod32Net.errore = 2;
                        break;
                }
            }
        }

        /// <summary>
        /// Converts only when the current expression is not already float (expr_float == 0). For a
        /// float expression it emits nothing but still sets errore to 0.
        /// </summary>
        private static void compila_TOFLOAT()
        {
            if (PxCod32Net.cmd.Equals("CVFLOAT"))
            {
                ColdFire.scrivi_push();
                if (PxCod32Net.expr_float == 0)
                    ColdFire.cv_ltof();
                PxCod32Net.errore = 0;
            }
        }

        /// <summary>
        /// SETBIT takes the four-field operand (value, bit, kind, type) that get_param1 parses;
        /// set_bit then checks the bit number against the operand's width.
        /// </summary>
        private static void compila_SETB()
        {
            if (PxCod32Net.cmd.Equals("SETBIT"))
            {
                ColdFire.scrivi_push();
                get_param1(PxCod32Net.dati.Substring(PxCod32Net.j));
                set_bit();
            }
        }


        /// <summary>
        /// RESBIT uses the same operand layout as SETBIT and hands it to res_bit.
        /// </summary>
        private static void compila_RESB()
        {
            if (PxCod32Net.cmd.Equals("RESBIT"))
            {
                ColdFire.scrivi_push();
                get_param1(PxCod32Net.dati.Substring(PxCod32Net.j));
                res_bit();
            }
        }

        /// <summary>
        /// ORs the single-bit mask mskor[bit] into the operand. Bits 0 to 31 are allowed for long
        /// forms 3 and 19, 0 to 15 for word forms 4, 5, 20 and 21, and 0 to 7 for byte forms 6, 7,
        /// 22 and 23. An out-of-range bit sets errore 7 and emits nothing, and any other form sets
        /// errore 2. Example: a word operand with bit 3 loads mask 8 and emits orw_mem_d0 at
        /// var.ad.
        /// </summary>
        public static void set_bit()
        {
            switch (@var.form)
            {
                case 3:
                case 19:
                    if ((@var.bit >= 0) && (@var.bit < 32))
                    {
                        // The uint mask is cast to int. In an unchecked context, bit 31
                        // (2147483648) becomes int.MinValue with the same bit pattern.
                        ColdFire.ld_d0_k_bit((int)mskor[@var.bit]);
                        ColdFire.orl_mem_d0(@var.ad);
                        PxCod32Net.errore = 0;
                    }
                    else
                        PxCod32Net.errore = 7;
                    break;

                case 4:
                case 5:
                case 20:
                case 21:
                    if ((@var.bit >= 0) && (@var.bit < 16))
                    {
                        ColdFire.ld_d0_k_bit((int)mskor[@var.bit]);
                        ColdFire.orw_mem_d0(@var.ad);
                        PxCod32Net.errore = 0;
                    }
                    else
                        PxCod32Net.errore = 7;
                    break;

                case 6:
                case 7:
                case 22:
                case 23:
                    if ((@var.bit >= 0) && (@var.bit < 8))
                    {
                        ColdFire.ld_d0_k_bit((int)mskor[@var.bit]);
                        ColdFire.orb_mem_d0(@var.ad);
                        PxCod32Net.errore = 0;
                    }
                    else
                        PxCod32Net.errore = 7;
                    break;

                default:
                    PxCod32Net.errore = 2;
                    break;
            }
        }

        /// <summary>
        /// Mirrors set_bit with the same forms and bit ranges, but loads mskand[bit] and ANDs it
        /// in, clearing only that bit. For example, bit 0 on a byte operand loads 0xFFFFFFFE (int
        /// -2 after the cast) before andb_mem_d0.
        /// </summary>
        public static void res_bit()
        {
            switch (@var.form)
            {
                case 3:
                case 19:
                    if ((@var.bit >= 0) && (@var.bit < 32))
                    {
                        ColdFire.ld_d0_k_bit((int)mskand[@var.bit]);
                        ColdFire.andl_mem_d0(@var.ad);
                        PxCod32Net.errore = 0;
                    }
                    else
                        PxCod32Net.errore = 7;
                    break;

                case 4:
                case 5:
                case 20:
                case 21:
                    if ((@var.bit >= 0) && (@var.bit < 16))
                    {
                        ColdFire.ld_d0_k_bit((int)mskand[@var.bit]);
                        ColdFire.andw_mem_d0(@var.ad);
                        PxCod32Net.errore = 0;
                    }
                    else
                        PxCod32Net.errore = 7;
                    break;

                case 6:
                case 7:
                case 22:
                case 23:
                    if ((@var.bit >= 0) && (@var.bit < 8))
                    {
                        ColdFire.ld_d0_k_bit((int)mskand[@var.bit]);
                        ColdFire.andb_mem_d0(@var.ad);
                        PxCod32Net.errore = 0;
                    }
                    else
                        PxCod32Net.errore = 7;
                    break;

                default:
                    PxCod32Net.errore = 2;
                    break;
            }
        }

        /// <summary>
        /// All five conversion commands to integer types share one path. The value goes through
        /// cv_ftol only when the expression is float, and the target width is not distinguished
        /// here. Unlike CVFLOAT, this path calls no scrivi_push.
        /// </summary>
        private static void compila_TOLONG()
        {
            if (PxCod32Net.cmd.Equals("CVLONG") || PxCod32Net.cmd.Equals("CVINT")
            || PxCod32Net.cmd.Equals("CVUINT") || PxCod32Net.cmd.Equals("CVCHAR") || PxCod32Net.cmd.Equals("CVUCHAR"))
            {
                if (PxCod32Net.expr_float != 0)
                    ColdFire.cv_ftol();
                PxCod32Net.errore = 0;
            }
        }

        /// <summary>
        /// Uses the same accepted forms and load/modify/store widths as compila_INC, with dec_d0 in
        /// the middle.
        /// </summary>
        private static void compila_DEC()
        {
            if (PxCod32Net.cmd.Equals("DEC"))
            {
                ColdFire.scrivi_push();
                get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
                switch (@var.form)
                {
                    case 3:
                        ColdFire.ld_d0_mem(@var.ad);
                        ColdFire.dec_d0();
                        ColdFire.ld_mem_d0(@var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                        ColdFire.ldw_d0_mem(@var.ad);
                        ColdFire.dec_d0();
                        ColdFire.ldw_mem_d0(@var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 86:
                    case 87:
                        ColdFire.ldb_d0_mem(@var.ad, 0);
                        ColdFire.dec_d0();
                        ColdFire.ldb_mem_d0(@var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    default:
                        PxCod32Net.errore = 2;
                        break;
                }
            }
        }

        /// <summary>
        /// The set_push_* methods emit no code themselves. Each records a mode code in
        /// PxCod32Net.flag_push, overwriting any mode recorded before, and those that take an
        /// argument store it in push_v1. The codes are: 1 set_push_v, 2 set_pushwe_v, 3
        /// set_pushw_v, 4 set_pushbe_v, 5 set_pushb_v, 6 set_push_k, 7 to 11 the register variants,
        /// 12 set_push_ad, 21 set_push_kf, 22 set_push_regf, and 23 here.
        /// </summary>
        public static void set_push_vf(int Var)
        {
            PxCod32Net.flag_push = 23;
            push_v1 = Var;
        }

        public static void set_push_v(int Var)
        {
            PxCod32Net.flag_push = 1;
            push_v1 = Var;
        }

        public static void set_pushwe_v(int Var)
        {
            PxCod32Net.flag_push = 2;
            push_v1 = Var;
        }

        public static void set_pushw_v(int Var)
        {
            PxCod32Net.flag_push = 3;
            push_v1 = Var;
        }

        public static void set_pushbe_v(int Var)
        {
            PxCod32Net.flag_push = 4;
            push_v1 = Var;
        }

        public static void set_pushb_v(int Var)
        {
            PxCod32Net.flag_push = 5;
            push_v1 = Var;
        }

        public static void set_push_ad(int Var)
        {
            PxCod32Net.flag_push = 12;
            push_v1 = Var;
        }

        public static void set_push_k(int Var)
        {
            PxCod32Net.flag_push = 6;
            push_v1 = Var;
        }

        /// <summary>
        /// The register variants take no operand and leave push_v1 as it was.
        /// </summary>
        public static void set_push_reg()
        {
            PxCod32Net.flag_push = 7;
        }

        public static void set_push_regb()
        {
            PxCod32Net.flag_push = 10;
        }

        public static void set_push_regbe()
        {
            PxCod32Net.flag_push = 11;
        }

        public static void set_push_regw()
        {
            PxCod32Net.flag_push = 8;
        }

        public static void set_push_regwe()
        {
            PxCod32Net.flag_push = 9;
        }

        /// <summary>
        /// Splits the eight bytes of the double, in BitConverter's order, into two ints rebuilt
        /// least significant byte first: bytes 0 to 3 into push_v2 and bytes 4 to 7 into push_v1.
        /// On a little-endian host, 1.0 (0x3FF0000000000000) gives push_v2 = 0 and push_v1 =
        /// 0x3FF00000. When byte 3 or byte 7 is 128 or more, the sum passes int.MaxValue and, in an
        /// unchecked context, wraps to the negative int with the same bits; -1.0 gives push_v1 =
        /// unchecked((int)0xBFF00000).
        /// </summary>
        public static void set_push_kf(double fVar)
        {
            PxCod32Net.flag_push = 21;

            byte[] array = new byte[8];              // Array of 8 bytes
            array = BitConverter.GetBytes((double)fVar);

            push_v2 = array[0] + array[1] * 256 + array[2] * 65536 + array[3] * 16777216;
            push_v1 = array[4] + array[5] * 256 + array[6] * 65536 + array[7] * 16777216;
        }

        /// <summary>
        /// Returns the integer on line ns, counting from 0, of AppPath + STRING.$$$; for example,
        /// ns = 2 reads and discards two lines and parses the third. Every line is read into
        /// PxCod32Net.dati, so the command text held there is overwritten. A missing line sets
        /// errore 6, after which the final int.Parse receives null and throws.
        /// </summary>
        public static int cerca_stringa(int ns)
        {
            int i;
            StreamReader fin = new StreamReader(Cp.AppPath + "STRING.$$$");

            for (i = 0; i < ns; i++)
            {
                PxCod32Net.dati = fin.ReadLine();
                if (PxCod32Net.dati == null)
                    PxCod32Net.errore = 6;
            }

            PxCod32Net.dati = fin.ReadLine();
            if (PxCod32Net.dati == null)
                PxCod32Net.errore = 6;

            int ds = int.Parse(PxCod32Net.dati);

            fin.Close();
            return ds;
        }


        /// <summary>
        /// The four arithmetic handlers take no operand text. They choose the float or integer
        /// ColdFire routine from PxCod32Net.expr_float and set errore to 0 in both cases.
        /// </summary>
        private static void compila_ADD()
        {
            if (PxCod32Net.cmd.Equals("+"))
            {
                if (PxCod32Net.expr_float != 0)
                    ColdFire.addf();
                else
                    ColdFire.add();
                PxCod32Net.errore = 0;
            }
        }

        private static void compila_SUB()
        {
            if (PxCod32Net.cmd.Equals("-"))
            {
                if (PxCod32Net.expr_float != 0)
                    ColdFire.subf();
                else
                    ColdFire.sub();
                PxCod32Net.errore = 0;
            }
        }

        private static void compila_MUL()
        {
            if (PxCod32Net.cmd.Equals("*"))
            {
                if (PxCod32Net.expr_float != 0)
                    ColdFire.mulf();
                else
                    ColdFire.mul();
                PxCod32Net.errore = 0;
            }
        }

        private static void compila_DIV()
        {
            if (PxCod32Net.cmd.Equals("/"))
            {
                if (PxCod32Net.expr_float != 0)
                    ColdFire.divf();
                else
                    ColdFire.div();
                PxCod32Net.errore = 0;
            }
        }

        /// <summary>
        /// SQR and the trigonometric handlers that follow work only on float expressions: with
        /// expr_float == 0 they emit nothing and set errore 3.
        /// </summary>
        private static void compila_SQR()
        {
            if (PxCod32Net.cmd.Equals("SQR"))
            {
                if (PxCod32Net.expr_float != 0)
                {
                    ColdFire.f_sqr();
                    PxCod32Net.errore = 0;
                }
                else
                    PxCod32Net.errore = 3;
            }
        }

        private static void compila_SIN()
        {
            if (PxCod32Net.cmd.Equals("SIN"))
            {
                if (PxCod32Net.expr_float != 0)
                {
                    ColdFire.f_sin();
                    PxCod32Net.errore = 0;
                }
                else
                    PxCod32Net.errore = 3;
            }
        }

        private static void compila_COS()
        {
            if (PxCod32Net.cmd.Equals("COS"))
            {
                if (PxCod32Net.expr_float != 0)
                {
                    ColdFire.f_cos();
                    PxCod32Net.errore = 0;
                }
                else
                    PxCod32Net.errore = 3;
            }
        }

        private static void compila_TAN()
        {
            if (PxCod32Net.cmd.Equals("TAN"))
            {
                if (PxCod32Net.expr_float != 0)
                {
                    ColdFire.f_tan();
                    PxCod32Net.errore = 0;
                }
                else
                    PxCod32Net.errore = 3;
            }
        }

        private static void compila_ASIN()
        {
            if (PxCod32Net.cmd.Equals("ASIN"))
            {
                if (PxCod32Net.expr_float != 0)
                {
                    ColdFire.f_asin();
                    PxCod32Net.errore = 0;
                }
                else
                    PxCod32Net.errore = 3;
            }
        }

        private static void compila_ACOS()
        {
            if (PxCod32Net.cmd.Equals("ACOS"))
            {
                if (PxCod32Net.expr_float != 0)
                {
                    ColdFire.f_acos();
                    PxCod32Net.errore = 0;
                }
                else
                    PxCod32Net.errore = 3;
            }
        }

        private static void compila_ATAN()
        {
            if (PxCod32Net.cmd.Equals("ATAN"))
            {
                if (PxCod32Net.expr_float != 0)
                {
                    ColdFire.f_atan();
                    PxCod32Net.errore = 0;
                }
                else
                    PxCod32Net.errore = 3;
            }
        }

        /// <summary>
        /// Negation is accepted for both kinds, choosing negf or neg.
        /// </summary>
        private static void compila_NEG()
        {
            if (PxCod32Net.cmd.Equals("NEG"))
            {
                if (PxCod32Net.expr_float != 0)
                    ColdFire.negf();
                else
                    ColdFire.neg();
                PxCod32Net.errore = 0;
            }
        }

        /// <summary>
        /// The bitwise handlers are the reverse of SQR: they reject a float expression with errore
        /// 3 and emit the integer routine otherwise.
        /// </summary>
        private static void compila_AND()
        {
            if (PxCod32Net.cmd.Equals("&"))
            {
                if (PxCod32Net.expr_float != 0)
                    PxCod32Net.errore = 3;
                else
                {
                    ColdFire.and();
                    PxCod32Net.errore = 0;
                }
            }
        }

        private static void compila_OR()
        {
            if (PxCod32Net.cmd.Equals("|"))
            {
                if (PxCod32Net.expr_float != 0)
                    PxCod32Net.errore = 3;
                else
                {
                    ColdFire.or();
                    PxCod32Net.errore = 0;
                }
            }
        }

        private static void compila_XOR()
        {
            if (PxCod32Net.cmd.Equals("^"))
            {
                if (PxCod32Net.expr_float != 0)
                    PxCod32Net.errore = 3;
                else
                {
                    ColdFire.xor();
                    PxCod32Net.errore = 0;
                }
            }
        }

        private static void compila_NOT()
        {
            if (PxCod32Net.cmd.Equals("~"))
            {
                if (PxCod32Net.expr_float != 0)
                    PxCod32Net.errore = 3;
                else
                {
                    ColdFire.not();
                    PxCod32Net.errore = 0;
                }
            }
        }

        /// <summary>
        /// &gt;&gt; maps to shiftr and &lt;&lt; to shiftl; like the other bitwise operators,
        /// neither has a float form.
        /// </summary>
        private static void compila_SHR()
        {
            if (PxCod32Net.cmd.Equals(">>"))
            {
                if (PxCod32Net.expr_float != 0)
                    PxCod32Net.errore = 3;
                else
                {
                    ColdFire.shiftr();
                    PxCod32Net.errore = 0;
                }
            }
        }

        private static void compila_SHL()
        {
            if (PxCod32Net.cmd.Equals("<<"))
            {
                if (PxCod32Net.expr_float != 0)
                    PxCod32Net.errore = 3;
                else
                {
                    ColdFire.shiftl();
                    PxCod32Net.errore = 0;
                }
            }
        }

        /// <summary>
        /// Each comparison handler first emits the compare for the expression's kind (cmp_stackf or
        /// cmp_stack) and then its condition routine. The float test selects only the compare, so
        /// the condition routine is the same for both kinds.
        /// </summary>
        private static void compila_EQ()
        {
            if (PxCod32Net.cmd.Equals("="))
            {
                if (PxCod32Net.expr_float != 0)
                    ColdFire.cmp_stackf();
                else
                    ColdFire.cmp_stack();
                ColdFire.cmp_eq();
                PxCod32Net.errore = 0;
            }
        }

        private static void compila_NEQ()
        {
            if (PxCod32Net.cmd.Equals("<>"))
            {
                if (PxCod32Net.expr_float != 0)
                    ColdFire.cmp_stackf();
                else
                    ColdFire.cmp_stack();
                ColdFire.cmp_ne();
                PxCod32Net.errore = 0;
            }
        }

        private static void compila_GT()
        {
            if (PxCod32Net.cmd.Equals(">"))
            {
                if (PxCod32Net.expr_float != 0)
                    ColdFire.cmp_stackf();
                else
                    ColdFire.cmp_stack();
                ColdFire.cmp_gt();
                PxCod32Net.errore = 0;
            }
        }

        private static void compila_GE()
        {
            if (PxCod32Net.cmd.Equals(">="))
            {
                if (PxCod32Net.expr_float != 0)
                    ColdFire.cmp_stackf();
                else
                    ColdFire.cmp_stack();
                ColdFire.cmp_ge();
                PxCod32Net.errore = 0;
            }
        }

        private static void compila_LT()
        {
            if (PxCod32Net.cmd.Equals("<"))
            {
                if (PxCod32Net.expr_float != 0)
                    ColdFire.cmp_stackf();
                else
                    ColdFire.cmp_stack();
                ColdFire.cmp_lt();
                PxCod32Net.errore = 0;
            }
        }

        private static void compila_LE()
        {
            if (PxCod32Net.cmd.Equals("<="))
            {
                if (PxCod32Net.expr_float != 0)
                    ColdFire.cmp_stackf();
                else
                    ColdFire.cmp_stack();
                ColdFire.cmp_le();
                PxCod32Net.errore = 0;
            }
        }

        /// <summary>
        /// &amp;&amp; and ! reject float expressions with errore 3, while || below is accepted for
        /// either kind and emits or_stack.
        /// </summary>
        private static void compila_ANDC()
        {
            if (PxCod32Net.cmd.Equals("&&"))
            {
                if (PxCod32Net.expr_float != 0)
                    PxCod32Net.errore = 3;
                else
                {
                    ColdFire.and_stack();
                    PxCod32Net.errore = 0;
                }
            }
        }

        private static void compila_ORC()
        {
            if (PxCod32Net.cmd.Equals("||"))
            {
                ColdFire.or_stack();
                PxCod32Net.errore = 0;
            }
        }

        private static void compila_NOTC()
        {
            if (PxCod32Net.cmd.Equals("!"))
            {
                if (PxCod32Net.expr_float != 0)
                    PxCod32Net.errore = 3;
                else
                {
                    ColdFire.not_stack();
                    PxCod32Net.errore = 0;
                }
            }
        }

        /// <summary>
        /// Calls scrivi_push first, reads the target name with get_label, and passes that name to
        /// jump as text; the name is not looked up here.
        /// </summary>
        private static void compila_JMP()
        {
            if (PxCod32Net.cmd.Equals("JMP"))
            {
                ColdFire.scrivi_push();
                get_label();
                ColdFire.jump(PxCod32Net.label);
                PxCod32Net.errore = 0;
            }
        }

        /// <summary>
        /// JMPF and JMPV read the label and choose the float or integer variant of their jump from
        /// expr_float. Neither calls scrivi_push before emitting.
        /// </summary>
        private static void compila_JMPF()
        {
            if (PxCod32Net.cmd.Equals("JMPF"))
            {
                get_label();
                if (PxCod32Net.expr_float != 0)
                    ColdFire.jumpf_f(PxCod32Net.label);
                else
                    ColdFire.jump_f(PxCod32Net.label);
                PxCod32Net.errore = 0;
            }
        }

        private static void compila_JMPV()
        {
            if (PxCod32Net.cmd.Equals("JMPV"))
            {
                get_label();
                if (PxCod32Net.expr_float != 0)
                    ColdFire.jumpf_v(PxCod32Net.label);
                else
                    ColdFire.jump_v(PxCod32Net.label);
                PxCod32Net.errore = 0;
            }
        }

        /// <summary>
        /// The compare-and-jump handlers read the label first, because get_label advances
        /// PxCod32Net.j past it. They then emit the compare for the expression's kind, followed by
        /// the conditional jump.
        /// </summary>
        private static void compila_JMPE()
        {
            if (PxCod32Net.cmd.Equals("JMPE"))
            {
                get_label();
                if (PxCod32Net.expr_float != 0)
                    ColdFire.cmp_stackf();
                else
                    ColdFire.cmp_stack();
                PxCod32Net.errore = 0;
                ColdFire.jump_eq(PxCod32Net.label);
            }
        }

        /// <summary>
        /// Matches the command string JMNE, not JMPNE; the same shortened spelling holds for JMLT,
        /// JMLE, JMGT and JMGE below.
        /// </summary>
        private static void compila_JMPNE()
        {
            if (PxCod32Net.cmd.Equals("JMNE"))
            {
                get_label();
                if (PxCod32Net.expr_float != 0)
                    ColdFire.cmp_stackf();
                else
                    ColdFire.cmp_stack();
                PxCod32Net.errore = 0;
                ColdFire.jump_ne(PxCod32Net.label);
            }
        }

        private static void compila_JMPLT()
        {
            if (PxCod32Net.cmd.Equals("JMLT"))
            {
                get_label();
                if (PxCod32Net.expr_float != 0)
                    ColdFire.cmp_stackf();
                else
                    ColdFire.cmp_stack();
                PxCod32Net.errore = 0;
                ColdFire.jump_lt(PxCod32Net.label);
            }
        }

        private static void compila_JMPLE()
        {
            if (PxCod32Net.cmd.Equals("JMLE"))
            {
                get_label();
                if (PxCod32Net.expr_float != 0)
                    ColdFire.cmp_stackf();
                else
                    ColdFire.cmp_stack();
                PxCod32Net.errore = 0;
                ColdFire.jump_le(PxCod32Net.label);
            }
        }

        private static void compila_JMPGT()
        {
            if (PxCod32Net.cmd.Equals("JMGT"))
            {
                get_label();
                if (PxCod32Net.expr_float != 0)
                    ColdFire.cmp_stackf();
                else
                    ColdFire.cmp_stack();
                PxCod32Net.errore = 0;
                ColdFire.jump_gt(PxCod32Net.label);
            }
        }

        private static void compila_JMPGE()
        {
            if (PxCod32Net.cmd.Equals("JMGE"))
            {
                get_label();
                if (PxCod32Net.expr_float != 0)
                    ColdFire.cmp_stackf();
                else
                    ColdFire.cmp_stack();
                PxCod32Net.errore = 0;
                ColdFire.jump_ge(PxCod32Net.label);
            }
        }

        /// <summary>
        /// Calls scrivi_push, reads a label name and emits push_label with it.
        /// </summary>
        private static void compila_PUSA()
        {
            if (PxCod32Net.cmd.Equals("PUSA"))
            {
                ColdFire.scrivi_push();
                get_label();
                ColdFire.push_label(PxCod32Net.label);
                PxCod32Net.errore = 0;
            }
        }

        /// <summary>
        /// Emits call_label for the label that follows. Unlike CALL, it reads no return type or
        /// parameter list and emits no add_sp.
        /// </summary>
        private static void compila_GOSUB()
        {
            if (PxCod32Net.cmd.Equals("GOSUB"))
            {
                ColdFire.scrivi_push();
                get_label();
                ColdFire.call_label(PxCod32Net.label);
                PxCod32Net.errore = 0;
            }
        }

        /// <summary>
        /// The operand text after _$STACK_SIZE is parsed with int.Parse, which throws if it is not
        /// a decimal number. The value is stored before begin_fun so that later RETURN_FUNCTION
        /// commands and negative tipo 9 operands in get_param use the same size.
        /// </summary>
        private static void compila_STACK()
        {
            if (PxCod32Net.cmd.Equals("_$STACK_SIZE"))
            {
                ColdFire.scrivi_push();
                get_label();
                stack_size = int.Parse(PxCod32Net.label);
                ColdFire.begin_fun(stack_size);
                PxCod32Net.errore = 0;
            }
        }

        /// <summary>
        /// Function epilogue. The type name after RETURN_FUNCTION selects the return_val size: 8
        /// for FLOAT, 4 for LONG or ULONG, 2 for INT or UINT, 1 for CHAR or UCHAR; any other name
        /// emits no return_val. end_fun then receives the size stored by the last _$STACK_SIZE.
        /// </summary>
        private static void compila_RETF()
        {
            if (PxCod32Net.cmd.Equals("RETURN_FUNCTION"))
            {
                ColdFire.scrivi_push();
                get_label();
                if (PxCod32Net.label.Equals("FLOAT"))
                    ColdFire.return_val(8);
                if ((PxCod32Net.label.Equals("LONG")) || (PxCod32Net.label.Equals("ULONG")))
                    ColdFire.return_val(4);
                if ((PxCod32Net.label.Equals("INT")) || (PxCod32Net.label.Equals("UINT")))
                    ColdFire.return_val(2);
                if ((PxCod32Net.label.Equals("CHAR")) || (PxCod32Net.label.Equals("UCHAR")))
                    ColdFire.return_val(1);
                ColdFire.end_fun(stack_size);
                // A pending BRK-2 breakpoint is recorded at the current pc + start, which is where
                // return_call is emitted next, so this order of the two steps fixes the breakpoint
                // address.
                if (debug_ret != 0)
                    file_brk(debug_str, PxCod32Net.pc + PxCod32Net.start);
                ColdFire.return_call();
                PxCod32Net.errore = 0;
            }
        }

        /// <summary>
        /// Return without return_val or end_fun. debug_ret is not cleared here, so each return
        /// after a BRK-2 _$STB records a breakpoint with the same debug_str until the next _$STB.
        /// </summary>
        private static void compila_RETURN()
        {
            if (PxCod32Net.cmd.Equals("RETURN"))
            {
                ColdFire.scrivi_push();
                if (debug_ret != 0)
                    file_brk(debug_str, PxCod32Net.pc + PxCod32Net.start);
                ColdFire.return_call();
                PxCod32Net.errore = 0;
            }
        }

        /// <summary>
        /// The command line is split on spaces and commas: token 1 is the call target, token 2 the
        /// return type, and each later token a parameter type. A target containing # is called
        /// directly: #STACK emits call_stack without a preceding scrivi_push, and any other #n
        /// calls address n. A target without # is called by label name.
        /// </summary>
        private static void compila_CALL()
        {
            int par = 0;
            int i;
            string ss = "";
            Char[] delimiter1 = { ' ', ',' };
            sbyte primo_var;

            if (PxCod32Net.cmd.Equals("CALL"))
            {
                primo_var = (sbyte)0;
                par = 0;
                string[] arrayStr1 = BuilderExtension.Split(PxCod32Net.dati, delimiter1, true);
                if (arrayStr1[1].Contains("#"))
                {
                    if (arrayStr1[1].Contains("STACK"))
                        ColdFire.call_stack();
                    else
                    {
                        ColdFire.scrivi_push();
                        arrayStr1[1] = arrayStr1[1].Replace("#", "").Trim();
                        // int.Parse throws if the text after removing # is not a decimal number.
                        ColdFire.call_ad(int.Parse(arrayStr1[1]));
                    }
                }
                else
                {
                    ColdFire.scrivi_push();
                    ColdFire.call_label(arrayStr1[1]);
                }

                // Sums the parameter sizes for add_sp: FLOAT counts 8, and every other listed type
                // counts 4, INT and CHAR included; unknown names add nothing. Example: CALL
                // F,LONG,INT,FLOAT gives return type LONG and par = 4 + 8 = 12.
                for (i = 2; i < arrayStr1.Length; i++)
                {
                    PxCod32Net.label = arrayStr1[i];
                    if (primo_var == 0)
                    {
                        ss = PxCod32Net.label;
                        primo_var = 1;
                    }
                    else
                    {
                        if (PxCod32Net.label.Equals("FLOAT"))
                            par += 8;
                        if (PxCod32Net.label.Equals("LONG"))
                            par += 4;
                        if (PxCod32Net.label.Equals("ULONG"))
                            par += 4;
                        if (PxCod32Net.label.Equals("INT"))
                            par += 4;
                        if (PxCod32Net.label.Equals("UINT"))
                            par += 4;
                        if (PxCod32Net.label.Equals("CHAR"))
                            par += 4;
                        if (PxCod32Net.label.Equals("UCHAR"))
                            par += 4;
                        if (PxCod32Net.label.Equals("STRING"))
                            par += 4;
                        if (PxCod32Net.label.Equals("PUNT"))
                            par += 4;
                    }
                }
                // add_sp is skipped when there are no sized parameters. par is narrowed to short,
                // which holds sums up to 32767.
                if (par != 0)
                {
                    ColdFire.add_sp((short)par);
                }

                // The return type decides how the result is handed on. FLOAT records mode 22 for a
                // float expression and converts with cv_ftol otherwise. Integer types record the
                // register push mode of their width and convert with cv_ltof when the expression
                // is float. Without a return type token, ss stays empty and nothing is recorded.
                if (ss.Equals("FLOAT"))
                {
                    if (PxCod32Net.expr_float != 0)
                        set_push_regf();
                    else
                        ColdFire.cv_ftol();
                }

                if (ss.Equals("LONG"))
                {
                    set_push_reg();
                    if (PxCod32Net.expr_float != 0)
                        ColdFire.cv_ltof();
                }

                if (ss.Equals("INT"))
                {
                    set_push_regwe();
                    if (PxCod32Net.expr_float != 0)
                        ColdFire.cv_ltof();
                }

                if (ss.Equals("UINT"))
                {
                    set_push_regw();
                    if (PxCod32Net.expr_float != 0)
                        ColdFire.cv_ltof();
                }

                if (ss.Equals("CHAR"))
                {
                    set_push_regbe();
                    if (PxCod32Net.expr_float != 0)
                    {
                        ColdFire.scrivi_push();
                        ColdFire.cv_ltof();
                    }
                }

                if (ss.Equals("UCHAR"))
                {
                    set_push_regb();
                    if (PxCod32Net.expr_float != 0)
                    {
                        ColdFire.cv_ltof();
                    }
                }
                PxCod32Net.errore = 0;
            }
        }

        private static void set_push_regf()
        {
            PxCod32Net.flag_push = 22;
        }

        /// <summary>
        /// Stores the value through the pointer held at var.ad with index flag 0, whereas ASSIGP
        /// first loads an index with ld_punt and passes 1. The value is converted to the element
        /// kind before the store: cv_ltof for form 1 from an integer expression, cv_ftol for
        /// integer forms from a float expression.
        /// </summary>
        private static void compila_ASSIGNY()
        {
            if (PxCod32Net.cmd.Equals("ASSIGY"))
            {
                get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
                switch (@var.form)
                {
                    case 1:
                        if (PxCod32Net.expr_float == 0)
                            ColdFire.cv_ltof();
                        ColdFire.popf_punt(@var.ad, 0);
                        PxCod32Net.errore = 0;
                        break;
                    case 3:
                    case 19:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.pop_punt(@var.ad, 0);
                        PxCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.popw_punt(@var.ad, 0);
                        PxCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 86:
                    case 87:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.popb_punt(@var.ad, 0);
                        PxCod32Net.errore = 0;
                        break;
                    // Forms 67 to 71 (types ULONG to CHAR plus 0x40 for kind 4) have no pointer
                    // store here: after the conversion and scrivi_push, they set errore 2.
                    case 67:
                    case 68:
                    case 69:
                    case 70:
                    case 71:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.scrivi_push();
                        PxCod32Net.errore = 2;
                        break;
                    default:
                        PxCod32Net.errore = 2;
                        break;
                }
                // (form & 0xf0) == 0x40 selects kind-4 operands, whose form get_param raised by
                // 0x40. For them, ldb_mem_k writes 1 at var.ad - 5 after the store; for example,
                // ad 120 gives ldb_mem_k(115, 1). An unresolved form of -1 masks to 0xf0 and skips
                // this step.
                if ((@var.form & 0xf0) == 0x40)
                {
                    ColdFire.scrivi_push();
                    ColdFire.ldb_mem_k(@var.ad - 5, 1);
                }
            }
        }

        /// <summary>
        /// Indexed store through a pointer: ld_punt receives the element size (4, 2 or 1) before
        /// the pop*_punt routine of that width, called with index flag 1. Float operands (form 1)
        /// are not stored and set errore 2.
        /// </summary>
        private static void compila_ASSIGNP()
        {
            if (PxCod32Net.cmd.Equals("ASSIGP"))
            {
                get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
                switch (@var.form)
                {
                    case 1:
                        PxCod32Net.errore = 2;
                        break;
                    case 3:
                    case 19:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(4);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.pop_punt(@var.ad, 1);
                        PxCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(2);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.popw_punt(@var.ad, 1);
                        PxCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 86:
                    case 87:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(1);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.popb_punt(@var.ad, 1);
                        PxCod32Net.errore = 0;
                        break;
                    case 67:
                    case 68:
                    case 69:
                    case 70:
                    case 71:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        // For kind-4 forms, ld_puntvsd writes message 12 to the listing, and the
                        // handler ends with errore 2.
                        ld_puntvsd();
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.scrivi_push();
                        PxCod32Net.errore = 2;
                        break;
                    default:
                        PxCod32Net.errore = 2;
                        break;
                }
                if ((@var.form & 0xf0) == 0x40)
                {
                    ColdFire.scrivi_push();
                    ColdFire.ldb_mem_k(@var.ad - 5, 1);
                }
            }
        }

        /// <summary>
        /// Indexed store into a vector at var.ad: ld_punt receives 8 for form 1 or 4, 2 or 1 for
        /// the integer widths, followed by the pop*_vet routine of that width. A float expression
        /// goes through cv_ftol before ld_punt. After ld_punt, the float-element path converts an
        /// integer expression with cv_ltof, and the integer paths convert a float expression with
        /// cv_ftol.
        /// </summary>
        private static void compila_ASSIGNV()
        {
            if (PxCod32Net.cmd.Equals("ASSIGV"))
            {
                get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
                switch (@var.form)
                {
                    case 1:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(8);
                        if (PxCod32Net.expr_float == 0)
                            ColdFire.cv_ltof();
                        ColdFire.popf_vet(@var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    case 3:
                    case 19:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(4);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.pop_vet(@var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(2);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.popw_vet(@var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 86:
                    case 87:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(1);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.popb_vet(@var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    case 67:
                    case 68:
                    case 69:
                    case 70:
                    case 71:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.scrivi_push();
                        PxCod32Net.errore = 2;
                        break;
                    default:
                        PxCod32Net.errore = 2;
                        break;
                }
                if ((@var.form & 0xf0) == 0x40)
                {
                    ColdFire.scrivi_push();
                    ColdFire.ldb_mem_k(@var.ad - 5, 1);
                }
            }
        }

        /// <summary>
        /// Direct store to var.ad by width: pop_vf for float; pop_v for long forms 3, 19 and 67;
        /// popw_v for word forms 4, 5, 20, 21, 68 and 69; popb_v for byte forms 6, 7, 22, 23, 70,
        /// 71, 86 and 87. Forms 98 to 103 (kind 7) go through pop_can with a byte count.
        /// </summary>
        private static void compila_ASSIGN()
        {
            int numero = 0;

            if (PxCod32Net.cmd.Equals("ASSIGN"))
            {
                get_param(PxCod32Net.dati.Substring(PxCod32Net.j));

                // Kind-4 operands are stored 4 bytes past the address get_param computed, and the
                // trailing ldb_mem_k then uses var.ad - 5. For example, a computed ad of 200
                // stores at 204 and writes 1 at 199.
                if ((@var.form & 0xf0) == 0x40)
                    @var.ad += 4;
                switch (@var.form)
                {
                    case 1:
                        if (PxCod32Net.expr_float == 0)
                            ColdFire.cv_ltof();
                        ColdFire.pop_vf(@var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    case 3:
                    case 19:
                    case 67:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.pop_v(@var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                    case 68:
                    case 69:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.popw_v(@var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 70:
                    case 71:
                    case 86:
                    case 87:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.popb_v(@var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    case 98:
                    case 99:
                    case 100:
                    case 101:
                    case 102:
                    case 103:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.scrivi_push();
                        // Byte count by form: 102 and 103 give 1, 100 and 101 give 2, and 98 and
                        // 99 give 4. These are UCHAR/CHAR, UINT/INT and ULONG/LONG plus the 0x60
                        // that get_param adds for kind 7.
                        if ((@var.form == 103) || (@var.form == 102))
                            numero = 1;
                        if ((@var.form == 101) || (@var.form == 100))
                            numero = 2;
                        if ((@var.form == 99) || (@var.form == 98))
                            numero = 4;
                        ColdFire.pop_can(numero, @var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    default:
                        PxCod32Net.errore = 2;
                        break;
                }
                if ((@var.form & 0xf0) == 0x40)
                {
                    ColdFire.scrivi_push();
                    ColdFire.ldb_mem_k(@var.ad - 5, 1);
                }
            }
        }

        /// <summary>
        /// Pushes the address of a vector element: ld_punt gets the element size (4, 2 or 1), and
        /// push_pvet the vector base var.ad. push_pvet is emitted after the switch for every form,
        /// including those that set errore 2.
        /// </summary>
        public static void compila_VECTP()
        {
            if (PxCod32Net.cmd.Equals("VETP"))
            {
                get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
                switch (@var.form)
                {
                    case 1:
                        ColdFire.ld_punt(3);
                        PxCod32Net.errore = 2;
                        break;
                    case 3:
                    case 19:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(4);
                        PxCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(2);
                        PxCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 86:
                    case 87:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(1);
                        PxCod32Net.errore = 0;
                        break;
                    case 67:
                    case 68:
                    case 69:
                    case 70:
                    case 71:
                        // Kind-4 forms call ld_puntvsd instead of ld_punt, which only writes
                        // message 12 to the listing.
                        ld_puntvsd();
                        PxCod32Net.errore = 0;
                        break;
                    default:
                        PxCod32Net.errore = 2;
                        break;
                }
                ColdFire.push_pvet(@var.ad);
            }

        }

        /// <summary>
        /// Writes verbose message 12 for PUNTVSD to the listing PxCod32Net.t, prefixed by a line
        /// break and four asterisks. It emits no code and leaves errore unchanged.
        /// </summary>
        private static void ld_puntvsd()
        {
            string kk = PxLinkerMessages.SetVerboseError(12, "PUNTVSD");

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n**** " + kk);
        }

        /// <summary>
        /// Pushes a vector element: ld_punt with the element size, then the push*_vet routine for
        /// the element's width and signedness, with index flag 1. Forms 67 to 71 skip ld_punt, and
        /// every kind-4 form writes message 12 through ld_puntvsd before the switch. After the
        /// push, cv_ltof converts an integer element when the expression is float.
        /// </summary>
        private static void compila_VECT()
        {
            if (PxCod32Net.cmd.Equals("VECT"))
            {
                get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
                // Form 67 (LONG of kind 4) is bracketed by ldb_mem_k(var.ad + 10, 1) before and
                // after the push. var.ad is not changed in between in this handler, so both calls
                // use the same address.
                if (@var.form == 67)
                    ColdFire.ldb_mem_k(@var.ad + 10, 1);
                if ((@var.form & 0xf0) == 0x40)
                    ld_puntvsd();
                switch (@var.form)
                {
                    case 1:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(8);
                        ColdFire.pushf_vet(@var.ad, 1);
                        if (PxCod32Net.expr_float == 0)
                            ColdFire.cv_ftol();
                        PxCod32Net.errore = 0;
                        break;
                    case 3:
                    case 19:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(4);
                        ColdFire.push_vet(@var.ad, 1);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 67:
                        ColdFire.push_vet(@var.ad, 1);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 5:
                    case 21:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(2);
                        ColdFire.pushwe_vet(@var.ad, 1);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 69:
                        ColdFire.pushwe_vet(@var.ad, 1);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 4:
                    case 20:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(2);
                        ColdFire.pushw_vet(@var.ad, 1);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 68:
                        ColdFire.pushw_vet(@var.ad, 1);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 7:
                    case 23:
                    case 87:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(1);
                        ColdFire.pushbe_vet(@var.ad, 1);
                        if (PxCod32Net.expr_float != 0)
                        {
                            ColdFire.scrivi_push();
                            ColdFire.cv_ltof();
                        }
                        PxCod32Net.errore = 0;
                        break;
                    case 71:
                        ColdFire.pushbe_vet(@var.ad, 1);
                        if (PxCod32Net.expr_float != 0)
                        {
                            ColdFire.scrivi_push();
                            ColdFire.cv_ltof();
                        }
                        PxCod32Net.errore = 0;
                        break;
                    case 6:
                    case 22:
                    case 86:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(1);
                        ColdFire.pushb_vet(@var.ad, 1);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 70:
                        ColdFire.pushb_vet(@var.ad, 1);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    default:
                        PxCod32Net.errore = 2;
                        break;
                }
                if (@var.form == 67)
                {
                    ColdFire.scrivi_push();
                    ColdFire.ldb_mem_k(@var.ad + 10, 1);
                }
            }
        }

        /// <summary>
        /// Pushes the value the pointer at var.ad points to, with index flag 0, choosing the
        /// routine by width and signedness: pushf_punt for float; push_punt for 2, 3, 19 and 67;
        /// pushwe_punt for 5 and 21; pushw_punt for 4 and 20; pushbe_punt for 7, 23, 71 and 87;
        /// pushb_punt for 6, 22, 70 and 86. The pushed value is then converted to the expression's
        /// kind.
        /// </summary>
        public static void compila_PUSHY()
        {
            if (PxCod32Net.cmd.Equals("PUSY"))
            {
                get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
                PxCod32Net.errore = 0;
                switch (@var.form)
                {
                    case 1:
                        ColdFire.pushf_punt(@var.ad, 0);
                        if (PxCod32Net.expr_float == 0)
                            ColdFire.cv_ftol();
                        PxCod32Net.errore = 0;
                        break;
                    case 2:
                    case 3:
                    case 19:
                    case 67:
                        ColdFire.push_punt(@var.ad, 0);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 5:
                    case 21:
                        ColdFire.pushwe_punt(@var.ad, 0);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 4:
                    case 20:
                        ColdFire.pushw_punt(@var.ad, 0);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 7:
                    case 23:
                    case 71:
                    case 87:
                        ColdFire.pushbe_punt(@var.ad, 0);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 6:
                    case 22:
                    case 70:
                    case 86:
                        ColdFire.pushb_punt(@var.ad, 0);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    default:
                        PxCod32Net.errore = 2;
                        break;
                }
            }
        }

        /// <summary>
        /// Pushes an indexed value through the pointer at var.ad (flag 1). The size passed to
        /// ld_punt is the element size: 4 for long, 2 for word, 1 for byte.
        /// </summary>
        public static void compila_PUSHX()
        {
            if (PxCod32Net.cmd.Equals("PUSX"))
            {
                get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
                PxCod32Net.errore = 0;
                switch (@var.form)
                {
                    // Float elements are not accepted through a pointer index and set errore 2
                    // without emitting code.
                    case 1:
                        PxCod32Net.errore = 2;
                        break;
                    case 2:
                    case 3:
                    case 19:
                    case 67:
                        // With a float expression, the index is converted to long before ld_punt,
                        // and the loaded element is converted back to float after the push, so the
                        // value left matches the expression's kind.
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(4);
                        ColdFire.push_punt(@var.ad, 1);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 5:
                    case 21:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(2);
                        ColdFire.pushwe_punt(@var.ad, 1);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 4:
                    case 20:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(2);
                        ColdFire.pushw_punt(@var.ad, 1);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 7:
                    case 23:
                    case 71:
                    case 87:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(1);
                        ColdFire.pushbe_punt(@var.ad, 1);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 6:
                    case 22:
                    case 70:
                    case 86:
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ftol();
                        ColdFire.ld_punt(1);
                        ColdFire.pushb_punt(@var.ad, 1);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    default:
                        PxCod32Net.errore = 2;
                        break;
                }
            }
        }

        /// <summary>
        /// Pushes one bit of a variable. var.ad is raised by 3 for long forms and by 1 for word
        /// forms before push_bit, and the bit number is checked against the width (0 to 31, 0 to
        /// 15, 0 to 7). Example: a long at 100 with bit 9 gives push_bit(103, 9). push_bit is
        /// emitted even when errore is 7 or 2.
        /// </summary>
        public static void compila_PUSHB()
        {
            if (PxCod32Net.cmd.Equals("PUSB"))
            {
                ColdFire.scrivi_push();
                get_param1(PxCod32Net.dati.Substring(PxCod32Net.j));
                if (@var.form == 67)
                    ColdFire.ldb_mem_k(@var.ad + 10, 1);
                switch (@var.form)
                {
                    case 3:
                    case 19:
                    case 67:
                        @var.ad += 3;
                        if ((@var.bit < 0) || (@var.bit > 31))
                            PxCod32Net.errore = 7;
                        else
                            PxCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                    case 68:
                    case 69:
                        @var.ad += 1;
                        if ((@var.bit < 0) || (@var.bit > 15))
                            PxCod32Net.errore = 7;
                        else
                            PxCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 70:
                    case 71:
                    case 86:
                    case 87:
                        if ((@var.bit < 0) || (@var.bit > 7))
                            PxCod32Net.errore = 7;
                        else
                            PxCod32Net.errore = 0;
                        break;
                    default:
                        PxCod32Net.errore = 2;
                        break;
                }
                ColdFire.push_bit(@var.ad, @var.bit);
                if (PxCod32Net.expr_float != 0)
                    ColdFire.cv_ltof();
                if (@var.form == 67)
                {
                    ColdFire.scrivi_push();
                    ColdFire.ldb_mem_k(@var.ad + 10, 1);
                }
            }
        }

        /// <summary>
        /// Records an address push (mode 12). For tipo 9 operands, the address is offset by width:
        /// +2 for word forms, +3 for byte forms and nothing for long forms; for example, a CHAR at
        /// A pushes A + 3. Unlisted tipo 9 forms set errore 2 and record nothing, while every other
        /// kind pushes var.ad unchanged, whatever its form.
        /// </summary>
        public static void compila_PUSHP()
        {
            if (PxCod32Net.cmd.Equals("PUSP"))
            {
                ColdFire.scrivi_push();
                get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
                PxCod32Net.errore = 0;
                if (@var.tipo == 9)
                {
                    switch (@var.form)
                    {
                        case 2:
                        case 3:
                        case 19:
                        case 67:
                            set_push_ad(@var.ad);
                            break;
                        case 4:
                        case 5:
                        case 20:
                        case 21:
                            set_push_ad(@var.ad + 2);
                            break;
                        case 6:
                        case 7:
                        case 22:
                        case 23:
                        case 70:
                        case 71:
                        case 86:
                        case 87:
                            set_push_ad(@var.ad + 3);
                            break;
                        default:
                            PxCod32Net.errore = 2;
                            break;
                    }
                }
                else
                    set_push_ad(@var.ad);
            }
        }

        /// <summary>
        /// Uses the same address adjustment and bit-range checks as compila_PUSHB; the only
        /// difference is that it emits push_bitn.
        /// </summary>
        public static void compila_PUSHBN()
        {
            if (PxCod32Net.cmd.Equals("PUSN"))
            {
                ColdFire.scrivi_push();
                get_param1(PxCod32Net.dati.Substring(PxCod32Net.j));
                if (@var.form == 67)
                    ColdFire.ldb_mem_k(@var.ad + 10, 1);
                switch (@var.form)
                {
                    case 3:
                    case 19:
                    case 67:
                        @var.ad += 3;
                        if ((@var.bit < 0) || (@var.bit > 31))
                            PxCod32Net.errore = 7;
                        else
                            PxCod32Net.errore = 0;
                        break;
                    case 4:
                    case 5:
                    case 20:
                    case 21:
                    case 68:
                    case 69:
                        @var.ad += 1;
                        if ((@var.bit < 0) || (@var.bit > 15))
                            PxCod32Net.errore = 7;
                        else
                            PxCod32Net.errore = 0;
                        break;
                    case 6:
                    case 7:
                    case 22:
                    case 23:
                    case 70:
                    case 71:
                    case 86:
                    case 87:
                        if ((@var.bit < 0) || (@var.bit > 7))
                            PxCod32Net.errore = 7;
                        else
                            PxCod32Net.errore = 0;
                        break;
                    default:
                        PxCod32Net.errore = 2;
                        break;
                }
                ColdFire.push_bitn(@var.ad, @var.bit);
                if (PxCod32Net.expr_float != 0)
                    ColdFire.cv_ltof();
                if (@var.form == 67)
                {
                    ColdFire.scrivi_push();
                    ColdFire.ldb_mem_k(@var.ad + 10, 1);
                }
            }
        }

        /// <summary>
        /// Handles PUSH and PUSW alike. A variable emits no load here but records a push mode by
        /// width and signedness. Conversion then follows from expr_float: cv_ftol when a float
        /// variable enters an integer expression, cv_ltof in the other direction.
        /// </summary>
        public static void compila_PUSH()
        {
            if ((PxCod32Net.cmd.Equals("PUSH")) || (PxCod32Net.cmd.Equals("PUSW")))
            {
                ColdFire.scrivi_push();
                get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
                if (@var.form == 67)
                    ColdFire.ldb_mem_k(@var.ad + 10, 1);
                switch (@var.form)
                {
                    case 1:
                        set_push_vf(@var.ad);
                        if (PxCod32Net.expr_float == 0)
                            ColdFire.cv_ftol();
                        PxCod32Net.errore = 0;
                        break;
                    case 3:
                    case 19:
                    case 67:
                        set_push_v(@var.ad);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 5:
                    case 21:
                    case 69:
                        set_pushwe_v(@var.ad);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 4:
                    case 20:
                    case 68:
                        set_pushw_v(@var.ad);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 7:
                    case 23:
                    case 71:
                    case 87:
                        set_pushbe_v(@var.ad);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    case 6:
                    case 22:
                    case 70:
                    case 86:
                        set_pushb_v(@var.ad);
                        if (PxCod32Net.expr_float != 0)
                            ColdFire.cv_ltof();
                        PxCod32Net.errore = 0;
                        break;
                    // Forms 33 and 35 are # constants of type FLOAT or LONG (1 or 3, plus 32). A
                    // float expression pushes var.f as a double constant, and otherwise var.ad is
                    // pushed as an integer constant. So #3.5 in an integer expression pushes 0,
                    // because int.Parse failed in get_param.
                    case 33:
                    case 35:
                        if (PxCod32Net.expr_float != 0)
                            set_push_kf(@var.f);
                        else
                            set_push_k(@var.ad);
                        PxCod32Net.errore = 0;
                        break;
                    // Form 40 is a # STRING constant. var.ad holds the string's index, which
                    // cerca_stringa turns into the number read from STRING.$$$; adding start makes
                    // that absolute before it is recorded as a constant push. cerca_stringa
                    // overwrites PxCod32Net.dati, which nothing after this point reads.
                    case 40:
                        PxCod32Net.errore = 0;
                        @var.ad = Cp.cerca_stringa(@var.ad) + PxCod32Net.start;
                        set_push_k(@var.ad);
                        break;
                    case 98:
                    case 99:
                    case 100:
                    case 101:
                    case 102:
                    case 103:
                        // Kind-7 operands are read with push_can, then shiftr_d0(8) is called
                        // three times (24 bits) for byte forms 102 and 103, twice (16 bits) for
                        // word forms 100 and 101, and not at all for 98 and 99. If push_can leaves
                        // 0x12345678, three shifts give 0x12 and two give 0x1234.
                        ColdFire.push_can(@var.ad);
                        if (@var.form == 102)
                        {
                            ColdFire.shiftr_d0(8);
                            ColdFire.shiftr_d0(8);
                            ColdFire.shiftr_d0(8);
                            set_push_regb();
                        }
                        else if (@var.form == 103)
                        {
                            ColdFire.shiftr_d0(8);
                            ColdFire.shiftr_d0(8);
                            ColdFire.shiftr_d0(8);
                            set_push_regbe();
                        }
                        else if (@var.form == 100)
                        {
                            ColdFire.shiftr_d0(8);
                            ColdFire.shiftr_d0(8);
                            set_push_regw();
                        }
                        else if (@var.form == 101)
                        {
                            ColdFire.shiftr_d0(8);
                            ColdFire.shiftr_d0(8);
                            set_push_regwe();
                        }
                        else
                            set_push_reg();
                        if (PxCod32Net.expr_float != 0)
                        {
                            ColdFire.scrivi_push();
                            ColdFire.cv_ltof();
                        }
                        PxCod32Net.errore = 0;
                        break;
                    default:
                        PxCod32Net.errore = 2;
                        break;
                }
                if (@var.form == 67)
                {
                    ColdFire.scrivi_push();
                    ColdFire.ldb_mem_k(@var.ad + 10, 1);
                }
            }
        }

        public static void get_param1(string ps)
        {
            int tempi = 0;
            string str;

            string[] s = ps.Split(new char[] { ',' });

            for (int i = 0; i < s.Length; i++)
            {
                if (s[i].Contains("@"))
                {
                    tempi = 0;
                    s[i] = s[i].Replace("@", "").Trim();
                }
                if (s[i].Contains("#"))
                {
                    tempi = 32;
                    s[i] = s[i].Replace("#", "").Trim();
                }
            }
            if (s[2].Equals("FLOAT"))
                @var.f = BuilderUtils.atof(s[0]);
            else
                @var.ad = int.Parse(s[0]);

            @var.bit = sbyte.Parse(s[1]);
            @var.tipo = sbyte.Parse(s[2]);
            str = s[3];

            // Type names map to forms: FLOAT 1, ULONG 2, LONG 3, UINT 4, INT 5, UCHAR 6, CHAR 7,
            // STRING 8, plus 32 for a # constant; unknown names give -1. The kind offsets below
            // move the form into the 0x10, 0x40 or 0x50 range; for example, INT of kind 3 becomes
            // 5 + 16 = 21.
            if (str.Equals("FLOAT"))
                @var.form = (sbyte)(1 + tempi);
            else if (str.Equals("LONG"))
                @var.form = (sbyte)(3 + tempi);
            else if (str.Equals("ULONG"))
                @var.form = (sbyte)(2 + tempi);
            else if (str.Equals("INT"))
                @var.form = (sbyte)(5 + tempi);
            else if (str.Equals("UINT"))
                @var.form = (sbyte)(4 + tempi);
            else if (str.Equals("CHAR"))
                @var.form = (sbyte)(7 + tempi);
            else if (str.Equals("UCHAR"))
                @var.form = (sbyte)(6 + tempi);
            else if (str.Equals("STRING"))
                @var.form = (sbyte)(8 + tempi);
            else @var.form = -1;

            if (tempi == 32)
                return;

            // The kind number selects the base added to the offset: 1 ad_var, 8 START_VSTATIC, 6
            // START_VSYS, 4 ad_vsd + 20 with form + 0x40, 3 ad_vcb with form + 0x10, and 5 ad_vsd
            // with form + 0x50. A zero ad_vsd or ad_vcb turns the form into -1, which the handlers
            // report as errore 2, and any other kind also gives -1.
            if (@var.tipo == 1)
                @var.ad += PxCod32Net.ad_var;
            else if (@var.tipo == 8)
                @var.ad += PxCod32Net.START_VSTATIC;
            else if (@var.tipo == 6)
                @var.ad += PxCod32Net.START_VSYS;
            else if (@var.tipo == 4)
            {
                @var.ad += PxCod32Net.ad_vsd + 20;
                @var.form += 0x40;
                if (PxCod32Net.ad_vsd == 0)
                    @var.form = -1;
            }
            else if (@var.tipo == 3)
            {
                @var.ad += PxCod32Net.ad_vcb;
                @var.form += 0x10;
                if (PxCod32Net.ad_vcb == 0)
                    @var.form = -1;
            }
            else if (@var.tipo == 5)
            {
                @var.ad += PxCod32Net.ad_vsd;
                @var.form += 0x50;
                if (PxCod32Net.ad_vsd == 0)
                    @var.form = -1;
            }
            else @var.form = -1;

            test_align();
        }


        public static void get_param(string ps)
        {
            int tempi = 0;
            string str;
            string[] s = ps.Split(new char[] { ',' });

            // Markers are removed field by field. tempi ends as set by the last field that holds a
            // marker, and within one field # wins because it is tested after @.
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i].Contains("@"))
                {
                    tempi = 0;
                    s[i] = s[i].Replace("@", "").Trim();
                }
                if (s[i].Contains("#"))
                {
                    tempi = 32;
                    s[i] = s[i].Replace("#", "").Trim();
                }
            }

            try
            {
                // A value that is not an integer, such as a float constant, leaves var.ad at 0,
                // while var.f below still receives the value through atof, so a constant is
                // available in both forms.
                @var.ad = int.Parse(s[0]);
            }
            catch
            {
                @var.ad = 0;
            }

            @var.f = EvvaTo.Utility.BuilderUtils.atof(s[0]);
            @var.tipo = sbyte.Parse(s[1]);
            str = s[2];

            if (str.Equals("FLOAT"))
                @var.form = (sbyte)(1 + tempi);
            else if (str.Equals("LONG"))
                @var.form = (sbyte)(3 + tempi);
            else if (str.Equals("ULONG"))
                @var.form = (sbyte)(2 + tempi);
            else if (str.Equals("INT"))
                @var.form = (sbyte)(5 + tempi);
            else if (str.Equals("UINT"))
                @var.form = (sbyte)(4 + tempi);
            else if (str.Equals("CHAR"))
                @var.form = (sbyte)(7 + tempi);
            else if (str.Equals("UCHAR"))
                @var.form = (sbyte)(6 + tempi);
            else if (str.Equals("STRING"))
                @var.form = (sbyte)(8 + tempi);
            else 
                @var.form = -1;

            if (tempi == 32)
                return;

            if (@var.tipo == 1)
                @var.ad += PxCod32Net.ad_var;
            else if (@var.tipo == 8)
                @var.ad += PxCod32Net.START_VSTATIC;
            else if (@var.tipo == 9) //var del programma principale
            {
                if (@var.ad >= 0)
                {
                    @var.ad = 8 + @var.ad + 0x70000000;
                }
                else
                {
                    @var.ad = -@var.ad - stack_size - 2 + 0x70000000;
                }
            }
            else if (@var.tipo == 6)
                @var.ad += PxCod32Net.START_VSYS;
            else if (@var.tipo == 4)
            {
                @var.ad += PxCod32Net.ad_vsd + 20;
                @var.form += 0x40;
                if (PxCod32Net.ad_vsd == 0)
                    @var.form = -1;
            }
            else if (@var.tipo == 3)
            {
                @var.ad += PxCod32Net.ad_vcb;
                @var.form += 0x10;
                if (PxCod32Net.ad_vcb == 0)
                    @var.form = -1;
            }
            else if (@var.tipo == 5)
            {
                @var.ad += PxCod32Net.ad_vsd;
                @var.form += 0x50;
                if (PxCod32Net.ad_vsd == 0)
                    @var.form = -1;
            }
            else if (@var.tipo == 7)
            {
                @var.form += 0x60;
            }
            else @var.form = -1;
            test_align();
        }

        private static void test_align()
        {
        }

        public static void compila_LABEL()
        {
            if (PxCod32Net.cmd.Equals("LABEL"))
            {
                sbyte ggf = PxCod32Net.fglobal;
                ColdFire.scrivi_push();
                get_label();

                if (PxCod32Net.label.Equals("$TASK"))
                {
                    PxCod32Net.task = PxCod32Net.pc + PxCod32Net.start;
                    ggf = 0;
                }

                if (PxCod32Net.label.Equals("$INIT"))
                {
                    PxCod32Net.init = PxCod32Net.pc + PxCod32Net.start;
                    ggf = 0;
                }

                // Every name starting with $ is recorded locally in lb, whatever fglobal holds.
                if (PxCod32Net.label[0] == '$')
                    ggf = 0;

                BuilderUtils.fprintf(PxCod32Net.t, "\r\n{0}:\t\t;", PxCod32Net.label);
                if (ggf != 0)
                    BuilderUtils.fprintf(PxCod32Net.@global, "{0} {1} {2} {3}\r\n",
                           PxCod32Net.label, PxCod32Net.pc + PxCod32Net.start, PxCod32Net.start, PxCod32Net.START_CODE);
                else
                    BuilderUtils.fprintf(PxCod32Net.lb, "{0} {1}\r\n", PxCod32Net.label, PxCod32Net.pc);
                PxCod32Net.errore = 0;
            }
        }

        /// <summary>
        /// For _$STB, the second label read decides. BRK-2 defers the breakpoint to the following
        /// RETURN or RETURN_FUNCTION by saving the whole command line, and any other value records
        /// the breakpoint now at pc + start.
        /// </summary>
        public static void compila_DEBUG()
        {
            if (PxCod32Net.cmd.Equals("_$STB")) //debug breakpoints
            {
                debug_ret = 0;
                get_label();
                get_label();
                if (PxCod32Net.label.Equals("BRK-2"))
                {
                    debug_ret = 1;
                    debug_str = PxCod32Net.dati;
                }
                else
                {
                    file_brk(PxCod32Net.dati, PxCod32Net.pc + PxCod32Net.start);
                }
                PxCod32Net.errore = 0;
            }
        }

        /// <summary>
        /// Skips spaces at PxCod32Net.j, then copies characters above 32 and up to 127, other than
        /// a comma, into PxCod32Net.label, advancing j and counting them in k. It stops at a space,
        /// a control character, a comma, a character above 127 or the end of dati, and leaves j on
        /// that stopping character so the next read continues from there. Example: with dati "JMP
        /// L12,x" and j = 3, the label is L12, k is 3 and j ends on the comma.
        /// </summary>
        public static void get_label()
        {
            string str = "";

            while (PxCod32Net.dati[PxCod32Net.j] == ' ')
                PxCod32Net.j++;
            PxCod32Net.k = 0;
            while ((PxCod32Net.j < PxCod32Net.dati.Length) &&
                  (PxCod32Net.dati[PxCod32Net.j] > (Char)32) &&
                  (PxCod32Net.dati[PxCod32Net.j] <= (Char)127 &&
                  (PxCod32Net.dati[PxCod32Net.j] != ',')))
            {

                str = str + PxCod32Net.dati[PxCod32Net.j];
                PxCod32Net.j++;
                PxCod32Net.k++;
            }
            PxCod32Net.label = str;
        }

        /// <summary>
        /// Splits dbs on single spaces. Field 1 minus its first character gives the line rr1, field
        /// 2 minus its first three characters gives rl, and field 3, when it contains BRK, minus
        /// three characters gives rr2, which is otherwise -1. Each parse throws on non-numeric
        /// text.
        /// </summary>
        public static void file_brk(string dbs, int ad)
        {
            int rr1, rr2 = -1;
            int rl;

            string[] s = dbs.Split(new char[] { ' ' });
            s[1] = s[1].Remove(0, 1); rr1 = int.Parse(s[1]);
            s[2] = s[2].Remove(0, 3); rl = int.Parse(s[2]);
            if (s[3].Contains("BRK")) { s[3] = s[3].Remove(0, 3); rr2 = int.Parse(s[3]); } //linea est

            // The held line is dropped without being written only when both stored values are
            // non-negative, below the new rr1 and above the stored on; otherwise it is written.
            // Example: with rl 10, rr2 12 and on 8 held, a new rr1 of 15 drops it, while 11 writes
            // it because 12 >= 11. A held line without BRK has obrk2 = -1, so it is always
            // written.
            if (obrk1 >= rr1 || obrk2 >= rr1 || obrk1 < 0 || obrk2 < 0 || obrk1 <= on || obrk2 <= on)
            {
                BuilderUtils.fprintf(PxCod32Net.fbp, str_brk);
            }

            // The new line is held rather than written, with its address appended after " #"; it
            // reaches fbp only through a later file_brk or close_brk.
            str_brk = dbs + " #" + ad.ToString() + "\r\n";

            obrk1 = rl;
            obrk2 = rr2;
            on = rr1;       /* numero di riga */
        }
        #endregion
    }

}
