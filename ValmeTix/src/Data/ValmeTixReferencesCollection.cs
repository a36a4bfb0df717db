/*
 * List of program-unit matches, with no members beyond List's.
 */
using System.Collections.Generic;

namespace ValmeTix.Data
{
    public class ValmeTixReferencesCollection : List<ValmeTixReference>
    {
    }
}
