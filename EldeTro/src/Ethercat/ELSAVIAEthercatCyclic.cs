/*
 * Holds cyclic command records in insertion order; AddCyclicStru appends one, and because it is
 * virtual, subclasses can change how entries are added.
 */
using System.Collections.Generic;

namespace EldeTro.Ethercat
{
    public class ELSAVIAEthercatCyclic : List<ELSAVIAEthercatCmdCyclic>
    {
        public ELSAVIAEthercatCyclic()
            : base()
        {
        }
        public virtual void AddCyclicStru(ELSAVIAEthercatCmdCyclic cmd)
        {
            Add(cmd);
        }
    }
}
