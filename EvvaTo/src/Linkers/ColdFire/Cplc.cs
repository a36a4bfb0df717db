/*
 * Turns PLC instruction mnemonics into calls on the ColdFire code emitter. Each compila_ method
 * compares PxCod32Net.cmd with its own mnemonic and returns at once on a mismatch, so only the
 * matching one emits code. On a match it calls ColdFire.scrivi_push and, for instructions with an
 * operand, parses the text of PxCod32Net.dati from index PxCod32Net.j with Cp.get_param1 or
 * Cp.get_param. It then reads var.form, var.ad and var.bit to pick the emitter calls.
 * PxCod32Net.errore holds the outcome: 0 on success, 2 for an operand form the instruction does
 * not accept, and 7 for a bit number out of range.
 */
namespace EvvaTo.Linkers.ColdFire
{
    public class Cplc
    {
        /// <summary>
        /// Emits code that loads the byte holding the addressed bit with ldbv_plc, then shifts it
        /// right so the bit lands at position 0. Byte ad holds the highest bits, so for 32-bit
        /// forms bits 24-31 come from ad and bits 0-7 from ad+3. For example, form 3 with bit 18
        /// loads ad+1 and shifts by 2.
        /// </summary>
        public static void ld_bit_plc()
        {
            sbyte b;

            PxCod32Net.errore = 0;
            Cp.get_param1(PxCod32Net.dati.Substring(PxCod32Net.j));
            // b starts as the raw bit number, so the branches for the lowest byte and for byte
            // forms shift by var.bit unchanged; only the higher-byte branches rebase it.
            b = var.bit;
            switch (var.form)
            {
                case 3:
                case 19:
                    if (var.bit < 0 || var.bit > 31) { PxCod32Net.errore = 7; }
                    else if (var.bit > 23) { ColdFire.ldbv_plc(var.ad); b = (sbyte)(var.bit - 24); }
                    else if (var.bit > 15) { ColdFire.ldbv_plc(var.ad + 1); b = (sbyte)(var.bit - 16); }
                    else if (var.bit > 7) { ColdFire.ldbv_plc(var.ad + 2); b = (sbyte)(var.bit - 8); }
                    else { ColdFire.ldbv_plc(var.ad + 3); }
                    break;

                case 4:
                case 5:
                case 20:
                case 21:
                    if (var.bit < 0 || var.bit > 15) { PxCod32Net.errore = 7; }
                    else if (var.bit > 7) { ColdFire.ldbv_plc(var.ad); b = (sbyte)(var.bit - 8); }
                    else { ColdFire.ldbv_plc(var.ad + 1); }
                    break;

                case 6:
                case 7:
                case 22:
                case 23:
                    if (var.bit < 0 || var.bit > 7) { PxCod32Net.errore = 7; }
                    else { ColdFire.ldbv_plc(var.ad); }
                    break;

                default:
                    PxCod32Net.errore = 2;
                    break;
            }
            // No shift is emitted when the bit already sits at position 0. For example, a word
            // form with bit 8 loads byte ad and leaves b at 0.
            if (b != 0) { ColdFire.shr_plc(b); }
        }

        /// <summary>
        /// Same byte selection and shift as ld_bit_plc, but it loads into d0 with ldb_d0_mem and
        /// shifts with shiftr_d0. It also accepts form 2 as a 32-bit operand, which ld_bit_plc
        /// rejects with error 2. The AND and OR instructions use it to fetch their second operand.
        /// </summary>
        public static void ld_bit()
        {
            sbyte b;

            PxCod32Net.errore = 0;
            Cp.get_param1(PxCod32Net.dati.Substring(PxCod32Net.j));
            b = var.bit;
            switch (var.form)
            {
                case 2:
                case 3:
                case 19:
                    if (var.bit < 0 || var.bit > 31) { PxCod32Net.errore = 7; }
                    else if (var.bit > 23) { ColdFire.ldb_d0_mem(var.ad, 0); b = (sbyte)(var.bit - 24); }
                    else if (var.bit > 15) { ColdFire.ldb_d0_mem(var.ad + 1, 0); b = (sbyte)(var.bit - 16); }
                    else if (var.bit > 7) { ColdFire.ldb_d0_mem(var.ad + 2, 0); b = (sbyte)(var.bit - 8); }
                    else { ColdFire.ldb_d0_mem(var.ad + 3, 0); }
                    break;

                case 4:
                case 5:
                case 20:
                case 21:
                    if (var.bit < 0 || var.bit > 15) { PxCod32Net.errore = 7; }
                    else if (var.bit > 7) { ColdFire.ldb_d0_mem(var.ad, 0); b = (sbyte)(var.bit - 8); }
                    else { ColdFire.ldb_d0_mem(var.ad + 1, 0); }
                    break;

                case 6:
                case 7:
                case 22:
                case 23:
                    if (var.bit < 0 || var.bit > 7) { PxCod32Net.errore = 7; }
                    else { ColdFire.ldb_d0_mem(var.ad, 0); }
                    break;

                default:
                    PxCod32Net.errore = 2;
                    break;
            }
            if (b != 0) { ColdFire.shiftr_d0(b); }
        }

