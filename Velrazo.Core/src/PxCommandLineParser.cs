using System.Collections.Generic;
using System.Text;

namespace Velrazo.Core
{
    /// <summary>
    /// Splits a whole command line (program name first, quoted words kept together) into the
    /// switches added with AddSwitch and the other words, the parameters.
    /// </summary>
    public class PxCommandLineParser
    {
        private readonly string _commandLine;
        private readonly Dictionary<string, PxCommandLineSwitch> _switches = new Dictionary<string, PxCommandLineSwitch>();
        private readonly Dictionary<string, string> _found = new Dictionary<string, string>();

        public PxCommandLineParser(string commandLine)
        {
            _commandLine = commandLine ?? string.Empty;
            Parameters = new List<string>();
        }

        /// <summary>
        /// Words that are not switches, in their order.
        /// </summary>
        public List<string> Parameters { get; private set; }

        /// <summary>
        /// The switches added with AddSwitch, each with its text and description.
        /// </summary>
        public IEnumerable<PxCommandLineSwitch> AvailableSwitches
        {
            get { return _switches.Values; }
        }

        /// <summary>
        /// The switch's text when the switch is on the command line, otherwise null.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string value;
                return _found.TryGetValue(name, out value) ? value : null;
            }
        }

        public void AddSwitch(string name, string value, string description)
        {
            _switches[name] = new PxCommandLineSwitch(name, value, description);
        }

        public void Parse()
        {
            Parameters.Clear();
            _found.Clear();
            List<string> words = SplitWords(_commandLine);
            // The first word is the program itself.
            for (int i = 1; i < words.Count; i++)
            {
                string word = words[i];
                PxCommandLineSwitch sw = FindSwitch(word);
                if (sw != null)
                    _found[sw.Name] = sw.Value;
                else
                    Parameters.Add(word);
            }
        }

        private PxCommandLineSwitch FindSwitch(string word)
        {
            foreach (PxCommandLineSwitch sw in _switches.Values)
            {
                if (string.Compare(sw.Value, word, true) == 0)
                    return sw;
            }
            return null;
        }

        private static List<string> SplitWords(string line)
        {
            List<string> words = new List<string>();
            StringBuilder word = new StringBuilder();
            bool quoted = false;
            bool inWord = false;
            foreach (char ch in line)
            {
                if (ch == '"')
                {
                    quoted = !quoted;
                    inWord = true;
                }
                else if (char.IsWhiteSpace(ch) && !quoted)
                {
                    if (inWord)
                        words.Add(word.ToString());
                    word.Length = 0;
                    inWord = false;
                }
                else
                {
                    word.Append(ch);
                    inWord = true;
                }
            }
            if (inWord)
                words.Add(word.ToString());
            return words;
        }
    }
}
