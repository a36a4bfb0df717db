/*
 * Searches a list of strings for an exact, case-sensitive match and returns its index.
 */
#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace LORDEZO.Core.Project
{
    internal class ImporterDefs : List<String>
    {
        public int FindTag(String tag, int start)
        {
            int i;
            for (i = start; i < Count; i++)
                if (tag == this[i])
                    return i;
            // Also reached when start is at or past Count, since the loop never runs.
            return -1;
        }

        public int FindTag(String tag)
        {
            return FindTag(tag, 0);
        }
    }
}