        public static void compila_plcLD()
        {
            if (PxCod32Net.cmd != "PLC_LD") return;
            ColdFire.scrivi_push();
            ld_bit_plc();
        }

        /// <summary>
        /// Unlike the ANDN and ORN forms, which invert d0 with not_d0 before combining, LDN inverts
        /// the loaded value afterwards with not_plc.
        /// </summary>
        public static void compila_plcLDN()
        {
            if (PxCod32Net.cmd != "PLC_LDN") return;
            ColdFire.scrivi_push();
            ld_bit_plc();
            ColdFire.not_plc();
        }

        public static void compila_plcAND()
        {
            if (PxCod32Net.cmd != "PLC_AND") return;
            ColdFire.scrivi_push();
            ld_bit();
            ColdFire.and_plc();
        }

        public static void compila_plcANDN()
        {
            if (PxCod32Net.cmd != "PLC_ANDN") return;
            ColdFire.scrivi_push();
            ld_bit();
            ColdFire.not_d0();
            ColdFire.and_plc();
        }

        public static void compila_plcOR()
        {
            if (PxCod32Net.cmd != "PLC_OR") return;
            ColdFire.scrivi_push();
            ld_bit();
            ColdFire.or_plc();
        }

        public static void compila_plcORN()
        {
            if (PxCod32Net.cmd != "PLC_ORN") return;
            ColdFire.scrivi_push();
            ld_bit();
            ColdFire.not_d0();
            ColdFire.or_plc();
        }

        /// <summary>
        /// PUSH, ANDS and ORS take no operand, so nothing is parsed and errore is simply cleared
        /// after the calls are emitted.
        /// </summary>
        public static void compila_plcPUSH()
        {
            if (PxCod32Net.cmd != "PLC_PUSH") return;
            ColdFire.scrivi_push();
            ColdFire.push_plc();
            PxCod32Net.errore = 0;
        }

        /// <summary>
        /// pop_d0 supplies the second operand for and_plc, where AND uses a bit loaded by ld_bit.
        /// </summary>
        public static void compila_plcANDS()
        {
            if (PxCod32Net.cmd != "PLC_ANDS") return;
            ColdFire.scrivi_push();
            ColdFire.pop_d0();
            ColdFire.and_plc();
            PxCod32Net.errore = 0;
        }

        public static void compila_plcORS()
        {
            if (PxCod32Net.cmd != "PLC_ORS") return;
            ColdFire.scrivi_push();
            ColdFire.pop_d0();
            ColdFire.or_plc();
            PxCod32Net.errore = 0;
        }

        /// <summary>
        /// errore is cleared before the operand is parsed, not after the emit as in PUSH, so any
        /// value set later by the calls below is left in place. plc_out takes 0 here and 1 for
        /// OUTN.
        /// </summary>
        public static void compila_plcOUT()
        {
            if (PxCod32Net.cmd != "PLC_OUT") return;
            PxCod32Net.errore = 0;
            ColdFire.scrivi_push();
            Cp.get_param1(PxCod32Net.dati.Substring(PxCod32Net.j));
            ColdFire.plc_out(0);
        }

        public static void compila_plcOUTN()
        {
            if (PxCod32Net.cmd != "PLC_OUTN") return;
            PxCod32Net.errore = 0;
            ColdFire.scrivi_push();
            Cp.get_param1(PxCod32Net.dati.Substring(PxCod32Net.j));
            ColdFire.plc_out(1);
        }

