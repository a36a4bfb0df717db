/*
 * Models build configurations, each made of a name, a target path and a set of named conditions
 * with values. Conditions are read from and written to text such as "A=5;B=1". A list of
 * configurations tracks the current one by name. When defines are produced for compiling, the
 * current configuration supplies its own values, and each condition named only in other
 * configurations is written with value 0.
 */
using System.Collections.Generic;
using System.Text;

namespace LORDEZO.Core.Project
{
    public class ELSAVIAConfigurationCodition
    {
        public ELSAVIAConfigurationCodition()
        {
            Name = "";
            Value = "";
        }

        public ELSAVIAConfigurationCodition Clone()
        {
            return new ELSAVIAConfigurationCodition()
            {
                Name = this.Name,
                Value = this.Value
            };
        }

        public string Name { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Returns a one-element array that holds only the condition name.
        /// </summary>
        public string[] ConditionsList
        {
            get
            {
                List<string> argl = new()
                {
                   Name
                };
                return argl.ToArray();
            }
        }

        public static ELSAVIAConfigurationCodition FromString(string str)
        {
            // Parses one "name=value" entry with both sides trimmed. "A = 5" gives A and 5, a bare
            // "A" gives value 1, and "A=" or "=5" gives null. Text after a second equals sign is
            // dropped, so "A=5=6" gives 5.
            if (string.IsNullOrEmpty(str)) return null;
            string[] pm = str.Split('=');
            if (pm.Length < 1) return null;
            string pName = pm[0].Trim();
            if (string.IsNullOrEmpty(pName)) return null;
            if (pm.Length < 2) return new ELSAVIAConfigurationCodition { Name = pName, Value = "1" };
            string pValue = pm[1].Trim();
            if (string.IsNullOrEmpty(pValue)) return null;
            return new ELSAVIAConfigurationCodition { Name = pName, Value = pValue };
        }
    }

    public class ELSAVIAConfigurationConditionsCollection : Dictionary<string, ELSAVIAConfigurationCodition>
    {
        public ELSAVIAConfigurationConditionsCollection()
        {
        }

        /// <summary>
        /// Each copy is keyed by its condition's name, the same key SetDefinesFromString uses.
        /// </summary>
        public ELSAVIAConfigurationConditionsCollection Clone()
        {
            ELSAVIAConfigurationConditionsCollection cols = new ELSAVIAConfigurationConditionsCollection();
            foreach (ELSAVIAConfigurationCodition cod in Values)
            {
                ELSAVIAConfigurationCodition cbm = cod.Clone();
                cols.Add(cbm.Name, cbm);
            }
            return cols;
        }

        public string[] ConditionsList
        {
            get
            {
                List<string> argl = new();
                foreach (ELSAVIAConfigurationCodition cod in Values)
                {
                    argl.Add(cod.Name);
                }
                return argl.ToArray();
            }
        }

        /// <summary>
        /// Joins entries as name=value, separated by semicolons in dictionary order, for example
        /// A=5;B=1. An empty collection gives an empty string. SetDefinesFromString reads this
        /// format back.
        /// </summary>
        public string GetDefines()
        {
            StringBuilder str = new();
            bool empty = true;
            foreach (ELSAVIAConfigurationCodition cod in Values)
            {
                if (!empty)
                    str.Append(";");
                str.AppendFormat("{0}={1}", cod.Name, cod.Value);
                empty = false;
            }
            return str.ToString();
        }
    }

    public class ELSAVIAProjectConfiguration
    {
        public ELSAVIAProjectConfiguration()
        {
            Name = "";
            Conditions = new ELSAVIAConfigurationConditionsCollection();
        }

        /// <summary>
        /// The conditions are deep-copied, so changes to the clone do not reach the original.
        /// </summary>
        public ELSAVIAProjectConfiguration Clone()
        {
            return new ELSAVIAProjectConfiguration()
            {
                Name = this.Name,
                TargetPath = this.TargetPath,
                Conditions = this.Conditions.Clone()
            };
        }

        public string Name { get; set; }
        public string TargetPath { get; set; }

        /// <summary>
        /// Only this class can replace the collection object; other code changes its contents.
        /// </summary>
        public ELSAVIAConfigurationConditionsCollection Conditions { get; private set; }

