/*
 * The normally closed counterpart of LDAstContact: it keeps the same parent IsFirst protocol but
 * emits the negated forms LDN, ANDN and ORN.
 */
namespace LORDEZO.CodeGenerator.Converters.LD.Ast
{
    /// <summary>
    /// Representa um list-conector negate Contact (Contato Negado).
    /// </summary>
    public class LDAstNegateContact : LDAstNode
    {
        public LDAstNegateContact()
        {
            BlockType = BlockType.Contact_neg;
        }

        #region [ LDAstNode override member ]

        public override string GetCode()
        {
            if (Parent.BlockType == BlockType.And)
            {
                var par = Parent as LDAstAndBlock;

                if (par.IsFirst == false)
                {
                    return "PLC_ANDN " + Name + " " + Reference;
                }

                // Clearing the flag marks this contact as the loaded operand, so the next sibling
                // combines with it instead of loading again.
                par.IsFirst = false;
            }

            if (Parent.BlockType == BlockType.Or)
            {
                var par = Parent as LDAstOrBlock;

                if (par.IsFirst == false)
                {
                    return "PLC_ORN " + Name + " " + Reference;
                }

                par.IsFirst = false;
            }

            // Reached for a first input, or for a parent that is neither an AND nor an OR block.
            return "PLC_LDN " + Name + " " + Reference;
        }
        #endregion
    }
}
