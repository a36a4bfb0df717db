/*
 * Generates ColdFire (68000-family) machine code together with a matching mnemonic text, for
 * expressions, library calls, function frames and PLC-style bit logic. Each emitting method writes
 * the instruction text to PxCod32Net.t through BuilderUtils.fprintf, and its encoding through
 * PxCod32Net.asm_code, asm_16 and asm_32. Operand pushes are deferred: a push records in
 * PxCod32Net.flag_push what would sit on the stack top, and the deferred operand is read from
 * Cp.push_v1 and push_v2. Later, scrivi_push places it on the machine stack, or an opt_pop_*
 * method loads it straight into a register. A requested long/float conversion waits in flag_cv
 * until scrivi_push runs. PLC methods keep their running bit in D7 and take local label numbers
 * from the shared counter PxCod32Net.labela; branches are emitted with zero displacements, and
 * their position and target label are written to PxCod32Net.jp.
 */
using System;
using EvvaTo.Linkers;
using EvvaTo.Utility;

namespace EvvaTo.Linkers.ColdFire
{
    /// <summary>
    /// All members are static and share state with PxCod32Net and Cp, so calls must come in the
    /// order the generated program needs. Every emitting method appends at the current output
    /// position. The deferred-push flags must be settled, by scrivi_push or an opt_pop_* method,
    /// before code that reads the machine stack or calls a library routine.
    /// </summary>
    public class ColdFire
    {
        /////////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Funzioni di base
        //
        /////////////////////////////////////////////////////////////////////////////////////////////////
        public static int START_VSTACK = 0x70000000; /* area protetta */
        /// <summary>
        /// Addresses above this value are treated as A6 frame slots rather than absolute memory.
        /// The methods subtract START_VSTACK to get a negative A6 displacement, so 0x6FFFFFF8
        /// becomes -8; anything at or below this value is emitted as a 32-bit absolute address.
        /// </summary>
        public static int START_VSTACK_CMP = START_VSTACK - 0x00010000; /* offset variabili protetta */
        /// <summary>
        /// OFF_W and OFF_B are added to a frame displacement for word and byte accesses, so within
        /// a 4-byte slot a word is addressed at bytes 2-3 and a byte at byte 3. Long accesses use
        /// the displacement unchanged.
        /// </summary>
        public static int OFF_W = (PxLinkMode.M_MOT == 0) ? 0x02 : 0x02;
        public static int OFF_B = (PxLinkMode.M_MOT == 0) ? 0x03 : 0x03;

        /// <summary>
        /// Library entry addresses below are built on this base. call_lib swaps it for BASE_NGM13
        /// or BASE_NG29, so CALL_FADD 0x20192 becomes 0x4192 or 0x40020192.
        /// </summary>
        public static int BASE_IFS = 0x20000;
        public static int BASE_NGM13 =0x04000;
        public static int BASE_NG29 = 0x40020000;

        /// <summary>
        /// Entry points reached with JSR.L through call_lib, which pushes nothing itself, so the
        /// routine's arguments must already be on the machine stack and the caller removes them
        /// afterwards with add_sp.
        /// </summary>
        public static int CALL_PROT = BASE_IFS+0x0174;
        public static int CALL_UNPROT = BASE_IFS+0x017a;
        public static int CALL_LTOF = BASE_IFS + 0x186;
        public static int CALL_FTOL = BASE_IFS + 0x18c;
        public static int CALL_FADD = BASE_IFS + 0x192;
        public static int CALL_FSUB =  BASE_IFS + 0x198;
        public static int CALL_FMUL =  BASE_IFS + 0x19e;
        public static int CALL_FDIV =  BASE_IFS + 0x1a4;
        public static int CALL_FSQR =  BASE_IFS + 0x1aa;
        public static int CALL_FSIN =  BASE_IFS + 0x1b0;
        public static int CALL_FCOS =  BASE_IFS + 0x1b6;
        public static int CALL_FTAN =  BASE_IFS + 0x1bc;
        public static int CALL_FASIN =  BASE_IFS + 0x1c2;
        public static int CALL_FACOS =  BASE_IFS + 0x1c8;
        public static int CALL_FATAN =  BASE_IFS + 0x1ce;

        // push
        public static int C_PUSH_D0 = 0x2F00;
        /// <summary>
        /// Opcode words for the instructions named by each constant. Where an instruction takes an
        /// immediate, a displacement or an absolute address, the emitting method appends it with
        /// asm_16 or asm_32 right after the word.
        /// </summary>
        public static int C_PUSH_D1 = 0x2F01;
        public static int C_PUSH_K = 0x2F3C;
        public static int C_PUSH_V = 0x2F39;
        public static int C_PUSH_AD = 0x4879;
        public static int C_PUSH_AD_A6 = 0x486E;
        public static int C_PUSH_AD_A7 = 0x486F;
        public static int C_PUSH_A6P = 0x2F2E;

        // pop
        public static int C_POP_D0 = 0x201F;
        public static int C_POP_D1 = 0x221F;
        public static int C_POP_D2 = 0x241F;
        public static int C_POP_V = 0x23DF;
        public static int C_POPW_V = 0x33DF;
        public static int C_POPB_V = 0x13DF;

        public static int C_MOV_K_D0 = 0x203C;
        public static int C_MOV_K_D1 = 0x223C;
        public static int C_MOV_K_D2 = 0x243C;

        /// <summary>
        /// MOVEQ bases: the 8-bit constant is added into the low byte, so a load of -1 into D0
        /// emits 0x7000 + 0xFF = 0x70FF.
        /// </summary>
        public static int C_MOVQ_K_D0 = 0x7000;
        public static int C_MOVQ_K_D1 = 0x7200;
        public static int C_MOVQ_K_D2 = 0x7400;

        public static int C_MOV_D0_D1 = 0x2200;
        public static int C_MOV_D0_D2 = 0x2400;
        public static int C_MOV_D1_D0 = 0x2001;

        public static int C_MOV_D2_D1 = 0x2202;

        public static int C_MOV_D0_A0 = 0x2040;

        public static int C_MOVB_D0_MEM = 0x13C0;
        public static int C_MOVW_D0_MEM = 0x33C0;
        public static int C_MOVL_D0_MEM = 0x23C0;
        public static int C_MOVB_D1_MEM = 0x13C1;
        public static int C_MOVL_D1_MEM = 0x23C1;

        public static int C_MOVB_MEM_D0 = 0x1039;
        public static int C_MOVW_MEM_D0 = 0x3039;
        public static int C_MOVL_MEM_D0 = 0x2039;
        public static int C_MOVB_MEM_D1 = 0x1239;
        public static int C_MOVW_MEM_D1 = 0x3239;
        public static int C_MOVL_MEM_D1 = 0x2239;
        public static int C_MOVB_MEM_D2 = 0x1439;
        public static int C_MOVW_MEM_D2 = 0x3439;
        public static int C_MOVL_MEM_D2 = 0x2439;

        /// <summary>
        /// A6-relative (A6I) forms take a 16-bit signed displacement, computed as ad -
        /// START_VSTACK, plus OFF_B or OFF_W for byte and word sizes.
        /// </summary>
        public static int C_MOVB_A6I_D0 = 0x102E;
        public static int C_MOVL_A6I_D0 = 0x202E;
        public static int C_MOVW_A6I_D0 = 0x302E;
        public static int C_MOVB_A6I_D1 = 0x122E;
        public static int C_MOVL_A6I_D1 = 0x222E;
        public static int C_MOVW_A6I_D1 = 0x322E;
        public static int C_MOVB_A6I_D2 = 0x142E;
        public static int C_MOVL_A6I_D2 = 0x242E;
        public static int C_MOVW_A6I_D2 = 0x342E;

        public static int C_MOVB_D0_A6I = 0x1D40;
        public static int C_MOVL_D0_A6I = 0x2D40;
        public static int C_MOVW_D0_A6I = 0x3D40;
        public static int C_MOVB_D1_A6I = 0x1D41;
        public static int C_MOVL_D1_A6I = 0x2D41;
        public static int C_MOVL_A6I_A0 = 0x206E;
        // clear
        public static int C_CLR_D0 = 0x4280;
        public static int C_CLR_D1 = 0x4281;
        public static int C_CLR_D2 = 0x4282;

        // estensioni
        public static int C_EXTL_D0 = 0x48C0;
        public static int C_EXTBL_D0 = 0x49C0;
        public static int C_EXTL_D1 = 0x48C1;
        public static int C_EXTBL_D1 = 0x49C1;
        public static int C_EXTL_D2 = 0x48C2;
        public static int C_EXTBL_D2 = 0x49C2;

        public static int C_ANDI_D1 = 0x0281;
        public static int C_ANDI_D0 = 0x0280;
        public static int C_ORI_D0 = 0x0080;

        public static int C_TST_D0 = 0x4A80;

        public static int C_AND_D1_D0 = 0xC081;
        public static int C_OR_D1_D0 = 0x8081;
        public static int C_EOR_D1_D0 = 0xB380;
        public static int C_EORI = 0x0A80;

        public static int C_ORL_D0_MEM = 0x81B9;
        public static int C_ANDL_D0_MEM = 0xC1B9;

        // inc
        public static int C_INC_D0 = 0x5280;
        public static int C_DEC_D0 = 0x5380;

        // add sub
        public static int C_ADD = 0xD09F;
        public static int C_SUB = 0x9081;

        // mul div
        public static int C_MULA = 0x4C1F;
        /// <summary>
        /// The multiply spans two opcode words; mul emits C_MULA and then C_MULB back to back.
        /// </summary>
        public static int C_MULB = 0x0800;

        // neg
        public static int C_NEG = 0x4480;
        // and or xor not
        public static int C_AND = 0xC09F;
        public static int C_OR = 0x809F;
        public static int C_XOR = 0xC09F;
        public static int C_NOT = 0x4680;

        // shift
        public static int C_LSL = 0xE3A8;
        public static int C_LSR = 0xE2A8;

        // cmp
        public static int C_CMP = 0xB081;
        public static int C_SEQ_D0 = 0x57C0;
        public static int C_SNE_D0 = 0x56C0;
        public static int C_SGT_D0 = 0x5EC0;
        public static int C_SGE_D0 = 0x5CC0;
        public static int C_SLT_D0 = 0x5DC0;
        public static int C_SLE_D0 = 0x5FC0;

        // jmp
        public static int C_JMPL = 0x4EF9;
        public static int C_JSRL = 0x4EB9;
        public static int C_JSRA0 = 0x4E90;

        /// <summary>
        /// Word-displacement branches: the jump_* methods append a 16-bit zero after these and
        /// record pc - 2 with the label in jp.
        /// </summary>
        public static int C_BNEW = 0x6600;
        public static int C_BEQW = 0x6700;
        public static int C_BLTW = 0x6D00;
        public static int C_BLEW = 0x6f00;
        public static int C_BGTW = 0x6E00;
        public static int C_BGEW = 0x6C00;

        // shift
        public static int C_LSL_D2_1 = 0xE38A;

        public static int C_LINK_A6 = 0x4E56;
        public static int C_UNLK_A6 = 0x4E5E;
        public static int C_RTS = 0x4E75;

        // stack
        public static int C_LEA_A7I = 0x4FEF;

        public static int C_LEA_A0 = 0x41F9;

        public static int C_MOV_SR_D0 = 0x40C0;
        public static int C_MOV_D0_SR = 0x46C0;

        public static int CALL_pxco_readobj = BASE_IFS + 0x426;

        // shift
        public static int C_LSRI = 0xE088;

        public static int CALL_FCMP = BASE_IFS + 0x01da;
        public static int CALL_DIV = BASE_IFS + 0x0180;

        // plc
        public static int C_PUSH_D7 = 0x2F07;
        public static int C_CLR_D7 = 0x4287;

        public static int C_MOVB_MEM_D7 = 0x1E39;
        public static int C_MOVW_MEM_D7 = 0x3E39;
        public static int C_MOVL_MEM_D7 = 0x2E39;
        public static int C_MOVB_A6I_D7 = 0x1E2E;
        public static int C_MOVL_A6I_D7 = 0x2E2E;
        public static int C_MOVW_A6I_D7 = 0x3E2E;

        public static int C_MOVQ_K_D7 = 0x7E00;

        public static int C_MOV_D7_D1 = 0x2207;
        public static int C_AND_D0_D7 = 0xCE80;
        public static int C_OR_D0_D7 = 0x8E80;

        public static int C_ANDI_D7 = 0x0287;

        public static int C_LSRI_D7 = 0xE08F;
        public static int C_NOT_D7 = 0x4687;

        public static int C_TST_D7 = 0x4A8E; // tst.l d7
        public static int C_TST_0_D7 = 0x0807; // btst #0

        /// <summary>
        /// Short-branch forms used by the PLC methods; they share their opcode words with the .W
        /// constants above. The PLC methods append no displacement word and record the branch
        /// position in jp with the BR8 tag instead.
        /// </summary>
        public static int C_BEQB = 0x6700;  // beq.b
        public static int C_BNEB = 0x6600;  // bne.b
        public static int C_BCCB = 0x6400;  // bcc.b
        public static int C_BRAB = 0x6000;  // bra.b

        public static int C_MOVB_D0_A0 = 0x1180;
        public static int C_MOVW_D0_A0 = 0x3180;
        public static int C_MOVL_D0_A0 = 0x2180;

        public static int C_MOVB_A0_D0 = 0x1030;
        public static int C_MOVW_A0_D0 = 0x3030;
        public static int C_MOVL_A0_D0 = 0x2030;

