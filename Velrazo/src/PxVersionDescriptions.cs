/*
 * Maps each type's full name to its formatted version-entry text block.
 */
namespace Velrazo
{
    public class PxVersionDescriptions : System.Collections.Generic.Dictionary<string,string>
    {
    }
}
