/*
 * Holds object variables, converts them to and from XML, builds them from definition lines and
 * prints them by kind. The three kinds are told apart by IsProperty and IsSDOProperty. FromDefs
 * sets one kind per pass, and ToString(VarCollectionType) filters by the same flags. Name lookups
 * ignore any parenthesized index and letter case.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Velrazo.Core.Xml;

namespace LORDEZO.Core.Services.Objects
{
    public class ELSAVIAObjectVariableCollection : List<ELSAVIAObjectVariable>
    {
        // Metodi pubblici
        public ELSAVIAObjectVariableCollection Clone()
        {
            ELSAVIAObjectVariableCollection res = new ELSAVIAObjectVariableCollection();

            // Each element is copied through ELSAVIAObjectVariable.Clone, so changing the result
            // does not change the variables in this list.
            foreach (ELSAVIAObjectVariable v in this)
            {
                ELSAVIAObjectVariable cloned = v.Clone();
                res.Add(cloned);
            }

            return res;
        }

        public ELSAVIAObjectVariable Find(String name)
        {
            String buffer = name;
            // Text is dropped only from the first '(' onward, and only when that '(' is not at
            // position 0. Example: Find("pos(3)") compares "pos" with each BaseName, ignoring
            // case, and returns a variable named "Pos(10)". A null name throws on IndexOf.
            int p = name.IndexOf("(");
            if (p > 0)
            {
                buffer = buffer.Substring(0, p);
            }

            foreach (ELSAVIAObjectVariable v in this)
            {
                if (String.Compare(buffer, v.BaseName, true) == 0)
                {
                    return v;
                }
            }

            return null;
        }

        public void FromXml(XmlDocument doc)
        {
            // The list is cleared first, so a document with no Variable elements leaves it empty.
            this.Clear();

            // GetElementsByTagName finds Variable elements at any depth, not only under a
            // Variables node.
            XmlNodeList vars = doc.GetElementsByTagName("Variable");
            if (vars == null)
            {
                return;
            }

            if (vars.Count <= 0)
            {
                return;
            }

            foreach (XmlNode n in vars)
            {
                ELSAVIAObjectVariable variabile = new ELSAVIAObjectVariable();

                // Unknown attributes are ignored, and missing ones keep the defaults of a new
                // variable.
                foreach (XmlAttribute a in n.Attributes)
                {
                    if (a.Name == "Name")
                    {
                        variabile.Name = a.Value;
                    }
                    else if (a.Name == "Description")
                    {
                        variabile.Description = a.Value;
                    }
                    else if (a.Name == "Condition")
                    {
                        variabile.Condition = a.Value;
                    }
                    else if (a.Name == "VarType")
                    {
                        variabile.VarType = a.Value;
                    }
                    else if (a.Name == "IsProperty")
                    {
                        // Convert.ToBoolean accepts "True" or "False" in any letter case and
                        // throws FormatException otherwise. When it throws, the variables already
                        // read stay in the list.
                        variabile.IsProperty = Convert.ToBoolean(a.Value);
                    }
                    else if (a.Name == "IsSDOProperty")
                    {
                        variabile.IsSDOProperty = Convert.ToBoolean(a.Value);
                    }
                    else if (a.Name == "IsVisible")
                    {
                        variabile.IsVisible = Convert.ToBoolean(a.Value);
                    }
                }

                this.Add(variabile);
            }
        }

        public void ToXml(PxXmlOutput output)
        {
            // Writes one Variable node per element inside a Variables node. Booleans are written
            // as "True" or "False", which FromXml reads back.
            output.Node("Variables").Within();

            foreach (ELSAVIAObjectVariable v in this)
            {
                output.Node("Variable").Attribute("Name", v.Name).
                    Attribute("Description", v.Description).
                    Attribute("VarType", v.VarType).
                    Attribute("IsProperty", v.IsProperty.ToString()).
                    Attribute("IsSDOProperty", v.IsSDOProperty.ToString()).
                    Attribute("IsVisible", v.IsVisible.ToString()).
                    Attribute("Condition", v.Condition);
            }

            output.EndWithin();
        }

        #region Metodi statici
        public static ELSAVIAObjectVariableCollection FromDefs(ELSAVIAObjectDefs defs)
        {
            return FromDefs(defs, false, false);
        }

        /// <summary>
        /// The flags pick the passes. With neither flag set, declaration lines are parsed; isProp
        /// and isSDO each run their own pass. With both true, a definition that meets both rules is
        /// added twice.
        /// </summary>
        public static ELSAVIAObjectVariableCollection FromDefs(ELSAVIAObjectDefs defs, Boolean isProp, Boolean isSDO)
        {
            ELSAVIAObjectVariableCollection res = new ELSAVIAObjectVariableCollection();

            if ((!isProp)&&(!isSDO))
            {
                foreach (String def in defs)
                {
                    // Example: "Speed as Int 'max" splits into Speed, as, Int, an empty part and
                    // max, giving Name Speed and VarType Int. Split keeps empty entries, so an
                    // extra space between words shifts which part lands at index 2.
                    String[] buffer = def.Split(new Char[] { ' ', '\'' });

                    if (buffer.Length >= 3)
                    {
                        // A failure in GetIsVisible or GetDescription skips only that definition;
                        // the rest are still read.
                        try
                        {
                            ELSAVIAObjectVariable variabile = new ELSAVIAObjectVariable();
                            variabile.Name = buffer[0];
                            variabile.VarType = buffer[2];
                            variabile.IsVisible = ELSAVIAObjectDefs.GetIsVisible(def);
                            variabile.Description = ELSAVIAObjectDefs.GetDescription(def);

                            res.Add(variabile);

                        }
                        catch (Exception)
                        {
                        }

                    }
                }
            }

            if (isProp)
            {
                foreach (String def in defs)
                {
                    if (!String.IsNullOrEmpty(def))
                    {
                        String[] buffer = def.Split(new Char[] { '.', ' ' });

                        // Two or more parts means the line holds at least one '.' or space. The
                        // whole line, such as "Axis.Pos", becomes the name.
                        if (buffer.Length >= 2)
                        {
                            ELSAVIAObjectVariable variabile = new ELSAVIAObjectVariable();
                            variabile.Name = def;
                            variabile.IsProperty = true;
                            res.Add(variabile);
                        }
                    }
                }
            }

            if (isSDO)
            {
                foreach (String def in defs)
                {
                    if (!String.IsNullOrEmpty(def))
                    {
                        String[] buffer = def.Split(new Char[] { '.', ' ' });

                        // Four or more parts are needed, as in "Axis.Obj.Sub.Val". Shorter lines
                        // are skipped.
                        if (buffer.Length >= 4)
                        {
                            ELSAVIAObjectVariable variabile = new ELSAVIAObjectVariable();
                            variabile.Name = def;
                            variabile.IsSDOProperty = true;
                            res.Add(variabile);
                        }
                    }
                }
            }



            return res;
        }
        #endregion



        public String ToString(VarCollectionType varType)
        {
            StringBuilder buffer = new StringBuilder();

            foreach (ELSAVIAObjectVariable v in this)
            {
                // Each matching variable adds v.ToString() plus a line break. A VarCollectionType
                // value not handled by the switch gives an empty string.
                switch (varType)
                {
                    case VarCollectionType.vctGlobal:
                        if ((!v.IsProperty) && (!v.IsSDOProperty))
                        {
                            buffer.AppendLine(v.ToString());
                        }
                        break;
                    case VarCollectionType.vctSDO:
                        if (v.IsSDOProperty)
                        {
                            buffer.AppendLine(v.ToString());
                        }
                        break;
                    case VarCollectionType.vctProperty:
                        if (v.IsProperty)                        
                        {
                            buffer.AppendLine(v.ToString());
                        }
                        break;
                }
            }

            return buffer.ToString();
        }

    }
}
