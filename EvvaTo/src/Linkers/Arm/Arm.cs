using EvvaTo.Utility;

namespace EvvaTo.Linkers.Arm
{
    /// <summary>
    /// Every member is static, so the caches opt_r6 and opt_r5 are shared by all callers and keep
    /// their values between calls until code here assigns them again.
    /// </summary>
    public class Arm
    {
        /* Definizioni ARM Cortex M4 */
        public static int START_VSTACK = 0x70000000;
        /// <summary>
        /// Lower edge of the frame window, 65536 bytes below START_VSTACK (0x6FFF0000). The tests
        /// use a strict &gt; on signed ints, so this value itself, and any address with bit 31 set
        /// (negative as an int), takes the absolute r6 path instead.
        /// </summary>
        public static int START_VSTACK_CMP = START_VSTACK - 65536;
        public static int PARSTACK_OFFSET = 28;
        public static int VARSTACK_OFFSET = -2;

        /// <summary>
        /// Start of the table of library entry points; the CALL_* entries below are BASE_IFS plus
        /// fixed byte offsets, and call_lib adds 1 to each before loading it into r5, setting bit 0
        /// so that blx stays in Thumb state.
        /// </summary>
        public static uint BASE_IFS = 0x00010500;

        /// <summary>
        /// Opcode templates named after the instruction they produce. The word and halfword *_R2
        /// forms are first halfwords that callers complete with C_ST_LD_SHIFT_2 or C_ST_LD_SHIFT_1
        /// through asm_16_, while the byte *_R2 forms are emitted alone as one halfword.
        /// </summary>
        public static int C_STR_R0_R1      = 0x6008;
        public static int C_STR_R0_R1_R2   = 0x0000f841;
        public static int C_STRH_R0_R1     = 0x8008;
        public static int C_STRH_R0_R1_R2  = 0x0000f821;
        public static int C_STRB_R0_R1     = 0x7008;
        public static int C_STRB_R0_R1_R2  = 0x00005488;
        /// <summary>
        /// Template for the short form in asm_str_r4: the register number and val &lt;&lt; 4 are
        /// ORed into it, so it is only correct with r0 and a zero offset left in those fields.
        /// </summary>
        public static int C_STR_R0_R4      = 0x6020;
        public static int C_STR_R0_R6      = 0x6030;
        public static int C_STRB_R0_R6     = 0x7030;
        public static int C_STRH_R0_R6     = 0x8030;
        public static int C_STR_R0_R6_R2   = 0x0000f846;
        public static int C_STRH_R0_R6_R2  = 0x0000f826;
        public static int C_STRB_R0_R6_R2  = 0x000054b0;
        public static int C_STRB_R2_R6     = 0x00007032;

        public static int C_LDR_R0_R1      = 0x00006808;
        public static int C_LDR_R0_R1_R2   = 0x0000f851;
        public static int C_LDRH_R0_R1     = 0x00008808;
        public static int C_LDRH_R0_R1_R2  = 0x0000f831;
        public static int C_LDRB_R0_R1     = 0x00007808;
        public static int C_LDRB_R0_R1_R2  = 0x00005c88;
        /// <summary>
        /// Template for the short form in asm_ldr_r4, completed with the register number and val
        /// &lt;&lt; 4 exactly as C_STR_R0_R4 is.
        /// </summary>
        public static int C_LDR_R0_R4      = 0x00006820;
        public static int C_LDR_R0_R6      = 0x00006830;
        public static int C_LDRB_R0_R6     = 0x00007830;
        public static int C_LDRH_R0_R6     = 0x00008830;
        public static int C_LDR_R1_R6      = 0x00006831;
        public static int C_LDRB_R1_R6     = 0x00007831;
        public static int C_LDRH_R1_R6     = 0x00008831;
        public static int C_LDR_R2_R6      = 0x00006832;
        public static int C_LDRB_R2_R6     = 0x00007832;
        public static int C_LDRH_R2_R6     = 0x00008832;
        public static int C_LDR_R0_R6_R2   = 0x0000f856;
        public static int C_LDRH_R0_R6_R2  = 0x0000f836;
        public static int C_LDRB_R0_R6_R2  = 0x00005cb0;
			
	/// <summary>
	/// Second halfwords that follow the register-offset word (SHIFT_2) and halfword (SHIFT_1)
	/// accesses, matching the LSL #2 and LSL #1 printed with them; the same value serves both the
	/// load and the store forms.
	/// </summary>
	public static int C_ST_LD_SHIFT_2  = 0x0022;
	public static int C_ST_LD_SHIFT_1  = 0x0012;
			
        /// <summary>
        /// Sign-extension opcodes for r0, r1 and r2, used after a narrow load whenever the pending
        /// operand code asks for an extended value (codes 2, 4, 9 and 11).
        /// </summary>
        public static int C_SXTH_R0        = 0x0000b200;
        public static int C_SXTH_R1        = 0x0000b209;
        public static int C_SXTH_R2        = 0x0000b212;
        public static int C_SXTB_R0        = 0x0000b240;
        public static int C_SXTB_R1        = 0x0000b249;
        public static int C_SXTB_R2        = 0x0000b252;

        /// <summary>
        /// Push and pop templates emitted whole. C_PUSH_LR and C_POP_PC pair up in push_pc and
        /// return_call, printed as push {r2-r7,lr} and pop {r2-r7,pc}, so every function entry and
        /// exit save and restore the same seven registers.
        /// </summary>
        public static int C_PUSH_R0        = 0x0000b401;
        public static int C_PUSH_R0_R1     = 0x0000b403;
        public static int C_PUSH_R2        = 0x0000b404;
        public static int C_PUSH_R5        = 0x0000b420;
        public static int C_PUSH_LR_ALL    = 0x0000b5ff;
        public static int C_PUSH_LR        = 0x0000b5fc;

        public static int C_POP_R0         = 0x0000bc01;
        public static int C_POP_R0_R1      = 0x0000bc03;
        public static int C_POP_R1         = 0x0000bc02;
        public static int C_POP_R1_R2      = 0x0000bc06;
        public static int C_POP_R1_R2_R3   = 0x0000bc0e;
        public static int C_POP_R2         = 0x0000bc04;
        public static int C_POP_R2_R3      = 0x0000bc0c;
        public static int C_POP_PC_ALL     = 0x0000bdff;
        public static int C_POP_PC         = 0x0000bdfc;

        /// <summary>
        /// C_MOV_R4_SP and C_MOV_SP_R4 set and release the frame in begin_fun and end_fun; the
        /// r1/r2 moves copy a value pending in r0 into the register an indexed or binary operation
        /// needs.
        /// </summary>
        public static int C_MOV_R4_SP      = 0x0000466c;
        public static int C_MOV_SP_R4      = 0x000046a5;
        public static int C_MOV_R0_R1      = 0x00000008;
        public static int C_MOV_R1_R0      = 0x00004601;
        public static int C_MOV_R2_R0      = 0x00004602;

        /// <summary>
        /// Arithmetic and compare templates emitted whole by the stack operators; C_DIV_0 and
        /// C_DIV_1 are the two halfwords of the sdiv emitted by div.
        /// </summary>
        public static int C_CMP            = 0x00004288;
        public static int C_CMP_R0_0       = 0x00002800;
        public static int C_INC_R0         = 0x00003001;
        public static int C_DEC_R0         = 0x00003801;
        public static int C_ADD            = 0x00001840;
        public static int C_SUB            = 0x00001a40;
        public static int C_MUL            = 0x00004348;
        public static int C_DIV_0          = 0x0000fb91;
        public static int C_DIV_1          = 0x0000f0f0;

        /// <summary>
        /// First halfwords of addw and subw with r0 and r4; asm_add_r0_r4 ORs bit 11 of the offset
        /// into them and builds the remaining offset bits in the second halfword.
        /// </summary>
        public static int C_ADDW_R0_R4     = 0x0000f204;	/*  r0,r4,#0 addw */
        public static int C_SUBW_R0_R4     = 0x0000f2a4;	/*  r0,r4,#0 subw */

        /// <summary>
        /// First halfword of the shifted-register add used by push_pvet, whose second halfword
        /// carries r1 and the shift amount.
        /// </summary>
        public static int C_ADDW_R0_R1     = 0x0000eb00;	/*  r0,r0,r1,lsl #2 */

        public static int C_ANDS_R0_R1     = 0x00004008;
        public static int C_ANDS_R2_R0     = 0x00004002;
        public static int C_ORRS_R0_R1     = 0x00004308;
        public static int C_ORRS_R2_R0     = 0x00004302;
        public static int C_EORS_R0_R1     = 0x00004048;
        public static int C_NEG_R0         = 0x00004240;
        public static int C_NOT_R0         = 0x000043c0;
        public static int C_NOT_R2         = 0x000043d2;
        public static int C_LSL            = 0x00004088;
        public static int C_LSR            = 0x000040c8;
        /// <summary>
        /// Base of the immediate right shift; shiftr_reg ORs in the amount at bit 6 and the
        /// register number at bit 3 and at bit 0.
        /// </summary>
        public static int C_LSRI           = 0x00000800;
        public static int C_LSL_R0_R2_31   = 0x000007d0;
        public static int C_UXTB_R0        = 0x0000b2c0;
        public static int C_UXTH_R0        = 0x0000b280;

        /// <summary>
        /// First halfwords of the 32-bit conditional branches and of b.w, emitted with C_BCOND_1 or
        /// C_BW1 as the second halfword. No offset is ORed in when they are emitted; the
        /// asm_branch_* methods OR offset bits into the emitted bytes, so those bits have to start
        /// at zero.
        /// </summary>
        public static int C_BEQW           = 0x0000f000;
        public static int C_BNEW           = 0x0000f040;
        public static int C_BLTW           = 0x0000f2c0;
        public static int C_BGTW           = 0x0000f300;
        public static int C_BLEW           = 0x0000f340;
        public static int C_BGEW           = 0x0000f280;
        public static int C_BW0            = 0x0000f000;
        public static int C_BW1            = 0x00009000;
        public static int C_BCOND_1        = 0x00008000;


        /// <summary>
        /// C_BLX_R5 follows every library and label call, after the target has been loaded into r5;
        /// C_BLX_R0 is used by call_stack with the target in r0.
        /// </summary>
        public static int C_BLX_R0         = 0x00004780;
        public static int C_BLX_R5         = 0x000047a8;
        /// <summary>
        /// C_CBZ_R0 is used without an offset in and_stack, which also adds 16 to it to get the
        /// form printed as cbz r0,#4.
        /// </summary>
        public static int C_CBZ_R0         = 0x0000b100;
        public static int C_BAL            = 0x0000e000;
        public static int C_BEQ            = 0x0000d000;

        /// <summary>
        /// If-then-else prefixes making the next two instructions conditional; each cmp_* method
        /// follows its prefix with exactly two single-halfword movs.
        /// </summary>
        public static int C_ITE_GE         = 0x0000bfac;
        public static int C_ITE_EQ         = 0x0000bf0c;
        public static int C_ITE_LT         = 0x0000bfb4;
        public static int C_ITE_NE         = 0x0000bf14;
        public static int C_ITE_LE         = 0x0000bfd4;
        public static int C_ITE_GT         = 0x0000bfcc;

        /// <summary>
        /// Doubleword transfers and vmov forms for double values held in r0:r1 or r2:r3; each *_1
        /// value is the first halfword and is always followed through asm_16_ by the matching *_2
        /// value.
        /// </summary>
        public static int C_STRD_R0_R2_1   = 0x0000e9c2;	/* strd r0,r1,[r2] - 1' word */
        public static int C_STRD_R0_R6_1   = 0x0000e9c6;	/* strd r0,r1,[r6] - 1' word */
        public static int C_LDRD_R0_R6_1   = 0x0000e9d6;	/* ldrd r0,r1,[r6] - 1' word */
        public static int C_LDRD_R2_R6_1   = 0x0000e9d6;	/* ldrd r2,r3,[r6] - 1' word */
        public static int C_LDRD_R0_R0_1   = 0x0000e9d0;	/* ldrd r0,r1,[r0] - 1' word */
        public static int C_LDRD_R0_R2_1   = 0x0000e9d2;	/* ldrd r0,r1,[r2] - 1' word */
        public static int C_LDSTRD_R0_R6_2 = 0x00000100;	/* -----------------2' word */
        public static int C_LDSTRD_R2_R6_2 = 0x00002300;	/* -----------------2' word */
        public static int C_STRD_R2_R0_1   = 0x0000e9c0;	/* strd r2,r3,[r0] - 1' word */
        public static int C_STRD_R2_R0_2   = 0x00002300;	/* -----------------2' word */
        /// <summary>
        /// First and second halfwords emitted by negf; adding 0x80000000 to a 32-bit register
        /// changes only its bit 31.
        /// </summary>
        public static int C_NEGF_1         = 0x0000f101;	/* add.w r0,r0,#80000000H    */
        public static int C_NEGF_2         = 0x00004100;	/* ------------------------- */
        public static int C_VMOV_R0_D0     = 0x0000ec51;	/* vmov r0,r1,d0             */
        public static int C_VMOV_D0_R0     = 0x0000ec41;	/* vmov d0,r0,r1             */
        public static int C_VMOV_2         = 0x00000b10;	/* ------------------------- */
        public static int C_VMOV_D1_R2     = 0x0000ec43;	/* vmov d1,r2,r3             */
        public static int C_VMOV_2A        = 0x00002b11;	/* ------------------------- */

        /// <summary>
        /// Library entries spaced 4 bytes apart from BASE_IFS. For example CALL_FDIV is 0x0001050C;
        /// call_lib loads 0x0001050D into r5, which asm_movi_reg emits as movw 0x050D then movt
        /// 0x0001 because the value exceeds 65535.
        /// </summary>
        public static uint CALL_FADD         = BASE_IFS;
        public static uint CALL_FSUB         = BASE_IFS+4;
        public static uint CALL_FMUL         = BASE_IFS+8;
        public static uint CALL_FDIV         = BASE_IFS+12;
        public static uint CALL_FCMP         = BASE_IFS+16;
        public static uint CALL_FTOL         = BASE_IFS+20;
        public static uint CALL_LTOF         = BASE_IFS+24;
        public static uint CALL_FSQR         = BASE_IFS+28;
        public static uint CALL_FSIN         = BASE_IFS+32;
        public static uint CALL_FCOS         = BASE_IFS+36;
        public static uint CALL_FTAN         = BASE_IFS+40;
        public static uint CALL_FASIN        = BASE_IFS+44;
        public static uint CALL_FACOS        = BASE_IFS+48;
        public static uint CALL_FATAN        = BASE_IFS+52;
        /// <summary>
        /// The object read and write entries lie 600 and 604 bytes past BASE_IFS and are reached by
        /// push_can and pop_can.
        /// </summary>
        public static uint CALL_pxco_readobj = BASE_IFS+600;
        public static uint CALL_pxco_writeobj= BASE_IFS+604;

