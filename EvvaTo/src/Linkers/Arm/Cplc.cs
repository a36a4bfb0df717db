/*
 * Compiles PLC ladder instructions into ARM code. Each compila_plc method returns at once unless
 * PxArmCod32Net.cmd holds its own instruction name, so a caller can try every one of them on the
 * same source line. On a match it first calls Arm.scrivi_push. It then reads the operand from
 * PxArmCod32Net.dati starting at index j, through Cp.get_param1 or Cp.get_param, and uses
 * Cp.var.form, ad and bit to choose the Arm emitters. Results land in shared state:
 * PxArmCod32Net.errore (0 ok, 2 bad format, 7 bad bit number) and, for the counter instructions,
 * the label counter labela.
 */
namespace EvvaTo.Linkers.Arm
{
    public class Cplc
    {

        /// <summary>
        /// Finds the byte of the operand that holds the requested bit and loads it through
        /// ldbv_plc. It then emits a right shift by the bit's position inside that byte, so the bit
        /// ends at position 0. Forms 3 and 19 allow bits 0 to 31; forms 4, 5, 20 and 21 allow 0 to
        /// 15; forms 6, 7, 22 and 23 allow 0 to 7. Any other form sets errore 2.
        /// </summary>
        public static void ld_bit_plc()
        {       // legge il bit per il ladder PLC
            // Starts at 0; only the bad-bit and bad-format branches below change it.
            PxArmCod32Net.errore = 0;
            Cp.get_param1(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
            // b starts as the full bit number and is reduced to the bit's position within the
            // loaded byte.
            sbyte b = Cp.var.bit;
            switch (Cp.var.form)
            {
                case 3:
                case 19:
                    // variabile a 32 bit
                    if (Cp.var.bit < 0 || Cp.var.bit > 31)
                    {
                        PxArmCod32Net.errore = 7;       // errore numero di bit non valido
                    }
                    else if (Cp.var.bit > 23)
                    {
                        // Bits 24 to 31 are taken from offset 3, so bytes are addressed low byte
                        // first; for example bit 29 loads ad+3 and leaves b = 5.
                        Arm.ldbv_plc(Cp.var.ad + 3);
                        b -= 24;
                    }
                    else
                        if (Cp.var.bit > 15)
                    {
                        // For example bit 21 loads ad+2 and leaves b = 21 - 16 = 5.
                        Arm.ldbv_plc(Cp.var.ad + 2);
                        b -= 16;
                    }
                    else
                            if (Cp.var.bit > 7)
                    {
                        // For example bit 9 loads ad+1 and leaves b = 1.
                        Arm.ldbv_plc(Cp.var.ad + 1);
                        b -= 8;
                    }
                    else
                    {
                        Arm.ldbv_plc(Cp.var.ad);
                    }
                    break;
                case 4:
                case 5:
                case 20:
                case 21:
                    // variabile a 16 bit
                    if (Cp.var.bit < 0 || Cp.var.bit > 15)
                    {
                        PxArmCod32Net.errore = 7;       // errore numero di bit non valido
                    }
                    else if (Cp.var.bit > 7)
                    {
                        // Upper byte of a 16-bit value: bit 12 loads ad+1 and leaves b = 4.
                        Arm.ldbv_plc(Cp.var.ad + 1);
                        b -= 8;
                    }
                    else
                    {
                        Arm.ldbv_plc(Cp.var.ad);
                    }
                    break;
                case 6:
                case 7:
                case 22:
                case 23:
                    // variabile ad 8 bit
                    if (Cp.var.bit < 0 || Cp.var.bit > 7)
                    {
                        PxArmCod32Net.errore = 7;       // errore numero di bit non valido
                    }
                    else
                    {
                        // An 8-bit operand has only one byte, so b is never reduced here.
                        Arm.ldbv_plc(Cp.var.ad);
                    }
                    break;
                default:
                    PxArmCod32Net.errore = 2;           // errore formato non valido
                    break;
            }
            // A bit already at position 0 needs no shift, so none is emitted; this happens for
            // bits 0, 8, 16 and 24.
            if (b != 0)
                Arm.shr_plc(b);
        }


        // legge il bit per il ladder PLC
        public static void ld_bit()
        {       
            // Same byte selection and bit ranges as ld_bit_plc, but the byte is loaded with
            // ldb_d0_mem and shifted with shiftr_reg on register 0. The bit therefore ends in d0,
            // which the AND and OR instructions then combine.
            PxArmCod32Net.errore = 0;
            Cp.get_param1(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
            sbyte b = Cp.var.bit;
            switch (Cp.var.form)
            {
                // Unlike ld_bit_plc, form 2 is also treated as a 32-bit operand here.
                case 2:
                case 3:
                case 19:
                    // variabile a 32 bit
                    if (Cp.var.bit < 0 || Cp.var.bit > 31)
                    {
                        PxArmCod32Net.errore = 7;       // errore numero di bit non valido
                    }
                    else if (Cp.var.bit > 23)
                    {
                        // Same offsets as in ld_bit_plc: bit 26 loads ad+3 and leaves b = 2.
                        Arm.ldb_d0_mem(Cp.var.ad + 3);
                        b -= 24;
                    }
                    else
                        if (Cp.var.bit > 15)
                    {
                        Arm.ldb_d0_mem(Cp.var.ad + 2);
                        b -= 16;
                    }
                    else
                            if (Cp.var.bit > 7)
                    {
                        Arm.ldb_d0_mem(Cp.var.ad + 1);
                        b -= 8;
                    }
                    else
                    {
                        Arm.ldb_d0_mem(Cp.var.ad);
                    }
                    break;
                case 4:
                case 5:
                case 20:
                case 21:
                    // variabile a 16 bit
                    if (Cp.var.bit < 0 || Cp.var.bit > 15)
                    {
                        PxArmCod32Net.errore = 7;       // errore numero di bit non valido
                    }
                    else if (Cp.var.bit > 7)
                    {
                        Arm.ldb_d0_mem(Cp.var.ad + 1);
                        b -= 8;
                    }
                    else
                    {
                        Arm.ldb_d0_mem(Cp.var.ad);
                    }
                    break;
                case 6:
                case 7:
                case 22:
                case 23:
                    // variabile ad 8 bit
                    if (Cp.var.bit < 0 || Cp.var.bit > 7)
                    {
                        PxArmCod32Net.errore = 7;       // errore numero di bit non valido
                    }
                    else
                    {
                        Arm.ldb_d0_mem(Cp.var.ad);
                    }
                    break;
                default:
                    PxArmCod32Net.errore = 2;           // errore formato non valido
                    break;
            }
            // The shift acts on register 0, the same register the byte was loaded into above.
            if (b != 0)
                Arm.shiftr_reg(0, b);
        }


        /// <summary>
        /// PLC_LD and PLC_LDN load through ld_bit_plc. The AND and OR forms instead load the
        /// operand into d0 with ld_bit and then merge it with and_plc or or_plc.
        /// </summary>
        public static void compila_plcLD()
        {     //  INSTRUZIONE   PLC_LD
            if (PxArmCod32Net.cmd != "PLC_LD") return;
            Arm.scrivi_push();
            ld_bit_plc(); 
        }

        public static void compila_plcLDN()
        {     
            if (PxArmCod32Net.cmd != "PLC_LDN") return;
            Arm.scrivi_push();
            ld_bit_plc();
            // The inversion is emitted after the load, so it acts on the loaded bit.
            Arm.not_plc();
        }

        public static void compila_plcAND()
        {     
            if (PxArmCod32Net.cmd != "PLC_AND") return;
            Arm.scrivi_push();
            ld_bit();
            // and_plc comes after ld_bit, so d0 already holds the operand bit when the two are
            // combined.
            Arm.and_plc();
        }
        public static void compila_plcANDN()
        {     
            if (PxArmCod32Net.cmd != "PLC_ANDN") return;
            Arm.scrivi_push();
            ld_bit();
            // not_d0 sits between ld_bit and and_plc, so only the operand bit is inverted, not the
            // value it is combined with.
            Arm.not_d0();
            Arm.and_plc();
        }

        public static void compila_plcOR()
        {     
            if (PxArmCod32Net.cmd != "PLC_OR") return;
            Arm.scrivi_push();
            ld_bit();
            // Same pattern as PLC_AND, with or_plc in place of and_plc.
            Arm.or_plc();
        }

        public static void compila_plcORN()
        {     
            if (PxArmCod32Net.cmd != "PLC_ORN") return;
            Arm.scrivi_push();
            ld_bit();
            // As in PLC_ANDN, the inversion of d0 must come before or_plc.
            Arm.not_d0();
            Arm.or_plc();
        }

        public static void compila_plcPUSH()
        {     
            // Takes no operand, so nothing is parsed and errore is simply set to 0 after the emit.
            if (PxArmCod32Net.cmd != "PLC_PUSH") return;
            Arm.scrivi_push();
            Arm.push_plc();
            PxArmCod32Net.errore = 0;
        }

        public static void compila_plcANDS()
        {     
            if (PxArmCod32Net.cmd != "PLC_ANDS") return;
            Arm.scrivi_push();
            // pop_d0 reads back into d0 before and_plc, pairing with PLC_PUSH; PLC_ORS repeats
            // this with or_plc.
            Arm.pop_d0();
            Arm.and_plc();
            PxArmCod32Net.errore = 0;
        }

        public static void compila_plcORS()
        {     
            if (PxArmCod32Net.cmd != "PLC_ORS") return;
            Arm.scrivi_push();
            Arm.pop_d0();
            Arm.or_plc();
            PxArmCod32Net.errore = 0;
        }

        public static void compila_plcOUT()
        {     
            // OUT, OUTN, SET and RES parse their operand with get_param1 and pass only a flag, no
            // address. Here plc_out gets 0; PLC_OUTN passes 1.
            if (PxArmCod32Net.cmd != "PLC_OUT") return;
            PxArmCod32Net.errore = 0;
            Arm.scrivi_push();
            Cp.get_param1(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
            Arm.plc_out(0);
        }

        public static void compila_plcOUTN()
        {     
            if (PxArmCod32Net.cmd != "PLC_OUTN") return;
            PxArmCod32Net.errore = 0;
            Arm.scrivi_push();
            Cp.get_param1(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
            Arm.plc_out(1);
        }

        public static void compila_plcSET()
        {     
            // plc_set gets 1 for PLC_SET and 0 for PLC_RES.
            if (PxArmCod32Net.cmd != "PLC_SET") return;
            PxArmCod32Net.errore = 0;
            Arm.scrivi_push();
            Cp.get_param1(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
            Arm.plc_set(1);
        }

        public static void compila_plcRES()
        {     
            if (PxArmCod32Net.cmd != "PLC_RES") return;
            PxArmCod32Net.errore = 0;
            Arm.scrivi_push();
            Cp.get_param1(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
            Arm.plc_set(0);
        }


        /// <summary>
        /// Timer instructions parse with get_param rather than get_param1. Form 3 (32-bit) passes 0
        /// and form 4 (16-bit) passes 1 as the second argument of plc_ton. Any other form sets
        /// errore 2 and emits no timer call.
        /// </summary>
        public static void compila_plcTON()
        {     
            if (PxArmCod32Net.cmd != "PLC_TON") return;
            Arm.scrivi_push();
            Cp.get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
            switch (Cp.var.form)
            {
                case 3: // variabile a 32 bit
                    Arm.plc_ton(Cp.var.ad, 0);
                    PxArmCod32Net.errore = 0;
                    break;
                case 4:
                    // variabile a 16 bit
                    Arm.plc_ton(Cp.var.ad, 1);
                    PxArmCod32Net.errore = 0;
                    break;
                default:
                    PxArmCod32Net.errore = 2;           // errore formato non valido
                    return;
            }
}
        
        
        /// <summary>
        /// Same form handling as PLC_TON, emitted through plc_toff.
        /// </summary>
        public static void compila_plcTOFF()
        {     
            if (PxArmCod32Net.cmd != "PLC_TOFF") return;
            Arm.scrivi_push();
            Cp.get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
            switch (Cp.var.form)
            {
                case 3: // variabile a 32 bit
                    Arm.plc_toff(Cp.var.ad, 0);
                    PxArmCod32Net.errore = 0;
                    break;
                case 4:
                    // variabile a 16 bit
                    Arm.plc_toff(Cp.var.ad, 1);
                    PxArmCod32Net.errore = 0;
                    break;
                default:
                    PxArmCod32Net.errore = 2;           // errore formato non valido
                    return;
            }
        }

        /// <summary>
        /// Like PLC_TON, but form 2 is also accepted as a 32-bit operand.
        /// </summary>
        public static void compila_plcTP()
        {     
            if (PxArmCod32Net.cmd != "PLC_TP") return;
            Arm.scrivi_push();
            Cp.get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
            switch (Cp.var.form)
            {
                case 2:
                case 3:
                    // variabile a 32 bit
                    Arm.plc_tp(Cp.var.ad, 0);
                    PxArmCod32Net.errore = 0;
                    break;
                case 4:
                    // variabile a 16 bit
                    Arm.plc_tp(Cp.var.ad, 1);
                    PxArmCod32Net.errore = 0;
                    break;
                default:
                    PxArmCod32Net.errore = 2;           // errore formato non valido
                    return;
            }
        }
        
        
        /// <summary>
        /// Edge instructions accept only the 8-bit forms 6 and 7, and pass only the address.
        /// </summary>
        public static void compila_plcUP()
        {     
            if (PxArmCod32Net.cmd != "PLC_UP") return;
            Arm.scrivi_push();
            Cp.get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
            switch (Cp.var.form)
            {
                case 6:
                case 7:
                    // variabile ad 8 bit
                    Arm.plc_up(Cp.var.ad);
                    PxArmCod32Net.errore = 0;
                    break;
                default:
                    PxArmCod32Net.errore = 2;           // errore formato non valido
                    return;
            }

        }


        /// <summary>
        /// Mirrors PLC_UP, emitted through plc_dn.
        /// </summary>
        public static void compila_plcDOWN()
        {     
            if (PxArmCod32Net.cmd != "PLC_DOWN") return;
            Arm.scrivi_push();
            Cp.get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
            switch (Cp.var.form)
            {
                case 6:
                case 7:
                    // variabile ad 8 bit
                    Arm.plc_dn(Cp.var.ad);
                    PxArmCod32Net.errore = 0;
                    break;
                default:
                    PxArmCod32Net.errore = 2;           // errore formato non valido
                    return;
            }
        }


        /// <summary>
        /// Counter increment. The read-increment-write of the variable is placed after jmp_plcz to
        /// labela and before that label, so it is skipped whenever that jump is taken. The load and
        /// store widths follow the form: 32, 16 or 8 bit.
        /// </summary>
        public static void compila_plcCUP()
        {     
            if (PxArmCod32Net.cmd != "PLC_CUP") return;
            Arm.scrivi_push();
            // Arm.opt_r6 is read before the guarded block and written back with asm_movi_r6 after
            // it, ahead of the label.
            int n = Arm.opt_r6;
            Cp.get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
            switch (Cp.var.form)
            {
                case 3:
                    // variabile a 32 bit
                    Arm.jmp_plcz(PxArmCod32Net.labela);
                    Arm.ld_d0_mem(Cp.var.ad);
                    Arm.inc_d0();
                    Arm.ld_mem_d0(Cp.var.ad);
                    PxArmCod32Net.errore = 0;
                    break;
                case 4:
                case 5:
                    // variabile a 16 bit
                    Arm.jmp_plcz(PxArmCod32Net.labela);
                    // The 16-bit load and store keep the count within 16 bits of memory at ad.
                    Arm.ldw_d0_mem(Cp.var.ad);
                    Arm.inc_d0();
                    Arm.ldw_mem_d0(Cp.var.ad);
                    PxArmCod32Net.errore = 0;
                    break;
                case 6:
                case 7:
                    // variabile ad 8 bit
                    Arm.jmp_plcz(PxArmCod32Net.labela);
                    Arm.ldb_d0_mem(Cp.var.ad);
                    Arm.inc_d0();
                    Arm.ldb_mem_d0(Cp.var.ad);
                    PxArmCod32Net.errore = 0;
                    break;
                // The default case breaks instead of returning, so the r6 write, the label and the
                // labela increment are still emitted.
                default:
                    PxArmCod32Net.errore = 2;           // errore formato non valido
                    break;
            }
            Arm.asm_movi_r6(n);
            Arm.plc_label( PxArmCod32Net.labela);
            // Advancing labela gives the next counter instruction its own label; for example, if
            // this one uses label 4, the next uses 5.
            PxArmCod32Net.labela++;
        }
        
        
        /// <summary>
        /// Same structure as PLC_CUP, with dec_d0 in place of inc_d0.
        /// </summary>
        public static void compila_plcCDOWN()
        {    
            if (PxArmCod32Net.cmd != "PLC_CDOWN") return;
            Arm.scrivi_push();
            int n = Arm.opt_r6;
            Cp.get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
            switch (Cp.var.form)
            {
                case 3:
                    // variabile a 32 bit
                    Arm.jmp_plcz(PxArmCod32Net.labela);
                    Arm.ld_d0_mem(Cp.var.ad);
                    Arm.dec_d0();
                    Arm.ld_mem_d0(Cp.var.ad);
                    PxArmCod32Net.errore = 0;
                    break;
                case 4:
                case 5:
                    // variabile a 16 bit
                    Arm.jmp_plcz(PxArmCod32Net.labela);
                    Arm.ldw_d0_mem(Cp.var.ad);
                    Arm.dec_d0();
                    Arm.ldw_mem_d0(Cp.var.ad);
                    PxArmCod32Net.errore = 0;
                    break;
                case 6:
                case 7:
                    // variabile ad 8 bit
                    Arm.jmp_plcz(PxArmCod32Net.labela);
                    Arm.ldb_d0_mem(Cp.var.ad);
                    Arm.dec_d0();
                    Arm.ldb_mem_d0(Cp.var.ad);
                    PxArmCod32Net.errore = 0;
                    break;
                default:
                    PxArmCod32Net.errore = 2;           // errore formato non valido
                    break;
            }
            Arm.asm_movi_r6(n);
            Arm.plc_label(PxArmCod32Net.labela);
            PxArmCod32Net.labela++;
        }


        /// <summary>
        /// Counter reset. Inside the guarded block a cleared d0 is stored at the width set by the
        /// form, without loading the old value first.
        /// </summary>
        public static void compila_plcCRES()
        {     
            if (PxArmCod32Net.cmd != "PLC_CRES") return;
            Arm.scrivi_push();
            int n = Arm.opt_r6;
            Cp.get_param(PxArmCod32Net.dati.Substring(PxArmCod32Net.j));
            switch (Cp.var.form)
            {
                case 3:
                    // variabile a 32 bit
                    Arm.jmp_plcz(PxArmCod32Net.labela);
                    Arm.clear_d0();
                    Arm.ld_mem_d0(Cp.var.ad);
                    PxArmCod32Net.errore = 0;
                    break;
                case 4:
                case 5:
                    // variabile a 16 bit
                    Arm.jmp_plcz(PxArmCod32Net.labela);
                    Arm.clear_d0();
                    Arm.ldw_mem_d0(Cp.var.ad);
                    PxArmCod32Net.errore = 0;
                    break;
                case 6:
                case 7:
                    // variabile ad 8 bit
                    Arm.jmp_plcz(PxArmCod32Net.labela);
                    Arm.clear_d0();
                    Arm.ldb_mem_d0(Cp.var.ad);
                    PxArmCod32Net.errore = 0;
                    break;
                default:
                    PxArmCod32Net.errore = 2;           // errore formato non valido
                    break;
            }
            Arm.asm_movi_r6(n);
            Arm.plc_label(PxArmCod32Net.labela);
            // Shared with PLC_CUP and PLC_CDOWN, so labels stay unique across all counter
            // instructions.
            PxArmCod32Net.labela++;
        }


     
    }
}
