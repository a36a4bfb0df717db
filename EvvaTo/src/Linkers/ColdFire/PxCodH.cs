/*
 * Holds the integer codes that classify variables, constants and their numeric formats for the
 * ColdFire linker. Each combined code is a category base plus a format number from 1 to 8. The
 * bases 16, 32, 64, 80 and 96 are all multiples of 16, so the low four bits of a combined code
 * give the format and the higher bits give the category. The ID_ codes are a separate numbering
 * that reuses small values, so a code's meaning depends on the field it is read from.
 */
namespace EvvaTo.Linkers.ColdFire
{
    public class PxCodH
    {
        /// <summary>
        /// Category bases; TIPO_VETVSD, 80, equals TIPO_VSD plus TIPO_VCB.
        /// </summary>
        public const int TIPO_VCB = 16;  /* variabile ingressi analogici */
        public const int FORM_K = 32;      /* costante */
        public const int TIPO_VSD = 64;  /* variabili SDO */
        public const int TIPO_VETVSD = 80;
        public const int TIPO_CANSDO = 96;
        /************ formati -> STACK ****************/
        public const int FORM_FLOAT = 1;
        /// <summary>
        /// Stack formats and plain variable types use the same numbers 1 to 8, so each VAR_ code
        /// equals the FORM_ code of the same type.
        /// </summary>
        public const int FORM_ULONG = 2;
        public const int FORM_LONG = 3;
        public const int FORM_UINT = 4;
        public const int FORM_INT = 5;
        public const int FORM_UCHAR = 6;
        public const int FORM_CHAR = 7;
        public const int FORM_STRING = 8;
        /****************** variabili ***************/
        public const int VAR_FLOAT = 1;
        public const int VAR_ULONG = 2;
        public const int VAR_LONG = 3;
        public const int VAR_UINT = 4;
        public const int VAR_INT = 5;
        public const int VAR_UCHAR = 6;
        public const int VAR_CHAR = 7;
        public const int VAR_STR = 8;
        /***************** costanti K **************/
        public const int K_FLOAT = (FORM_K + 1);
        /// <summary>
        /// Constants are FORM_K plus the format: K_STR is 32 + 8 = 40 and K_INT is 32 + 5 = 37.
        /// </summary>
        public const int K_ULONG = (FORM_K + 2);
        public const int K_LONG = (FORM_K + 3);
        public const int K_UINT = (FORM_K + 4);
        public const int K_INT = (FORM_K + 5);
        public const int K_UCHAR = (FORM_K + 6);
        public const int K_CHAR = (FORM_K + 7);
        public const int K_STR = (FORM_K + 8);
        /****************  variabili VSD  ***************/
        public const int VSD_FLOAT = (TIPO_VSD + 1);
        /// <summary>
        /// The VSD base has no string entry; VSD_INT is 64 + 5 = 69, and 69 &amp; 15 gives back the
        /// format 5.
        /// </summary>
        public const int VSD_ULONG = (TIPO_VSD + 2);
        public const int VSD_LONG = (TIPO_VSD + 3);
        public const int VSD_UINT = (TIPO_VSD + 4);
        public const int VSD_INT = (TIPO_VSD + 5);
        public const int VSD_UCHAR = (TIPO_VSD + 6);
        public const int VSD_CHAR = (TIPO_VSD + 7);
        /// <summary>
        /// Only char and unsigned char codes exist on the TIPO_VETVSD base: 80 + 7 = 87 and 80 + 6
        /// = 86.
        /// </summary>
        public const int VETVSD_CHAR = (TIPO_VETVSD + 7);
        public const int VETVSD_UCHAR = (TIPO_VETVSD + 6);
        /******************* variabili VCB ************/
        public const int VCB_FLOAT = (TIPO_VCB + 1);
        public const int VCB_ULONG = (TIPO_VCB + 2);
        public const int VCB_LONG = (TIPO_VCB + 3);
        public const int VCB_UINT = (TIPO_VCB + 4);
        public const int VCB_INT = (TIPO_VCB + 5);
        public const int VCB_UCHAR = (TIPO_VCB + 6);
        public const int VCB_CHAR = (TIPO_VCB + 7);

        /******************* variabili VCAN ************/
        public const int CAN_ULONG = (TIPO_CANSDO + 2);
        public const int CAN_LONG = (TIPO_CANSDO + 3);
        public const int CAN_UINT = (TIPO_CANSDO + 4);
        public const int CAN_INT = (TIPO_CANSDO + 5);
        public const int CAN_UCHAR = (TIPO_CANSDO + 6);
        public const int CAN_CHAR = (TIPO_CANSDO + 7);

        /************** identificatori dichiarazione variabili **********/
        public const int ID_VAR = 1;
        public const int ID_VCB = 3;
        public const int ID_VSD = 4;
        public const int ID_VETVSD = 5;
        public const int ID_VSYS = 6;
        public const int ID_CANSDO = 7;
        public const int ID_VSTATIC = 8;
        public const int ID_VSTACK = 9;
        public const int ID_END = 10;
        public const int ID_SLOW = 18;
        public const int ID_FAST = 19;
        public const int ID_PAGE = 20;
        /* define utili per le macro */
        public const int START_VSTACK = 0x70000000;
        public const int START_VSTACK_CMP = 0x6FFF0000;
    }

}