        public void SetDefinesFromString(string str)
        {
            // Old conditions are cleared first, so a null or empty string leaves none. Malformed
            // entries are skipped, and a repeated name keeps the later value, so "A=1;A=2;B" gives
            // A=2 and B=1.
            Conditions.Clear();

            if (string.IsNullOrEmpty(str)) return;

            string[] prms = str.Split(';');
            foreach (string ps in prms)
            {
                ELSAVIAConfigurationCodition cond = ELSAVIAConfigurationCodition.FromString(ps);
                if (cond != null)
                {
                    if (!Conditions.ContainsKey(cond.Name))
                    {
                        Conditions.Add(cond.Name, cond);
                    }
                    else
                    {
                        Conditions[cond.Name] = cond;
                    }
                }
            }
        }

        public override string ToString()
        {
            // An unnamed configuration, such as the one the list constructor creates, shows as
            // [Default].
            if (string.IsNullOrEmpty(Name)) return "[Default]";
            return Name;
        }
    }

    public class ELSAVIAProjectConfigurationsCollection : List<ELSAVIAProjectConfiguration>
    {
        /// <summary>
        /// A new list starts with one unnamed default configuration.
        /// </summary>
        public ELSAVIAProjectConfigurationsCollection()
        {
            ELSAVIAProjectConfiguration conf = new();
            Add(conf);
        }

        public ELSAVIAProjectConfigurationsCollection Clone()
        {
            ELSAVIAProjectConfigurationsCollection cols = new ELSAVIAProjectConfigurationsCollection();
            // The clone's own default entry is removed, so it holds only copies of this list's
            // configurations.
            cols.Clear();

            cols.Current = Current;
            foreach (ELSAVIAProjectConfiguration conf in this)
            {
                cols.Add(conf.Clone());
            }
            return cols;
        }

        public string Current { set; get; }

        public bool Contains(string name)
        {
            foreach (ELSAVIAProjectConfiguration conf in this)
            {
                if (conf.Name == name) return true;
            }
            return false;
        }

        /// <summary>
        /// If the list is empty, a default configuration is added first, so there is always an
        /// entry to return. Current is compared by exact name, and when no name matches, the first
        /// entry is used.
        /// </summary>
        public ELSAVIAProjectConfiguration GetCurrent()
        {
            if (Count <= 0)
            {
                ELSAVIAProjectConfiguration cnfg = new ELSAVIAProjectConfiguration();
                Add(cnfg);
            }

            foreach (ELSAVIAProjectConfiguration conf in this)
            {
                if (conf.Name == Current)
                {
                    return conf;
                }
            }
            return this[0];
        }

        /// <summary>
        /// Collects each condition name once across all configurations, in the order first seen.
        /// </summary>
        public string[] GetAllDefines()
        {
            List<string> col = new();
            foreach (ELSAVIAProjectConfiguration conf in this)
            {
                foreach (ELSAVIAConfigurationCodition cd in conf.Conditions.Values)
                {
                    if (!col.Contains(cd.Name))
                        col.Add(cd.Name);
                }
            }
            return col.ToArray();
        }

        /// <summary>
        /// Writes one "name as value" line for each condition of the current configuration, then
        /// one "name as 0" line for each name found only in other configurations. Current {DEBUG=1}
        /// plus another {DEBUG=0, TRACE=1} gives "DEBUG as 1" and "TRACE as 0".
        /// </summary>
        public string GetCompileDefines()
        {
            StringBuilder str = new();

            List<string> col = new List<string>();
            ELSAVIAProjectConfiguration defq = GetCurrent();
            if (defq != null)
            {
                foreach (ELSAVIAConfigurationCodition ps in defq.Conditions.Values)
                {
                    str.AppendLine(ps.Name + " as " + ps.Value);
                    if (!col.Contains(ps.Name)) col.Add(ps.Name);
                }
            }
            foreach (ELSAVIAProjectConfiguration conf in this)
            {
                // The reference comparison skips the current configuration itself, whose lines are
                // already written.
                if (conf != defq)
                {
                    foreach (ELSAVIAConfigurationCodition ps in conf.Conditions.Values)
                    {
                        if (!col.Contains(ps.Name))
                        {
                            str.AppendLine(ps.Name + " as 0");
                            col.Add(ps.Name);
                        }
                    }
                }
            }
            return str.ToString();
        }
    }
}
