namespace LORDEZO.CodeGenerator.Converters.LD.Ast
{
    /// <summary>
    /// Representa um list-conetor falling edge coil (Reset Coil).
    /// </summary>
    public class LDAstFallingEdgeCoil : LDAstNode
    {
        public LDAstFallingEdgeCoil()
        {
            BlockType = BlockType.Coil_res;
        }

        #region [ LDAstNode override member ]

        public override string GetCode()
        {
            // This class maps to a reset instruction that clears the named output.
            return "PLC_RES " + Name + " " + Reference;
        }
        #endregion
    }
}
