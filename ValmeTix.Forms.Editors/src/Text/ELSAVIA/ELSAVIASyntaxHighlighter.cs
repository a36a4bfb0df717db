/*
 * Adds the ELSAVIA language to a FastColoredTextBox highlighter. For ELSAVIA, highlighting sets
 * the editor's comment prefix and bracket pair, and auto-indent runs a keyword rule chain. Every
 * other language falls back to the base highlighter. XML syntax descriptions are parsed once and
 * cached under a single key.
 */
using System.Text.RegularExpressions;
using System.Xml;
using FastColoredTextBoxNS;

namespace ValmeTix.Forms.Editors.Text.ELSAVIA
{
    public class ELSAVIASyntaxHighlighter : SyntaxHighlighter
    {
        protected Regex _reBrownStyle;
        protected Regex _reGrayStyle;
        protected Regex _reGreenStyle;
        protected Regex _reMagentaStyle;
        protected Regex _reBoldStyle;
        protected Regex _reBlueStyle;
        public ELSAVIASyntaxHighlighter()
        {
            // The non-greedy match keeps two strings on one line apart. Multiline lets $ stop at
            // each line end, so the gray and green patterns run from the quote to the end of that
            // line only.
            _reBrownStyle = new System.Text.RegularExpressions.Regex("\".*?\"", System.Text.RegularExpressions.RegexOptions.Compiled);
            _reGrayStyle = new System.Text.RegularExpressions.Regex(@"'///.*$", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);
            _reGreenStyle = new System.Text.RegularExpressions.Regex(@"'.*$", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);
            // Matches numbers such as 42, 3.14 or 1e-5.
            _reMagentaStyle = new System.Text.RegularExpressions.Regex(@"\b\d+[\.]?\d*([eE]\-?\d+)?\b");
            // The range group holds only the type name, for example Foo in "Class Foo".
            _reBoldStyle = new System.Text.RegularExpressions.Regex(@"\b(Class|Structure|Enum|Interface)[ ]+(?<range>\w+?)\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
            // The # directives have no leading \b because # is not a word character, so a boundary
            // before it would fail at line start.
            _reBlueStyle = new System.Text.RegularExpressions.Regex(@"\b(as|Char|else|Endfunction|Endselect|EndIf|False|For|Function|GoSub|GoTo|If|Long|Loop|Next|return|Select|Then|To|True|While)\b|(#Const|#Else|#ElseIf|#End|#If|#Region|#EndRegion|#VarsDef|#EndVarsDef)\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
        }



        public override void HighlightSyntax(Language language, Range range)
        {
            if (language == Language.ELSAVIA)
            {
                ELSAVIASyntaxHighlight(range);
            }
            else
                base.HighlightSyntax(language, range);
        }


        /// <summary>
        /// The text is parsed only while no "Project" entry exists; after that, the cached
        /// descriptor is used whatever XML is passed.
        /// </summary>
        public override void HighlightSyntax(string XMLdescriptionFile, Range range)
        {
            SyntaxDescriptor desc = null;
            if (descByXMLfileNames.ContainsKey("Project"))
                desc = descByXMLfileNames["Project"];
            else
            {
                XmlDocument dom = new XmlDocument();
                // With no resolver, the parser fetches no external DTD or entity.
                dom.XmlResolver = null;
                dom.LoadXml(XMLdescriptionFile);
                desc = ParseXmlDescription(dom);
                descByXMLfileNames["Project"] = desc;
            }
            HighlightSyntax(desc, range);
        }

        public virtual SyntaxDescriptor FindSyntaxDescriptor(string name)
        {
            if(descByXMLfileNames.ContainsKey(name))
                return descByXMLfileNames[name];

            return null;
        }


        public virtual void ELSAVIASyntaxHighlight(Range range)
        {
            // A '\0' bracket leaves the editor with a single bracket pair.
            range.tb.CommentPrefix = "'";
            range.tb.LeftBracket = '(';
            range.tb.RightBracket = ')';
            range.tb.LeftBracket2 = '\0';
            range.tb.RightBracket2 = '\0';
        }


        /// <summary>
        /// Custom indentation code
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public override void AutoIndentNeeded(object sender, AutoIndentEventArgs args)
        {
            if ((sender as FastColoredTextBox).Language == Language.ELSAVIA)
            {
                ELSAVIAAutoIndentNeeded(sender, args);
                return;
            }
            base.AutoIndentNeeded(sender, args);
        }

        /// <summary>
        /// The rules are tried in order and the first match wins, all ignoring case. For example,
        /// "EndFunction" hits the closer rule before the Function rule.
        /// </summary>
        public virtual void ELSAVIAAutoIndentNeeded(object sender, AutoIndentEventArgs args)
        {
            //block
            if (Regex.IsMatch(args.LineText, @"^\s*(If|While|For|Do|Try|With|Using|Select|#VarsDef)\b", RegexOptions.IgnoreCase))
            {
                args.ShiftNextLines = args.TabLength; 
                return;
            }
            if (Regex.IsMatch(args.LineText, @"^\s*(EndFunction|End|Endselect|EndIf|Next|Loop|#EndVarsDef)\b", RegexOptions.IgnoreCase))
            {
                // The closing line itself moves back, and so does everything after it.
                args.Shift = -args.TabLength;
                args.ShiftNextLines = -args.TabLength; 
                return;
            }
            if (Regex.IsMatch(args.LineText, @"\b(Function)\b", RegexOptions.IgnoreCase))
            {
                args.ShiftNextLines = args.TabLength; 
                return;
            }

            // A line with code after Then, such as "ElseIf a Then b", keeps its indentation and
            // skips the Else rule below.
            if (Regex.IsMatch(args.LineText, @"\b(Then)\s*\S+", RegexOptions.IgnoreCase))
                return;

            if (Regex.IsMatch(args.LineText, @"^\s*(Else|ElseIf|Select|Catch|Finally)\b", RegexOptions.IgnoreCase))
            {
                // Only this line moves back, so the body that follows stays indented.
                args.Shift = -args.TabLength; 
                return;
            }

            //end of statement
            if (args.PrevLineText.TrimEnd().EndsWith("_"))
            {
                // A line after one ending in "_" continues that statement and is indented one tab
                // further.
                args.Shift = args.TabLength;
                return;
            }
        }
    }
}
