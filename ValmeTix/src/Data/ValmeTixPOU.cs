using System.Text.RegularExpressions;

namespace ValmeTix.Data
{
    /// <summary>
    /// A program unit: its name, kind, language and source. Find and Replace work on the lines of
    /// the source; a ladder unit works on its networks instead.
    /// </summary>
    public class ValmeTixPOU
    {
        private string _sourceCode = string.Empty;

        public string Name { get; set; } = string.Empty;

        public ValmeTixPOUType POUType { get; set; }

        public ValmeTixPOUSourceType SourceType { get; set; }

        /// <summary>
        /// Never null: null is stored as an empty text.
        /// </summary>
        public virtual string SourceCode
        {
            get { return _sourceCode; }
            set { _sourceCode = value ?? string.Empty; }
        }

        /// <summary>
        /// One reference for each match: Row is the line index (lines end at '\n'), Column the
        /// character index in the line, Text the trimmed line. An empty text finds nothing.
        /// </summary>
        public virtual ValmeTixReferencesCollection Find(string text, bool wholeWord, bool caseSensitive)
        {
            ValmeTixReferencesCollection res = new ValmeTixReferencesCollection();
            Regex rx = CreateFindRegex(text, wholeWord, caseSensitive);
            if (rx == null) return res;

            string[] lines = SourceCode.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                foreach (Match m in rx.Matches(lines[i]))
                {
                    ValmeTixReference r = new ValmeTixReference();
                    r.Text = lines[i].Trim();
                    r.Location = new ValmeTixLocation(i, m.Index);
                    res.Add(r);
                }
            }
            return res;
        }

        /// <summary>
        /// Replaces every match that Find would report.
        /// </summary>
        public virtual void Replace(string text, string replace, bool wholeWord, bool caseSensitive)
        {
            Regex rx = CreateFindRegex(text, wholeWord, caseSensitive);
            if (rx == null) return;
            SourceCode = ReplaceAll(rx, SourceCode, replace);
        }

        /// <summary>
        /// The matcher of Find and Replace: a whole word has no letter, digit or '_' on either
        /// side. Null for an empty text.
        /// </summary>
        protected static Regex CreateFindRegex(string text, bool wholeWord, bool caseSensitive)
        {
            if (string.IsNullOrEmpty(text)) return null;
            string pattern = Regex.Escape(text);
            if (wholeWord) pattern = @"(?<!\w)" + pattern + @"(?!\w)";
            RegexOptions opt = caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
            return new Regex(pattern, opt);
        }

        /// <summary>
        /// The replacement is taken literally ('$' has no meaning).
        /// </summary>
        protected static string ReplaceAll(Regex rx, string source, string replace)
        {
            return rx.Replace(source, m => replace ?? string.Empty);
        }
    }
}
