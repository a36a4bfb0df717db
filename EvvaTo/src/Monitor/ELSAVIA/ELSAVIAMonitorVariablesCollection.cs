/*
 * Holds the monitored variables in a list alongside an upper-cased name list that keeps names
 * unique without regard to case. ImportFromFile parses the lines between "#BEGIN VAR" and "#END
 * VAR" through ELSAVIAMonitorVariable.FromString. Save first folds the member variables of each
 * struct into that struct's item definitions and removes them from the list, then writes the
 * remaining variables as XML, so Save changes both this collection and the structs it is given.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using VariableType = Velrazo.Debug.Data.PxDebugVariable.VariableType;

namespace EvvaTo.Monitor.ELSAVIA
{
    public class ELSAVIAMonitorVariablesCollection : List<ELSAVIAMonitorVariable>
    {
        /// <summary>
        /// Upper-cased names of every variable accepted by Add, used for the fast rejection in Add
        /// and FindVariable.
        /// </summary>
        private List<string> _importedVariables = new List<string>();

        public ELSAVIAMonitorVariablesCollection()
        {
        }

        /// <summary>
        /// Hides List.Clear so the name list is emptied too; a call through a
        /// List&lt;ELSAVIAMonitorVariable&gt; reference runs only the base method.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            _importedVariables.Clear();
        }
        /// <summary>
        /// A name already present in any letter case is silently ignored, so the first variable
        /// with a given name wins. Like Clear, this hides the base method and is bypassed by calls
        /// through a List reference, AddRange or Insert.
        /// </summary>
        public new void Add(ELSAVIAMonitorVariable v)
        {
            if (_importedVariables.Contains(v.Name.ToUpper()))
            {
                return;
            }
            _importedVariables.Add(v.Name.ToUpper());
            base.Add(v);
        }

        /// <summary>
        /// Find a Variables by his name in a Variables collection
        /// </summary>
        /// <param name="varName">The name of the Variable to find</param>
        /// <returns>The Variable with the given name</returns>
        public ELSAVIAMonitorVariable FindVariable(string varName)
        {
            // The name list gives a quick miss; a hit is confirmed by a linear, case-insensitive
            // scan that returns the first match.
            if (!_importedVariables.Contains(varName.ToUpper()))
            {
                return null;
            }

            foreach (ELSAVIAMonitorVariable variable in this)
            {
                if (variable.Name.ToUpper() == varName.ToUpper())
                {
                    return variable;
                }
            }
            return null;
        }

        /// <summary>
        /// Import a Variables collection from a file
        /// </summary>
        /// <param name="filename">The file to load the collection from</param>
        /// <returns>True if ok, false otherwise</returns>
        public bool ImportFromFile(string filename)
        {
            if (!File.Exists(filename))
            {
                return false;
            }
            string[] lines = File.ReadAllLines(filename);
            if (lines == null)
            {
                return false;
            }
            if (lines.Length == 0)
            {
                return false;
            }

            bool init = false;
            // Appends to any existing contents, and duplicates are dropped by Add. Lines before
            // "#BEGIN VAR" and after "#END VAR" are ignored.
            foreach (string line in lines)
            {
                string tok = line.Trim();
                if (!init)
                {
                    if (string.Compare("#BEGIN VAR", tok) == 0)
                    {
                        init = true;
                    }
                }
                else
                {
                    if (init)
                    {
                        if (string.Compare("#END VAR", tok) == 0)
                        {
                            break;
                        }
                    }
                    // Lines that FromString rejects, such as section comments or badly formed
                    // lines, are skipped without failing the import.
                    ELSAVIAMonitorVariable v = ELSAVIAMonitorVariable.FromString(tok);
                    if (v != null)
                    {
                        Add(v);
                    }
                }
            }
            // Returns true even when the file has no VAR section; false comes only from a missing
            // or empty file.
            return true;
        }

        /// <summary>
        /// Save Variables
        /// </summary>
        /// <param name="doc">The XML Schema to add the Variables in</param>
        /// <param name="parent">The XML Schema node to add the Variables in</param>
        /// <returns>True if Ok, False otherwise</returns>
        public bool Save(XmlDocument doc, XmlNode parent, ELSAVIAMonitorStructsCollection stc)
        {
            // Null arguments return false before any variable or struct is modified.
            if (doc == null)
            {
                return false;
            }
            if (parent == null)
            {
                return false;
            }

            // Create Variables removing list
            List<ELSAVIAMonitorVariable> toRemove = new List<ELSAVIAMonitorVariable>();

            if (stc != null)
            { // Complex variables update
                foreach (ELSAVIAMonitorVariable v in this)
                {
                    // Search for correspondent Struct
                    ELSAVIAMonitorStruct st = stc.Find(v.Name);
                    // A variable whose name matches a struct (case-sensitive) becomes a STRUCT
                    // variable and takes that struct's vector and byte sizes.
                    if (st != null)
                    {
                        v.VarType = VariableType.STRUCT;
                        v.VectorSize = st.VectorSize;
                        v.ByteSize = st.ByteSize;
                        foreach (ELSAVIAMonitorStructItem sv in st.Items)
                        {
                            // Looks up the member by struct name plus member name, e.g. variable
                            // "Motor.Speed" for item Speed of struct Motor. The member's type and
                            // size are copied into the item, and its absolute BaseAddress goes
                            // into BaseOffset for ELSAVIAMonitorVariable.Save to turn into an
                            // offset.
                            ELSAVIAMonitorVariable var = FindVariable(sv.FullName);
                            if (var != null)
                            {
                                sv.VarType = var.VarType;
                                sv.ByteSize = var.ByteSize;
                                sv.BaseOffset = var.BaseAddress;
                                // A member shared by several struct variables is queued once.
                                // Removal waits until after the loop because changing the list
                                // inside foreach throws InvalidOperationException.
                                if (!toRemove.Contains(var))
                                {
                                    toRemove.Add(var);
                                }
                            }
                        }
                    }
                }
            }
            foreach (ELSAVIAMonitorVariable v in toRemove)
            {
                // This is List.Remove, so removed names stay in _importedVariables: Add keeps
                // rejecting those names, and FindVariable returns null for them after an empty
                // scan.
                Remove(v);
            }

            XmlNode varsNode = doc.CreateElement("Variables");
            foreach (ELSAVIAMonitorVariable v in this)
            {
                ELSAVIAMonitorStruct st = (stc != null) ? stc.Find(v.Name) : null;
                // A false from any variable stops the loop and leaves the Variables element
                // unattached to parent.
                if (!v.Save(doc, varsNode, st))
                {
                    return false;
                }
            }
            parent.AppendChild(varsNode);
            return true;
        }
    }
}
