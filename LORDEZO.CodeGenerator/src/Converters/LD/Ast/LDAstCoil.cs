/*
 * An AST node for a plain output coil that always emits one PLC_OUT line of its name and
 * reference, whatever its position among siblings.
 */
namespace LORDEZO.CodeGenerator.Converters.LD.Ast
{
    /// <summary>
    /// Representa um List-Conector Coil (bobina).
    /// </summary>
    public class LDAstCoil : LDAstNode
    {
        public LDAstCoil()
        {
            BlockType = BlockType.Coil;
        }

        #region [ Operator override ]

        public override string GetCode()
        {
            return "PLC_OUT " + Name + " " + Reference;
        }
        #endregion
    }
}
