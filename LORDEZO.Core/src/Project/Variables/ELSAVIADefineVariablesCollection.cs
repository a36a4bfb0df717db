/*
 * Holds the project's define constants, with lookup by name ignoring case, a text table dump,
 * range expansion and sorting. AddMultipleValues cuts the first brace group out of a pattern and
 * lexes it with the parser's lexer. A small state machine then pulls a start and a finish number
 * from the tokens, and the method returns a new collection of generated defines without changing
 * this one. Sort(int) stores a mode in a field and passes this object to List.Sort as the
 * comparer, so Compare uses the mode from the last Sort call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velrazo.Parsing.Lexer;
using System.Collections;
using System.Windows;
using Velrazo.Core.Utility;

namespace LORDEZO.Core.Project.Variables
{
    public class ELSAVIADefineVariablesCollection : List<ELSAVIADefineVariable>, IComparer<ELSAVIADefineVariable>
    {
        /// <summary>
        /// Sort mode read by Compare: 1 orders by value first, any other value orders by name only.
        /// </summary>
        int _idSort = 0;

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("#TABELLA DEFINE#");
            foreach (ELSAVIADefineVariable def in this)
            {                
                sb.AppendFormat("{0},{1}", def.Name, def.Val);
                sb.AppendLine();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Trova un define con il nome specificato
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public ELSAVIADefineVariable FindDefine(String name)
        {
            foreach (ELSAVIADefineVariable def in this)
            {
                // Match ignores case, and the first define found is returned, so later duplicates
                // of a name are never reached.
                if (String.Compare(name, def.Name, true) == 0)
                    return def;
            }
            return null;
        }

        /// <summary>
        /// Carica da una stringa
        /// </summary>
        /// <param name="str"></param>
        public void FromString(string str)
        {
        }

        
        /// <summary>
        /// Returns an empty collection whenever the pattern lacks a complete brace group or the
        /// tokens don't form a start and a finish.
        /// </summary>
        public ELSAVIADefineVariablesCollection AddMultipleValues(string nameTemplate, string str)
        {
            ELSAVIADefineVariablesCollection newCollection = new ELSAVIADefineVariablesCollection();

            // Only the first brace group counts: the text from the first '{' up to the next '}'.
            int pos = str.IndexOf('{');
            if (pos < 0)
                return newCollection;

            string intStr = str.Substring(pos);
            pos = intStr.IndexOf('}');
            if (pos < 0)
                return newCollection;

            intStr = intStr.Substring(0, pos + 1);
            // Every occurrence of that group becomes the placeholder #N, which each generated
            // value later fills with its number.
            string baseName = str.Replace(intStr, "#N");

            PxLexer lex = new PxLexer();
            lex.Initialize(intStr);

            PxTokensCollection tokens = new PxTokensCollection();
            // Collects tokens until the lexer returns null or either end marker.
            while (true)
            {
                PxToken token = lex.GetToken();
                if (token == null)
                    break;
                if (token.TkType == PxTokenType.EndOfFile)
                    break;
                if (token.TkType == PxTokenType.EndOfInput)
                    break;
                tokens.Add(token);
            }

            bool valid = false;
            int start = Int32.MinValue;
            int finish = Int32.MinValue;

            // States: 0 waits for '{', 1 for the start number, 2 counts commas up to the second, 3
            // waits for the finish number, 4 for '}'. Tokens that don't fit the current state are
            // skipped, so a number between the two commas is ignored.
            int cntBracket = 0;
            int stat = 0;
            foreach (PxToken token in tokens)
            {
                if ((stat == 0) && (token.TkType == PxTokenType.OpenBrace))
                {
                    stat = 1;
                }
                else if ((stat == 1) && (token.TkType == PxTokenType.Number))
                {
                    start = Convert.ToInt32(token.Value);
                    stat = 2;
                }
                else if ((stat == 2) && (token.TkType == PxTokenType.Comma))
                {
                    cntBracket++;
                    if (cntBracket == 2)
                    {
                        stat = 3;
                        continue;
                    }

                }
                else if ((stat == 3) && (token.TkType == PxTokenType.Number))
                {
                    finish = Convert.ToInt32(token.Value);
                    stat = 4;
                }

                else if ((stat == 4) && (token.TkType == PxTokenType.CloseBrace))
                {
                    valid = true;
                    stat = -1;

                }

            }

            // A token stream that never reached the closing brace after the finish number gives an
            // empty collection.
            if (!valid)
                return newCollection;

            if (string.IsNullOrEmpty(nameTemplate))
                nameTemplate = "Define_";

            // The range is inclusive, and no define is made when start exceeds finish. Example:
            // empty nameTemplate and str "IN{1,0,3}" give Define_1 = IN1, Define_2 = IN2, Define_3
            // = IN3.
            while (start <= finish)
            {
                ELSAVIADefineVariable newVar = new ELSAVIADefineVariable();
                newVar.Name = nameTemplate + start.ToString();
                newVar.Val = baseName.Replace("#N", start.ToString());
                newCollection.Add(newVar);
                start++;
            }

            return newCollection;
        }

        public string GetCompilerString()
        {
            string s = string.Empty;

            return s;
        }


        /// <summary>
        /// The mode must be stored before sorting, because List.Sort calls back into Compare on
        /// this same object.
        /// </summary>
        public void Sort(int idSort)
        {
            _idSort = idSort;
            base.Sort(this);
        }

        /// <summary>
        /// A null on either side counts as equal. With mode 1, values are compared with the utility
        /// StringLogicalComparer, and names are compared ignoring case only when the values tie.
        /// </summary>
        public int Compare(ELSAVIADefineVariable x, ELSAVIADefineVariable y)
        {
            if (x == null)
                return 0;
            if (y == null)
                return 0;
            int val = 0;

            if (_idSort == 1)
            {
                val = StringLogicalComparer.Compare(x.Val, y.Val);
                if (val != 0)
                    return val;
            }
            return String.Compare(x.Name, y.Name, true);
        }

    }
}
