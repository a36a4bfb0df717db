namespace NgProg.Core
{
    /// <summary>
    /// NG-M EVO uses its own UFLASH value, 0x10000 (65536), instead of 512.
    /// </summary>
    public class NgUpdaterDefs
    {
        /// <summary>
        /// UFLASH Data
        /// </summary>
        public const int UFLASH = 512;

        /// <summary>
        /// UFLASH Data for NG-M EVO
        /// </summary>
        public const int UFLASH_NGMEVO = 0x10000;
    }
}
