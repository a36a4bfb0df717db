namespace LORDEZO.CodeGenerator.Converters.LD.Ast
{
    /// <summary>
    /// Representa um list-conector raising edge coil (Set Coil)
    /// </summary>
    public class LDAstRaisingEdgeCoil : LDAstNode
    {
        public LDAstRaisingEdgeCoil()
        {
            BlockType = BlockType.Coil_set;
        }

        #region [ LDAstNode override member ]

        public override string GetCode()
        {
            // This class maps to a set (latching) instruction, not an edge detector.
            return "PLC_SET " + Name + " " + Reference;
        }
        #endregion
    }
}