        /// <summary>
        /// SET passes 1 to plc_set and RES passes 0, the reverse of the OUT/OUTN flag order.
        /// </summary>
        public static void compila_plcSET()
        {
            if (PxCod32Net.cmd != "PLC_SET") return;
            PxCod32Net.errore = 0;
            ColdFire.scrivi_push();
            Cp.get_param1(PxCod32Net.dati.Substring(PxCod32Net.j));
            ColdFire.plc_set(1);
        }

        public static void compila_plcRES()
        {
            if (PxCod32Net.cmd != "PLC_RES") return;
            PxCod32Net.errore = 0;
            ColdFire.scrivi_push();
            Cp.get_param1(PxCod32Net.dati.Substring(PxCod32Net.j));
            ColdFire.plc_set(0);
        }

        /// <summary>
        /// Parses with Cp.get_param rather than get_param1. Form 3 emits plc_ton with flag 0 and
        /// form 4 with flag 1. For any other form only scrivi_push has been emitted and errore
        /// becomes 2.
        /// </summary>
        public static void compila_plcTON()
        {
            if (PxCod32Net.cmd != "PLC_TON") return;
            ColdFire.scrivi_push();
            Cp.get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
            switch (var.form)
            {
                case 3:
                    ColdFire.plc_ton(var.ad, 0);
                    PxCod32Net.errore = 0;
                    break;
                case 4:
                    ColdFire.plc_ton(var.ad, 1);
                    PxCod32Net.errore = 0;
                    break;
                default:
                    PxCod32Net.errore = 2;
                    break;
            }
        }

        public static void compila_plcTOFF()
        {
            if (PxCod32Net.cmd != "PLC_TOFF") return;
            ColdFire.scrivi_push();
            Cp.get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
            switch (var.form)
            {
                case 3:
                    ColdFire.plc_toff(var.ad, 0);
                    PxCod32Net.errore = 0;
                    break;
                case 4:
                    ColdFire.plc_toff(var.ad, 1);
                    PxCod32Net.errore = 0;
                    break;
                default:
                    PxCod32Net.errore = 2;
                    break;
            }
        }

        /// <summary>
        /// Like TON, but form 2 is accepted alongside form 3 with flag 0.
        /// </summary>
        public static void compila_plcTP()
        {
            sbyte b;

            if (PxCod32Net.cmd != "PLC_TP") return;
            ColdFire.scrivi_push();
            Cp.get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
            b = var.form;
            if (b == 2 || b == 3)
            {
                ColdFire.plc_tp(var.ad, 0);
                PxCod32Net.errore = 0;
            }
            else if (b == 4)
            {
                ColdFire.plc_tp(var.ad, 1);
                PxCod32Net.errore = 0;
            }
            else
            {
                PxCod32Net.errore = 2;
            }
        }

        /// <summary>
        /// Only forms 6 and 7, the byte forms in the bit loaders, are accepted.
        /// </summary>
        public static void compila_plcUP()
        {
            sbyte b;
            if (PxCod32Net.cmd != "PLC_UP") return;
            ColdFire.scrivi_push();
            Cp.get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
            b = var.form;
            if (b == 6 || b == 7)
            {
                ColdFire.plc_up(var.ad);
                PxCod32Net.errore = 0;
            }
            else
            {
                PxCod32Net.errore = 2;
            }
        }

        public static void compila_plcDOWN()
        {
            sbyte b;
            if (PxCod32Net.cmd != "PLC_DOWN") return;
            ColdFire.scrivi_push();
            Cp.get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
            b = var.form;
            if (b == 6 || b == 7)
            {
                ColdFire.plc_dn(var.ad);
                PxCod32Net.errore = 0;
            }
            else
            {
                PxCod32Net.errore = 2;
            }
        }

