/*
 * Ladder-diagram node kinds; AST constructors set them, and contacts test And and Or to choose
 * instructions.
 */
using LORDEZO.CodeGenerator.Converters.LD.Ast;

namespace LORDEZO.CodeGenerator.Converters.LD
{
    public enum BlockType
    {
        Null = 0, Input = 1, And = 2, Or = 3, Contact = 4, Contact_neg = 5, Contact_set = 6, Contact_res = 7,
        Coil = 8, Coil_neg = 9, Coil_set = 10, Coil_res = 11
    }
}
