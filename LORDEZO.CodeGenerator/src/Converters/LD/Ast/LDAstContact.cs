/*
 * A normally open contact AST node whose instruction depends on its position in the parent gate,
 * which it reads and updates through the parent's IsFirst flag.
 */
namespace LORDEZO.CodeGenerator.Converters.LD.Ast
{
    /// <summary>
    /// Representa um List-Conector Contact.
    /// </summary>
    public class LDAstContact : LDAstNode
    {
        public LDAstContact()
        {
            BlockType = BlockType.Contact;
        }

        #region [ LDAstNode override member ]

        public override string GetCode()
        {
            if (Parent.BlockType == BlockType.And)
            {
                var par = Parent as LDAstAndBlock;

                // Later AND inputs combine with the running result; children A then B give PLC_LD
                // A and then PLC_AND B.
                if (par.IsFirst == false)
                {
                    return "PLC_AND " + Name + " " + Reference;
                }

                par.IsFirst = false;
            }

            if (Parent.BlockType == BlockType.Or)
            {
                var par = Parent as LDAstOrBlock;

                if (par.IsFirst == false)
                {
                    return "PLC_OR " + Name + " " + Reference;
                }

                par.IsFirst = false;
            }


            // First inputs, and contacts under any other parent type, load a fresh operand.
            return "PLC_LD " + Name + " " + Reference;
        }
        #endregion
    }

}
