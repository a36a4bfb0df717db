/*
 * Keeps static variables with lookup by name ignoring case, a text table dump and sorting.
 * Sort(int) stores a mode in a field and then passes this object to List.Sort as the comparer.
 * Compare therefore reads the mode from the last Sort call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velrazo.Core.Utility;

namespace LORDEZO.Core.Project.Variables
{
    public class ELSAVIAStaticVariablesCollection : List<ELSAVIAStaticVariable>, IComparer<ELSAVIAStaticVariable>
    {
        /// <summary>
        /// Mode 1 sorts by type and then by name; any other value sorts by name only.
        /// </summary>
        int _idSort = 0;

        public ELSAVIAStaticVariable FindVariable(string name)
        {
            foreach (ELSAVIAStaticVariable def in this)
            {
                // The first match ignoring case is returned, and null when none matches.
                if (String.Compare(def.Name, name, true) == 0)
                    return def;
            }
            return null;
        }

        /// <summary>
        /// Serializza in stringa la tabella
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("#TABELLA STATIC#");
            foreach (ELSAVIAStaticVariable var in this)
            {
                // Each row holds name, type and shared flag, separated by commas, under the header
                // line.
                sb.AppendFormat("{0},{1},{2}", var.Name, var.VarType, var.Shared.ToString());
                sb.AppendLine();
            }
            return sb.ToString();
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

        public void Sort(int idSort)
        {
            _idSort = idSort;
            base.Sort(this);
        }

        /// <summary>
        /// A null on either side counts as equal. Types are compared with StringLogicalComparer,
        /// and the name tiebreak ignores case.
        /// </summary>
        public int Compare(ELSAVIAStaticVariable x, ELSAVIAStaticVariable y)
        {
            if (x == null)
                return 0;
            if (y == null)
                return 0;
            int val = 0;

            if (_idSort == 1)
            {
                val = StringLogicalComparer.Compare(x.VarType, y.VarType);
                if (val != 0)
                    return val;
            }
            return String.Compare(x.Name, y.Name, true);
        }
    }
}
