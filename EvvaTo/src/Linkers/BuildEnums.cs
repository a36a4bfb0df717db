namespace EvvaTo.Linkers
{
    /// <summary>
    /// Fixed record ids for the build output; changing a value breaks matching with readers of that
    /// format.
    /// </summary>
    internal class BuildEnums
    {
        #region Public enums

        public const int END_ID = 10;
        public const int MAIN_ID = 18;
        public const int PAGE_ID = 20;      // id to display the number of pages in the binary file.
        public const int TASK_PLC_ID = 21;  // id to display the PLC's frequency
        public const int TASK_TIME_ID = 22;
        public const int DATA_DIMENSIONS_ID = 33;  // id to display the data's dimension
        public const int TAU_ID = 40;  // id to TAUin in block DT
        public const int TLUCE_ID = 43;  // id to determine the PLC cycle
        public const int TAU_TIME_ID = 44; // id to determine the PLC cycle
        #endregion
    }
}
