/*
 * A synchronized list of variables with two linear lookups. Both lookups skip bit variables and
 * return the first matching entry that is addressed by bytes. Names are compared
 * case-insensitively. ParseVariablesData uses FindFromOffset to give bit entries a size.
 */
using System.Collections.Generic;

namespace LORDEZO.Debugger.Common
{
    public class ELSAVIADebugVariablesCollection : System.Collections.Generic.SynchronizedCollection<ELSAVIADebugVariable>
    {
        public ELSAVIADebugVariable FindFromName(string name)
        {
            foreach (ELSAVIADebugVariable anItem in this)
            {
                // Bit entries can share a name or offset with a byte variable, so they are left
                // out.
                if (anItem.VarType == ELSAVIADebugVariable.DebugVariableType.BIT) { continue; }
                
                if (string.Compare(anItem.Name, name, true) == 0)
                {
                    return anItem;
                }
            }
            return null;
        }

        public ELSAVIADebugVariable FindFromOffset(int offs)
        {
            foreach (ELSAVIADebugVariable anItem in this)
            {
                if (anItem.VarType == ELSAVIADebugVariable.DebugVariableType.BIT) { continue; }
                if (anItem.Offset == offs)
                {
                    return anItem;
                }
            }
            return null;
        }
    }
}
