namespace LORDEZO.CodeGenerator.Converters.LD.Ast
{
    /// <summary>
    /// Representa um list-conector negate Coil (Bobina negada).
    /// </summary>
    public class LDAstNegateCoil : LDAstNode
    {
        public LDAstNegateCoil()
        {
            BlockType = BlockType.Coil_neg;
        }

        #region [ LDAstNode override member ]

        public override string GetCode()
        {
            // The negated coil writes the inverse of the rung result.
            return "PLC_OUTN " + Name + " " + Reference;
        }
        #endregion
    }
}
