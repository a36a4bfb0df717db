/*
 * Classifies an LD object as an input, an output or a function block.
 */
namespace ValmeTix.Data.Graphic.LD
{
    public enum LDObjectType
    {
        Input,
        Output,
        FunctionBlock
    }
}