        public static int C_MOVL_A0_D1 = 0x2230;

        public static int C_MOVL_MEM_A0 = 0x2079;

        public static int C_MOVB_PA0_D0 = 0x1010;
        public static int C_MOVW_PA0_D0 = 0x3010;
        public static int C_MOVL_PA0_D0 = 0x2010;

        public static int C_MOVB_D0_PA0 = 0x1080;
        public static int C_MOVW_D0_PA0 = 0x3080;
        public static int C_MOVL_D0_PA0 = 0x2080;

        /// <summary>
        /// Forms with a 16-bit displacement from A0, used to reach the second long of an 8-byte
        /// value at offset 4.
        /// </summary>
        public static int C_MOVL_D1_PA0D = 0x2141;
        public static int C_MOVL_PA0D_D1 = 0x2228;
        public static int C_ADDI_D1 = 0x681; //add.L

        /// <summary>
        /// Entry placed 0x18 below CALL_pxco_readobj; it is called by pop_can.
        /// </summary>
        public static int CALL_pxco_sdodl = BASE_IFS + 0x426 - 0x18;

        public static IPxLinkVerbose Verbose = null;
        /// <summary>
        /// Acts only when the current command text is exactly _$PROT. Pending operands are flushed
        /// first, so the library routine finds them on the stack; then CALL_PROT is called, and
        /// errore is set to 0 only on this path.
        /// </summary>
        public static void compila_PROT()
        {
            if (PxCod32Net.cmd == "_$PROT")
            {
                ColdFire.scrivi_push();
                ColdFire.call_lib("CALL_PROT", CALL_PROT);
                PxCod32Net.errore = 0;

            }
        }

        /// <summary>
        /// Same pattern as compila_PROT, keyed on _$UNPROT and calling CALL_UNPROT.
        /// </summary>
        public static void compila_UNPROT()
        {
            if (PxCod32Net.cmd == "_$UNPROT")
            {
                ColdFire.scrivi_push();
                ColdFire.call_lib("CALL_UNPROT", CALL_UNPROT);
                PxCod32Net.errore = 0;
            }
        }


        /////////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Funzioni PLC
        //
        /////////////////////////////////////////////////////////////////////////////////////////////////
        public static void plc_label(int labela)
        {
            // Places the label in the text output and records its name with the current pc in lb.
            // The zero-padded four-digit name, such as LA0007, is the form that the BR8 records in
            // jp refer to.
            BuilderUtils.fprintf(PxCod32Net.t, "\r\nLA{0:D04}:\t\t;", labela);
            BuilderUtils.fprintf(PxCod32Net.lb, "LA{0:D04} {1}\r\n", labela, PxCod32Net.pc);
        }


        /// <summary>
        /// Branches to LA&lt;labela&gt; when bit 0 of D7 is clear, so the code that follows runs
        /// only while the PLC bit is set. The caller must place that label later with plc_label.
        /// </summary>
        public static void jmp_plcz(int labela)
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BTST #0,D7\t\t;");
            // BTST #0 takes its bit number as an extension word, hence the 16-bit zero after the
            // opcode.
            PxCod32Net.asm_code(C_TST_0_D7);
            PxCod32Net.asm_16(0x00);

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BEQ.B LA{0:D04}\t\t;", labela);
            // Only the opcode word is emitted; its low displacement byte stays zero, and the
            // branch position and target are written to jp with the BR8 tag.
            PxCod32Net.asm_code(C_BEQB);

            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR8 LA{1:D04}\r\n", PxCod32Net.pc, labela);
        }
        /// <summary>
        /// Uses two labels starting at labela. A clear D7 bit 0 jumps to LA&lt;labela&gt;, which
        /// runs the opposite Cp call; a set bit runs the first call and then a BRA skips to
        /// LA&lt;labela+1&gt;. With neg = 0, set_bit goes with a set bit and res_bit with a clear
        /// one; neg != 0 swaps the two calls.
        /// </summary>
        public static void plc_out(sbyte neg)
        {  // emette il contenuto del PLC e resetta PLC
            jmp_plcz(PxCod32Net.labela);       /* se 0 salta */
                                               /* emette il PLC */
            if (neg != 0) Cp.res_bit();
            else Cp.set_bit();

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BRA.B LA{0:D04}\t\t;", PxCod32Net.labela + 1);
            PxCod32Net.asm_code(C_BRAB);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR8 LA{1:D04}\r\n", PxCod32Net.pc, PxCod32Net.labela + 1);
            plc_label(PxCod32Net.labela);          /* emette il PLC */
            if (neg != 0) Cp.set_bit();
            else Cp.res_bit();

            plc_label(PxCod32Net.labela + 1);

            // Both labels are consumed, so the next PLC routine numbers its labels from two
            // further on.
            PxCod32Net.labela += 2;
        }

        /// <summary>
        /// Edge test against the byte stored at var. D1 keeps the incoming D7, D0 gets the stored
        /// byte inverted, and D7 &amp;= D0, so bit 0 stays set only if it is set now and the stored
        /// bit 0 was clear. The incoming D7 is then written back to var, and the next call compares
        /// against it. Example: D7=1 with stored 0 gives 1; D7=1 with stored 1 gives 0.
        /// </summary>
        public static void plc_up(int var)
        {
            ld_d1_plc();
            // clear = 0 leaves the upper 24 bits of D0 untouched; what matters afterwards is bit
            // 0, which jmp_plcz tests.
            ldb_d0_mem(var, 0);
            not_d0();
            and_plc();
            ldb_mem_d1(var);

        }
        /// <summary>
        /// Mirror of plc_up: D7 itself is inverted before the AND, so bit 0 stays set only if the
        /// stored bit 0 was set and the current one is clear; stored 1 with D7=0 gives 1. D1 still
        /// holds the uninverted incoming D7, and that is what gets stored.
        /// </summary>
        public static void plc_dn(int var)
        {
            ld_d1_plc();
            ldb_d0_mem(var, 0);
            not_plc();
            and_plc();
            ldb_mem_d1(var);
        }