        /// <summary>
        /// Library entries kept as plain ints and reached through the int overload of call_lib by
        /// compila_PROT and compila_UNPROT.
        /// </summary>
        public static int CALL_PROT          = 0x00020174;
        public static int CALL_UNPROT        = 0x0002017a;

        /// <summary>
        /// Value r6 is taken to hold after the code emitted so far, -1 at start. asm_movi_r6 reads
        /// it to emit a short adds or subs instead of a full load; the plc_* methods save and
        /// restore it around branches because it only describes straight-line code.
        /// </summary>
        public static int opt_r6 = -1;
        /// <summary>
        /// Last nonnegative value asm_movi_reg loaded into r5, used to skip an identical reload;
        /// push_label and call_label set it to -1 after loading r5 with movw/movt of 0, so the next
        /// asm_movi_reg(5, ...) emits its load.
        /// </summary>
        public static int opt_r5 = -1;

        /* Per ora 5 istruzioni prima di fare il salto */
        /* Da verificare, ma in funzione di quanto devo */
        /* saltare.                                     */
        public static void asm_branch_code(int pc, int val)
        {
            // Offsets count from the branch's own address plus 4, the value pc reads as in Thumb
            // code, so 4 is removed first: a target 0x104 bytes ahead becomes 0x100, and its bits
            // 1..8 (0x80) go into byte pc+2.
            val -= 4;
            // Offset bit 20, the sign, goes to bit 2 of byte pc+1, the high byte of the first
            // halfword, and offset bits 12..17 fill the low six bits of byte pc.
            PxArmCod32Net.codice[pc + 1] |=
                    (sbyte)((val & 0x00100000) >> 18);
            PxArmCod32Net.codice[pc   ] |=
                    (sbyte)((val & 0x0003f000) >> 12);
            // Offset bits 19 and 18 become bits 3 and 5 of byte pc+3 and bits 9..11 fill its low
            // three bits. Every field is ORed, so the result is right only while those bits of the
            // emitted instruction are still zero.
            PxArmCod32Net.codice[pc + 3] |=
                    (sbyte)((val & 0x00080000) >> 16);
            PxArmCod32Net.codice[pc + 3] |= 
		    (sbyte)((val & 0x00040000) >> 13);
            PxArmCod32Net.codice[pc + 3] |= 
		    (sbyte)((val & 0x00000e00) >> 9);
            PxArmCod32Net.codice[pc + 2] |=
                    (sbyte)((val & 0x000001ff) >> 1);
        }

        /// <summary>
        /// Fills the 8-bit offset of a 16-bit branch at pc: the distance minus 4 is halved and ORed
        /// into byte pc. A distance of 20 stores 8; a distance of -10 gives -14, masked to 0x1F2
        /// and shifted to 0xF9, the two's-complement byte for -7 halfwords.
        /// </summary>
        public static void asm_branch_short_code(int pc, int val)
        {
            val -= 4;
            PxArmCod32Net.codice[pc] |=
                    (sbyte)((val & 0x000001ff) >> 1);
        }

        /// <summary>
        /// Fills the offset of a 32-bit unconditional branch at pc, spreading the distance minus 4
        /// over both halfwords like asm_branch_code but with the wider range of bits 1..24.
        /// </summary>
        public static void asm_branch_long_code(int pc, int val)
        {
            val -= 4;
            // Offset bit 24 (the sign) goes to bit 2 of byte pc+1, bits 20..21 to its bits 0..1,
            // and bits 12..19 fill byte pc.
            PxArmCod32Net.codice[pc + 1] |=
                    (sbyte)((val & 0x01000000) >> 22);
            PxArmCod32Net.codice[pc + 1] |=
                    (sbyte)((val & 0x00300000) >> 20);
            PxArmCod32Net.codice[pc] |=
                    (sbyte)((val & 0x000ff000) >> 12);
            // Offset bits 23 and 22 are not stored as they are: 0x20 or 0x8 is set in byte pc+3
            // when bit 23 or bit 22 equals the sign. Worked: after the subtraction, 0x400000 is
            // positive, bit 23 is clear so 0x20 is set, and bit 22 is set so 0x8 is not.
            if ( val < 0 )
            {
                if ( ( val & 0x00800000 )!=0 )
			PxArmCod32Net.codice[pc + 3] |= 0x20;
                if ( ( val & 0x00400000 )!=0 )
        	        PxArmCod32Net.codice[pc + 3] |= 0x8;
            } 
            else
            {
                if ( ( val & 0x00800000 ) == 0 )
			PxArmCod32Net.codice[pc + 3] |= 0x20;
                if ( ( val & 0x00400000 ) == 0 )
        	        PxArmCod32Net.codice[pc + 3] |= 0x8;
            }
            // Bits 9..11 and bits 1..8 of the offset are placed the same way as in
            // asm_branch_code.
            PxArmCod32Net.codice[pc + 3] |=
                    (sbyte)((val & 0x00000e00) >> 9);
            PxArmCod32Net.codice[pc + 2] |=
                    (sbyte)((val & 0x000001ff) >> 1);
        }

        /// <summary>
        /// Writes addr + 1 (bit 0 set for a Thumb-state blx) into a movw/movt pair at pc, 8 bytes:
        /// the low half goes to the first instruction and the high half to the second. Each 16-bit
        /// half is split into the same four fields asm_movw_reg builds, at byte positions that fit
        /// each halfword stored low byte first.
        /// </summary>
        public static void asm_call_code(int pc, int addr)
        {
            addr++;
            int addr_h = addr  & 0xffff;
            PxArmCod32Net.codice[pc + 0] |= (sbyte)(addr_h >> 12);
            PxArmCod32Net.codice[pc + 1] |= (sbyte)((addr_h & 0x0800) >>  9);
            // Byte pc+2 is assigned rather than ORed, replacing the immediate byte already there;
            // the other fields are ORed. Worked: addr 0x00012344 becomes 0x00012345, and its low
            // half 0x2345 puts 0x2 in byte pc, 0 in pc+1, 0x45 in pc+2 and 0x30 in pc+3.
            PxArmCod32Net.codice[pc + 2] = (sbyte)(addr_h & 0xff);
            PxArmCod32Net.codice[pc + 3] |= (sbyte)((addr_h & 0x0700) >> 4);

            // The upper half, 0x0001 in that example, fills the movt at pc+4..pc+7 in the same
            // way.
            addr_h = (addr >> 16) & 0xffff;
            PxArmCod32Net.codice[pc + 4] |= (sbyte)(addr_h >> 12);
            PxArmCod32Net.codice[pc + 5] |= (sbyte)((addr_h & 0x0800) >>  9);
            PxArmCod32Net.codice[pc + 6] = (sbyte)(addr_h & 0xff);
            PxArmCod32Net.codice[pc + 7] |= (sbyte)((addr_h & 0x0700) >> 4);
        }

        /// <summary>
        /// Writes addr + 1 into a movw/movt pair at pc in exactly the same layout as asm_call_code.
        /// </summary>
        public static void asm_ld_label(int pc, int addr)
        {
            addr++;
            int addr_h = addr  & 0xffff;
            PxArmCod32Net.codice[pc + 0] |= (sbyte)(addr_h >> 12);
            PxArmCod32Net.codice[pc + 1] |= (sbyte)((addr_h & 0x0800) >> 9);
            PxArmCod32Net.codice[pc + 2] = (sbyte)(addr_h & 0xff);
            PxArmCod32Net.codice[pc + 3] |= (sbyte)((addr_h & 0x0700) >> 4);

            addr_h = (addr >> 16) & 0xffff;
            PxArmCod32Net.codice[pc + 4] |= (sbyte)(addr_h >> 12);
            PxArmCod32Net.codice[pc + 5] |= (sbyte)((addr_h & 0x0800) >> 9);
            PxArmCod32Net.codice[pc + 6] = (sbyte)(addr_h & 0xff);
            PxArmCod32Net.codice[pc + 7] |= (sbyte)((addr_h & 0x0700) >> 4);
            
        }

        /// <summary>
        /// Emits movt with a 16-bit val, which callers must mask first because val &gt;&gt; 12 is
        /// ORed into the first halfword unmasked. Bit 11 goes to bit 10 of the first halfword, bits
        /// 8..10 to bits 12..14 of the second and the low byte stays at the bottom: val 0x1234 for
        /// r5 gives 0xF2C1 then 0x2534.
        /// </summary>
        private static void asm_movt_reg(int reg, int val)
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   movt r{0},#{1:X04}H\t\t;", reg, val & 0xffff);
            PxArmCod32Net.asm_code_(0x0000f2c0
                    | (val >> 12)
                    | ((val & 0x0800) >> 1));
            PxArmCod32Net.asm_16_((reg << 8)
                    | (val & 0xff)
                    | ((val & 0x0700) << 4));
        }

