/*
 * Turns the variable declarations reported by a code generator into two collections, one of plain
 * variables and one of static variables. The string overload splits source text into lines and
 * hands them to the list overload. That overload clears both collections and then sorts each
 * declaration by its space-separated words. The results are replaced on every call, so the
 * properties hold only the last parse.
 */
using System;
using System.Collections.Generic;
using LORDEZO.Core.Project.Variables;
using System.Linq;
using LORDEZO.Core.CodeGenerator;

namespace LORDEZO.Core.Project
{
    public class ELSAVIACodeVarsParser
    {
        protected ELSAVIAInternalVariablesCollection _variables = new ELSAVIAInternalVariablesCollection();
        public ELSAVIACodeVarsParser()
        {
        }

        public ELSAVIAInternalVariablesCollection Variables
        {
            get
            {
                return _variables;
            }
        }

        protected ELSAVIAStaticVariablesCollection _staticVars = new ELSAVIAStaticVariablesCollection();
        public ELSAVIAStaticVariablesCollection StaticVars
        {
            get
            {
                return _staticVars;
            }
        }

        public void ParseCodeForVariables(List<string> lines, IVTBCodeGenerator generator)
        {
            // Clearing comes before the generator check, so a null generator leaves both
            // collections empty.
            _variables.Clear();
            _staticVars.Clear();

            if (generator == null) return;
            IEnumerable<string> vars = generator.ParseCodeForVariables(lines);
            foreach (string v in vars)
            {
                // Words are split on single spaces, so doubled spaces produce empty words that
                // shift the positions read below.
                string[] p = v.Split(' ');
                if (p.Length >= 3)
                {
                    // The static keyword is matched in any case, on the form "static name as
                    // type": the name is word 1 and the type is word 3, and the as word is not
                    // checked.
                    if (string.Compare(p[0], "static", true) == 0)
                    {
                        if (p.Length >= 4)
                        {
                            ELSAVIAStaticVariable rec = new();
                            rec.Name = p[1];
                            rec.VarType = p[3];
                            if(v.Contains("'"))
                            {
                                string comms = v.Substring(v.IndexOf("'")+1);
                                rec.VarDescription = comms;
                            }
                            _staticVars.Add(rec);
                        }
                    }
                    else
                    {
                        // Here "as" must match exactly in lower case. "x as Integer 'counter"
                        // gives name x, type Integer and description counter, which is taken from
                        // after the first apostrophe.
                        if (string.Compare(p[1], "as") == 0)
                        {
                            ELSAVIAInternalVariable intVar = new();
                            intVar.Name = p[0];
                            intVar.VarType = p[2];
                            if (v.Contains("'"))
                            {
                                string comms = v.Substring(v.IndexOf("'") + 1);
                                intVar.VarDescription = comms;
                            }
                            _variables.Add(intVar);
                        }
                    }
                }
            }
        }

        public void ParseCodeForVariables(string code, IVTBCodeGenerator generator)
        {
            List<string> lines = new List<string>();
            // Splitting on both \r and \n turns each \r\n into an extra empty line in the list.
            string[] p = code.Split(new char[] { '\n', '\r' });
            lines.AddRange(p);

            ParseCodeForVariables(lines, generator);
        }
    }
}