        /// <summary>
        /// Stores the low byte of D1. A frame address becomes the displacement of byte 3 of its
        /// slot, so START_VSTACK-8 gives A6 -5.
        /// </summary>
        public static void ldb_mem_d1(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_B;

                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B D1,A6@({0})\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_D1_A6I);
                PxCod32Net.asm_16(ad);
            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B D1,({0:X}H)\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_D1_MEM);
                PxCod32Net.asm_32(ad);

            }
        }


        /// <summary>
        /// Saves the incoming PLC value before plc_up or plc_dn overwrite D7.
        /// </summary>
        public static void ld_d1_plc()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D7,D1\t\t;");
            PxCod32Net.asm_code(C_MOV_D7_D1);

        }
        /// <summary>
        /// Counter step on a block at var: preset at var and counter at var+4, or 16-bit words at
        /// var and var+2 when b16 != 0. A nonzero counter is decremented and D7 is set to 1. A zero
        /// counter with bit 0 of D7 set is reloaded from the preset and D7 is cleared; a zero
        /// counter with the bit clear just clears D7. Uses three labels from labela.
        /// </summary>
        public static void plc_tp(int var, sbyte b16)
        {
            if (b16 != 0)
            {
                ldw_d0_mem(var + 2);
            }
            else
            {
                ld_d0_mem(var + 4);

            }

            // TST.L sets Z from the loaded counter, so the BEQ that follows sends a zero counter
            // to LA<labela>.
            test_d0();
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BEQ.B LA{0:D04}\t\t;", PxCod32Net.labela); PxCod32Net.asm_code(C_BEQB);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR8 LA{1:D04}\r\n", PxCod32Net.pc, PxCod32Net.labela);
            dec_d0();

            if (b16 != 0)
            { ldw_mem_d0(var + 2); }
            else
            {
                ld_mem_d0(var + 4);

            }

            // Counter was running: the output is forced to 1, and the branch below skips the rest
            // of the block to LA<labela+2>.
            set_plc();

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BRA.B LA{0:D04}\t\t;", PxCod32Net.labela + 2);
            PxCod32Net.asm_code(C_BRAB);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR8 LA{1:D04}\r\n", PxCod32Net.pc, PxCod32Net.labela + 2);

            ColdFire.plc_label(PxCod32Net.labela);

            // The counter is zero here. Only with bit 0 of D7 set does the reload run; otherwise
            // control goes straight to the clear at LA<labela+1>.
            ColdFire.jmp_plcz(PxCod32Net.labela + 1);

            if (b16 != 0)
            {
                ldw_d0_mem(var);
                ldw_mem_d0(var + 2);
            }
            else
            {
                ld_d0_mem(var);
                ld_mem_d0(var + 4);

            }

            // Both the reload path and the idle path fall through to clearing D7.
            plc_label(PxCod32Net.labela + 1);

            clear_plc();
            plc_label(PxCod32Net.labela + 2);
            // Three labels were used: labela, labela+1 and labela+2.
            PxCod32Net.labela += 3;
        }
        /// <summary>
        /// Off-delay form on the same block layout as plc_tp. With bit 0 of D7 set, the counter is
        /// reloaded from the preset and D7 is left as it was. With the bit clear, a nonzero counter
        /// is decremented and D7 is set to 1, while a zero counter leaves D7 unchanged. Uses two
        /// labels.
        /// </summary>
        public static void plc_toff(int var, sbyte b16)
        {
            ColdFire.jmp_plcz(PxCod32Net.labela);
            if (b16 != 0)
            {
                ldw_d0_mem(var);
                ldw_mem_d0(var + 2);
            }
            else
            {
                ld_d0_mem(var);
                ld_mem_d0(var + 4);
            }
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BRA.B LA{0:D04}\t\t;", PxCod32Net.labela + 1);
            PxCod32Net.asm_code(C_BRAB);

            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR8 LA{1:D04}\r\n", PxCod32Net.pc, PxCod32Net.labela + 1);
            // Entry point for a clear PLC bit.
            ColdFire.plc_label(PxCod32Net.labela);

            if (b16 != 0)
            {
                ldw_d0_mem(var + 2);
            }
            else
            {
                ld_d0_mem(var + 4);
            }

            test_d0();

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BEQ.B LA{0:D04}\t\t;", PxCod32Net.labela + 1);
            PxCod32Net.asm_code(C_BEQB);

            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR8 LA{1:D04}\r\n", PxCod32Net.pc, PxCod32Net.labela + 1);
            dec_d0();
            if (b16 != 0)
            {
                ldw_mem_d0(var + 2);
            }
            else
            {
                ld_mem_d0(var + 4);

            }

            // Reached only with a nonzero counter that was just decremented, so a counter of n
            // keeps the output at 1 for n more passes.
            ColdFire.set_plc();

            ColdFire.plc_label(PxCod32Net.labela + 1);

            PxCod32Net.labela += 2;

        }
        /// <summary>
        /// Sets D7 to the long value 1, so bit 0 is set and every other bit is clear; the quick
        /// constant is added into the opcode's low byte.
        /// </summary>
        public static void set_plc()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVEQ.L #1,D7\t\t;");
            PxCod32Net.asm_code(C_MOVQ_K_D7 + 1);
        }

        /// <summary>
        /// On-delay form on the same block layout. With bit 0 of D7 clear, the counter is reloaded
        /// from the preset and D7 stays as it was. With the bit set, a nonzero counter is
        /// decremented and D7 is cleared, while a zero counter leaves D7 set. D7 therefore keeps
        /// its bit only once the counter has run down while the input bit stayed set. Uses two
        /// labels.
        /// </summary>
        public static void plc_ton(int var, sbyte b16)
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BTST #0,D7\t\t;");
            PxCod32Net.asm_code(C_TST_0_D7);
            PxCod32Net.asm_16(0x00);

            // Inverse test of jmp_plcz: a set bit branches to the counting code at LA<labela>.
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BNE.B LA{0:D04}\t\t;", PxCod32Net.labela);
            PxCod32Net.asm_code(C_BNEB);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR8 LA{1:D04}\r\n", PxCod32Net.pc, PxCod32Net.labela);

            if (b16 != 0)
            {
                ldw_d0_mem(var);
                ldw_mem_d0(var + 2);
            }
            else
            {
                ld_d0_mem(var);
                ld_mem_d0(var + 4);
            }
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BRA.B LA{0:D04}\t\t;", PxCod32Net.labela + 1);
            PxCod32Net.asm_code(C_BRAB);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR8 LA{1:D04}\r\n", PxCod32Net.pc, PxCod32Net.labela + 1);
            plc_label(PxCod32Net.labela);

            if (b16 != 0)
            {
                ldw_d0_mem(var + 2);
            }
            else
            {
                ld_d0_mem(var + 4);
            }
            test_d0();

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BEQ.B LA{0:D04}\t\t;", PxCod32Net.labela + 1);
            PxCod32Net.asm_code(C_BEQB);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR8 LA{1:D04}\r\n", PxCod32Net.pc, PxCod32Net.labela + 1);
            dec_d0();

            if (b16 != 0)
            {
                ldw_mem_d0(var + 2);
            }
            else
            {
                ld_mem_d0(var + 4);
            }
            // Counter still running: the output is held at 0 until the counter reaches zero.
            ColdFire.clear_plc();

            plc_label(PxCod32Net.labela + 1);
            PxCod32Net.labela += 2;

        }
        /// <summary>
        /// CLR.L clears all 32 bits of D7, not just bit 0.
        /// </summary>
        public static void clear_plc()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   CLR.L D7\t\t;");
            PxCod32Net.asm_code(C_CLR_D7);
        }
        /// <summary>
        /// If bit 0 of D7 is set, calls Cp.set_bit when stato != 0 and Cp.res_bit otherwise; a
        /// clear bit skips to LA&lt;labela&gt;. Uses one label.
        /// </summary>
        public static void plc_set(sbyte stato)
        {
            ColdFire.jmp_plcz(PxCod32Net.labela);
            if (stato != 0)
            {
                Cp.set_bit();

            }
            else
            {
                Cp.res_bit();
            }

            plc_label(PxCod32Net.labela);
            PxCod32Net.labela += 1;
        }
        public static void push_plc()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D7,-(A7)\t\t;");
            PxCod32Net.asm_code(C_PUSH_D7);
        }
        public static void not_plc()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   NOT.L D7\t\t;");
            PxCod32Net.asm_code(C_NOT_D7);
        }
        /// <summary>
        /// and_plc and or_plc combine all 32 bits of D0 into D7; the PLC branches then read bit 0
        /// of the result through BTST.
        /// </summary>
        public static void and_plc()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   AND.L D0,D7\t\t;");
            PxCod32Net.asm_code(C_AND_D0_D7);
        }
        public static void or_plc()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   OR.L D0,D7\t\t;");
            PxCod32Net.asm_code(C_OR_D0_D7);
        }
        /////////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Assembler funzioni
        //
        /////////////////////////////////////////////////////////////////////////////////////////////////
        public static void scrivi_push()
        {
            // Places whatever push is pending on the machine stack. flag_push codes as handled
            // here: 1 long at push_v1; 2 and 3 word, sign- or zero-extended; 4 and 5 byte, sign-
            // or zero-extended; 6 constant; 7 D0; 8-11 D0 masked or sign-extended from word or
            // byte; 12 address of push_v1; 13 D1; 21 two constants; 22 the D1:D0 pair; 23 the 8
            // bytes at push_v1. The loop repeats while a pending conversion leaves a new result to
            // push.
            do
            {
                switch (PxCod32Net.flag_push)
                {
                    default:
                        break;
                    case 1:
                        push_v(Cp.push_v1);
                        break;
                    case 2:
                        pushwe_v(Cp.push_v1);
                        break;
                    case 3:
                        pushw_v(Cp.push_v1);
                        break;
                    case 4:
                        pushbe_v(Cp.push_v1);
                        break;
                    case 5:
                        pushb_v(Cp.push_v1);
                        break;
                    case 6:
                        push_k(Cp.push_v1);
                        break;
                    case 7:
                        push_d0();
                        break;
                    case 8:
                        // Codes 8 and 10 clear everything above the word or byte, while 9 and 11
                        // sign-extend it; a low byte of 0xFF becomes 255 under 10 and -1 under 11.
                        andi_d0(0xffff);
                        push_d0();
                        break;

                    case 9:
                        extw_d0();
                        push_d0();
                        break;

                    case 10:
                        andi_d0(0xff);
                        push_d0();
                        break;

                    case 11:
                        extb_d0();
                        push_d0();
                        break;

                    case 12:
                        push_ad(Cp.push_v1);
                        break;
                    case 13:
                        push_d1();
                        break;
                    // Eight-byte values are pushed so that the lower-address word ends on top:
                    // push_v1, D0, or the long at push_v1 is pushed last. opt_pop_f0 and popf_vet
                    // pop them in that same order.
                    case 21:
                        push_k(Cp.push_v2);
                        push_k(Cp.push_v1);
                        break;
                    case 22:
                        push_d1();
                        push_d0();
                        break;
                    case 23:
                        push_v(Cp.push_v1 + 4);
                        push_v(Cp.push_v1);
                        break;
                }
                // Cleared before the conversion check because cv_ltof1 and cv_ftol1 set it again
                // to their result, which makes the loop run once more to push that result.
                PxCod32Net.flag_push = 0;
                // Example: flag_push 1 with flag_cv 1 pushes the long, calls CALL_LTOF, drops its
                // 4 argument bytes and sets flag_push to 22. The second pass pushes D1 and then
                // D0, and since flag_cv is now 0 the loop ends with flag_push at 0.
                if (PxCod32Net.flag_cv == 1)
                { cv_ltof1(); }
                if (PxCod32Net.flag_cv == 2)
                { cv_ftol1(); }
            }
            while (PxCod32Net.flag_push != 0);
        }
        /// <summary>
        /// Pushes a long. A frame address uses MOVE.L A6@(d),-(A7) with d = ad - START_VSTACK; any
        /// other address is a 32-bit absolute source.
        /// </summary>
        private static void push_v(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L A6@({0}),-(A7)\t\t;", ad);
                PxCod32Net.asm_code(C_PUSH_A6P);
                PxCod32Net.asm_16(ad);
            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L ({0:X}H),-(A7)\t\t;", ad);
                PxCod32Net.asm_code(C_PUSH_V);
                PxCod32Net.asm_32(ad);
            }
        }

         /// <summary>
         /// Emits JSR.L to a library entry, rebasing it from BASE_IFS when ngm13 or ng29 is set.
         /// The label appears only in the text output; the encoded operand is the numeric address.
         /// Removing the arguments is left to the caller's add_sp.
         /// </summary>
         private static void call_lib(string label, int ad)
        {
            // With only ngm13 set, CALL_DIV 0x20180 becomes 0x4180; with only ng29 set, it becomes
            // 0x40020180.
            if (PxCod32Net.ngm13 != 0)
                ad = (ad - BASE_IFS + BASE_NGM13);
            if (PxCod32Net.ng29 != 0)
                ad = (ad - BASE_IFS + BASE_NG29);

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   JSR.L {0}\t\t;", label);
            PxCod32Net.asm_code(C_JSRL);
            PxCod32Net.asm_32(ad);

        }
        /// <summary>
        /// Loads a word and sign-extends it across D0 with EXT.L; this serves flag_push 2.
        /// </summary>
        private static void ldwe_d0_mem(int ad)
        {

            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_W;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W A6@({0}),D0\t\t;", ad);
                PxCod32Net.asm_code(C_MOVW_A6I_D0);
                PxCod32Net.asm_16(ad);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W ({0:X}H),D0\t\t;", ad);
                PxCod32Net.asm_code(C_MOVW_MEM_D0);
                PxCod32Net.asm_32(ad);

            }

            extw_d0();
        }

        /// <summary>
        /// Zero-extending word load. The CLR.L comes first because MOVE.W writes only the low half
        /// of D0, which leaves the upper half at 0.
        /// </summary>
        public static void ldw_d0_mem(int ad)
        {
            clear_d0();

            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_W;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W A6@({0}),D0\t\t;", ad);
                PxCod32Net.asm_code(C_MOVW_A6I_D0);

                PxCod32Net.asm_16(ad);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W ({0:X}H),D0\t\t;", ad);
                PxCod32Net.asm_code(C_MOVW_MEM_D0);
                PxCod32Net.asm_32(ad);

            }
        }

        /// <summary>
        /// Byte counterpart of ldwe_d0_mem: EXTB.L sign-extends the byte across D0, so 0x80 becomes
        /// -128.
        /// </summary>
        private static void ldbe_d0_mem(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_B;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B A6@({0}),D0\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_A6I_D0);
                PxCod32Net.asm_16(ad);
            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B ({0:X}H),D0\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_MEM_D0);
                PxCod32Net.asm_32(ad);

            }
            extb_d0();

        }

        // move.b   &i32 D0	

        public static void ldb_d0_mem(int ad, Byte clear)
        {
            // With clear = 0, the upper 24 bits of D0 keep their earlier contents. push_bit and
            // plc_up pass 0 and then look only at low bits through a mask or a bit test.
            if (clear != 0)
            {
                clear_d0();
            }

            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_B;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B A6@({0}),D0\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_A6I_D0);
                PxCod32Net.asm_16(ad);
            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B ({0:X}H),D0\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_MEM_D0);
                PxCod32Net.asm_32(ad);

            }
        }

        // clr.L   D0				|clr
        public static void clear_d0()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   CLR.L D0\t\t;");
            PxCod32Net.asm_code(C_CLR_D0);
        }

        private static void extw_d0()
        {
            // ext.L   D0			 	|i32 <-> i16
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   EXT.L D0\t\t;");
            PxCod32Net.asm_code(C_EXTL_D0);
        }
        private static void extb_d0()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   EXTB.L D0\t\t;");
            PxCod32Net.asm_code(C_EXTBL_D0);
        }

        // Move.L   D0,-(SP)

        private static void push_d0()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D0,-(A7)\t\t;");
            PxCod32Net.asm_code(C_PUSH_D0);
        }

        private static void pushwe_v(int ad)
        {
            ldwe_d0_mem(ad);
            push_d0();
        }

        private static void pushw_v(int ad)
        {
            ldw_d0_mem(ad);
            push_d0();
        }

        /// <summary>
        /// Produces bit b of a 32-bit value whose least significant byte is at ad, as a 0/1 long
        /// left pending in D0 (flag 7). Higher bit groups come from lower addresses, ad-1 for bits
        /// 8-15 through ad-3 for bits 24-31, as in a big-endian long. Example: b = 13 reads the
        /// byte at ad-1, shifts right by 5 and masks with 1.
        /// </summary>
        public static void push_bit(int ad, sbyte b)
        {
            if (b < 8)
            {
                ldb_d0_mem(ad, 0);
            }
            else if (b < 16)
            {
                ldb_d0_mem(ad - 1, 0);
                b = (sbyte)(b - 8);
            }
            else if (b < 24)
            {
                ldb_d0_mem(ad - 2, 0);
                b = (sbyte)(b - 16);
            }
            else
            {
                ldb_d0_mem(ad - 3, 0);
                b = (sbyte)(b - 24);
            }

            // The shift brings the wanted bit to bit 0. The ANDI that follows discards everything
            // above it, including the upper bits that the byte load did not clear.
            shiftr_d0((byte)b);
            andi_d0(0x1);
            PxCod32Net.flag_push = 7;

        }

        /// <summary>
        /// Same as push_bit, but NOT.L is applied after the shift and before the mask, so the
        /// pending value is 1 when the bit is clear and 0 when it is set.
        /// </summary>
        public static void push_bitn(int ad, sbyte b)
        {
            if (b < 8)
            {
                ldb_d0_mem(ad, 0);
            }
            else if (b < 16)
            {
                ldb_d0_mem(ad - 1, 0);
                b = (sbyte)(b - 8);
            }
            else if (b < 24)
            {
                ldb_d0_mem(ad - 2, 0);
                b = (sbyte)(b - 16);
            }
            else
            {
                ldb_d0_mem(ad - 3, 0);
                b = (sbyte)(b - 24);
            }
            shiftr_d0((byte)b);

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   NOT.L D0\t\t;");
            PxCod32Net.asm_code(C_NOT);

            andi_d0(0x1);
            PxCod32Net.flag_push = 7;

        }

        /// <summary>
        /// Loads the pending operand into D2, which the indexed forms A0@(0,D2*n) use as the
        /// element index.
        /// </summary>
        public static void ld_punt(int sh)
        {
            opt_pop_d2();
        }



        /// <summary>
        /// Like opt_pop_d0, but the target is D2. A pending load goes directly into D2, and flag 0
        /// pops the stack top into D2. Codes needing a mask (8-10), addresses, D1 and 8-byte values
        /// are reported as error 13 and cerr is incremented. flag_push ends at 0.
        /// </summary>
        private static void opt_pop_d2()
        {
            // A pending conversion is applied first. That leaves its result on the stack with
            // flag_push 0, so the pop case below picks it up.
            if (PxCod32Net.flag_cv != 0)
            { scrivi_push(); }
            switch (PxCod32Net.flag_push)
            {
                default:
                    break;
                case 0:
                    pop_d2();
                    break;
                case 1:
                    ld_d2_mem(Cp.push_v1);
                    break;
                case 2:
                    ldwe_d2_mem(Cp.push_v1); 
                    break;
                case 3:
                    ldw_d2_mem(Cp.push_v1); 
                    break;
                case 4:
                    ldbe_d2_mem(Cp.push_v1); 
                    break;
                case 5:
                    ldb_d2_mem(Cp.push_v1); 
                    break;
                case 6:
                    ld_d2_k(Cp.push_v1);
                    break;
                case 7:
                    ld_d2_d0();
                    break;
                case 8:
                case 9:
                case 10:
                    PxLinkerMessages.SetVerboseError(13, "opt_pop_d2", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
                // For code 11, D0 is sign-extended from its low byte before the copy, so a
                // comparison result of 0xFF becomes -1 in D2.
                case 11:
                    extb_d0();
                    ld_d2_d0();
                    break;
                case 12:
                    PxLinkerMessages.SetVerboseError(13, "opt_pop_d2", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
                case 21:
                    PxLinkerMessages.SetVerboseError(13, "opt_pop_d2", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
                case 22:
                    PxLinkerMessages.SetVerboseError(13, "opt_pop_d2", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
                case 23:
                    PxLinkerMessages.SetVerboseError(13, "opt_pop_d2", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
            }

            PxCod32Net.flag_push = 0;
        }

        /// <summary>
        /// Brings a pending 8-byte value into D0/D1 and stores it with D0 at ad and D1 at ad+4.
        /// </summary>
        public static void pop_vf(int ad)
        {
            opt_pop_f0();
            ld_mem_f0(ad);
        }
        /// <summary>
        /// Stores the pending operand as a long at ad, reading it straight into D0 where possible
        /// instead of pushing and popping it.
        /// </summary>
        public static void pop_v(int ad)
        {

            opt_pop_d0(0);

            ld_mem_d0(ad);
        }
        /// <summary>
        /// Byte store of the pending operand. Values already in D0 (codes 7-11) need no masking or
        /// extension because only the low byte is written. Loads use the non-extending helpers,
        /// since any sign bits are dropped by the byte store anyway. Addresses, D1 and 8-byte
        /// operands raise error 13.
        /// </summary>
        public static void popb_v(int ad)
        {
            if (PxCod32Net.flag_cv != 0)
            { scrivi_push(); }
            
            switch (PxCod32Net.flag_push)
            {
                default:
                    break;
                case 0:
                    pop_d0();
                    break;
                case 1:
                    ld_d0_mem(Cp.push_v1);
                    break;
                case 2:
                    ldw_d0_mem(Cp.push_v1); 
                    break;
                case 3:
                    ldw_d0_mem(Cp.push_v1); 
                    break;
                case 4:
                    ldb_d0_mem(Cp.push_v1, 0); 
                    break;
                case 5:
                    ldb_d0_mem(Cp.push_v1, 0); 
                    break;
                case 6:
                    ld_d0_k(Cp.push_v1);
                    break;
                case 7:
                    break;
                case 8:
                    break;
                case 9:
                    break;
                case 10:
                    break;
                case 11:
                    break;
                case 12:
                    PxLinkerMessages.SetVerboseError(13, "popb_v", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
                case 13:
                    PxLinkerMessages.SetVerboseError(13, "popb_v", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
                case 21:
                    PxLinkerMessages.SetVerboseError(13, "popb_v", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
                case 22:
                case 23:
                    PxLinkerMessages.SetVerboseError(13, "popb_v", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
            }
            // The store is emitted in every case, including after an error report.
            ldb_mem_d0(ad);
            PxCod32Net.flag_push = 0;
        }

        public static void ldb_mem_d0(int ad)
        {

            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_B;

                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B D0,A6@({0})\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_D0_A6I);
                PxCod32Net.asm_16(ad);
            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B D0,({0:X}H)\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_D0_MEM);
                PxCod32Net.asm_32(ad);

            }
        }
        /// <summary>
        /// Passes CALL_pxco_sdodl the address A7+4-nb, which points into the long already on the
        /// stack top: nb = 4 gives its first byte and nb = 1 its last. nb and three fields of ad
        /// follow. add_sp(24) removes the 20 bytes pushed here plus that long, so the value must be
        /// on the stack before this method runs.
        /// </summary>
        public static void pop_can(int nb, int ad)
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   PEA A7@({0})\t\t;", 4 - nb);
            PxCod32Net.asm_code(C_PUSH_AD_A7);
            PxCod32Net.asm_16(4 - nb);

            // Example: ad = 0x00123456 pushes 0x34, then 0x0012, then 0x56.
            push_k(nb);
            push_k((ad >> 8) & 0xff);
            push_k((ad >> 16) & 0xffff);
            push_k(ad & 0xff);

            call_lib("CALL_pxco_sdodl", CALL_pxco_sdodl);
            add_sp(24);
        }
        /// <summary>
        /// The index must already be in D2 (see ld_punt); the value is stored as a byte at ad + D2.
        /// </summary>
        public static void popb_vet(int ad)
        {
            opt_pop_d0(0);
            ldb_vet_d0(ad); PxCod32Net.flag_push = 0;
        }

        // move.b D0,ad(d2.w)

        public static void ldb_vet_d0(int ad)
        {
            // Only absolute arrays are encoded; a frame address is reported as error 12 and no
            // store is emitted. Otherwise the array address goes into A0, and D2 supplies a byte
            // index.
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "ldb_vet_d0 VSTACK");
                PxCod32Net.cerr++;

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LEA #0{0:X}H,A0\t\t;", ad);
                PxCod32Net.asm_code(C_LEA_A0);
                PxCod32Net.asm_32(ad);

                // The extension word 0x2800 goes with the D2*1 form printed here. The word and
                // long variants use 0x2a00 and 0x2c00 with the D2*2 and D2*4 forms.
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B D0,A0@(0,D2*1)\t\t;");
                PxCod32Net.asm_code(C_MOVB_D0_A0);
                PxCod32Net.asm_16(0x2800);
            }
        }

        /// <summary>
        /// Sign-extending word load into D1, used for flag_push 2 in opt_pop_d1.
        /// </summary>
        private static void ldwe_d1_mem(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_W;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W A6@({0}),D1\t\t;", ad);
                PxCod32Net.asm_code(C_MOVW_A6I_D1);
                PxCod32Net.asm_16(ad);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W ({0:X}H),D1\t\t;", ad);
                PxCod32Net.asm_code(C_MOVW_MEM_D1);
                PxCod32Net.asm_32(ad);

            }
            // ext.L d1
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   EXT.L D1\t\t;");
            PxCod32Net.asm_code(C_EXTL_D1);
        }

        /// <summary>
        /// Zero-extending word load into D1; CLR.L comes first because MOVE.W leaves the upper half
        /// unchanged. orw_mem_d0 and andw_mem_d0 also use it for their read-modify-write.
        /// </summary>
        private static void ldw_d1_mem(int ad)
        {
            // clr.L d1
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   CLR.L D1\t\t;");
            PxCod32Net.asm_code(C_CLR_D1);

            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_W;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W A6@({0}),D1\t\t;", ad);
                PxCod32Net.asm_code(C_MOVW_A6I_D1);
                PxCod32Net.asm_16(ad);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W ({0:X}H),D1\t\t;", ad);
                PxCod32Net.asm_code(C_MOVW_MEM_D1);
                PxCod32Net.asm_32(ad);
            }
        }

        private static void ldbe_d1_mem(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_B;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B A6@({0}),D1\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_A6I_D1);
                PxCod32Net.asm_16(ad);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B ({0:X}H),D1\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_MEM_D1);
                PxCod32Net.asm_32(ad);

            }
            // extb.l  d1				|	
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   EXTB.L D1\t\t;");
            PxCod32Net.asm_code(C_EXTBL_D1);

        }
        private static void ldb_d1_mem(int ad)
        {
            // clr.l   d1				|	
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   CLR.L D1\t\t;");
            PxCod32Net.asm_code(C_CLR_D1);

            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_B;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B A6@({0}),D1\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_A6I_D1);
                PxCod32Net.asm_16(ad);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B ({0:X}H),D1\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_MEM_D1);
                PxCod32Net.asm_32(ad);

            }
        }

        private static void ld_d1_d0()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D0,D1\t\t;");
            PxCod32Net.asm_code(C_MOV_D0_D1);
        }

        /// <summary>
        /// Loads the pending operand into D1 without going through the stack; with flag 0, the
        /// stack top is popped. Binary operators call this first so that D1 receives the right-hand
        /// operand, and then pop the left-hand one into D0.
        /// </summary>
        private static void opt_pop_d1()
        {

            if (PxCod32Net.flag_cv != 0)
            { scrivi_push(); }
            switch (PxCod32Net.flag_push)
            {
                default:
                    break;
                case 0:
                    pop_d1();
                    break;
                case 1:
                    ld_d1_mem(Cp.push_v1);
                    break;
                case 2:
                    ldwe_d1_mem(Cp.push_v1); 
                    break;
                case 3:
                    ldw_d1_mem(Cp.push_v1); 
                    break;
                case 4:
                    ldbe_d1_mem(Cp.push_v1); 
                    break;
                case 5:
                    ldb_d1_mem(Cp.push_v1); 
                    break;

                case 6:
                    ld_d1_k(Cp.push_v1);
                    break;
                case 7:
                    ld_d1_d0();
                    break;
                case 8:
                case 9:
                case 10:
                    PxLinkerMessages.SetVerboseError(13, "opt_pop_d1", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
                case 11:
                    extb_d0();
                    ld_d1_d0();
                    break;
                case 12:
                    PxLinkerMessages.SetVerboseError(13, "opt_pop_d1", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
                case 21:
                    PxLinkerMessages.SetVerboseError(13, "opt_pop_d1", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
                case 22:
                    PxLinkerMessages.SetVerboseError(13, "opt_pop_d1", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
                case 23:
                    PxLinkerMessages.SetVerboseError(13, "opt_pop_d1", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
            }

            PxCod32Net.flag_push = 0;
        }
        /// <summary>
        /// Unary operators bring the operand into D0, change it in place and leave the result
        /// pending as flag 7, so a following store or operator can use D0 without a push.
        /// </summary>
        public static void neg()
        {
            opt_pop_d0(0);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   NEG.L D0\t\t;");
            PxCod32Net.asm_code(C_NEG);
            PxCod32Net.flag_push = 7;


        }

        /// <summary>
        /// The right operand is loaded into D0, and the left one is read straight off the stack by
        /// AND.L (A7)+,D0. AND is commutative, so the operand order does not matter. The result is
        /// left pending in D0.
        /// </summary>
        public static void and()
        {
            opt_pop_d0(0);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   AND.L (A7)+,D0\t\t;");
            PxCod32Net.asm_code(C_AND);
            PxCod32Net.flag_push = 7;

        }
        public static void or()
        {

            opt_pop_d0(0);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   OR.L (A7)+,D0\t\t;");
            PxCod32Net.asm_code(C_OR);
            PxCod32Net.flag_push = 7;
        }
        /// <summary>
        /// XOR works register to register: the left operand is popped into D1 and combined with
        /// EOR.L D1,D0.
        /// </summary>
        public static void xor()
        {
            opt_pop_d0(0);
            pop_d1();
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   XOR.L D1,D0\t\t;");
            PxCod32Net.asm_code(C_EOR_D1_D0);
            PxCod32Net.flag_push = 7;

        }
        public static void not_d0()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   NOT.L D0\t\t;");
            PxCod32Net.asm_code(C_NOT);
        }

        public static void not()
        {

            opt_pop_d0(0);
            not_d0();
            PxCod32Net.flag_push = 7;
        }

        /// <summary>
        /// The shift count is the right operand and goes to D1; the value to shift is the left
        /// operand, popped into D0. LSR is a logical shift, so zeros enter from the top and a
        /// negative value loses its sign.
        /// </summary>
        public static void shiftr()
        {
            opt_pop_d1();
            pop_d0();
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LSR.L D1,D0\t\t;");
            PxCod32Net.asm_code(C_LSR);
            PxCod32Net.flag_push = 7;

        }
        /// <summary>
        /// Example: 1 &lt;&lt; 3 loads 3 into D1 and pops 1 into D0, and LSL.L leaves 8.
        /// </summary>
        public static void shiftl()
        {
            opt_pop_d1();
            pop_d0();
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LSL.L D1,D0\t\t;");
            PxCod32Net.asm_code(C_LSL);
            PxCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Same scheme as and(): the right operand in D0 and the left one taken from (A7)+.
        /// </summary>
        public static void add()
        {
            opt_pop_d0(0);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   ADD.L (A7)+,D0\t\t;");
            PxCod32Net.asm_code(C_ADD);
            PxCod32Net.flag_push = 7;
        }
        /// <summary>
        /// Order matters here: D1 gets the right operand and D0 the left, so SUB.L D1,D0 leaves
        /// left - right. For 10 - 4, D1 is 4, D0 is 10, and the result is 6.
        /// </summary>
        public static void sub()
        {
            opt_pop_d1();
            pop_d0();
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   SUB.L D1,D0\t\t;");
            PxCod32Net.asm_code(C_SUB);
            PxCod32Net.flag_push = 7;
        }
        /// <summary>
        /// Commutative, so the right operand in D0 is multiplied by the left one popped from the
        /// stack.
        /// </summary>
        public static void mul()
        {
            opt_pop_d0(0);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MUL.L (A7)+,D0\t\t;");
            PxCod32Net.asm_code(C_MULA);
            PxCod32Net.asm_code(C_MULB);
            PxCod32Net.flag_push = 7;
        }
        /// <summary>
        /// Integer division goes through the library: both operands are flushed to the stack,
        /// CALL_DIV is called and add_sp(8) drops the two longs. The result is then treated as
        /// pending in D0.
        /// </summary>
        public static void div()
        {
            scrivi_push();
            call_lib("CALL_DIV", CALL_DIV);
            add_sp(8);
            PxCod32Net.flag_push = 7;

        }
        /// <summary>
        /// Binary float operations take two 8-byte operands from the stack, drop 16 bytes
        /// afterwards, and leave the result pending as the D1:D0 pair (flag 22).
        /// </summary>
        public static void addf()
        {
            scrivi_push();
            call_lib("CALL_FADD", CALL_FADD);
            add_sp(16);
            PxCod32Net.flag_push = 22;

        }
        public static void subf()
        {
            scrivi_push();
            call_lib("CALL_FSUB", CALL_FSUB);
            add_sp(16);
            PxCod32Net.flag_push = 22;

        }
        public static void mulf()
        {
            scrivi_push();
            call_lib("CALL_FMUL", CALL_FMUL);
            add_sp(16);
            PxCod32Net.flag_push = 22;

        }
        public static void divf()
        {
            scrivi_push();
            call_lib("CALL_FDIV", CALL_FDIV);
            add_sp(16);
            PxCod32Net.flag_push = 22;

        }
        /// <summary>
        /// Unary float functions pass a single 8-byte operand, so only 8 bytes are dropped.
        /// </summary>
        public static void f_sqr()
        {
            scrivi_push();
            call_lib("CALL_FSQR", CALL_FSQR);
            add_sp(8);
            PxCod32Net.flag_push = 22;

        }
        public static void f_sin()
        {
            scrivi_push();
            call_lib("CALL_FSIN", CALL_FSIN);
            add_sp(8);
            PxCod32Net.flag_push = 22;

        }
        public static void f_cos()
        {
            scrivi_push();
            call_lib("CALL_FCOS", CALL_FCOS);
            add_sp(8);
            PxCod32Net.flag_push = 22;

        }
        public static void f_tan()
        {
            scrivi_push();
            call_lib("CALL_FTAN", CALL_FTAN);
            add_sp(8);
            PxCod32Net.flag_push = 22;

        }
        public static void f_asin()
        {
            scrivi_push();
            call_lib("CALL_FASIN", CALL_FASIN);
            add_sp(8);
            PxCod32Net.flag_push = 22;

        }
        public static void f_acos()
        {
            scrivi_push();
            call_lib("CALL_FACOS", CALL_FACOS);
            add_sp(8);
            PxCod32Net.flag_push = 22;

        }
        public static void f_atan()
        {
            scrivi_push();
            call_lib("CALL_FATAN", CALL_FATAN);
            add_sp(8);
            PxCod32Net.flag_push = 22;

        }
        /// <summary>
        /// Negation flips bit 31 of D0, the lower-address word of the 8-byte value as opt_pop_f0
        /// places it. D1 is untouched, and the pair stays pending.
        /// </summary>
        public static void negf()
        {
            opt_pop_f0();
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   EORI.L #80000000H,D0\t\t;");
            PxCod32Net.asm_code(C_EORI);
            PxCod32Net.asm_32(int.MinValue);
            PxCod32Net.flag_push = 22;
        }
        /// <summary>
        /// Stores a pending 8-byte value through the pointer held at ad. With idx == 0, D0 goes to
        /// (A0) and D1 to 4(A0). With idx != 0, error 12 is reported and a single long from the
        /// stack top is written at A0 + D2*4.
        /// </summary>
        public static void popf_punt(int ad, sbyte idx)
        {
            if (idx != 0)
            {
                scrivi_push();
                pop_d0();
            }
            else
            {
                opt_pop_f0();
            }
            // A0 receives the pointer stored at ad, not ad itself; in contrast, the *_vet methods
            // use ad directly as the base address.
            ld_a0_mem(ad);

            if (idx != 0)
            {
                PxLinkerMessages.SetVerboseError(12, "popf_punt");
                PxCod32Net.cerr++;

                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D0,A0@(0,D2*4)\t\t;");
                PxCod32Net.asm_code(C_MOVL_D0_A0);
                PxCod32Net.asm_16(0x2c00);
            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D0,(A0)\t\t;");
                PxCod32Net.asm_code(C_MOVL_D0_PA0);
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D1,(A0+4)\t\t;");
                PxCod32Net.asm_code(C_MOVL_D1_PA0D);
                PxCod32Net.asm_16(0x04);
            }
            PxCod32Net.flag_push = 0;
        }
        /// <summary>
        /// Byte store through the pointer at ad. With idx != 0 the byte goes to A0 + D2, so D2 must
        /// already hold the index. The indexed path flushes the pending operand to the stack and
        /// pops it into D0; the plain path loads it directly.
        /// </summary>
        public static void popb_punt(int ad, sbyte idx)
        {
            if (idx != 0)
            {
                scrivi_push();
                pop_d0();
            }
            else
            {
                opt_pop_d0(0);
            }
            ld_a0_mem(ad);

            if (idx != 0)
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B D0,A0@(0,D2*1)\t\t;");
                PxCod32Net.asm_code(C_MOVB_D0_A0);
                PxCod32Net.asm_16(0x2800);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B D0,(A0)\t\t;");
                PxCod32Net.asm_code(C_MOVB_D0_PA0);
            }

            PxCod32Net.flag_push = 0;
        }

        /// <summary>
        /// Word counterpart of popb_punt; the index is scaled by 2, so D2 = 3 writes at A0 + 6.
        /// </summary>
        public static void popw_punt(int ad, sbyte idx)
        {
            if (idx != 0)
            {
                scrivi_push();
                pop_d0();
            }
            else
            {
                opt_pop_d0(0);
            }
            ld_a0_mem(ad);

            if (idx != 0)
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W D0,A0@(0,D2*2)\t\t;");
                PxCod32Net.asm_code(C_MOVW_D0_A0);
                PxCod32Net.asm_16(0x2a00);
            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W D0,(A0)\t\t;");
                PxCod32Net.asm_code(C_MOVW_D0_PA0);

            }
            PxCod32Net.flag_push = 0;
        }

        /// <summary>
        /// Long counterpart; the index is scaled by 4, so D2 = 3 writes at A0 + 12.
        /// </summary>
        public static void pop_punt(int ad, sbyte idx)
        {
            if (idx != 0)
            {
                scrivi_push();
                pop_d0();
            }
            else
            {
                opt_pop_d0(0);
            }

            ld_a0_mem(ad);
            if (idx != 0)
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D0,A0@(0,D2*4)\t\t;");
                PxCod32Net.asm_code(C_MOVL_D0_A0);
                PxCod32Net.asm_16(0x2c00);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D0,(A0)\t\t;");
                PxCod32Net.asm_code(C_MOVL_D0_PA0);
            }

            PxCod32Net.flag_push = 0;
        }

        /// <summary>
        /// Word store into the absolute array at ad + D2*2; D2 must be set beforehand.
        /// </summary>
        public static void popw_vet(int ad)
        {

            opt_pop_d0(0);

            ldw_vet_d0(ad);
            PxCod32Net.flag_push = 0;
        }
        public static void ldw_vet_d0(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "ldw_vet_d0 VSTACK");
                PxCod32Net.cerr++;

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LEA #0{0:X}H,A0\t\t;", ad);
                PxCod32Net.asm_code(C_LEA_A0);
                PxCod32Net.asm_32(ad);
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W D0,A0@(0,D2*2)\t\t;");
                PxCod32Net.asm_code(C_MOVW_D0_A0);
                PxCod32Net.asm_16(0x2a00);


            }
        }

        /// <summary>
        /// Long store into the absolute array at ad + D2*4; D2 must be set beforehand.
        /// </summary>
        public static void pop_vet(int ad)
        {

            opt_pop_d0(0);

            ld_vet_d0(ad);
            PxCod32Net.flag_push = 0;
        }
        public static void ld_vet_d0(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "ld_vet_d0 VSTACK");
                PxCod32Net.cerr++;

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LEA #0{0:X}H,A0\t\t;", ad);
                PxCod32Net.asm_code(C_LEA_A0);
                PxCod32Net.asm_32(ad);
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D0,A0@(0,D2*4)\t\t;");
                PxCod32Net.asm_code(C_MOVL_D0_A0);
                PxCod32Net.asm_16(0x2c00);


            }
        }
        /// <summary>
        /// Stores an 8-byte value into element D2 of an absolute array. The value is flushed to the
        /// stack, and D2 is doubled so that the scale-4 index steps 8 bytes per element. The two
        /// longs are then popped in turn to offsets 0 and 4. Example: D2 = 3 becomes 6, writing at
        /// ad+24 and ad+28.
        /// </summary>
        public static void popf_vet(int ad)
        {
            scrivi_push();
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "popf_vet VSTACK");
                PxCod32Net.cerr++;

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LEA #0{0:X}H,A0\t\t;", ad);
                PxCod32Net.asm_code(C_LEA_A0);
                PxCod32Net.asm_32(ad);

                // LSL.L changes D2 itself, so after this store D2 no longer holds the element
                // number.
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LSL.L #1,D2\t\t;");
                PxCod32Net.asm_code(C_LSL_D2_1);

                // The first pop is the long that was on top, the lower-address word, so it goes to
                // offset 0.
                pop_d0();
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D0,A0@(0,D2*4)\t\t;");
                PxCod32Net.asm_code(C_MOVL_D0_A0); PxCod32Net.asm_16(0x2c00);

                pop_d0();
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D0,A0@(4,D2*4)\t\t;");
                PxCod32Net.asm_code(C_MOVL_D0_A0);
                PxCod32Net.asm_16(0x2c04);

            }
            PxCod32Net.flag_push = 0;
        }

        /// <summary>
        /// Word store. Register results of word origin (codes 7-9) need nothing, while the
        /// byte-derived codes 10 and 11 are widened, so the stored word is the zero- or
        /// sign-extended byte.
        /// </summary>
        public static void popw_v(int ad)
        {
            if (PxCod32Net.flag_cv != 0)
            { scrivi_push(); }
            switch (PxCod32Net.flag_push)
            {
                default:
                    break;
                case 0:
                    pop_d0();
                    break;
                case 1:
                    ld_d0_mem(Cp.push_v1); 
                    break;
                case 2:
                    ldw_d0_mem(Cp.push_v1);
                    break;
                case 3:
                    ldw_d0_mem(Cp.push_v1); 
                    break;
                case 4:
                    ldbe_d0_mem(Cp.push_v1); 
                    break;
                case 5:
                    ldb_d0_mem(Cp.push_v1, 1);
                    break;
                case 6:
                    ld_d0_k(Cp.push_v1);
                    break;
                case 7:
                    break;
                case 8:
                    break;
                case 9:
                    break;
                case 10:
                    andi_d0(0xff);
                    break;
                case 11:
                    extb_d0();
                    break;
                case 12:
                case 13:
                case 21:
                case 22:
                    PxLinkerMessages.SetVerboseError(13, "popw_v", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
                case 23:
                    PxLinkerMessages.SetVerboseError(13, "popw_v", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
            }
            ldw_mem_d0(ad);
            PxCod32Net.flag_push = 0;
        }
        /// <summary>
        /// For a word at a frame address, OFF_W is added, so START_VSTACK-8 gives A6 -6.
        /// </summary>
        public static void ldw_mem_d0(int ad)
        {

            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_W;

                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W D0,A6@({0})\t\t;", ad);
                PxCod32Net.asm_code(C_MOVW_D0_A6I);
                PxCod32Net.asm_16(ad);
            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W D0,({0:X}H)\t\t;", ad);
                PxCod32Net.asm_code(C_MOVW_D0_MEM);
                PxCod32Net.asm_32(ad);

            }
        }
        /// <summary>
        /// The main way to get the pending operand into D0 without a push and a pop. Flag 0 means
        /// the operand is on the stack top and is popped. Loads and constants are emitted straight
        /// into D0. Codes 7-11 and 13 are already in registers and are at most masked, extended or
        /// copied from D1. Eight-byte codes are errors, and cmp != 0 is passed before conditional
        /// branches.
        /// </summary>
        private static void opt_pop_d0(sbyte cmp)
        {
            // A pending conversion is applied first. It leaves its result on the stack with
            // flag_push 0, so the switch pops it.
            if (PxCod32Net.flag_cv != 0)
            { scrivi_push(); }
            switch (PxCod32Net.flag_push)
            {
                default:
                    break;
                case 0:
                    pop_d0();
                    break;
                case 1:
                    ld_d0_mem(Cp.push_v1);
                    break;
                case 2:
                    ldwe_d0_mem(Cp.push_v1); 
                    break;
                case 3:
                    ldw_d0_mem(Cp.push_v1); 
                    break;
                case 4:
                    ldbe_d0_mem(Cp.push_v1); 
                    break;
                case 5:
                    ldb_d0_mem(Cp.push_v1, 1); 
                    break;
                case 6:
                    ld_d0_k(Cp.push_v1);
                    break;
                // Case 7 leaves D0 as an earlier instruction computed it, so with cmp set a TST.L
                // refreshes the condition codes. The loading cases end in a MOVE, EXT or ANDI, and
                // those set the codes from the value.
                case 7:
                    if (cmp != 0)
                    {
                        test_d0();
                    }
                    break;
                case 8:
                    andi_d0(0xffff);
                    break;
                case 9:
                    extw_d0();
                    break;
                case 10:
                    andi_d0(0xff);
                    break;
                case 11:
                    extb_d0();
                    break;
                // Code 12 is handled like 6 here: push_v1 is loaded as a constant value instead of
                // having its address pushed.
                case 12:
                    ld_d0_k(Cp.push_v1);
                    break;
                case 13:
                    ld_d0_d1();
                    break;
                case 21:
                    PxLinkerMessages.SetVerboseError(13, "opt_pop_d0", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
                case 22:
                    PxLinkerMessages.SetVerboseError(13, "opt_pop_d0", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
                case 23:
                    PxLinkerMessages.SetVerboseError(13, "opt_pop_d0", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
            }
            PxCod32Net.flag_push = 0;
        }


        /////////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Aggiunte Funzioni Assembler da GCC
        //
        /////////////////////////////////////////////////////////////////////////////////////////////////

        // movb &i32,D7
        public static void ldbv_plc(int ad)
        {
            // Loads a byte into D7 without clearing it first, so the upper 24 bits keep their
            // earlier contents; BTST #0 looks only at bit 0.
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_B;

                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B A6@({0}),D7\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_A6I_D7);
                PxCod32Net.asm_16(ad);
            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B ({0:X}H),D7\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_MEM_D7);
                PxCod32Net.asm_32(ad);

            }
        }

        /// <summary>
        /// Emits LSR.L #b,D0 for counts 1 to 8. The count is added into the opcode in steps of
        /// 0x200, and 8 is written as 0 because the 68000-family immediate count field uses 0 for
        /// 8. b = 0 emits nothing, and b &gt; 8 is reported as error 12.
        /// </summary>
        public static void shiftr_d0(sbyte b)
        {
            if (b > 8)
            {
                PxLinkerMessages.SetVerboseError(12, "shift_d0>8");
                PxCod32Net.cerr++;

            }
            else
            {
                if (b == 0)
                {
                    return;
                }
                if (b == 8)
                {
                    b = 0;
                }
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LSR.L #{0},D0\t\t;", b);
                PxCod32Net.asm_code(C_LSRI + (b * 0x200));
            }
        }
        /// <summary>
        /// Same encoding applied to D7; counts above 7 are reported as error 12.
        /// </summary>
        public static void shr_plc(int b)
        {
            if (b > 7)
            {
                PxLinkerMessages.SetVerboseError(12, "shift_d7>7");
                PxCod32Net.cerr++;

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LSR.L #{0},D7\t\t;", b);
                PxCod32Net.asm_code(C_LSRI_D7 + (b * 0x200));
            }
        }
        private static void ld_d0_d1()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D1,D0\t\t;");
            PxCod32Net.asm_code(C_MOV_D1_D0);
        }
        private static void test_d0()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   TST.L D0\t\t;");
            PxCod32Net.asm_code(C_TST_D0);
        }

        /// <summary>
        /// 8-byte store with D0 at ad and D1 at ad+4; for a frame address the two halves land at
        /// displacements such as -8 and -4.
        /// </summary>
        private static void ld_mem_f0(int ad)
        {
            ld_mem_d0(ad);
            ld_mem_d1(ad + 4);
        }

        public static void inc_d0()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   ADDQ.L #1,D0\t\t;");
            PxCod32Net.asm_code(C_INC_D0);
        }

        public static void dec_d0()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   SUBQ.L #1,D0\t\t;");
            PxCod32Net.asm_code(C_DEC_D0);
        }

        /// <summary>
        /// Long stores use the frame displacement unchanged, so START_VSTACK-8 becomes A6 -8.
        /// </summary>
        public static void ld_mem_d0(int ad)
        {

            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D0,A6@({0})\t\t;", ad);
                PxCod32Net.asm_code(C_MOVL_D0_A6I);
                PxCod32Net.asm_16(ad);
            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D0,({0:X}H)\t\t;", ad);
                PxCod32Net.asm_code(C_MOVL_D0_MEM);
                PxCod32Net.asm_32(ad);

            }
        }

        private static void ld_mem_d1(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D1,A6@({0})\t\t;", ad);
                PxCod32Net.asm_code(C_MOVL_D1_A6I);
                PxCod32Net.asm_16(ad);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D1,({0:X}H)\t\t;", ad);
                PxCod32Net.asm_code(C_MOVL_D1_MEM);
                PxCod32Net.asm_32(ad);

            }
        }

        /// <summary>
        /// Brings a pending 8-byte value into D0 (the lower-address word) and D1. Flag 0 pops two
        /// longs, 21 loads two constants, 23 reads the 8 bytes at push_v1, and 22 means the pair is
        /// already in place. Any other flag is a 4-byte form and is reported as error 13.
        /// </summary>
        private static void opt_pop_f0()
        {
            if (PxCod32Net.flag_cv != 0)
            { scrivi_push(); }
            switch (PxCod32Net.flag_push)
            {
                default:
                    PxLinkerMessages.SetVerboseError(13, "pop_vf", PxCod32Net.flag_push);
                    PxCod32Net.cerr++;
                    break;
                // The stack top is the lower-address word (see scrivi_push cases 21-23), so it is
                // popped into D0 first.
                case 0:
                    pop_d0();
                    pop_d1();
                    break;
                case 21:
                    ld_d0_k(Cp.push_v1);
                    ld_d1_k(Cp.push_v2);
                    break;
                case 23:
                    ld_d0_mem(Cp.push_v1);
                    ld_d1_mem(Cp.push_v1 + 4);
                    break;
                case 22:
                    break;

            }
            PxCod32Net.flag_push = 0;
        }

        private static void ld_d1_mem(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L A6@({0}),D1\t\t;", ad);
                PxCod32Net.asm_code(C_MOVL_A6I_D1);
                PxCod32Net.asm_16(ad);


            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L ({0:X}H),D1\t\t;", ad);
                PxCod32Net.asm_code(C_MOVL_MEM_D1);
                PxCod32Net.asm_32(ad);
            }
        }

        public static void ld_d0_mem(int ad)
        {

            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;

                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L A6@({0}),D0\t\t;", ad);
                PxCod32Net.asm_code(C_MOVL_A6I_D0);
                PxCod32Net.asm_16(ad);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L ({0:X}H),D0\t\t;", ad);
                PxCod32Net.asm_code(C_MOVL_MEM_D0);
                PxCod32Net.asm_32(ad);
            }

        }

        /// <summary>
        /// Constants from -128 to 127 use MOVEQ with the low byte in the opcode, which the CPU
        /// sign-extends; larger ones need MOVE.L with a 32-bit immediate. Example: 100 gives
        /// 0x7264, while 300 gives 0x223C followed by 300.
        /// </summary>
        private static void ld_d1_k(int push_v1)
        {
            if (push_v1 > 127 || push_v1 < -128)
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L #{0},D1\t\t;", push_v1);
                PxCod32Net.asm_code(C_MOV_K_D1);
                PxCod32Net.asm_32(push_v1);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVEQ.L #{0},D1\t\t;", push_v1 & 0xff);
                PxCod32Net.asm_code(C_MOVQ_K_D1 + (push_v1 & 0xff));
            }
        }


        // move.l (SP)+,d0
        public static void pop_d0()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L (A7)+,D0\t\t;");
            PxCod32Net.asm_code(C_POP_D0);
        }

        // move.l (SP)+,d1
        private static void pop_d1()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L (A7)+,D1\t\t;");
            PxCod32Net.asm_code(C_POP_D1);
        }
        // move.l (SP)+,d2
        private static void pop_d2()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L (A7)+,D2\t\t;");
            PxCod32Net.asm_code(C_POP_D2);
        }


        // movel d0,d2
        private static void ld_d2_d0()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D0,D2\t\t;");
            PxCod32Net.asm_code(C_MOV_D0_D2);
        }



        // clr.l d2
        // moveb ad,d2

        private static void ldb_d2_mem(int ad)
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   CLR.L D2\t\t;");
            PxCod32Net.asm_code(C_CLR_D2);

            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_B;

                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B A6@({0}),D2\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_A6I_D2);
                PxCod32Net.asm_16(ad);
            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B ({0:X}H),D2\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_MEM_D2);
                PxCod32Net.asm_32(ad);

            }
        }
        private static void ld_d2_k(int push_v1)
        {
            if (push_v1 > 127 || push_v1 < -128)
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L #{0},D2\t\t;", push_v1);
                PxCod32Net.asm_code(C_MOV_K_D2);
                PxCod32Net.asm_32(push_v1);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVEQ.L #{0},D2\t\t;", push_v1 & 0xff);
                PxCod32Net.asm_code(C_MOVQ_K_D2 + (push_v1 & 0xff));
            }
        }

        private static void ld_d2_mem(int ad)
        {

            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;

                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L A6@({0}),D2\t\t;", ad);
                PxCod32Net.asm_code(C_MOVL_A6I_D2);
                PxCod32Net.asm_16(ad);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L ({0:X}H),D2\t\t;", ad);
                PxCod32Net.asm_code(C_MOVL_MEM_D2);
                PxCod32Net.asm_32(ad);
            }
        }
        private static void ldw_d2_mem(int ad)
        {
            // clr.L d2
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   CLR.L D2\t\t;");
            PxCod32Net.asm_code(C_CLR_D2);

            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_W;

                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W A6@({0}),D2\t\t;", ad);
                PxCod32Net.asm_code(C_MOVW_A6I_D2);
                PxCod32Net.asm_16(ad);
            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W ({0:X}H),D2\t\t;", ad);
                PxCod32Net.asm_code(C_MOVW_MEM_D2);
                PxCod32Net.asm_32(ad);

            }
        }

        /// <summary>
        /// Reads a long through the pointer at ad, indexed by D2*4 when idx != 0, and leaves it
        /// pending in D0. Pending pushes are flushed first, since a value pending in D0 would
        /// otherwise be overwritten by this load.
        /// </summary>
        public static void push_punt(int ad, sbyte idx)
        {
            scrivi_push();
            ld_a0_mem(ad);
            if (idx != 0)
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L A0@(0,D2*4),D0\t\t;");
                PxCod32Net.asm_code(C_MOVL_A0_D0);
                PxCod32Net.asm_16(0x2c00);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L (A0),D0\t\t;");
                PxCod32Net.asm_code(C_MOVL_PA0_D0);
            }
            PxCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Zero-extending word read through the pointer at ad: D0 is cleared before the MOVE.W, and
        /// the D2 index is scaled by 2.
        /// </summary>
        public static void pushw_punt(int ad, sbyte idx)
        {
            scrivi_push();
            clear_d0();
            ld_a0_mem(ad);
            if (idx != 0)
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W A0@(0,D2*2),D0\t\t;");
                PxCod32Net.asm_code(C_MOVW_A0_D0);
                PxCod32Net.asm_16(0x2a00);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W (A0),D0\t\t;");
                PxCod32Net.asm_code(C_MOVW_PA0_D0);
            }
            PxCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Zero-extending byte read through the pointer at ad, with D0 cleared first and D2 as an
        /// unscaled index.
        /// </summary>
        public static void pushb_punt(int ad, sbyte idx)
        {
            scrivi_push();
            clear_d0();
            ld_a0_mem(ad);
            if (idx != 0)
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B A0@(0,D2*1),D0\t\t;");
                PxCod32Net.asm_code(C_MOVB_A0_D0);
                PxCod32Net.asm_16(0x2800);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B (A0),D0\t\t;");
                PxCod32Net.asm_code(C_MOVB_PA0_D0);
            }
            PxCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Sign-extending byte read through a pointer; EXTB.L follows the load on both the indexed
        /// and the plain path.
        /// </summary>
        public static void pushbe_punt(int ad, sbyte idx)
        {
            scrivi_push();
            ld_a0_mem(ad);
            if (idx != 0)
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B A0@(0,D2*1),D0\t\t;");
                PxCod32Net.asm_code(C_MOVB_A0_D0);
                PxCod32Net.asm_16(0x2800);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B (A0),D0\t\t;");
                PxCod32Net.asm_code(C_MOVB_PA0_D0);
            }
            extb_d0();
            PxCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Sign-extending word read through a pointer; EXT.L follows the load on both paths.
        /// </summary>
        public static void pushwe_punt(int ad, sbyte idx)
        {
            scrivi_push();
            ld_a0_mem(ad);

            if (idx != 0)
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W A0@(0,D2*2),D0\t\t;");
                PxCod32Net.asm_code(C_MOVW_A0_D0);
                PxCod32Net.asm_16(0x2a00);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W (A0),D0\t\t;");
                PxCod32Net.asm_code(C_MOVW_PA0_D0);

            }

            extw_d0();
            PxCod32Net.flag_push = 7;
        }
        /// <summary>
        /// Sign-extending byte read from the absolute array at ad, indexed by D2 when idx != 0. A
        /// frame address is reported as error 12, and only the EXTB.L and the flag update follow
        /// it.
        /// </summary>
        public static void pushbe_vet(int ad, sbyte idx)
        {
            scrivi_push();
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "pushbe_vet VSTACK");
                PxCod32Net.cerr++;

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LEA #0{0:X}H,A0\t\t;", ad);
                PxCod32Net.asm_code(C_LEA_A0);
                PxCod32Net.asm_32(ad);

                if (idx != 0)
                {
                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B A0@(0,D2*1),D0\t\t;");
                    PxCod32Net.asm_code(C_MOVB_A0_D0);
                    PxCod32Net.asm_16(0x2800);

                }
                else
                {
                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B (A0),D0\t\t;");
                    PxCod32Net.asm_code(C_MOVB_PA0_D0);
                }
            }
            extb_d0();
            PxCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Zero-extending byte read from an absolute array; D0 is cleared before the error check,
        /// so the clear is emitted on both paths.
        /// </summary>
        public static void pushb_vet(int ad, sbyte idx)
        {
            scrivi_push();
            clear_d0();
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "pushb_vet VSTACK");
                PxCod32Net.cerr++;

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LEA #0{0:X}H,A0\t\t;", ad);
                PxCod32Net.asm_code(C_LEA_A0);
                PxCod32Net.asm_32(ad);

                if (idx != 0)
                {
                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B A0@(0,D2*1),D0\t\t;");
                    PxCod32Net.asm_code(C_MOVB_A0_D0);
                    PxCod32Net.asm_16(0x2800);

                }
                else
                {
                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B (A0),D0\t\t;");
                    PxCod32Net.asm_code(C_MOVB_PA0_D0);
                }
            }
            PxCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Adds ad to D1 as a 32-bit immediate and leaves D1 pending (flag 13), so the operand
        /// becomes ad plus whatever D1 already held. For a frame address, error 12 is reported and
        /// the A6 displacement is added instead.
        /// </summary>
        public static void push_pvet(int ad)
        {
            scrivi_push();
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "push_pvet VSTACK");
                PxCod32Net.cerr++;

            }
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   ADD.L #0{0:X},D1\t\t;", ad);
            PxCod32Net.asm_code(C_ADDI_D1);
            PxCod32Net.asm_32(ad);
            PxCod32Net.flag_push = 13;

        }
        /// <summary>
        /// Zero-extending word read from an absolute array at ad + D2*2, or at ad itself when idx
        /// == 0.
        /// </summary>
        public static void pushw_vet(int ad, sbyte idx)
        {
            scrivi_push();
            clear_d0();
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "pushw_vet VSTACK");
                PxCod32Net.cerr++;

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LEA #0{0:X}H,A0\t\t;", ad);
                PxCod32Net.asm_code(C_LEA_A0);
                PxCod32Net.asm_32(ad);

                if (idx != 0)
                {
                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W A0@(0,D2*2),D0\t\t;");
                    PxCod32Net.asm_code(C_MOVW_A0_D0);
                    PxCod32Net.asm_16(0x2a00);

                }
                else
                {
                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W (A0),D0\t\t;");
                    PxCod32Net.asm_code(C_MOVW_PA0_D0);
                }
            }
            PxCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Sign-extending word read from an absolute array; EXT.L runs even after a frame-address
        /// error.
        /// </summary>
        public static void pushwe_vet(int ad, sbyte idx)
        {
            scrivi_push();
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "pushwe_vet VSTACK");
                PxCod32Net.cerr++;

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LEA #0{0:X}H,A0\t\t;", ad);
                PxCod32Net.asm_code(C_LEA_A0);
                PxCod32Net.asm_32(ad);

                if (idx != 0)
                {
                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W A0@(0,D2*2),D0\t\t;");
                    PxCod32Net.asm_code(C_MOVW_A0_D0);
                    PxCod32Net.asm_16(0x2a00);

                }
                else
                {
                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W (A0),D0\t\t;");
                    PxCod32Net.asm_code(C_MOVW_PA0_D0);
                }
            }
            extw_d0();
            PxCod32Net.flag_push = 7;

        }

        /// <summary>
        /// Long read from an absolute array at ad + D2*4, or at ad itself when idx == 0.
        /// </summary>
        public static void push_vet(int ad, sbyte idx)
        {
            scrivi_push();
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "push_vet VSTACK;");
                PxCod32Net.cerr++;

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LEA #0{0:X}H,A0\t\t;", ad);
                PxCod32Net.asm_code(C_LEA_A0);
                PxCod32Net.asm_32(ad);

                if (idx != 0)
                {
                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L A0@(0,D2*4),D0\t\t;");
                    PxCod32Net.asm_code(C_MOVL_A0_D0);
                    PxCod32Net.asm_16(0x2c00);
                }
                else
                {
                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L (A0),D0\t\t;");
                    PxCod32Net.asm_code(C_MOVL_PA0_D0);
                }
            }
            PxCod32Net.flag_push = 7;
        }
        /// <summary>
        /// Reads an 8-byte element of an absolute array into D0 and D1 and leaves the pair pending
        /// (flag 22). With idx != 0, D2 is doubled so that D2*4 steps 8 bytes per element. With idx
        /// == 0, error 12 is reported and only the first long is read.
        /// </summary>
        public static void pushf_vet(int ad, sbyte idx)
        {
            scrivi_push();
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "pushf_vet VSTACK");
                PxCod32Net.cerr++;

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LEA #0{0:X}H,A0\t\t;", ad);
                PxCod32Net.asm_code(C_LEA_A0);
                PxCod32Net.asm_32(ad);

                if (idx != 0)
                {
                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LSL.L #1,D2\t\t;");
                    PxCod32Net.asm_code(C_LSL_D2_1);

                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L A0@(0,D2*4),D0\t\t;");
                    PxCod32Net.asm_code(C_MOVL_A0_D0);
                    PxCod32Net.asm_16(0x2c00);


                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L A0@(4,D2*4),D1\t\t;");
                    PxCod32Net.asm_code(C_MOVL_A0_D1);
                    PxCod32Net.asm_16(0x2c04);

                }
                else
                {
                    PxLinkerMessages.SetVerboseError(12, "pushf_vet idx=0;");
                    PxCod32Net.cerr++;

                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L (A0),D0\t\t;");
                    PxCod32Net.asm_code(C_MOVL_PA0_D0);
                }
            }
            PxCod32Net.flag_push = 22;
        }

        /// <summary>
        /// With idx == 0, reads D0 from (A0) and D1 from 4(A0). The indexed path reports error 12
        /// and reads a single long at A0 + D2*4.
        /// </summary>
        public static void pushf_punt(int ad, sbyte idx)
        {
            scrivi_push();
            ld_a0_mem(ad);
            if (idx != 0)
            {
                PxLinkerMessages.SetVerboseError(12, "pushf_punt");
                PxCod32Net.cerr++;

                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L A0@(0,D2*4),D0\t\t;");
                PxCod32Net.asm_code(C_MOVL_A0_D0);
                PxCod32Net.asm_16(0x2c00);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L (A0),D0\t\t;");
                PxCod32Net.asm_code(C_MOVL_PA0_D0);
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L (A0+4),D1\t\t;");
                PxCod32Net.asm_code(C_MOVL_PA0D_D1);
                PxCod32Net.asm_16(0x04);
            }
            PxCod32Net.flag_push = 22;
        }


        /// <summary>
        /// Loads A0 with the long stored at ad, using the A6 form for frame addresses. The absolute
        /// form reads memory at ad rather than taking ad as the value, so A0 ends up holding a
        /// pointer.
        /// </summary>
        private static void ld_a0_mem(int ad)
        {

            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L A6@({0}),A0\t\t;", ad);
                PxCod32Net.asm_code(C_MOVL_A6I_A0);
                PxCod32Net.asm_16(ad);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L (0{0:X}H),A0\t\t;", ad);
                PxCod32Net.asm_code(C_MOVL_MEM_A0);
                PxCod32Net.asm_32(ad);

            }
        }


        private static void ldwe_d2_mem(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_W;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W A6@({0}),D2\t\t;", ad);
                PxCod32Net.asm_code(C_MOVW_A6I_D2);
                PxCod32Net.asm_16(ad);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.W ({0:X}H),D2\t\t;", ad);
                PxCod32Net.asm_code(C_MOVW_MEM_D2);
                PxCod32Net.asm_32(ad);

            }

            // ext.L D2
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   EXT.L D2\t\t;");
            PxCod32Net.asm_code(C_EXTL_D2);
        }

        private static void ldbe_d2_mem(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_B;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B A6@({0}),D2\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_A6I_D2);
                PxCod32Net.asm_16(ad);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B ({0:X}H),D2\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_MEM_D2);
                PxCod32Net.asm_32(ad);

            }
            // extb.l  D2				|	
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   EXTB.L D2\t\t;");
            PxCod32Net.asm_code(C_EXTBL_D2);
        }
        /// <summary>
        /// Pushes three fields of ad, split the same way as in pop_can, calls CALL_pxco_readobj and
        /// drops the 12 argument bytes. It neither flushes pending pushes nor changes flag_push, so
        /// these are left as they were before the call.
        /// </summary>
        public static void push_can(int ad)
        {
            push_k((ad >> 8) & 0xff);
            push_k((ad >> 16) & 0xffff);
            push_k(ad & 0xff);
            call_lib("CALL_pxco_readobj", CALL_pxco_readobj);
            add_sp(12);
        }
        /// <summary>
        /// Byte overload used by push_bit and push_bitn, with the same rules: 0 emits nothing, 8 is
        /// encoded as 0, and more than 8 is error 12.
        /// </summary>
        public static void shiftr_d0(byte b)
        {
            if (b > 8)
            {
                PxLinkerMessages.SetVerboseError(12, "shift_d0>8;");
                PxCod32Net.cerr++;
            }
            else
            {
                if (b == 0)
                {
                    return;
                }
                if (b == 8)
                {
                    b = 0;
                }
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LSR.L #{0},D0\t\t;", b);
                PxCod32Net.asm_code(C_LSRI + (b * 0x200));
            }
        }
        private static void pushbe_v(int ad)
        {
            ldbe_d0_mem(ad);
            push_d0();
        }

        /// <summary>
        /// Requests a long-to-float conversion of the pending operand, applied at the next
        /// scrivi_push. A pending float-to-long (flag_cv 2) is cancelled instead, so two opposite
        /// conversions in a row emit nothing.
        /// </summary>
        public static void cv_ltof()
        {
            if (PxCod32Net.flag_cv == 2)
            { PxCod32Net.flag_cv = 0; }
            else
            {
                PxCod32Net.flag_cv = 1;
            }
        }

        private static void pushb_v(int ad)
        {

            ldb_d0_mem(ad, 1);
            push_d0();
        }

        /// <summary>
        /// Always uses the 6-byte MOVE.L #k,-(A7) form, whatever the size of k.
        /// </summary>
        private static void push_k(int k)
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L #{0},-(A7)\t\t;", k);
            PxCod32Net.asm_code(C_PUSH_K);
            PxCod32Net.asm_32(k);
        }

        /// <summary>
        /// Stores the low byte of constant k at the absolute address ad through D0, which keeps k
        /// afterwards. For a frame address, D0 is already loaded when error 12 is reported, and no
        /// store is emitted.
        /// </summary>
        public static void ldb_mem_k(int ad, int k)
        {
            ld_d0_k(k);

            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK + OFF_B;
                PxLinkerMessages.SetVerboseError(12, "ldb_mem_k VSTACK");
                PxCod32Net.cerr++;

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.B D0,({0:X}H)\t\t;", ad);
                PxCod32Net.asm_code(C_MOVB_D0_MEM);
                PxCod32Net.asm_32(ad);

            }

        }

        /// <summary>
        /// Read-modify-write: D1 gets the zero-extended byte at ad, it is ORed into D0, and the low
        /// byte of D0 goes back to ad, so both memory and D0 end up holding the combined value.
        /// </summary>
        public static void orb_mem_d0(int ad)
        {
            ldb_d1_mem(ad);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   OR.L D1,D0\t\t;");
            PxCod32Net.asm_code(C_OR_D1_D0);
            ldb_mem_d0(ad);
        }

        public static void orw_mem_d0(int ad)
        {
            ldw_d1_mem(ad);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   OR.L D1,D0\t\t;");
            PxCod32Net.asm_code(C_OR_D1_D0);
            ldw_mem_d0(ad);
        }

        /// <summary>
        /// Same pattern with AND; only the low byte of the result reaches memory.
        /// </summary>
        public static void andb_mem_d0(int ad)
        {
            ldb_d1_mem(ad);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   AND.B D1,D0\t\t;");
            PxCod32Net.asm_code(C_AND_D1_D0);
            ldb_mem_d0(ad);
        }

        public static void andw_mem_d0(int ad)
        {
            ldw_d1_mem(ad);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   AND.W D1,D0\t\t;");
            PxCod32Net.asm_code(C_AND_D1_D0);
            ldw_mem_d0(ad);
        }

        /// <summary>
        /// Memory-destination AND (and, in orl_mem_d0, OR) for absolute addresses only; a frame
        /// address is reported as error 12 and emits no code. D0 itself is not changed.
        /// </summary>
        public static void andl_mem_d0(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "andl_mem_d0 VSTACK");
                PxCod32Net.cerr++;

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   AND.L D0,({0:X}H)\t\t;", ad);
                PxCod32Net.asm_code(C_ANDL_D0_MEM);
                PxCod32Net.asm_32(ad);

            }
        }

        public static void orl_mem_d0(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad = ad - START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "orl_mem_d0 VSTACK");
                PxCod32Net.cerr++;

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   OR.L D0,({0:X}H)\t\t;", ad);
                PxCod32Net.asm_code(C_ORL_D0_MEM);
                PxCod32Net.asm_32(ad);

            }
        }

        /// <summary>
        /// Loads a constant into D0, using MOVEQ for -128 to 127 and MOVE.L otherwise; -1 gives
        /// 0x70FF. A value above START_VSTACK_CMP is treated as a frame address and reported as
        /// error 12 with no load emitted; ld_d0_k_bit performs the same load without that test.
        /// </summary>
        public static void ld_d0_k(int push_v1)
        {
            if (push_v1 > START_VSTACK_CMP)
            {
                push_v1 = push_v1 - START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "ld_d0_k VSTACK;");
                PxCod32Net.cerr++;

            }
            else
            {
                if (push_v1 > 127 || push_v1 < -128)
                {
                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L #{0},D0\t\t;", push_v1);
                    PxCod32Net.asm_code(C_MOV_K_D0);
                    PxCod32Net.asm_32(push_v1);

                }
                else
                {
                    BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVEQ.L #{0},D0\t\t;", push_v1 & 0xff);
                    PxCod32Net.asm_code(C_MOVQ_K_D0 + (push_v1 & 0xff));
                }
            }
        }
        public static void ld_d0_k_bit(int push_v1)
        {
            if (push_v1 > 127 || push_v1 < -128)
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L #{0},D0\t\t;", push_v1);
                PxCod32Net.asm_code(C_MOV_K_D0);
                PxCod32Net.asm_32(push_v1);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVEQ.L #{0},D0\t\t;", push_v1 & 0xff);
                PxCod32Net.asm_code(C_MOVQ_K_D0 + (push_v1 & 0xff));
            }
        }


        /// <summary>
        /// Comparison results: Scc sets only the low byte of D0, to 0xFF or 0x00, from the
        /// condition codes left by an earlier cmp_stack or cmp_stackf. Flag 11 makes the consumer
        /// sign-extend that byte, giving -1 for true and 0 for false.
        /// </summary>
        public static void cmp_eq()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   SEQ D0\t\t;");
            PxCod32Net.asm_code(C_SEQ_D0);
            PxCod32Net.flag_push = 11;
        }

        public static void cmp_ne()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   SNE D0\t\t;");
            PxCod32Net.asm_code(C_SNE_D0);
            PxCod32Net.flag_push = 11;
        }
        public static void cmp_lt()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   SLT D0\t\t;");
            PxCod32Net.asm_code(C_SLT_D0);
            PxCod32Net.flag_push = 11;
        }

        // move.l (SP)+,d1;
        // move.l (SP)+,d0;
        //cmpl D1,D0

        public static void cmp_stack()
        {
            // D1 gets the right operand and D0 the left, and CMP.L D1,D0 sets the flags from D0 -
            // D1, so a following cmp_lt is true when left < right. Example: 3 < 5 computes 3 - 5 <
            // 0, and SLT stores 0xFF.
            opt_pop_d1();
            pop_d0();
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   CMP.L D1,D0\t\t;");
            PxCod32Net.asm_code(C_CMP);
        }

        /// <summary>
        /// Logical OR: the two operands are ORed, and SNE turns any nonzero result into true, so 4
        /// || 0 gives -1 once extended.
        /// </summary>
        public static void or_stack()
        {
            opt_pop_d1();
            pop_d0();
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   OR.L D1,D0\t\t;");
            PxCod32Net.asm_code(C_OR_D1_D0);
            cmp_ne();
        }

        /// <summary>
        /// Logical NOT: the operand is tested and SEQ follows, so 0 becomes true and any nonzero
        /// value becomes false.
        /// </summary>
        public static void not_stack()
        {
            opt_pop_d0(1);
            cmp_eq();
        }


        /// <summary>
        /// Logical AND: each operand is reduced to 0xFF or 0x00 in its low byte with SNE, the two
        /// are ANDed, and cmp_ne applies SNE to the combined flags. The right operand's flag byte
        /// is copied to D1 before the left operand is popped into D0.
        /// </summary>
        public static void and_stack()
        {
            opt_pop_d0(1);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   SNE D0\t\t;");
            PxCod32Net.asm_code(C_SNE_D0);
            ld_d1_d0();
            pop_d0();
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   SNE D0\t\t;");
            PxCod32Net.asm_code(C_SNE_D0);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   AND.L D1,D0\t\t;");
            PxCod32Net.asm_code(C_AND_D1_D0);
            cmp_ne();
        }

        /// <summary>
        /// Unconditional absolute jump with a 32-bit zero operand. The recorded position, pc - 4,
        /// is the start of that operand and is written to jp with the JMP tag and the label.
        /// </summary>
        public static void jump(string label)
        {

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   JMP.L {0}\t\t;", label);
            PxCod32Net.asm_code(C_JMPL);
            PxCod32Net.asm_32(0);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} JMP {1}\r\n", PxCod32Net.pc - 4, label);

        }
        /// <summary>
        /// Branches when the pending operand is nonzero. opt_pop_d0(1) makes sure the condition
        /// codes reflect D0; then BNE.W with a zero displacement is emitted, and pc - 2, the
        /// position of the displacement word, is recorded.
        /// </summary>
        public static void jump_v(string label)
        {
            opt_pop_d0(1);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BNE.W {0}\t\t;", label);

            PxCod32Net.asm_code(C_BNEW);
            PxCod32Net.asm_16(0);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR {1}\r\n", PxCod32Net.pc - 2, label);

        }
        /// <summary>
        /// Counterpart of jump_v that branches when the operand is zero.
        /// </summary>
        public static void jump_f(string label)
        {
            opt_pop_d0(1);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BEQ.W {0}\t\t;", label);

            PxCod32Net.asm_code(C_BEQW);
            PxCod32Net.asm_16(0);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR {1}\r\n", PxCod32Net.pc - 2, label);
        }

        /// <summary>
        /// Accepted only when the last operation was a cmp_* (flag 11), in which case it behaves as
        /// jump_v; any other flag is error 13 and emits no branch.
        /// </summary>
        public static void jumpf_v(string label)
        {
            if (PxCod32Net.flag_push == 11)
            {
                ColdFire.jump_v(label);
            }
            else
            {
                PxLinkerMessages.SetVerboseError(13, "jump_f float {0};", PxCod32Net.flag_push);
                PxCod32Net.cerr++;
            }
        }
        public static void jumpf_f(string label)
        {
            if (PxCod32Net.flag_push == 11)
            {
                ColdFire.jump_f(label);
            }
            else
            {
                PxLinkerMessages.SetVerboseError(13, "jump_f float", PxCod32Net.flag_push);
                PxCod32Net.cerr++;
            }
        }
        /// <summary>
        /// Uses the condition codes left by whatever instruction precedes it, such as cmp_stack,
        /// without touching D0 or flag_push.
        /// </summary>
        public static void jump_eq(string label)
        {

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BEQ.W {0}\t\t;", label);
            PxCod32Net.asm_code(C_BEQW);
            PxCod32Net.asm_16(0);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR {1}\r\n", PxCod32Net.pc - 2, label);

        }
        public static void jump_ne(string label)
        {

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BNE.W {0}\t\t;", label);
            PxCod32Net.asm_code(C_BNEW);
            PxCod32Net.asm_16(0);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR {1}\r\n", PxCod32Net.pc - 2, label);

        }
        public static void jump_lt(string label)
        {

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BLT.W {0}\t\t;", label);
            PxCod32Net.asm_code(C_BLTW);
            PxCod32Net.asm_16(0);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR {1}\r\n", PxCod32Net.pc - 2, label);

        }
        public static void jump_le(string label)
        {

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BLE.W {0}\t\t;", label);
            PxCod32Net.asm_code(C_BLEW);
            PxCod32Net.asm_16(0);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR {1}\r\n", PxCod32Net.pc - 2, label);

        }
        public static void jump_gt(string label)
        {

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BGT.W {0}\t\t;", label);
            PxCod32Net.asm_code(C_BGTW);
            PxCod32Net.asm_16(0);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR {1}\r\n", PxCod32Net.pc - 2, label);

        }
        public static void jump_ge(string label)
        {

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   BGE.W {0}\t\t;", label);
            PxCod32Net.asm_code(C_BGEW);
            PxCod32Net.asm_16(0);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} BR {1}\r\n", PxCod32Net.pc - 2, label);

        }

        public static void cmp_le()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   SLE D0\t\t;");
            PxCod32Net.asm_code(C_SLE_D0);
            PxCod32Net.flag_push = 11;
        }
        public static void cmp_gt()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   SGT D0\t\t;");
            PxCod32Net.asm_code(C_SGT_D0);
            PxCod32Net.flag_push = 11;
        }
        public static void cmp_ge()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   SGE D0\t\t;");
            PxCod32Net.asm_code(C_SGE_D0);
            PxCod32Net.flag_push = 11;
        }

        /// <summary>
        /// Floating compare through the library on two 8-byte operands, dropping 16 bytes. TST.L
        /// then sets the flags from D0 after the call, so the cmp_* and jump_* methods can act on
        /// them.
        /// </summary>
        public static void cmp_stackf()
        {
            scrivi_push();
            call_lib("CALL_FCMP", CALL_FCMP);
            add_sp(16);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   TST.L D0\t\t;");
            PxCod32Net.asm_code(C_TST_D0);

        }

        /// <summary>
        /// Pushes a label's address as a 32-bit zero operand and records pc - 4 with the JMP tag,
        /// the same record that jump and call_label write.
        /// </summary>
        public static void push_label(string label)
        {

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L #{0},-(A7)\t\t;", label);
            PxCod32Net.asm_code(C_PUSH_K);
            PxCod32Net.asm_32(0x00);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} JMP {1}\r\n", PxCod32Net.pc - 4, label);


        }

        // pea adr.i32
        private static void push_ad(int ad)
        {
            // Pushes an address: PEA A6@(d) for a frame address, with d = ad - START_VSTACK, or
            // PEA with the absolute ad otherwise.
            if (ad > START_VSTACK_CMP)
            {

                ad = ad - START_VSTACK;
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   PEA A6@({0})\t\t;", ad);
                PxCod32Net.asm_code(C_PUSH_AD_A6);
                PxCod32Net.asm_16(ad);

            }
            else
            {
                BuilderUtils.fprintf(PxCod32Net.t, "\r\n   PEA ({0:X}H)\t\t;", ad);
                PxCod32Net.asm_code(C_PUSH_AD);
                PxCod32Net.asm_32(ad);
            }
        }

        // move.l d1,-(A7)
        private static void push_d1()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVE.L D1,-(A7)\t\t;");
            PxCod32Net.asm_code(C_PUSH_D1);
        }


        /// <summary>
        /// Always emits the 6-byte ANDI.L with a 32-bit mask; a mask of 0xff keeps only the low
        /// byte.
        /// </summary>
        private static void andi_d0(int k)
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   ANDI.L #{0},D0\t\t;", k);
            PxCod32Net.asm_code(C_ANDI_D0);
            PxCod32Net.asm_32(k);
        }

        /// <summary>
        /// Adjusts A7 by ss with LEA; after library calls this drops their arguments, for example
        /// 16 bytes for two 8-byte operands. ss is limited to a 16-bit displacement.
        /// </summary>
        public static void add_sp(short ss)
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LEA A7@({0}),A7\t\t;", ss);
            PxCod32Net.asm_code(C_LEA_A7I);
            PxCod32Net.asm_16(ss);
        }

        /// <summary>
        /// Mirror of cv_ltof: a pending long-to-float (flag_cv 1) is cancelled; otherwise a
        /// float-to-long is recorded for the next scrivi_push.
        /// </summary>
        public static void cv_ftol()
        {
            if (PxCod32Net.flag_cv == 1)
            {
                PxCod32Net.flag_cv = 0;
            }
            else
            {
                PxCod32Net.flag_cv = 2;
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Funzioni 	
        //
        /////////////////////////////////////////////////////////////////////////////////////////////////////
        public static void begin_fun(int ss)
        {
            // The emitted LINK displacement is the negation of ss, so LINK reserves ss bytes below
            // A6 for the frame slots that are addressed through negative A6 displacements.
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   LINK.W A6,#{0}\t\t;", ss);
            PxCod32Net.asm_code(C_LINK_A6);
            PxCod32Net.asm_16(-ss);
        }

        /// <summary>
        /// Only UNLK is emitted here; the return itself comes from return_call.
        /// </summary>
        public static void end_fun(int ss)
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   UNLINK A6\t\t;");
            PxCod32Net.asm_code(C_UNLK_A6);
        }

        public static void return_call()
        {
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   RTS\t\t;");
            PxCod32Net.asm_code(C_RTS);
        }

        /// <summary>
        /// Loads the value at frame address START_VSTACK - stack_size into D0 (and into D1 as well
        /// for t = 8), by size. That address becomes A6 displacement -stack_size when stack_size is
        /// below 0x10000. Example: t = 2 with stack_size 8 reads the word at A6-6. Any other size
        /// emits nothing.
        /// </summary>
        public static void return_val(int t)
        {

            switch (t)
            {
                case 8:
                    ld_d0_mem(START_VSTACK - Cp.stack_size);
                    ld_d1_mem(START_VSTACK - Cp.stack_size + 4);
                    break;
                case 4:
                    ld_d0_mem(START_VSTACK - Cp.stack_size);
                    break;
                case 2:
                    ldw_d0_mem(START_VSTACK - Cp.stack_size);
                    break;
                case 1:
                    ldb_d0_mem(START_VSTACK - Cp.stack_size, 1);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Absolute subroutine call to a label with a 32-bit zero operand, recorded at pc - 4 in jp
        /// in the same way as jump.
        /// </summary>
        public static void call_label(string label)
        {

            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   JSR.L {0}\t\t;", label);
            PxCod32Net.asm_code(C_JSRL);
            PxCod32Net.asm_32(0x00);
            BuilderUtils.fprintf(PxCod32Net.jp, "{0} JMP {1}\r\n", PxCod32Net.pc - 4, label);

        }

        /// <summary>
        /// Calls a numeric address. Only the ng29 setting rebases it from BASE_IFS here; ngm13 is
        /// not applied the way it is in call_lib.
        /// </summary>
        public static void call_ad(int ad)
        {
            if (PxCod32Net.ng29 != 0)
                ad = ad - BASE_IFS + BASE_NG29;
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   JSR.L #{0}\t\t;", ad);
            PxCod32Net.asm_code(C_JSRL);
            PxCod32Net.asm_32(ad);
        }

        /// <summary>
        /// Indirect call: the target comes from the pending operand into D0, is copied to A0 and is
        /// called through it.
        /// </summary>
        public static void call_stack()
        {
            opt_pop_d0(0);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   MOVA.L D0,A0\t\t;");
            PxCod32Net.asm_code(C_MOV_D0_A0);
            BuilderUtils.fprintf(PxCod32Net.t, "\r\n   JSR.L A0@\t\t;");
            PxCod32Net.asm_code(C_JSRA0);

        }
        /// <summary>
        /// Runs from scrivi_push after the long operand has been pushed: CALL_LTOF takes 4 bytes,
        /// and the result is then treated as the D1:D0 pair (flag 22), which scrivi_push's loop
        /// pushes next.
        /// </summary>
        private static void cv_ltof1()
        {
            call_lib("CALL_LTOF", CALL_LTOF);
            add_sp(4);
            PxCod32Net.flag_push = 22;
            PxCod32Net.flag_cv = 0;
        }

        /// <summary>
        /// Float-to-long counterpart: the 8-byte operand is dropped after the call, and the result
        /// is treated as pending in D0 (flag 7).
        /// </summary>
        private static void cv_ftol1()
        {
            call_lib("CALL_FTOL", CALL_FTOL);
            add_sp(8);
            PxCod32Net.flag_push = 7;
            PxCod32Net.flag_cv = 0;
        }
    }

}
