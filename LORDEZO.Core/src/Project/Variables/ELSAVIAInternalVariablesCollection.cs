using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using Velrazo.Core.Utility;

namespace LORDEZO.Core.Project.Variables
{
    /// <summary>
    /// Comparer for its own Sort; any positive _idSort sorts by type first, then by name.
    /// </summary>
    public class ELSAVIAInternalVariablesCollection : List<ELSAVIAInternalVariable>, IComparer<ELSAVIAInternalVariable>
    {
        int _idSort = 0;

        /// <summary>
        /// Serializza in stringa la tabella
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("#TABELLA VAR#");
            foreach (ELSAVIAInternalVariable var in this)
            {
                // One line per variable: name, type, share flag.
                sb.AppendFormat("{0},{1},{2}", var.Name, var.VarType, var.Shared.ToString());
                sb.AppendLine();
            }
            return sb.ToString();
        }

        public void Sort(int idSort)
        {
            _idSort = idSort;
            base.Sort(this);
        }

        /// <summary>
        /// Carica da una stringa
        /// </summary>
        /// <param name="str"></param>
        public void FromString(string str)
        {
        }

        /// <summary>
        /// Genera la stringa per il compilatore
        /// </summary>
        /// <returns></returns>
        public string GetCompilerString()
        {
            String s = String.Empty;

            return s;
        }

        public ELSAVIAInternalVariable FindVariable(string name)
        {
            // Match ignores case via the invariant culture; a null name throws.
            string searchName = name.ToUpper(CultureInfo.InvariantCulture);
            foreach (ELSAVIAInternalVariable var in this)
            {
                if (var.Name.ToUpper(CultureInfo.InvariantCulture) == searchName)
                    return var;
            }
            return null;
        }

        /// <summary>
        /// Compare
        /// Criteri di order: per tipo -> per nome
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns>-1 quando x<y 0 quando x=y , 1 quando x>y</returns>
        public int Compare(ELSAVIAInternalVariable x, ELSAVIAInternalVariable y)
        {
            if (x == null)
                return 0;
            if (y == null)
                return 0;

            int val = 0;
            if (_idSort > 0)
            {
                val = StringLogicalComparer.Compare(x.VarType,  y.VarType);
                if (val != 0)
                    return val;
            }


            // Names compare in natural order, e.g. Var2 before Var10, unlike the define and static
            // lists.
            return StringLogicalComparer.Compare(x.Name, y.Name);
        }
    }
}
