/*
 * Ordered list of targets that share one TypeId; TargetManager keys these lists by that id.
 */
using System.Collections.Generic;

namespace NgProg.Core
{
    public class TargetsData : List<TargetData>
    {
        public TargetsData()
            : base()
        {
        }
    }
}