        /// <summary>
        /// Same field split as asm_movt_reg on the movw base; val 0x1234 gives first halfword
        /// 0xF241, and movw clears the upper half of the register.
        /// </summary>
        private static void asm_movw_reg(int reg, int val)
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   movw r{0},#{1:X04}H\t\t;", reg, val & 0xffff);
            PxArmCod32Net.asm_code_(0X0000f240
                    | (val >> 12)
                    | ((val & 0x0800) >> 1));
            PxArmCod32Net.asm_16_((reg << 8)
                    | (val & 0xff)
                    | ((val & 0x0700) << 4));
        }

        /// <summary>
        /// Loads an address into r6, emitting only the difference from opt_r6 when it fits in 8
        /// bits. With opt_r6 = 0x20000100: val 0x20000110 gives delta 16 and one adds r6,#16, val
        /// 0x200000F0 gives subs r6,#16, the same value emits nothing, and a distance over 255
        /// falls back to movw plus movt.
        /// </summary>
        public static void asm_movi_r6(int val)
        {
            int delta = val - opt_r6;

            if (delta > 255 || delta < -255)
            {
                /* Valore troppo alto: fa prima movw e movt per tutti gli 32 bit */
                asm_movw_reg(6, val & 0xffff);
                // Both halves are written on this path, so r6 ends up exactly val whatever it held
                // before.
                asm_movt_reg(6, (val >> 16) & 0xffff);
            }
            else if (delta > 0)
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   adds r6,#{0}\t\t\t;", delta & 0xff);
                PxArmCod32Net.asm_code_(0x00003600 | (delta & 0xff));
            }
            else if (delta < 0)
            {
                delta = -delta;
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   subs r6,#{0}\t\t\t;", delta & 0xff);
                PxArmCod32Net.asm_code_(0x00003e00 | (delta & 0xff));
            }
            // The resolved address is noted on the text line only when an instruction was actually
            // emitted.
            if (delta!=0)
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\t[r6:{0:X08}H]", val);
            }
            // The cache is updated on every path, delta 0 included, so the next call measures from
            // val.
            opt_r6 = val;
        }

        /// <summary>
        /// Loads a constant into reg with the shortest form: 0..255 as one movs halfword,
        /// 256..65535 as movw alone, and larger or negative values as movw plus movt. For example
        /// 300 gives movw 0x012C, and -1 gives movw 0xFFFF and movt 0xFFFF.
        /// </summary>
        private static void asm_movi_reg(int reg, int val)
        {
            // Only r5 is cached: the load is skipped when val repeats opt_r5 and is nonnegative.
            // The else binds to the inner if, so any other value for r5 updates opt_r5 and falls
            // through to emit the load; -1 never causes a skip.
            if (reg == 5)
                if (val == opt_r5
                        && val >= 0)
                    return;
                else
                    opt_r5 = val;
            if (val > 255 || val < 0)
            {
                asm_movw_reg(reg, val & 0xffff);
                if (val > 65535 || val < 0)
                    asm_movt_reg(reg, (val >> 16) & 0xffff);
            } else {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   movs r{0},#{1:X02}H\t\t\t;",
                        reg, val & 0xff);
                PxArmCod32Net.asm_code_(0x00002000
                        | (reg << 8) | (val & 0xff));
            }
        }

        /// <summary>
        /// Emits ldr reg,[r4,#val] for frame variables. Offsets must be multiples of 4: 4..124 use
        /// the 16-bit form, where val &lt;&lt; 4 equals (val / 4) &lt;&lt; 6 (8 gives 0x80); up to
        /// 4095 the 32-bit form; -4..-252 the negative form. Anything else, offset 0 included, is
        /// counted in cerr and nothing is emitted, though the text line is printed first.
        /// </summary>
        private static void asm_ldr_r4(int reg, int val)
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   ldr r{0},[r4,#{1}]\t\t;", reg, val);
            if ((val & 3) != 0)
            {
                PxLinkerMessages.SetVerboseError(12, "stack<32 bit;");
                PxArmCod32Net.cerr++;
                return;
            }
            if (val > 0 && val < 128)
            {
                PxArmCod32Net.asm_code_(C_LDR_R0_R4 | reg | (val << 4));
                return;
            }
            if (val > 0 && val < 4096)
            {
                PxArmCod32Net.asm_code_(0x0000f8d4);
                PxArmCod32Net.asm_16_((reg << 12) | val);
                return;
            }
            if (val < 0 && val > -256)
            {
                PxArmCod32Net.asm_code_(0x0000f854);
                PxArmCod32Net.asm_16_(0x00000c00 | (reg << 12) | (-val));
                return;
            }
            PxLinkerMessages.SetVerboseError(12, "stack ovf;");
            PxArmCod32Net.cerr++;
        }

        /// <summary>
        /// Computes r4 + val into r0 with addw, or r4 - |val| with subw. The 12-bit immediate is
        /// split: bit 11 to bit 10 of the first halfword, bits 8..10 to bits 12..14 of the second
        /// and the low byte at its bottom. Worked: -0x123 prints subw #291 with second halfword
        /// 0x1023. Magnitudes of 4096 or more are counted as errors.
        /// </summary>
        private static void asm_add_r0_r4(int val)
        {
            int code;

            if (val >= 0)
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   addw r0,r4,#{0}\t\t;", val);
                code = C_ADDW_R0_R4;
            }
            else
            {
                val = -val;
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   subw r0,r4,#{0}\t\t;", val);
                code = C_SUBW_R0_R4;
            }
            if (val < 4096)
            {
                PxArmCod32Net.asm_code_(code | ((val & 0x800) >> 1));
                PxArmCod32Net.asm_16_(((val & 0x700) << 4)
                        | (val & 0xff));
                return;
            }
            PxLinkerMessages.SetVerboseError(12, "stack ovf;");
            PxArmCod32Net.cerr++;
        }

        /// <summary>
        /// Halfword version of asm_ldr_r4: offsets must be even; 2..62 use the 16-bit form with val
        /// &lt;&lt; 5, which is (val / 2) &lt;&lt; 6, up to 4095 the 32-bit form, and -2..-254 the
        /// negative form. Zero and anything else are counted as errors.
        /// </summary>
        private static void asm_ldrh_r4(int reg, int val)
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   ldrh r{0},[r4,#{1}]\t;", reg, val);
            if ((val & 1) != 0)
            {
                PxLinkerMessages.SetVerboseError(12, "stack<16 bit;");
                PxArmCod32Net.cerr++;
                return;
            }
            if (val > 0 && val < 64)
            {
                PxArmCod32Net.asm_code_(0x00008820 | reg | (val << 5));
                return;
            }
            if (val > 0 && val < 4096)
            {
                PxArmCod32Net.asm_code_(0x0000f8b4);
                PxArmCod32Net.asm_16_((reg << 12) | val);
                return;
            }
            if (val < 0 && val > -256)
            {
                PxArmCod32Net.asm_code_(0x0000f834);
                PxArmCod32Net.asm_16_(0x00000c00 | (reg << 12) | (-val));
                return;
            }
            PxLinkerMessages.SetVerboseError(12, "stack ovf;");
            PxArmCod32Net.cerr++;
        }

        /// <summary>
        /// Byte version with no alignment check: 1..31 fit the 16-bit form with val &lt;&lt; 6,
        /// 32..4095 the 32-bit form, -1..-255 the negative form, and offset 0 falls through to the
        /// stack ovf error.
        /// </summary>
        private static void asm_ldrb_r4(int reg, int val)
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   ldrb r{0},[r4,#{1}]\t;", reg, val);
            if (val > 0 && val < 32)
            {
                PxArmCod32Net.asm_code_(0x00007820 | reg | (val << 6));
                return;
            }
            if (val > 0 && val < 4096)
            {
                PxArmCod32Net.asm_code_(0x0000f894);
                PxArmCod32Net.asm_16_((reg << 12) | val);
                return;
            }
            if (val < 0 && val > -256)
            {
                PxArmCod32Net.asm_code_(0x0000f814);
                PxArmCod32Net.asm_16_(0x00000c00 | (reg << 12) | (-val));
                return;
            }
            PxLinkerMessages.SetVerboseError(12, "stack ovf;");
            PxArmCod32Net.cerr++;
        }

        /// <summary>
        /// Store counterpart of asm_ldr_r4, with the same offset ranges, the same short-form shift
        /// and the same errors.
        /// </summary>
        private static void asm_str_r4(int reg, int val)
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   str r{0},[r4,#{1}]\t\t;", reg, val);
            if ((val & 3) != 0)
            {
                PxLinkerMessages.SetVerboseError(12, "stack<32 bit;");
                PxArmCod32Net.cerr++;
                return;
            }
            if (val > 0 && val < 128)
            {
                PxArmCod32Net.asm_code_(C_STR_R0_R4 | reg | (val << 4));
                return;
            }
            if (val > 0 && val < 4096)
            {
                PxArmCod32Net.asm_code_(0x0000f8c4);
                PxArmCod32Net.asm_16_((reg << 12) | val);
                return;
            }
            if (val < 0 && val > -256)
            {
                PxArmCod32Net.asm_code_(0x0000f844);
                PxArmCod32Net.asm_16_(0x00000c00 | (reg << 12) | (-val));
                return;
            }
            PxLinkerMessages.SetVerboseError(12, "stack ovf;");
            PxArmCod32Net.cerr++;
        }

        /// <summary>
        /// Stores r0 and r1 at r4 + val. The offset, a multiple of 4, is kept divided by 4 in 8
        /// bits, so 0..1020 and -4..-1020 are accepted, zero included; offset 8 gives second
        /// halfword 0x102.
        /// </summary>
        private static void asm_strd_r0_r4(int val)
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   strd r0,r1,[r4,#{0}]\t\t;", val);
            if ((val & 3) != 0)
            {
                PxLinkerMessages.SetVerboseError(12, "stack<32 bit;");
                PxArmCod32Net.cerr++;
                return;
            }
            if (val >= 0 && val < 1024)
            {
                PxArmCod32Net.asm_code_(0x0000e9c4);
                PxArmCod32Net.asm_16_(0x00000100 | (val >> 2));
                return;
            }

            if (val < 0 && val > -1024)
            {
        	    // Negative offsets use a different first halfword together with the magnitude, so
        	    // the subtraction is chosen by the opcode, not by a signed field.
        	    val = -val;
                PxArmCod32Net.asm_code_(0x0000e944);
                PxArmCod32Net.asm_16_(0x00000100 | (val >> 2));
                return;
            }
            PxLinkerMessages.SetVerboseError(12, "stack ovf;");
            PxArmCod32Net.cerr++;
        }

        /// <summary>
        /// Loads reg and reg + 1 from r4 + val under the same offset rules as asm_strd_r0_r4. The
        /// two register numbers go to bits 12..15 and 8..11 of the second halfword: reg 2 with val
        /// 16 gives 0x2304.
        /// </summary>
        private static void asm_ldrd_reg_r4(int reg, int val)
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   ldrd r{0},r{1},[r4,#{2}]\t\t;",
                    reg, reg + 1, val);
            if ((val & 3) != 0)
            {
                PxLinkerMessages.SetVerboseError(12, "stack<32 bit;");
                PxArmCod32Net.cerr++;
                return;
            }
            if (val >= 0 && val < 1024)
            {
                PxArmCod32Net.asm_code_(0x0000e9d4);
                PxArmCod32Net.asm_16_((reg << 12)
                        | ((reg + 1) << 8) | (val >> 2));
                return;
            }
            if (val < 0 && val > -1024)
            {
                val = -val;
                PxArmCod32Net.asm_code_(0x0000e954);
                PxArmCod32Net.asm_16_((reg << 12)
                        | ((reg+1) << 8) | (val >> 2));
                return;
            }
            PxLinkerMessages.SetVerboseError(12, "stack ovf;");
            PxArmCod32Net.cerr++;
        }

        /// <summary>
        /// Store counterpart of asm_ldrh_r4, with the same even-offset check, ranges and errors.
        /// </summary>
        private static void asm_strh_r4(int reg, int val)
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   strh r{0},[r4,#{1}]\t;", reg, val);
            if ((val & 1) != 0)
            {
                PxLinkerMessages.SetVerboseError(12, "stack<16 bit;");
                PxArmCod32Net.cerr++;
                return;
            }
            if (val > 0 && val < 64)
            {
                PxArmCod32Net.asm_code_(0x00008020 | reg | (val << 5));
                return;
            }
            if (val > 0 && val < 4096)
            {
                PxArmCod32Net.asm_code_(0x0000f8a4);
                PxArmCod32Net.asm_16_((reg << 12) | val);
                return;
            }
            if (val < 0 && val > -256)
            {
                PxArmCod32Net.asm_code_(0x0000f824);
                PxArmCod32Net.asm_16_(0x00000c00 | (reg << 12) | (-val));
                return;
            }
            PxLinkerMessages.SetVerboseError(12, "stack ovf;");
            PxArmCod32Net.cerr++;
        }

        /// <summary>
        /// Store counterpart of asm_ldrb_r4, with the same ranges and offset 0 reported as an
        /// error.
        /// </summary>
        private static void asm_strb_r4(int reg, int val)
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   strb r{0},[r4,#{1}]\t;", reg, val);
            if (val > 0 && val < 32)
            {
                PxArmCod32Net.asm_code_(0x00007020 | reg | (val << 6));
                return;
            }
            if (val > 0 && val < 4096)
            {
                PxArmCod32Net.asm_code_(0x0000f884);
                PxArmCod32Net.asm_16_((reg << 12) | val);
                return;
            }
            if (val < 0 && val > -256)
            {
                PxArmCod32Net.asm_code_(0x0000f804);
                PxArmCod32Net.asm_16_(0x00000c00 | (reg << 12) | (-val));
                return;
            }
            PxLinkerMessages.SetVerboseError(12, "stack ovf;");
            PxArmCod32Net.cerr++;
        }

        /// <summary>
        /// Saves r2..r7 and lr, seven words, which return_call restores with pop {r2-r7,pc}; the
        /// opening brace printed here is closed by return_call.
        /// </summary>
        public static void push_pc()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t, " { ------------------------");
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   push {r2-r7,lr}\t\t;");
            PxArmCod32Net.asm_code_(C_PUSH_LR);
        }

        /* Ripristino PROT_VAR a fine programma */
        public static void compila_PROT()
        {
            // Acts only when PxArmCod32Net.cmd is exactly "_$PROT". The pending operand is pushed
            // first, because call_lib reloads r5 and registers are not kept across the call, then
            // errore is cleared.
            if (PxArmCod32Net.cmd == "_$PROT")
            {
                scrivi_push();
                call_lib("CALL_PROT", CALL_PROT);
                PxArmCod32Net.errore = 0;
            }
        }

        /* Ripristino PROT_VAR a fine programma */
        public static void compila_UNPROT()
        {
            // Same sequence as compila_PROT, for the command "_$UNPROT" and the CALL_UNPROT entry.
            if (PxArmCod32Net.cmd == "_$UNPROT")
            {
                scrivi_push();
                call_lib("CALL_UNPROT", CALL_UNPROT);
                PxArmCod32Net.errore = 0;
            }
        }

        /// <summary>
        /// Emits a 16-bit branch to LAnnnn. The BR8 line is written to jp before asm_code_, so it
        /// carries pc as it stood before the branch was emitted. Only C_BAL and C_BEQ get a text
        /// line; any other code is emitted without one.
        /// </summary>
        public static void branch_short_label(int code, int label)
        {
            BuilderUtils.fprintf(PxArmCod32Net.jp,
                    "{0} BR8 LA{1:D4}\r\n", PxArmCod32Net.pc, label);
            if (code == C_BAL)
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   b LA{0:D4}\t\t\t\t;", label);
            if (code == C_BEQ)
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   beq LA{0:D4}\t\t\t;", label);
            PxArmCod32Net.asm_code_(code);
        }

        /* Genera una etichetta "label" plc */
        public static void plc_label(int labela)
        {
            // Defines label LAnnnn at the current pc, with the number padded to four digits (7
            // prints LA0007), printing it to the text and writing name and pc to lb.
            BuilderUtils.fprintf(PxArmCod32Net.t, "\r\nLA{0:D4}:\t\t;", labela);
            BuilderUtils.fprintf(PxArmCod32Net.lb,
                    "LA{0:D4} {1}\r\n", labela, PxArmCod32Net.pc);
        }

        /* Genera il salto condizionale sullo stato r2 dellla PLC */
        /* se è eq a zero salta                                   */
        public static void jmp_plcz(int labela)
        {
            // Shifting r2 left by 31 keeps only its bit 0, so the flags read by the following beq
            // depend on the PLC bit alone: r2 = 2 branches and r2 = 3 does not. r0 is overwritten.
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   lsl r0,r2,#31\t\t;");
            PxArmCod32Net.asm_code_(C_LSL_R0_R2_31);
            branch_short_label(C_BEQ, labela);
        }

        /* Genera l'espressione POS/NEG */
        public static void plc_out(sbyte neg)
        {
            // With bit 0 of r2 set, control falls through to res_bit when neg is set (set_bit
            // otherwise) and branches to labela+1; with it clear the beq lands on labela and the
            // opposite call runs. Two label numbers are used.
            jmp_plcz(PxArmCod32Net.labela);	/*  se r2=0 salta alla label precedente */
            // opt_r6 is saved before the first path changes it and restored at labela, because
            // control reaches labela straight from the beq with r6 still holding this value.
            int opt_r6_temp = opt_r6;

            if (neg != 0)
                Cp.res_bit();
            else
                Cp.set_bit();
            branch_short_label(C_BAL, PxArmCod32Net.labela+1);
            plc_label(PxArmCod32Net.labela);
            opt_r6 = opt_r6_temp;
            if (neg != 0)
                Cp.set_bit();
            else
                Cp.res_bit();
            plc_label(PxArmCod32Net.labela+1);
            // Moves past both labels used here, so the next construct starts with unused numbers.
            PxArmCod32Net.labela += 2;
        }

        /* Genera l'espressione U */
        public static void plc_up(int var)
        {
            // Rising edge: the old byte is read into r0 before r2 is written back, so the variable
            // keeps the current state for the next pass and r2 becomes r2 AND NOT old. With old 0
            // and r2 1 the result is 1; with old 1 and r2 1 it is 0.
            ldb_d0_mem(var);
            ldb_mem_d2(var);
            not_d0();
            and_plc();	/* nest=not(vars != 0) - nest=(vars == 0) */
        }

        /* Genera l'espressione D */
        public static void plc_dn(int var)
        {
            // Falling edge: r2 is stored as the new state first, then inverted and ANDed with the
            // old byte, so r2 = NOT r2 AND old; old 1 with r2 0 gives 1 in bit 0.
            ldb_d0_mem(var);
            ldb_mem_d2(var);	/*  r0=var ; r2=var */
            not_plc();	/*      mvn r0 */
            and_plc();	/*      nest=not(vars & !vars); */
        }

        /* Genera l'espressione T_PULS */
        public static void plc_tp(int var, sbyte b16)
        {
            // Pulse: the counter is 4 bytes past var, or 2 when b16 is set, and the preset is at
            // var. While the counter is nonzero it is decremented and r2 set to 1; once it is zero
            // r2 is cleared and, if bit 0 of r2 was set, the counter is reloaded. With preset 3
            // and the input held on, r2 repeats 1,1,1,0. Three label numbers are used.
            if (b16 != 0) {
                ldw_d0_mem(var+2);
            } else {
                ld_d0_mem(var+4);
            }
            test_d0();
            branch_short_label(C_BEQ, PxArmCod32Net.labela);
            dec_d0();
            if (b16 != 0) {
                ldw_mem_d0(var+2);
            } else {
                ld_mem_d0(var+4);
            }
            set_plc();
            branch_short_label(C_BAL, PxArmCod32Net.labela+2);
            plc_label(PxArmCod32Net.labela);
            jmp_plcz(PxArmCod32Net.labela+1);
            if (b16 != 0) {
                ldw_d0_mem(var);
                ldw_mem_d0(var+2);
            } else {
                ld_d0_mem(var);
                ld_mem_d0(var+4);
            }
            plc_label(PxArmCod32Net.labela+1);
            clear_plc();
            plc_label(PxArmCod32Net.labela+2);
            PxArmCod32Net.labela += 3;
        }

        /* Genera l'espressione T_OFF */
        public static void plc_toff(int var, sbyte b16)
        {
            // Off delay: with bit 0 of r2 set the counter is reloaded from the preset and r2
            // passes through. With it clear the counter is decremented while nonzero and r2 forced
            // to 1, so the output stays on for preset passes after the input drops, then follows
            // it at 0.
            int opt_r6_temp = opt_r6;

            jmp_plcz(PxArmCod32Net.labela);	/* if r2=0 */
            if (b16 != 0) {
                ldw_d0_mem(var);
                ldw_mem_d0(var+2);
            } else {
                ld_d0_mem(var);
                ld_mem_d0(var+4);
            }
            branch_short_label(C_BAL,
                    PxArmCod32Net.labela+1);		/* return word | 0 */
            plc_label(PxArmCod32Net.labela);
            // Restored at labela because the beq reaches it with r6 as it was before the reload
            // code moved it.
            opt_r6 = opt_r6_temp;
            if (b16 != 0) {
                ldw_d0_mem(var+2);
            } else {
                ld_d0_mem(var+4);
            }
            test_d0();
            branch_short_label(C_BEQ, PxArmCod32Net.labela+1);
            dec_d0();
            if (b16 != 0) {
                ldw_mem_d0(var+2);
            } else {
                ld_mem_d0(var+4);
            }
            set_plc();
            plc_label(PxArmCod32Net.labela+1);
            PxArmCod32Net.labela += 2;
        }

        /* Genera l'espressione T_ON */
        public static void plc_ton(int var, sbyte b16)
        {
            // On delay: with the input clear the counter is reloaded and r2 stays clear. With it
            // set, r2 is forced to 0 while the counter counts down and passes through as 1 once it
            // reaches zero; preset 2 gives 0, 0, then 1 on the third pass with the input on.
            int opt_r6_temp = opt_r6;

            jmp_plcz(PxArmCod32Net.labela);	/* if r2=0 */
            if (b16 != 0) {
                ldw_d0_mem(var+2);
            } else {
                ld_d0_mem(var+4);
            }
            test_d0();			/* PVar+4 == 0 */
            branch_short_label(C_BEQ, PxArmCod32Net.labela+1);
            dec_d0();			/* seconda parte segnale plc, PVar+4-- */
            if (b16 != 0) {
                ldw_mem_d0(var+2);
            } else {
                ld_mem_d0(var+4);
            }
            clear_plc();
            branch_short_label(C_BAL, PxArmCod32Net.labela+1);
            plc_label(PxArmCod32Net.labela);
            opt_r6 = opt_r6_temp;
            if (b16 != 0) {
                ldw_d0_mem(var);
                ldw_mem_d0(var+2);
            } else {
                ld_d0_mem(var);
                ld_mem_d0(var+4);
            }
            plc_label(PxArmCod32Net.labela+1);
            PxArmCod32Net.labela += 2;
        }

        /// <summary>
        /// Sets r2 to 0 through asm_movi_reg, which for 0 and 1 emits a single movs halfword.
        /// </summary>
        public static void clear_plc()
        {
            asm_movi_reg(2, 0);
        }

        /// <summary>
        /// Sets r2 to 1, the same single-halfword movs as clear_plc.
        /// </summary>
        public static void set_plc()
        {
            asm_movi_reg(2, 1);
        }

        /* Genera l'assegnamento di stato alla plc */
        public static void plc_set(sbyte stato)
        {
            // When bit 0 of r2 is set, runs set_bit or res_bit according to stato. asm_movi_r6
            // then moves r6 back to the value saved before the beq, so r6 and opt_r6 agree at the
            // label whichever path reached it.
            int opt_r6_temp = opt_r6;

            jmp_plcz(PxArmCod32Net.labela);
            if (stato != 0)
                Cp.set_bit();
            else
                Cp.res_bit();
            asm_movi_r6(opt_r6_temp);
            plc_label(PxArmCod32Net.labela);
            PxArmCod32Net.labela++;
        }

        /***********************************************
          Interfaccia cp.xxx
          **********************************************/

        public static void push_plc()
        {
            // Saves r2 on the stack; cv_ltof1 and cv_ftol1 pair it with pop_d2 around their
            // library call so the PLC bit survives it.
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   push {r2}\t\t\t;");
            PxArmCod32Net.asm_code_(C_PUSH_R2);
        }

        public static void not_plc()
        {
            // Inverts every bit of r2; as jmp_plcz tests only bit 0, this flips the PLC state.
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   mvns r2,r2\t\t\t;");		/* PLC=0 ? 1 : 0 */
            PxArmCod32Net.asm_code_(C_NOT_R2);
        }

        public static void and_plc()
        {
            // ANDs r0 into the PLC state in r2; callers load r0 first, as plc_up and plc_dn do.
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   ands r2,r0\t\t\t;");
            PxArmCod32Net.asm_code_(C_ANDS_R2_R0);
        }

        /// <summary>
        /// ORs r0 into the PLC state in r2.
        /// </summary>
        public static void or_plc()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   orrs r2,r0\t\t\t;");
            PxArmCod32Net.asm_code_(C_ORRS_R2_R0);
        }

        public static void scrivi_push()
        {
            // Pushes the pending operand. flag_push says where it is: a variable at Cp.push_v1 of
            // 32, 16 or 8 bits, with or without sign extension, a constant, a variable's address,
            // or a value already in r0 or r0:r1. A pending conversion runs first, as it changes
            // the code; flag_push is 0 afterwards, so a second call pushes nothing.
            if (PxArmCod32Net.flag_cv != 0)
                converti();
            // Codes 8 to 11 narrow or extend r0 before pushing it. Code 21 pushes push_v2 then
            // push_v1, so push_v1 is at the lower address and comes back in r0 from pop {r0,r1}.
            switch (PxArmCod32Net.flag_push)
            {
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
                    push_r0();
                    break;
                case 8:
                    andi_d0(0xffff);
                    push_r0();
                    break;
                case 9:
                    extw_d0();
                    push_r0();
                    break;
                case 10:
                    andi_d0(0xff);
                    push_r0();
                    break;
                case 11:
                    extb_d0();
                    push_r0();
                    break;
                case 12:
                    push_ad(Cp.push_v1);
                    break;
                        case 13:
                    push_d1();
                    break;
                case 21:
                    push_k(Cp.push_v2);
                    push_k(Cp.push_v1);
                    break;
                case 22:
                    push_r0_r1();
                    break;
                case 23:
                    push_vf(Cp.push_v1);
                    break;
                case 0:
                    break;
            }
            PxArmCod32Net.flag_push = 0;
        }

        /// <summary>
        /// Pushes a double variable as the r0:r1 pair loaded by ld_f0_mem.
        /// </summary>
        private static void push_vf(int ad)
        {
            ld_f0_mem(ad);
            push_r0_r1();
        }

        private static void push_v(int ad)
        {
            ld_d0_mem(ad);
            push_r0();
        }

        /* Tutti i registri destroyed dopo questa chiamata, mentre r0 e r1 sono significativi */
        private static void call_lib(string label, int ad)
        {
            // Loads ad + 1 into r5 and calls it with blx; the +1 sets bit 0 so the call stays in
            // Thumb state. For CALL_PROT, 0x00020174 becomes 0x00020175, loaded by movw and movt.
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   CALL {0} [...", label);
            asm_movi_reg(5, ad + 1);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   blx r5 ...]\t\t\t;");
            PxArmCod32Net.asm_code(C_BLX_R5);
        }

        /// <summary>
        /// Overload for the uint CALL_* entries; these values are small enough that the cast to int
        /// leaves them unchanged.
        /// </summary>
        private static void call_lib(string label, uint ad)
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   CALL {0} [...", label);
            asm_movi_reg(5, (int)ad+1);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   blx r5 ...]\t\t\t;");
            PxArmCod32Net.asm_code_(C_BLX_R5);
        }

        /// <summary>
        /// Calls a one-argument float routine: the pending value is brought into r0:r1, moved into
        /// d0 for the call and back from d0 to r0:r1, and flag_push 22 then marks the result as the
        /// pending pair.
        /// </summary>
        private static void call_libf(string label, uint ad)
        {
            opt_pop_f0();
            ld_df0_f0();
            call_lib(label, ad);
            ld_f0_df0();
            PxArmCod32Net.flag_push = 22;
        }

        /* MEMORIE non prog. o non a 16 bit ma con stack word sempre allineato */
        private static void ldwe_d0_mem(int ad)
        {
            // Loads a halfword into r0 and sign-extends it, from [r4,#offset] for a frame address
            // or from [r6] otherwise.
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldrh_r4(0, ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrh r0,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_LDRH_R0_R6);
            }
            extw_d0();
        }

        /* MEMORIE non prog. o non a 16 bit ma con stack word sempre allineato */
        public static void ldw_d0_mem(int ad)
        {
            // Same halfword load without extension, so r0 holds 0..65535.
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldrh_r4(0, ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrh r0,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_LDRH_R0_R6);
            }
        }

        /* MEMORIE non prog. o non a 8 bit ma con stack word sempre allineato */
        private static void ldbe_d0_mem(int ad)
        {
            // Loads a byte into r0 and sign-extends it, 0x80 becoming -128.
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldrb_r4(0, ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrb r0,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_LDRB_R0_R6);
            }
            extb_d0();
        }			/* esteso */

        /* MEMORIE non prog. o non a 8 bit ma con stack word sempre allineato */
        public static void ldb_d0_mem(int ad)
        {
            // Unsigned byte load into r0; plc_up and plc_dn use it to read the previous PLC state
            // kept in a variable.
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldrb_r4(0, ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrb r0,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_LDRB_R0_R6);
            }
        }

        public static void clear_d0()
        {
            asm_movi_reg(0, 0);
        }

        /// <summary>
        /// Sign-extends the low half of r0: 0x0000FFFF becomes -1.
        /// </summary>
        private static void extw_d0()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   sxth r0,r0\t\t\t;");
            PxArmCod32Net.asm_code_(C_SXTH_R0);
        }

        /// <summary>
        /// Sign-extends the low byte of r0: 0x000000FF becomes -1.
        /// </summary>
        private static void extb_d0()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   sxtb r0,r0\t\t\t;");
            PxArmCod32Net.asm_code_(C_SXTB_R0);
        }

        private static void push_r0()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   push {r0}\t\t\t;");
            PxArmCod32Net.asm_code_(C_PUSH_R0);
        }

        private static void push_r0_r1()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   push {r0,r1}\t\t\t;");
            PxArmCod32Net.asm_code_(C_PUSH_R0_R1);
        }

        /* 16BIT ESTESI */
        private static void pushwe_v(int ad)
        {
            ldwe_d0_mem(ad);
            push_r0();
        }

        /* 16BIT */
        private static void pushw_v(int ad)
        {
            ldw_d0_mem(ad);
            push_r0();
        }

        /*****************************************************
         * int punt DS bit:
         * ldb_d0_mem
         * ldb_d1_mem
         * clear d0
         *****************************************************/
        public static void push_bit(int ad, sbyte b)
        {
            // Reads bit b (0..31) of the variable at ad as 0 or 1 in r0: the byte at ad + b / 8 is
            // loaded, shifted right by b % 8, and bits 1..31 are cleared with bfc. For b 13, byte
            // ad+1 is loaded and shifted by 5. The result is left pending in r0 with flag 7.
            if (b < 8)
            {
                ldb_d0_mem(ad);
            } else if (b < 16) {
                ldb_d0_mem(ad + 1);
                b -= 8;
            } else if (b < 24) {
                ldb_d0_mem(ad + 2);
                b -= 16;
            } else {
                ldb_d0_mem(ad + 3);
                b -= 24;
            }
            shiftr_reg(0, (byte)b);
            clear_bits(1, 31);
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Same as push_bit except that r0 is inverted before bits 1..31 are cleared, giving 1 when
        /// the bit is 0.
        /// </summary>
        public static void push_bitn(int ad, sbyte b)
        {
            if (b < 8)
            {
                ldb_d0_mem(ad);
            } else if (b < 16) {
                ldb_d0_mem(ad + 1);
                b -= 8;
            } else if (b < 24) {
                ldb_d0_mem(ad + 2);
                b -= 16;
            } else {
                ldb_d0_mem(ad + 3);
                b -= 24;
            }
            shiftr_reg(0, (byte)b);
            not_d0();
            clear_bits(1, 31);
            PxArmCod32Net.flag_push = 7;
        }
        /* x[r2] ---- I TIPI SONO SEMPRE ESPLICITATI */

        /* CASO A
         * scrivi_push                     r6 = punt
         * push punt
         * pop_d2 r2=idx
         * ldb_d0_mem
         * pushbe_punta (si usa al posto della seguente
         * be_vet:
         *  ld_d1_mem (punt.6)             r1 = r6
         *  ldb_vet_d0                     r0 => r1[idx]
         *
         *  CASO B
         */

        public static void ld_punt(int sh)
        {
            // Puts the pending index into r2, where the *_vet methods and the indexed *_punt forms
            // read it as [r6,r2] or [r1,r2].
            opt_pop_d2();
        }

        /// <summary>
        /// Moves the pending operand into r2 instead of pushing and popping it: code 0 pops it,
        /// variable and constant codes load straight into r2, code 7 copies r0, and code 11
        /// sign-extends r0 before copying. Codes 8, 9, 10, 12, 21, 22 and 23 are counted as errors;
        /// flag_push is 0 afterwards.
        /// </summary>
        private static void opt_pop_d2()
        {
            if (PxArmCod32Net.flag_cv != 0)
                converti();
            switch (PxArmCod32Net.flag_push)
            {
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
                case 12:
                case 21:
                case 22:
                case 23:
                    PxLinkerMessages.SetVerboseError(13, "opt_pop_d2", PxArmCod32Net.flag_push);
                    PxArmCod32Net.cerr++;
                    break;
                case 11:
                    extb_d0();
                    ld_d2_d0();
                    break;
            }
            PxArmCod32Net.flag_push = 0;
        }

        /* ASSEGNAMENTI POP A VARIABILI,
         * salta flag_push carico in registro accumulatore
         * a favore di carico in memoria :cmd=0;call compila_exp();
         */
        public static void pop_vf(int ad)
        {
            // Stores the pending double, brought into r0:r1, into the variable at ad.
            opt_pop_f0();
            ld_mem_f0(ad);
        }

        /* 32 BIT come int */
        public static void pop_v(int ad)
        {
            // Stores the pending value, brought into r0, into a 32-bit variable.
            opt_pop_d0(0);
            ld_mem_d0(ad);
        }

        /// <summary>
        /// Assigns the pending value to a byte variable. Codes 2 and 4 use the plain loads because
        /// sign extension cannot change the low byte that strb writes; codes 7 to 11 leave r0 as it
        /// is for the same reason.
        /// </summary>
        public static void popb_v(int ad)
        {
            if (PxArmCod32Net.flag_cv != 0) converti();
            switch (PxArmCod32Net.flag_push)
            {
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
                    ldb_d0_mem(Cp.push_v1);
                    break;
                case 5:
                    ldb_d0_mem(Cp.push_v1);
                    break;
                case 6:
                    ld_d0_k(Cp.push_v1);
                    break;
                case 12:
                case 13:
                case 21:
                case 22:
                case 23:
                    PxLinkerMessages.SetVerboseError(13, "popb_v", PxArmCod32Net.flag_push);
                    PxArmCod32Net.cerr++;
                    break;
            }
            ldb_mem_d0(ad);
            PxArmCod32Net.flag_push = 0;
        }

        /* 8 bit come int */
        public static void ldb_mem_d0(int ad)
        {
            // Stores the low byte of r0 at ad, relative to r4 for a frame address or through r6.
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_strb_r4(0, ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   strb r0,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_STRB_R0_R6);
            }
        }

        /// <summary>
        /// Stores the low byte of r2, the PLC state, at ad.
        /// </summary>
        public static void ldb_mem_d2(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_strb_r4(2, ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   strb r2,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_STRB_R2_R6);
            }
        }

        /* canale! */
        public static void pop_can(int nb, int ad)
        {
            // Calls the object write entry with r3 = nb, r2 = bits 8..15 of ad, r1 = bits 16..31
            // and r0 = bits 0..7; shift binds tighter than &, so ad >> 8 & 0xff means (ad >> 8) &
            // 0xff. For ad 0x00123456 that is r0 0x56, r2 0x34, r1 0x12. One word is removed from
            // sp after the call.
            asm_movi_reg(3, nb);
            asm_movi_reg(2, ad >> 8 & 0xff);
            asm_movi_reg(1, ad >> 16 & 0xffff);
            asm_movi_reg(0, ad & 0xff);
            call_lib("CALL_pxco_writeobj", CALL_pxco_writeobj);
            add_sp(4);
        }

        /* ASSEGNAMENTI VET,
         * salta i flag_push e scrive contenuto in memoria, non nel registro.
         */
        public static void popb_vet(int ad)
        {
            // Stores the pending value as a byte at ad + r2, with r2 set earlier by ld_punt.
            opt_pop_d0(0);
            ldb_vet_d0(ad);	/* punto alla base di ad */
            PxArmCod32Net.flag_push = 0;
        }

        /* VAR bit 8 - sul dispo implementato per uso stack PARAM==> in coda VAR */
        public static void ldb_vet_d0(int ad)
        {
            // Indexed byte store through [r6,r2]; a frame address cannot be indexed here and is
            // counted as an error with no code emitted.
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "ldb_vet_d0 VSTACK;");
                PxArmCod32Net.cerr++;
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   strb r0,[r6,r2]\t\t;");
                PxArmCod32Net.asm_code_(C_STRB_R0_R6_R2);
            }
        }

        /* 16BIT ESTESI */
        private static void ldwe_d1_mem(int ad)
        {
            // The r1 loaders mirror the r0 ones for opt_pop_d1; this one and ldbe_d1_mem add a
            // sign extension of r1 after the load.
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldrh_r4(1, ad);
            }
            else
            {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrh r1,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_LDRH_R1_R6);
            }
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   sxth r1,r1\t\t\t;");
            PxArmCod32Net.asm_code_(C_SXTH_R1);
        }

        /* 16BIT */
        private static void ldw_d1_mem(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldrh_r4(1, ad);
            }
            else
            {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrh r1,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_LDRH_R1_R6);
            }
        }

        /* 8 BIT */
        private static void ldbe_d1_mem(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldrb_r4(1, ad);
            }
            else
            {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrb r1,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_LDRB_R1_R6);
            }
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   sxtb r1,r1\t\t\t;");
            PxArmCod32Net.asm_code_(C_SXTB_R1);
        }

        /* 8 BIT */
        private static void ldb_d1_mem(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldrb_r4(1, ad);
            }
            else
            {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrb r1,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_LDRB_R1_R6);
            }
        }

        /* fine d1 */
        private static void ld_d1_d0()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   mov r1,r0\t\t\t;");
            PxArmCod32Net.asm_code_(C_MOV_R1_R0);
        }

        /// <summary>
        /// Same dispatch as opt_pop_d2 but into r1. Binary operators whose operand order matters
        /// call it first for the right operand and then pop the left one into r0.
        /// </summary>
        private static void opt_pop_d1()
        {
            if (PxArmCod32Net.flag_cv != 0)
                converti();
            switch (PxArmCod32Net.flag_push)
            {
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
                case 12:
                case 21:
                case 22:
                case 23:
                    PxLinkerMessages.SetVerboseError(13, "opt_pop_d1", PxArmCod32Net.flag_push);
                    PxArmCod32Net.cerr++;
                    break;
                case 11:
                    extb_d0();
                    ld_d1_d0();
                    break;
            }
            PxArmCod32Net.flag_push = 0;
        }

        /* OPERATORI sorgente PILA */
        public static void neg()
        {
            // Negates the pending value in r0 and leaves the result pending with flag 7, so
            // scrivi_push or an opt_pop_* method decides later where it goes.
            opt_pop_d0(0);	/* versione forzata!!! (1) ???? */
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   neg r0,r0\t\t\t;");
            PxArmCod32Net.asm_code_(C_NEG_R0);
                PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// The right operand comes from the pending value into r0 and the left from the stack into
        /// r1; the order does not matter for AND, OR, XOR, add and mul.
        /// </summary>
        public static void and()
        {
            opt_pop_d0(0);
            pop_d1();
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   ands r0,r1\t\t;");
            PxArmCod32Net.asm_code_(C_ANDS_R0_R1);
            PxArmCod32Net.flag_push = 7;
        }

        public static void or()
        {
            opt_pop_d0(0);
            pop_d1();
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   orrs r0,r1\t\t\t;");
            PxArmCod32Net.asm_code_(C_ORRS_R0_R1);
            PxArmCod32Net.flag_push = 7;
        }

        public static void xor()
        {
            opt_pop_d0(0);
            pop_d1();
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   eors r0,r1\t\t\t;");
            PxArmCod32Net.asm_code_(C_EORS_R0_R1);
            PxArmCod32Net.flag_push = 7;
        }

        public static void not_d0()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   mvns r0,r0\t\t\t;");		/* NOT_r0 ---- */
            PxArmCod32Net.asm_code_(C_NOT_R0);
        }

        public static void not()
        {
            opt_pop_d0(0);
            not_d0();
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Here order matters: the pending value is the shift count, taken into r1, and the value
        /// is popped into r0, so pushing 0x80 then 3 gives 0x10.
        /// </summary>
        public static void shiftr()
        {
            opt_pop_d1();
            pop_d0();
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   lsrs r0,r0,r1\t\t;");
            PxArmCod32Net.asm_code_(C_LSR);
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Same operand order as shiftr; pushing 1 then 4 gives 16.
        /// </summary>
        public static void shiftl()
        {
            opt_pop_d1();
            pop_d0();
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   lsls r0,r0,r1\t\t;");
            PxArmCod32Net.asm_code_(C_LSL);
            PxArmCod32Net.flag_push = 7;
        }

        public static void add()
        {
            opt_pop_d0(0);
            pop_d1();
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   adds r0,r0,r1\t\t;");
            PxArmCod32Net.asm_code_(C_ADD);
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// The right operand goes to r1 and the left is popped into r0, so r0 - r1 is left minus
        /// right: 10 then 3 gives 7.
        /// </summary>
        public static void sub()
        {
            opt_pop_d1();
            pop_d0();
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   subs r0,r0,r1\t\t;");
            PxArmCod32Net.asm_code_(C_SUB);
            PxArmCod32Net.flag_push = 7;
        }

        public static void mul()
        {
            opt_pop_d0(0);
            pop_d1();
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   muls r0,r1\t\t\t;");
            PxArmCod32Net.asm_code_(C_MUL);
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// The pending right operand goes to r0 and the left to r1, so the sdiv printed as r0 = r1
        /// / r0 divides left by right: 20 then 6 gives 3, rounded toward zero.
        /// </summary>
        public static void div()
        {
            opt_pop_d0(0);
            pop_d1();
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   sdiv r0,r1,r0\t\t;");
            PxArmCod32Net.asm_code_(C_DIV_0);
            PxArmCod32Net.asm_16_(C_DIV_1);
            PxArmCod32Net.flag_push = 7;
        }

        /***********************
         * Operatori
         **********************/
        public static void addf()
        {
            // Double add: the pending right operand goes to r2:r3 through opt_pop_f1, the left is
            // popped into r0:r1, and the routine's result in r0:r1 is marked pending with flag 22.
            opt_pop_f1();
            pop_r0_r1();
            call_lib("CALL_FADD", CALL_FADD);
            PxArmCod32Net.flag_push = 22;
        }

        /// <summary>
        /// Same as addf with the subtract entry; r0:r1 holds the left operand and r2:r3 the right,
        /// as for multiply and divide below.
        /// </summary>
        public static void subf()
        {
            opt_pop_f1();
            pop_r0_r1();
            call_lib("CALL_FSUB", CALL_FSUB);
            PxArmCod32Net.flag_push = 22;
        }

        public static void mulf()
        {
            opt_pop_f1();
            pop_r0_r1();
            call_lib("CALL_FMUL", CALL_FMUL);
            PxArmCod32Net.flag_push = 22;
        }

        public static void divf()
        {
            opt_pop_f1();
            pop_r0_r1();
            call_lib("CALL_FDIV", CALL_FDIV);
            PxArmCod32Net.flag_push = 22;
        }

        /***********************
         * Funzioni
         **********************/

        /* Float a float conversione su registro */
        private static void ld_df0_f0()
        {
            // Moves the pair r0:r1 into d0, r0 as the low word, for routines taking a double in
            // d0.
            BuilderUtils.fprintf(PxArmCod32Net.t, "\r\n   vmov d0,r0,r1\t\t;");
            PxArmCod32Net.asm_code_(C_VMOV_D0_R0);
            PxArmCod32Net.asm_16_(C_VMOV_2);
        }

        /* Float a float conversione su registro */
        private static void ld_df1_f1()
        {
            // Moves r2:r3 into d1, the second double argument in call_ad.
            BuilderUtils.fprintf(PxArmCod32Net.t, "\r\n   vmov d1,r2,r3\t\t;");
            PxArmCod32Net.asm_code_(C_VMOV_D1_R2);
            PxArmCod32Net.asm_16_(C_VMOV_2A);
        }

        /* Float a float conversione su registro */
        private static void ld_f0_df0()
        {
            // Moves the d0 result back into r0:r1, the register pair the flag 22 code refers to.
            BuilderUtils.fprintf(PxArmCod32Net.t, "\r\n   vmov r0,r1,d0\t\t;");
            PxArmCod32Net.asm_code_(C_VMOV_R0_D0);
            PxArmCod32Net.asm_16_(C_VMOV_2);
        }

        /// <summary>
        /// Each math function below goes through call_libf with its own entry, so operand and
        /// result both use r0:r1.
        /// </summary>
        public static void f_sqr()
        {
            call_libf("CALL_FSQR", CALL_FSQR);
        }

        public static void f_sin()
        {
            call_libf("CALL_FSIN", CALL_FSIN);
        }

        public static void f_cos()
        {
                        call_libf("CALL_FCOS", CALL_FCOS);
        }

        public static void f_tan()
        {
                        call_libf("CALL_FTAN", CALL_FTAN);
        }

        public static void f_asin()
        {
                        call_libf("CALL_FASIN", CALL_FASIN);
        }

        public static void f_acos()
        {
                        call_libf("CALL_FACOS", CALL_FACOS);
        }

        public static void f_atan()
        {
                        call_libf("CALL_FATAN", CALL_FATAN);
        }

        public static void negf()
        {
            // The pending double is brought into r0:r1 and one add.w of 0x80000000 changes only
            // bit 31, the sign bit of the high word; the result stays pending as flag 22.
            opt_pop_f0();
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   add.w r1,r1,#80000000H\t;");
            PxArmCod32Net.asm_code_(C_NEGF_1);
            PxArmCod32Net.asm_16_(C_NEGF_2);
            PxArmCod32Net.flag_push = 22;
        }

        /* push intero e indice intero punt a var [m][n] */
        /* CASO B */
        public static void popb_punt(int ad, sbyte idx)
        {
            // Stores a byte through a pointer variable: the value goes to r0 (pushed and popped
            // when indexed, taken directly otherwise), the pointer stored at ad is loaded into r1,
            // and the store uses [r1,r2] with the index already in r2 or plain [r1].
            if (idx != 0)
            {
                scrivi_push();
                pop_d0();
            } else {
                opt_pop_d0(0);
            }
            ld_d1_mem(ad);
            if (idx != 0)
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   strb r0,[r1,r2]\t\t;");
                PxArmCod32Net.asm_code_(C_STRB_R0_R1_R2);
            } else {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   strb r0,[r1]\t\t\t;");
                PxArmCod32Net.asm_code_(C_STRB_R0_R1);
            }
            PxArmCod32Net.flag_push = 0;
        }

        /// <summary>
        /// Halfword version of popb_punt; the indexed form scales r2 by 2 with LSL #1.
        /// </summary>
        public static void popw_punt(int ad, sbyte idx)
        {
            if (idx != 0)
            {
                scrivi_push();
                pop_d0();
            } else {
                opt_pop_d0(0);
            }
            ld_d1_mem(ad);
            if (idx != 0)
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   strh r0,[r1,r2,LSL #1]\t;");
                PxArmCod32Net.asm_code_(C_STRH_R0_R1_R2);
        			PxArmCod32Net.asm_16_(C_ST_LD_SHIFT_1);
            } 
            else 
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   strh r0,[r1]\t\t\t;");
                PxArmCod32Net.asm_code_(C_STRH_R0_R1);
                PxArmCod32Net.flag_push = 0;
            }
        }

        /// <summary>
        /// Word version of popb_punt; the indexed form scales r2 by 4 with LSL #2.
        /// </summary>
        public static void pop_punt(int ad, sbyte idx)
        {
            if (idx != 0) {
                scrivi_push();
                pop_d0();
            } else {
                opt_pop_d0(0);
            }
            ld_d1_mem(ad);
            if (idx != 0)
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   str r0,[r1,r2,LSL #2]\t;");
                PxArmCod32Net.asm_code_(C_STR_R0_R1_R2);
                PxArmCod32Net.asm_16_(C_ST_LD_SHIFT_2);
            } 
            else 
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   str r0,[r1]\t\t\t;");
                PxArmCod32Net.asm_code_(C_STR_R0_R1);
                PxArmCod32Net.flag_push = 0;
            }
            PxArmCod32Net.flag_push = 0;
        }

        /// <summary>
        /// Double store through a pointer: the pair goes to r0:r1 and the pointer at ad is loaded
        /// into r2, where an index would be, so indexed use is reported as an error.
        /// </summary>
        public static void popf_punt(int ad, sbyte idx)
        {
            if (idx != 0)
            {
                scrivi_push();
                pop_d0();
            } else {
                opt_pop_f0();
            }
            ld_d2_mem(ad);
            if (idx != 0)
            {
                string err = PxLinkerMessages.SetVerboseError(12, "popf_punt");
                BuilderUtils.fprintf(PxArmCod32Net.t, 
                    "\r\n**** " + err);
                PxArmCod32Net.cerr++;
            } else {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   strd r0,r1,[r2]\t\t;");
                PxArmCod32Net.asm_code_(C_STRD_R0_R2_1);
                PxArmCod32Net.asm_16_(C_LDSTRD_R0_R6_2);
                PxArmCod32Net.flag_push = 0;
            }
            PxArmCod32Net.flag_push = 0;
        }

        /// <summary>
        /// Indexed halfword assignment: the pending value into r0, then a halfword store at ad + r2
        /// * 2.
        /// </summary>
        public static void popw_vet(int ad)
        {
            opt_pop_d0(0);
            ldw_vet_d0(ad);
            PxArmCod32Net.flag_push = 0;
        }

        /* 16 BITS es. MACC[12][2] */
        public static void ldw_vet_d0(int ad)
        {
            // With ad 0x20000000 and r2 = 3 the halfword is stored at 0x20000006; frame addresses
            // are errors.
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "ldw_vet_d0 VSTACK;");
                PxArmCod32Net.cerr++;
            }
            else
            {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   strh r0,[r6,r2,LSL #1]\t;");
                PxArmCod32Net.asm_code_(C_STRH_R0_R6_R2);
                PxArmCod32Net.asm_16_(C_ST_LD_SHIFT_1);
            }
        }

        public static void pop_vet(int ad)
        {
            opt_pop_d0(0);
            ld_vet_d0(ad);
            PxArmCod32Net.flag_push = 0;
        }

        /* 32 BITS es. MACC[2][2] */
        public static void ld_vet_d0(int ad)
        {
            // Word store at ad + r2 * 4, so index 3 writes at ad + 12; frame addresses are errors.
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "ld_vet_d0 VSTACK;");
                PxArmCod32Net.cerr++;
            }
            else
            {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   str r0,[r6,r2,LSL #2]\t;");
                PxArmCod32Net.asm_code_(C_STR_R0_R6_R2);
                PxArmCod32Net.asm_16_(C_ST_LD_SHIFT_2);
            }
        }

        /* 64 BITS es. MACF[2][2] */
        public static void popf_vet(int ad)
        {
            // Double assignment: the pair is popped into r2:r3 and stored at the address already
            // in r0; ad is used for the frame check, and flag_push is cleared on both paths.
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "popf_vet VSTACK;");
                PxArmCod32Net.cerr++;
            }
            else
            {
                pop_r2_r3();
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   strd r2,r3,[r0]\t\t;");
                PxArmCod32Net.asm_code_(C_STRD_R2_R0_1);
                PxArmCod32Net.asm_16_(C_STRD_R2_R0_2);
            }
            PxArmCod32Net.flag_push = 0;
        }

        /* STRUTTURA fine, esplicito tipo */
        public static void popw_v(int ad)
        {
            // Halfword assignment. Codes 2 and 3 both use the unextended load, since strh keeps
            // only the low 16 bits, while code 4 keeps its sign extension so a byte -1 is stored
            // as 0xFFFF. Code 10 still applies uxtb because its value must not bring bits 8..15
            // along.
            if (PxArmCod32Net.flag_cv != 0)
                converti();
            switch (PxArmCod32Net.flag_push)
            {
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
                    ldb_d0_mem(Cp.push_v1);
                    break;
                case 6:
                    ld_d0_k(Cp.push_v1);
                    break;
                case 10:
                    andi_d0(0xff);
                    break;
                case 12:
                case 13:
                case 21:
                case 22:
                case 23:
                    PxLinkerMessages.SetVerboseError(13, "popw_v", PxArmCod32Net.flag_push);
                    PxArmCod32Net.cerr++;
                    break;
            }
            ldw_mem_d0(ad);	/* forzato a esteso ?????? */
            PxArmCod32Net.flag_push = 0;
        }

        /* 16 bits solo unsigned!! */
        public static void ldw_mem_d0(int ad)
        {
            // Stores the low halfword of r0 at ad, relative to r4 or through r6.
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_strh_r4(0, ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   strh r0,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_STRH_R0_R6);
            }
        }

	/* salta la test di flag_cv per alterare propagazione costanti */
        private static void opt_pop_d0(sbyte cmp)
        {
            // The usual way operators take an operand into r0: loaded directly, converted in place
            // for codes 7 to 11, or popped when nothing is pending (code 0). cmp adds cmp r0,#0
            // for code 7 only; code 12 loads the variable's address, not its contents; floats are
            // errors.
            if (PxArmCod32Net.flag_cv != 0)
                converti();
            switch (PxArmCod32Net.flag_push)
            {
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
                    ldb_d0_mem(Cp.push_v1);
                    break;
                case 6:
                    ld_d0_k(Cp.push_v1);
                    break;
                case 7:
                    // passo nessun accumulatore == OK
                    if (cmp != 0)
                        test_d0();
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
                case 12:
                    ld_d0_k(Cp.push_v1);
                    break;
                case 13:
                    ld_d0_d1();
                    break;
                case 21:
                case 22:
                case 23:
                    PxLinkerMessages.SetVerboseError(12, "opt_pop_d0", PxArmCod32Net.flag_push);
                    PxArmCod32Net.cerr++;
                    break;
            }
            PxArmCod32Net.flag_push = 0;
        }

        /* 8 bit */
        public static void ldbv_plc(int ad)
        {
            // Loads a byte variable into r2 as the PLC state; shr_plc can then bring a chosen bit
            // down to bit 0, the only bit jmp_plcz tests.
            ldb_d2_mem(ad);
        }

        /// <summary>
        /// Emits bfc r0 clearing bits lsb..msb, printed with width msb - lsb + 1. lsb is split into
        /// bits 2..4 at bit 12 and bits 0..1 at bit 6 of the second halfword, msb goes in its low
        /// bits: (1, 31) gives 0x005F and keeps only bit 0. Indexes outside 0..31 are errors.
        /// </summary>
        public static void clear_bits(int lsb, int msb)
        {
            if ( lsb > 31 ||
                 lsb < 0 || 
                 msb > 31 ||
                 msb < 0 )
            {
                 PxLinkerMessages.SetVerboseError(12, "bit ovf ;");
                PxArmCod32Net.cerr++;
                return;
            }
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   bfc r0,#{0},#{1}\t\t\t;",
                            lsb,
                            msb-lsb+1);
            PxArmCod32Net.asm_code_(0x0000f36f);
            PxArmCod32Net.asm_16_(((lsb&0x1c) << 10)
                    |((lsb&0x3) << 6) | msb);
        }

        /// <summary>
        /// ORs a mask into r0 by way of r1, so r1 is overwritten.
        /// </summary>
        public static void or_d0(int mask)
        {
            asm_movi_reg(1, mask);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   orrs r0,r1\t\t\t;");
            PxArmCod32Net.asm_code_(C_ORRS_R0_R1);

        }

        /// <summary>
        /// Shifts r2 right by up to 8 bits; 0 emits nothing and more than 8 is an error.
        /// </summary>
        public static void shr_plc(int b)
        {
            shiftr_reg(2, b);
        }

        private static void ld_d0_d1()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   mov r1,r0\t\t\t;");
            PxArmCod32Net.asm_code_(C_MOV_R0_R1);
        }

        /// <summary>
        /// Sets the flags from r0 for a following beq, bne.w or ite.
        /// </summary>
        private static void test_d0()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   cmp r0,#0\t\t\t;");
            PxArmCod32Net.asm_code_(C_CMP_R0_0);
        }

        /// <summary>
        /// Stores the r0:r1 pair at ad, relative to r4 through asm_strd_r0_r4 or through r6.
        /// </summary>
        private static void ld_mem_f0(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_strd_r0_r4(ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   strd r0,r1,[r6]\t\t;");
                PxArmCod32Net.asm_code_(C_STRD_R0_R6_1);
                PxArmCod32Net.asm_16_(C_LDSTRD_R0_R6_2);
            }
        }

        public static void inc_d0()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   adds r0,#1\t\t\t;");
            PxArmCod32Net.asm_code_(C_INC_R0);
        }

        public static void dec_d0()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   subs r0,#1\t\t\t;");
            PxArmCod32Net.asm_code_(C_DEC_R0);
        }

        /// <summary>
        /// Stores r0 as a 32-bit word at ad, relative to r4 or through r6.
        /// </summary>
        public static void ld_mem_d0(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_str_r4(0, ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   str r0,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_STR_R0_R6);
            }
        }

        /// <summary>
        /// Float version of opt_pop_d0 for r0:r1: code 0 pops the pair, 21 loads the constant
        /// halves push_v1 and push_v2, 23 loads a double variable and 22 means the pair is already
        /// there; every other code is an error.
        /// </summary>
        private static void opt_pop_f0()
        {
            if (PxArmCod32Net.flag_cv != 0)
                converti();
            switch (PxArmCod32Net.flag_push)
            {
                case 0:
                    pop_r0_r1();
                    break;
                case 21:
                    ld_d0_k(Cp.push_v1);
                    ld_d1_k(Cp.push_v2);
                    break;
                case 23:
                    ld_f0_mem(Cp.push_v1);
                    break;
                case 22:
                    break;
                default:
                    PxLinkerMessages.SetVerboseError(13, "pop_vf", PxArmCod32Net.flag_push);
                    PxArmCod32Net.cerr++;
                    break;
            }
            PxArmCod32Net.flag_push = 0;
        }

        /// <summary>
        /// Brings the pending double into r2:r3, leaving r0:r1 free for the left operand. For code
        /// 22 the pair in r0:r1 is pushed and popped into r2:r3, moving both words with two
        /// halfword instructions.
        /// </summary>
        private static void opt_pop_f1()
        {
            if (PxArmCod32Net.flag_cv != 0)
                converti();
            switch (PxArmCod32Net.flag_push)
            {
                case 0:
                    pop_r2_r3();
                    break;
                case 21:
                    ld_d2_k(Cp.push_v1);
                    ld_d3_k(Cp.push_v2);
                    break;
                case 22:
                    push_r0_r1();
                    pop_r2_r3();
                    break;
                case 23:
                    ld_f1_mem(Cp.push_v1);
                    break;
                default:
                    PxLinkerMessages.SetVerboseError(13, "pop_vf1 {0};", PxArmCod32Net.flag_push);
                    PxArmCod32Net.cerr++;
                    break;
            }
            PxArmCod32Net.flag_push = 0;
        }
        /* 32BIT (vale anche per puntatori) */
        private static void ld_d1_mem(int ad)
        {
            // Loads the 32-bit word at ad into r1; the *_punt methods use it to fetch the pointer
            // value held in a variable.
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldr_r4(1, ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldr r1,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_LDR_R1_R6);
            }
        }

        /// <summary>
        /// Loads a double variable into r0:r1 with ldrd, relative to r4 or through r6.
        /// </summary>
        public static void ld_f0_mem(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldrd_reg_r4(0, ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrd r0,r1,[r6]\t\t;");
                PxArmCod32Net.asm_code_(C_LDRD_R0_R6_1);
                PxArmCod32Net.asm_16_(C_LDSTRD_R0_R6_2);
            }
        }

        /// <summary>
        /// Loads a double variable into r2:r3, the right-operand pair of the float operators.
        /// </summary>
        public static void ld_f1_mem(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldrd_reg_r4(2, ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrd r2,r3,[r6]\t\t;");
                PxArmCod32Net.asm_code_(C_LDRD_R2_R6_1);
                PxArmCod32Net.asm_16_(C_LDSTRD_R2_R6_2);
            }
        }

        public static void ld_d0_mem(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldr_r4(0, ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldr r0,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_LDR_R0_R6);
            }
        }

        private static void ld_d1_k(int push_v1)
        {
            asm_movi_reg(1, push_v1);
        }

        public static void pop_d0()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   pop {r0}\t\t\t\t;");
            PxArmCod32Net.asm_code_(C_POP_R0);
        }

        private static void pop_d1()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   pop {r1}\t\t\t\t;");
            PxArmCod32Net.asm_code_(C_POP_R1);
        }

        private static void pop_d2()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   pop {r2}\t\t\t\t;");
            PxArmCod32Net.asm_code_(C_POP_R2);
        }

        private static void pop_r1_r2()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   pop {r1,r2}\t\t\t;");
            PxArmCod32Net.asm_code_(C_POP_R1_R2);
        }

        /* Accessibile alla funzione chiamata che può
         * alterare le sorgenti
         */
        private static void pop_r1_r2_r3()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   pop {r1,r2,r3}\t\t\t;");
            PxArmCod32Net.asm_code_(C_POP_R1_R2_R3);
        }

        /// <summary>
        /// The lowest-addressed word goes to r0, so a pair pushed with push {r0,r1} comes back
        /// unchanged.
        /// </summary>
        public static void pop_r0_r1()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   pop {r0,r1}\t\t\t\t;");
            PxArmCod32Net.asm_code_(C_POP_R0_R1);
        }

        public static void pop_r2_r3()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   pop {r2,r3}\t\t\t\t;");
            PxArmCod32Net.asm_code_(C_POP_R2_R3);
        }

        /* Come pop_d0, solo dopo opt_pop_d01 */
        private static void ld_d2_d0()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   mov r2,r0\t\t\t;");
            PxArmCod32Net.asm_code_(C_MOV_R2_R0);
        }

        /* 8 BIT varname[r6+r2] */
        private static void ldb_d2_mem(int ad)
        {
            // Byte load into r2, used for the PLC state and for byte indexes.
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldrb_r4(2, ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrb r2,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_LDRB_R2_R6);
            }
        }

        private static void ld_d2_k(int push_v1)
        {
            asm_movi_reg(2, push_v1);
        }

        private static void ld_d3_k(int push_v1)
        {
            asm_movi_reg(3, push_v1);
        }

        /// <summary>
        /// Word load into r2, used for indexes and, in popf_punt and pushf_punt, for a pointer.
        /// </summary>
        private static void ld_d2_mem(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldr_r4(2, ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldr r2,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_LDR_R2_R6);
            }
        }

        /* varname[r2] */
        private static void ldw_d2_mem(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldrh_r4(2, ad);
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrh r2,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_LDRH_R2_R6);
            }
        }

        /* ---------------- Istruzioni PUSH *------------------- */
        public static void pushf_punt(int ad, sbyte idx)
        {
            // Reads a double through a pointer: the pending value is pushed first because r0 and
            // r1 are about to be replaced, the pointer goes to r2 and ldrd fills r0:r1, left
            // pending as flag 22; indexed use is an error.
            scrivi_push();
            ld_d2_mem(ad);
            if (idx != 0)
            {
                string err = PxLinkerMessages.SetVerboseError(12, "pushf_punt");
                BuilderUtils.fprintf(PxArmCod32Net.t, 
                    "\r\n**** " + err);
                PxArmCod32Net.cerr++;
            } 
            else
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrd r0,r1,[r2]\t\t;");
                PxArmCod32Net.asm_code_(C_LDRD_R0_R2_1);
                PxArmCod32Net.asm_16_(C_LDSTRD_R0_R6_2);
            }
            PxArmCod32Net.flag_push = 22;
        }
        
        /* Caso MACC[r3][r3] faccio prima a trasformare */
        public static void push_punt(int ad, sbyte idx)
        {
            // Reads a word through the pointer at ad into r0, with index r2 scaled by 4 when idx
            // is set; scrivi_push runs first so the previous pending value is not lost when r0 is
            // overwritten.
            scrivi_push();
            ld_d1_mem(ad);
            if (idx != 0)
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldr r0,[r1,r2,LSL #2]\t;");
                PxArmCod32Net.asm_code_(C_LDR_R0_R1_R2);
                PxArmCod32Net.asm_16_(C_ST_LD_SHIFT_2);
            }
            else 
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldr r0,[r1]\t\t\t;");
                PxArmCod32Net.asm_code_(C_LDR_R0_R1);
            }
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Halfword read through a pointer, zero-extended by ldrh, with the index scaled by 2.
        /// </summary>
        public static void pushw_punt(int ad, sbyte idx)
        {
            scrivi_push();
            ld_d1_mem(ad);
            if (idx != 0)
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrh r0,[r1,r2,LSL #1]\t;");
                        PxArmCod32Net.asm_code_(C_LDRH_R0_R1_R2);
        			PxArmCod32Net.asm_16_(C_ST_LD_SHIFT_1);
            } 
            else 
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrh r0,[r1]\t\t\t;");
                PxArmCod32Net.asm_code_(C_LDRH_R0_R1);
            }
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Byte read through a pointer, zero-extended, with an unscaled index.
        /// </summary>
        public static void pushb_punt(int ad, sbyte idx)
        {
            scrivi_push();
            ld_d1_mem(ad);
            if (idx != 0)
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrb r0,[r1,r2]\t;");
                PxArmCod32Net.asm_code_(C_LDRB_R0_R1_R2);
            } else {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrb r0,[r1]\t\t\t;");
                PxArmCod32Net.asm_code_(C_LDRB_R0_R1);
            }
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Byte read through a pointer followed by sxtb, so the value pending in r0 is signed.
        /// </summary>
        public static void pushbe_punt(int ad, sbyte idx)
        {
            scrivi_push();
            ld_d1_mem(ad);
            if (idx != 0) 
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrb r0,[r1,r2]\t;");
                PxArmCod32Net.asm_code_(C_LDRB_R0_R1_R2);
            } else {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrb r0,[r1]\t\t\t;");
                PxArmCod32Net.asm_code_(C_LDRB_R0_R1);
            }
            extb_d0();
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Halfword read through a pointer followed by sxth.
        /// </summary>
        public static void pushwe_punt(int ad, sbyte idx)
        {
            scrivi_push();
            ld_d1_mem(ad);
            if (idx != 0)
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrh r0,[r1,r2,LSL #1]\t;");
        		PxArmCod32Net.asm_code_(C_LDRH_R0_R1_R2);
                        PxArmCod32Net.asm_16_(C_ST_LD_SHIFT_1);
            }
            else 
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrh r0,[r1]\t\t\t;");
                PxArmCod32Net.asm_code_(C_LDRH_R0_R1);
            }
            extw_d0();
            PxArmCod32Net.flag_push = 7;
        }

        /* signed! */
        public static void pushbe_vet(int ad, sbyte idx)
        {
            // Loads ad[r2] as a signed byte; frame arrays are errors. r2 still holds the index
            // after scrivi_push, because its push paths leave r2 alone and a conversion it
            // triggers saves and restores r2.
            scrivi_push();
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "pushbe_vet VSTACK;");
                PxArmCod32Net.cerr++;
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrb r0,[r6,r2]\t;");
                PxArmCod32Net.asm_code_(C_LDRB_R0_R6_R2);
            }
            extb_d0();
            PxArmCod32Net.flag_push = 7;
        }

        /* unsigned! */
        public static void pushb_vet(int ad)
        {
            // Unsigned byte read at ad + r2; frame arrays are errors.
            scrivi_push();
            if (ad > START_VSTACK_CMP) {
                ad -= START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "pushb_vet VSTACK;");
                PxArmCod32Net.cerr++;
            } else {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrb r0,[r6,r2]\t;");
                PxArmCod32Net.asm_code_(C_LDRB_R0_R6_R2);
            }
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Computes ad + (index &lt;&lt; shift) in r0. The index is taken into r1 first, since
        /// opt_pop_d1 may copy it out of r0, and only then is r0 loaded with ad. The shift is ORed
        /// in at bit 6 of the second halfword; ad 0x20000000, index 2 and shift 3 give 0x20000010.
        /// </summary>
        public static void push_pvet(int ad, int shift)
        {
            opt_pop_d1();
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "push_pvet VSTACK;");
                PxArmCod32Net.cerr++;
            }
            asm_movi_reg(0, ad);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                "\r\n   add.w r0,r0,r1,lsl #{0}\t;", shift);
            PxArmCod32Net.asm_code_(C_ADDW_R0_R1);
            PxArmCod32Net.asm_16_(1 | (shift << 6));
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Unsigned halfword read at ad + r2 * 2; frame arrays are errors.
        /// </summary>
        public static void pushw_vet(int ad)
        {
            scrivi_push();
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "pushw_vet VSTACK;");
                PxArmCod32Net.cerr++;
            }
            else
            {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrh r0,[r6,r2,LSL #1]\t;");
                PxArmCod32Net.asm_code_(C_LDRH_R0_R6_R2);
                PxArmCod32Net.asm_16_(C_ST_LD_SHIFT_1);
            }
            PxArmCod32Net.flag_push = 7;
        }

        /* signed */
        public static void pushwe_vet(int ad)
        {
            // Signed halfword read at ad + r2 * 2, with sxth applied on both paths.
            scrivi_push();
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "pushwe_vet VSTACK;");
                PxArmCod32Net.cerr++;
            }
            else
            {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrh r0,[r6,r2,LSL #1]\t;");
                PxArmCod32Net.asm_code_(C_LDRH_R0_R6_R2);
                PxArmCod32Net.asm_16_(C_ST_LD_SHIFT_1);
            }
            extw_d0();
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Word read at ad + r2 * 4; frame arrays are errors.
        /// </summary>
        public static void push_vet(int ad)
        {
            scrivi_push();
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                PxLinkerMessages.SetVerboseError(12, "push_vet VSTACK;");
                PxArmCod32Net.cerr++;
            }
            else
            {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldr r0,[r6,r2,LSL #2]\t;");
                PxArmCod32Net.asm_code_(C_LDR_R0_R6_R2);
                PxArmCod32Net.asm_16_(C_ST_LD_SHIFT_2);
            }
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// push_pvet with shift 3 gives the address of an 8-byte element in r0, and ldrd replaces
        /// it with the element's two words, pending as flag 22.
        /// </summary>
        public static void pushf_vet(int ad, sbyte idx)
        {
            /* calcolo indirizzo e ritorno in r0 */
            push_pvet(ad, 3);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   ldrd r0,r1,[r0]\t\t;");
            PxArmCod32Net.asm_code_(C_LDRD_R0_R0_1);
            PxArmCod32Net.asm_16_(C_LDSTRD_R0_R6_2);
            PxArmCod32Net.flag_push = 22;
        }

        /* 16BIT ESTESI */
        private static void ldwe_d2_mem(int ad)
        {
            // r2 loaders with sign extension, used by opt_pop_d2 for codes 2 and 4.
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldrh_r4(2, ad);
            }
            else
            {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrh r2,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_LDRH_R2_R6);
            }
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   sxth r2,r2\t\t\t;");
            PxArmCod32Net.asm_code_(C_SXTH_R2);
        }

        /* 8 BIT */
        private static void ldbe_d2_mem(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_ldrb_r4(2, ad);
            }
            else
            {
                asm_movi_r6(ad);
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   ldrb r2,[r6,#0]\t\t;");
                PxArmCod32Net.asm_code_(C_LDRB_R2_R6);
            }
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   sxtb r2,r2\t\t\t;");
            PxArmCod32Net.asm_code_(C_SXTB_R2);
        }

        /* canale! */
        public static void push_can(int ad)
        {
            // Same register split as pop_can for the object read entry, without a count and
            // without removing anything from the stack afterwards.
            asm_movi_reg(2, ad >> 8 & 0xff);
            asm_movi_reg(1, ad >> 16 & 0xffff);
            asm_movi_reg(0, ad & 0xff);
            call_lib("CALL_pxco_readobj", CALL_pxco_readobj);
        }

        /// <summary>
        /// Emits lsrs reg,reg,#b with the amount at bit 6 and the register in both register fields:
        /// reg 2 and b 3 give C_LSRI | 0xD2. b 0 emits nothing and leaves reg unchanged; b above 8
        /// is an error.
        /// </summary>
        public static void shiftr_reg(int reg, int b)
        {
            if (b > 8)
            {
                PxLinkerMessages.SetVerboseError(12, "shift_d0>8 ;");
                PxArmCod32Net.cerr++;
                return;
            }
            if (b == 0) return;
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   lsrs r{0},#{1}\t\t\t;", reg, b);
            PxArmCod32Net.asm_code_(C_LSRI | (b << 6) | (reg << 3) | reg);
        }

        private static void pushbe_v(int ad)
        {
            ldbe_d0_mem(ad);
            push_r0();
        }

	/* Abilito NO a 2 Conversioni */
        public static void cv_ltof()
        {
            // Requests an int-to-float conversion of the pending value; a pending float-to-int
            // request (2) is cancelled instead, so ftol followed by ltof leaves none. The
            // conversion runs in converti when the operand is next pushed or popped.
            if (PxArmCod32Net.flag_cv == 2)
            {
                PxArmCod32Net.flag_cv = 0;
                return;
            }
            PxArmCod32Net.flag_cv = 1;
        }

        /* 8 BIT ESTESO */
        private static void pushb_v(int ad)
        {
            ldb_d0_mem(ad);
            push_r0();
        }

        private static void push_k(int k)
        {
            asm_movi_reg(0, k);
            push_r0();
        }

        public static void ldb_mem_k(int ad, int k)
        {
            // Always counted as an error; no code is emitted.
            PxLinkerMessages.SetVerboseError(12, "ldb_mem_k (VSD non gestite);");
            PxArmCod32Net.cerr++;
        }
        
        /// <summary>
        /// Puts an address or constant in r0: a frame address becomes r4 plus its offset through
        /// addw or subw, anything else is loaded as a constant, so START_VSTACK - 12 gives subw
        /// r0,r4,#12.
        /// </summary>
        public static void ld_d0_k(int ad)
        {
            if (ad > START_VSTACK_CMP)
            {
                ad -= START_VSTACK;
                asm_add_r0_r4(ad);
            } else {
                asm_movi_reg(0, ad);
            }
        }

        /* Ritorna stato in accumulatore 0/1 */
        public static void cmp_eq()
        {
            // Turns the flags of an earlier compare into 1 or 0 in r0: ite eq runs the first movs
            // on equal and the second otherwise. asm_movi_reg emits one halfword for 0 and 1, so
            // the block covers exactly these two, and the result is pending with flag 7.
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   [... ite eq\t\t\t;");
            PxArmCod32Net.asm_code_(C_ITE_EQ);
            asm_movi_reg(0, 1);
            asm_movi_reg(0, 0);
            BuilderUtils.fprintf(PxArmCod32Net.t, " ...]");

            PxArmCod32Net.flag_push = 7;
        }

        public static void cmp_ne()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   [... ite ne\t\t\t;");
            PxArmCod32Net.asm_code_(C_ITE_NE);
            asm_movi_reg(0, 1);
            asm_movi_reg(0, 0);
            BuilderUtils.fprintf(PxArmCod32Net.t, " ...]");
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Same pattern as cmp_eq with the lt, le, gt and ge conditions in this and the following
        /// methods.
        /// </summary>
        public static void cmp_lt()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   [... ite lt\t\t\t;");
            PxArmCod32Net.asm_code_(C_ITE_LT);
            asm_movi_reg(0, 1);
            asm_movi_reg(0, 0);
            BuilderUtils.fprintf(PxArmCod32Net.t, " ...]");
            PxArmCod32Net.flag_push = 7;
        }

        public static void cmp_le()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   [... ite le\t\t\t;");
            PxArmCod32Net.asm_code_(C_ITE_LE);
            asm_movi_reg(0, 1);
            asm_movi_reg(0, 0);
            BuilderUtils.fprintf(PxArmCod32Net.t, " ...]");
            PxArmCod32Net.flag_push = 7;
        }

        public static void cmp_gt()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   [... ite gt\t\t\t;");
            PxArmCod32Net.asm_code_(C_ITE_GT);
            asm_movi_reg(0, 1);
            asm_movi_reg(0, 0);
            BuilderUtils.fprintf(PxArmCod32Net.t, " ...]");
            PxArmCod32Net.flag_push = 7;
        }

        public static void cmp_ge()
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   [... ite ge\t\t\t;");
            PxArmCod32Net.asm_code_(C_ITE_GE);
            asm_movi_reg(0, 1);
            asm_movi_reg(0, 0);
            BuilderUtils.fprintf(PxArmCod32Net.t, " ...]");
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Compares left (popped into r0) with right (pending, into r1) and leaves only the flags;
        /// a cmp_* or jump_* call must follow to use them.
        /// </summary>
        public static void cmp_stack()
        {
            opt_pop_d1();	/* <<<<<<<<<<<<<<<<<<<<<<<<<<<<< versione forzata!!! */
            pop_d0();
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   cmp r0,r1\t\t\t;");
            PxArmCod32Net.asm_code_(C_CMP);
        }

        /// <summary>
        /// Logical OR: orrs sets the flags from r0 | r1 and cmp_ne turns them into 1 when either
        /// operand was nonzero.
        /// </summary>
        public static void or_stack()
        {
            opt_pop_d1();
            pop_d0();
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   orrs r0,r1\t\t\t;");
            PxArmCod32Net.asm_code_(C_ORRS_R0_R1);
            cmp_ne();
        }

        /// <summary>
        /// Logical NOT: r0 becomes 1 when the operand is 0 and 0 otherwise.
        /// </summary>
        public static void not_stack()
        {
            opt_pop_d0(1);
            test_d0();
            cmp_eq();
        }

        /// <summary>
        /// Logical AND built from cbz tests on r0 ending with movs r0,#1 and leaving the result
        /// pending; the first cbz carries the offset printed as #4, obtained by adding 16 to
        /// C_CBZ_R0.
        /// </summary>
        public static void and_stack()
        {
            opt_pop_d0(0);
            pop_d1();
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   cbz r0,#4\t\t\t;");
            PxArmCod32Net.asm_code_(C_CBZ_R0+16);
            ld_d0_d1();
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   cbz r0,#0\t\t\t;");
            PxArmCod32Net.asm_code_(C_CBZ_R0);
            asm_movi_reg(0, 1);
            PxArmCod32Net.flag_push = 7;
        }

        /// <summary>
        /// Unconditional b.w to a named label: the emitted halfwords carry no offset, and the BRL
        /// line written to jp beforehand records pc and label.
        /// </summary>
        public static void jump(string label)
        {
            BuilderUtils.fprintf(PxArmCod32Net.jp,
                    "{0} BRL {1}\r\n", PxArmCod32Net.pc, label);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   b.w {0}\t\t;", label);
            PxArmCod32Net.asm_code_(C_BW0);
            PxArmCod32Net.asm_16_(C_BW1);
        }

        /// <summary>
        /// Branches when the operand is nonzero: the value is brought into r0, compared with 0, and
        /// bne.w is emitted with a BR line for the label.
        /// </summary>
        public static void jump_v(string label)
        {
            opt_pop_d0(1);
            test_d0();
            BuilderUtils.fprintf(PxArmCod32Net.jp,
                    "{0} BR {1}\r\n", PxArmCod32Net.pc, label);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   bne.w {0}\t\t;", label);
            PxArmCod32Net.asm_code_(C_BNEW);
            PxArmCod32Net.asm_16_(C_BCOND_1);
        }

        /// <summary>
        /// Branches when the operand is zero, through beq.w.
        /// </summary>
        public static void jump_f(string label) {
            opt_pop_d0(1);
            test_d0();
            jump_eq(label);
        }

        /// <summary>
        /// Accepts only an int result pending in r0 (flag 7); any other code, float results
        /// included, is counted as an error and no branch is emitted.
        /// </summary>
        public static void jumpf_v(string label)
        {
            if (PxArmCod32Net.flag_push == 7)
            {
                jump_v(label);
            } else {
                PxLinkerMessages.SetVerboseError(13, "jump_f float {0};", PxArmCod32Net.flag_push);
                PxArmCod32Net.cerr++;
            }
        }

        public static void jumpf_f(string label)
        {
            if (PxArmCod32Net.flag_push == 7)
            {
                jump_f(label);
            } else {
                PxLinkerMessages.SetVerboseError(13, "jump_f float", PxArmCod32Net.flag_push);
                PxArmCod32Net.cerr++;
            }
        }

        /// <summary>
        /// Conditional 32-bit branches on the current flags; each writes a BR line with the pc
        /// before the instruction, so the same kind of line serves every condition.
        /// </summary>
        public static void jump_eq(string label)
        {
            BuilderUtils.fprintf(PxArmCod32Net.jp,
                    "{0} BR {1}\r\n",PxArmCod32Net.pc, label);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   beq.w {0}\t\t;", label);
            PxArmCod32Net.asm_code_(C_BEQW);
            PxArmCod32Net.asm_16_(C_BCOND_1);
        }

        public static void jump_ne(string label)
        {
            BuilderUtils.fprintf(PxArmCod32Net.jp,
                    "{0} BR {1}\r\n",PxArmCod32Net.pc,label);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   bne.w {0}\t\t;", label);
            PxArmCod32Net.asm_code_(C_BNEW);
            PxArmCod32Net.asm_16_(C_BCOND_1);
        }

        /* Branch is less than */
        public static void jump_lt(string label)
        {
            BuilderUtils.fprintf(PxArmCod32Net.jp,
                    "{0} BR {1}\r\n",PxArmCod32Net.pc,label);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   blt.w {0}\t\t;", label);
            PxArmCod32Net.asm_code_(C_BLTW);
            PxArmCod32Net.asm_16_(C_BCOND_1);
        }

        /* Branch is less or equal */
        public static void jump_le(string label)
        {
            BuilderUtils.fprintf(PxArmCod32Net.jp,
                    "{0} BR {1}\r\n", PxArmCod32Net.pc, label);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   ble.w {0}\t\t;", label);
            PxArmCod32Net.asm_code_(C_BLEW);
            PxArmCod32Net.asm_16_(C_BCOND_1);
        }

        /* Branch is greater then */
        public static void jump_gt(string label)
        {
            BuilderUtils.fprintf(PxArmCod32Net.jp,
                    "{0} BR {1}\r\n", PxArmCod32Net.pc, label);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   bgt.w {0}\t\t;", label);
            PxArmCod32Net.asm_code_(C_BGTW);
            PxArmCod32Net.asm_16_(C_BCOND_1);
        }

        /* Branch is greater or equal*/
        public static void jump_ge(string label)
        {
            BuilderUtils.fprintf(PxArmCod32Net.jp,
                    "{0} BR {1}\r\n", PxArmCod32Net.pc, label);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   bge.w {0}\t\t;", label);
            PxArmCod32Net.asm_code_(C_BGEW);
            PxArmCod32Net.asm_16_(C_BCOND_1);
        }

        /* Integer a float conversione su registro */
        public static void cmp_stackf()
        {
            // Float compare: right operand into r2:r3, left popped into r0:r1, then the compare
            // routine; flag_push stays 0 afterwards, so nothing is left pending.
            opt_pop_f1();
            pop_r0_r1();/* programmato ?? PUSH4 ( arg float vengono convertiti presentemente */
            call_lib("CALL_FCMP", CALL_FCMP);
        }		/* a interi prima della compilazione dei comandi) */

        /************************************
         * Stacking
         ***********************************/
        public static void push_label(string label)
        {
            // Pushes the address of a label: r5 is loaded by a full movw/movt pair, 8 bytes, the
            // layout asm_call_code and asm_ld_label write into, and the CALL line in jp records
            // the pc of that pair.
            BuilderUtils.fprintf(PxArmCod32Net.jp,
                    "{0} CALL {1}\r\n",PxArmCod32Net.pc, label);
            asm_movw_reg(5, 0);	/* aggiornata a load_address  */
            asm_movt_reg(5, 0);
            opt_r5 = -1;
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "[r5: #{0}];", label);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   push {r5}\t\t\t;");
            PxArmCod32Net.asm_code_(C_PUSH_R5);
        }

        /// <summary>
        /// Pushes the address of variable ad, computed from r4 for a frame address.
        /// </summary>
        private static void push_ad(int ad)
        {
            ld_d0_k(ad);
            push_r0();
        }

        /// <summary>
        /// Always counted as an error; no code is emitted.
        /// </summary>
        private static void push_d1()
        {
            PxLinkerMessages.SetVerboseError(12, "push_d1;");
            PxArmCod32Net.cerr++;
        }

        /* Rende solo unsigned e non esteso */
        private static void andi_d0(int k)
        {
            // Only the masks 0xff and 0xffff produce code (uxtb, uxth); any other mask emits
            // nothing.
            if (k == 0xff)
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   uxtb r0,r0\t\t;");
                PxArmCod32Net.asm_code(C_UXTB_R0);
            }
            if (k == 0xffff)
            {
                BuilderUtils.fprintf(PxArmCod32Net.t,
                        "\r\n   uxth r0,r0\t\t;");
                PxArmCod32Net.asm_code(C_UXTH_R0);
            }
        }

        /// <summary>
        /// Adds ss to sp with a 32-bit add whose 12-bit immediate is split: bit 11 to bit 10 of the
        /// first halfword, bits 8..10 to bits 12..14 and the low byte of the second. 8 gives
        /// 0xF10D, 0x0D08, and 0x104 gives second halfword 0x1D04.
        /// </summary>
        public static void add_sp(short ss)
        {
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   add sp,#{0}\t\t\t;", ss);
            PxArmCod32Net.asm_code_(0x0000f10d | ((ss >> 1) & 0x400));
            PxArmCod32Net.asm_16_(0x00000d00 | (ss & 0xff) | ((ss & 0x700) << 4));
        }

        /* Integer a float conversione su registro */
        /* Abilito NO a 2 Conversioni */
        public static void cv_ftol()
        {
            // Requests a float-to-int conversion; a pending int-to-float request (1) is cancelled
            // instead, mirroring cv_ltof.
            if (PxArmCod32Net.flag_cv == 1)
            {
                PxArmCod32Net.flag_cv = 0;
                return;
            }
            PxArmCod32Net.flag_cv = 2;
        }

        /***********************************
         * Subroutine stacking
         **********************************/
        public static void begin_fun(int ss)
        {
            // Opens a frame: push_pc saves seven words and r4 takes the new sp. Locals sit at
            // negative offsets from r4, the saved words occupy r4..r4+27 and values pushed by the
            // caller start at r4+28; sp then drops by ss with the same immediate split as add_sp.
            push_pc();
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   mov r4,sp\t\t\t;");
            PxArmCod32Net.asm_code_(C_MOV_R4_SP);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   sub sp,#{0}\t\t\t;", ss);
            PxArmCod32Net.asm_code_(0x0000f1ad | ((ss >> 1) & 0x400));
            PxArmCod32Net.asm_16_(0x00000d00 | (ss & 0xff) | ((ss & 0x700) << 4));
        }

        public static void end_fun(int ss)
        {
            // Releases the locals by setting sp back to r4, so sp points at the saved-register
            // block again.
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   mov sp,r4\t\t\t;");
            PxArmCod32Net.asm_code_(C_MOV_SP_R4);
        }

        public static void return_call()
        {
            // Restores r2..r7 and returns by popping the saved lr into pc; end_fun must come first
            // so sp points at the block push_pc saved.
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   pop {r2-r7,pc}\t\t;");
            PxArmCod32Net.asm_code_(C_POP_PC);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "---------- }");
        }

        public static void return_val(int t)
        {
            // Loads a result of t bytes from the frame slot at offset -Cp.stack_size: 4, 2 and 1
            // bytes into r0, 8 bytes into r0 and r1 from two words; other sizes emit nothing.
            // stack_size 16 reads [r4,#-16]; asm_ldr_r4 rejects offsets below -252.
            switch (t)
            {
                case 4:
                    ld_d0_mem(START_VSTACK - Cp.stack_size);
                    break;
                case 2:
                    ldw_d0_mem(START_VSTACK - Cp.stack_size);
                    break;
                case 1:
                    ldb_d0_mem(START_VSTACK - Cp.stack_size);
                    break;
                case 8:
                    ld_d0_mem(START_VSTACK - Cp.stack_size);
                    ld_d1_mem(START_VSTACK - Cp.stack_size + 4);
                    break;
                default:
                    break;
            }
        }

        public static void call_label(string label, int sp)
        {
            // Calls a named label through r5, loaded by a movw/movt pair of 0 whose pc the CALL
            // line in jp records, then removes sp bytes of arguments when sp is nonzero.
            BuilderUtils.fprintf(PxArmCod32Net.jp,
                    "{0} CALL {1}\r\n",PxArmCod32Net.pc, label);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   CALL {0} [...", label);
            asm_movw_reg(5, 0);
            asm_movt_reg(5, 0);
            opt_r5 = -1;
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   blx r5 ...]\t\t\t;");
            PxArmCod32Net.asm_code_(C_BLX_R5);
            if (sp != 0)
                add_sp((short)sp);
        }

        /* param su stack nella chiamata a indirizzo di funzioni interne
         * NB: W SEMPRE < 4096 byte (2 word da 64 bits xfloat= 15 intf
         * (ossia 15*4) eventuale caso a parte in qualche dispo uscito
         */
        public static void call_ad(int ad, int sp, int spf, string tret)
        {
            // Calls a routine at ad with up to four argument words in r0..r3, taken from the top:
            // the pending value goes to r0, then one or two stack words to r1 and r2, or three to
            // r1..r3 when 12 or more bytes remain. What is left stays on the stack and is removed
            // after the call.
            if (spf > 2)
            {
                PxLinkerMessages.SetVerboseError(12, "Float param");
                PxArmCod32Net.cerr++;
            }
            // Worked: sp 16 takes r0 from the pending value, leaves 12 and pops r1, r2, r3 with
            // nothing left; sp 20 leaves 4 bytes, removed by add_sp(4) after blx.
            if (sp >= 4)
            {
                opt_pop_d0(0);
                sp -= 4;
            } else {
                scrivi_push();
            }
            if (sp == 4)
            {
                pop_d1();
                sp = 0;
            } else if (sp == 8) {
                pop_r1_r2();
                sp = 0;
            }
            if (sp >= 12)
            {
                pop_r1_r2_r3();
                sp -= 12;
            }
            // Up to two doubles are passed in d0 and d1, brought there by way of r0:r1 and r2:r3.
            if (spf > 0)
            { /* float */
                opt_pop_f0();
                ld_df0_f0();
                spf--;
            }
            if (spf > 0)
            {
                opt_pop_f1();
                ld_df1_f1();
                spf--;
            }
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   CALL_IFS #{0:X08}H [...", ad);
            asm_movi_reg(5, ad + 1);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   blx r5 ...]\t\t\t;");
            PxArmCod32Net.asm_code_(C_BLX_R5);
            // A FLOAT result is copied from d0 into r0:r1; other results stay where the routine
            // put them.
            if (tret == "FLOAT")
            {
                ld_f0_df0();
            }
            if (sp != 0) add_sp((short)sp);
        }

        /* chiamata a indirizzo dallo stack */
        public static void call_stack(int sp)
        {
            // Calls an address taken from the pending operand in r0, then removes sp bytes of
            // arguments.
            opt_pop_d0(0);
            BuilderUtils.fprintf(PxArmCod32Net.t,
                    "\r\n   blx r0\t\t\t\t;");
            PxArmCod32Net.asm_code_(C_BLX_R0);
            if (sp != 0) add_sp((short)sp);
        }

        /**********************************************
         * conversioni........ta-dum
         **********************************************/
        /* solo con var push_v es. (t2 = i2;) */
        private static void cv_ltof1()
        {
            PxArmCod32Net.flag_cv = 0;	/* prima per evitare ricorsione e prima di push_vf */
            opt_pop_d0(0);
            // r2 is saved around the call because registers are not kept across call_lib, and
            // restored by pop_d2; the float result becomes the pending r0:r1 pair.
            push_plc();
            call_lib("CALL_LTOF", CALL_LTOF);
            pop_d2();
            PxArmCod32Net.flag_push = 22;
        }

        private static void cv_ftol1()
        {
            // Same steps for float to int; the result is left pending in r0 as flag 7.
            PxArmCod32Net.flag_cv = 0;
            opt_pop_f0();
            push_plc();
            call_lib("CALL_FTOL", CALL_FTOL);
            pop_d2();
            PxArmCod32Net.flag_push = 7;
        }

        private static void converti()
        {
            // Runs the pending conversion. Each worker clears flag_cv first, so only one branch
            // executes and the opt_pop_* call inside it does not come back here.
            if (PxArmCod32Net.flag_cv == 1)
                cv_ltof1();
            if (PxArmCod32Net.flag_cv == 2)
                cv_ftol1();
        }
    }
}