        /// <summary>
        /// Emits a jmp_plcz to label number labela, a load, increment and store at var.ad, and then
        /// the label itself, so a taken jump skips the update. The access width follows the form: 3
        /// uses the ld_ calls, 4 and 5 the word ldw_ calls, 6 and 7 the byte ldb_ calls.
        /// </summary>
        public static void compila_plcCUP()
        {
            sbyte b;

            if (PxCod32Net.cmd != "PLC_CUP") return;
            ColdFire.scrivi_push();
            Cp.get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
            b = var.form;
            if (b == 3)
            {
                ColdFire.jmp_plcz(PxCod32Net.labela);
                ColdFire.ld_d0_mem(var.ad);
                ColdFire.inc_d0();
                ColdFire.ld_mem_d0(var.ad);
                PxCod32Net.errore = 0;
            }
            else if (b == 4 || b == 5)
            {
                ColdFire.jmp_plcz(PxCod32Net.labela);
                ColdFire.ldw_d0_mem(var.ad);
                ColdFire.inc_d0();
                ColdFire.ldw_mem_d0(var.ad);
                PxCod32Net.errore = 0;
            }
            else if (b == 6 || b == 7)
            {
                ColdFire.jmp_plcz(PxCod32Net.labela);
                ColdFire.ldb_d0_mem(var.ad, 0);
                ColdFire.inc_d0();
                ColdFire.ldb_mem_d0(var.ad);
                PxCod32Net.errore = 0;
            }
            else
            {
                PxCod32Net.errore = 2;
            }
            // The label is placed and labela advanced even after error 2, when no jump was
            // emitted. Each call therefore uses exactly one label number; for example, labela 5
            // gives a jump to and a label at 5, and leaves labela at 6.
            ColdFire.plc_label(PxCod32Net.labela);
            PxCod32Net.labela++;
        }

        /// <summary>
        /// Same jump, label and width scheme as compila_plcCUP, with dec_d0 in place of inc_d0.
        /// </summary>
        public static void compila_plcCDOWN()
        {
            sbyte b;

            if (PxCod32Net.cmd != "PLC_CDOWN") return;
            ColdFire.scrivi_push();
            Cp.get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
            b = var.form;
            if (b == 3)
            {
                ColdFire.jmp_plcz(PxCod32Net.labela);
                ColdFire.ld_d0_mem(var.ad);
                ColdFire.dec_d0();
                ColdFire.ld_mem_d0(var.ad);
                PxCod32Net.errore = 0;
            }
            else if (b == 4 || b == 5)
            {
                ColdFire.jmp_plcz(PxCod32Net.labela);
                ColdFire.ldw_d0_mem(var.ad);
                ColdFire.dec_d0();
                ColdFire.ldw_mem_d0(var.ad);
                PxCod32Net.errore = 0;
            }
            else if (b == 6 || b == 7)
            {
                ColdFire.jmp_plcz(PxCod32Net.labela);
                ColdFire.ldb_d0_mem(var.ad, 0);
                ColdFire.dec_d0();
                ColdFire.ldb_mem_d0(var.ad);
                PxCod32Net.errore = 0;
            }
            else
            {
                PxCod32Net.errore = 2;
            }
            ColdFire.plc_label(PxCod32Net.labela);
            PxCod32Net.labela++;
        }

        /// <summary>
        /// Same jump, label and width scheme as compila_plcCUP, but the counter is only written,
        /// with the value from clear_d0, and never read.
        /// </summary>
        public static void compila_plcCRES()
        {
            sbyte b;

            if (PxCod32Net.cmd != "PLC_CRES") return;
            ColdFire.scrivi_push();
            Cp.get_param(PxCod32Net.dati.Substring(PxCod32Net.j));
            b = var.form;
            if (b == 3)
            {
                ColdFire.jmp_plcz(PxCod32Net.labela);
                ColdFire.clear_d0();
                ColdFire.ld_mem_d0(var.ad);
                PxCod32Net.errore = 0;
            }
            else if (b == 4 || b == 5)
            {
                ColdFire.jmp_plcz(PxCod32Net.labela);
                ColdFire.clear_d0();
                ColdFire.ldw_mem_d0(var.ad);
                PxCod32Net.errore = 0;
            }
            else if (b == 6 || b == 7)
            {
                ColdFire.jmp_plcz(PxCod32Net.labela);
                ColdFire.clear_d0();
                ColdFire.ldb_mem_d0(var.ad);
                PxCod32Net.errore = 0;
            }
            else
            {
                PxCod32Net.errore = 2;
            }
            ColdFire.plc_label(PxCod32Net.labela);
            PxCod32Net.labela++;
        }
    }
}
