/*
 * Holds one parsed library function, plus the dictionaries that group functions by name and
 * libraries by name.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace LORDEZO.Core.Libraries
{
    public class ELSAVIALibraryFunction
    {
        string _name = string.Empty;
        public string Name
        {
            get { return _name; }
        }

        string _code = string.Empty;
        public string Code
        {
            get { return _code; }
        }

        string _help = string.Empty;
        public string Help
        {
            get { return _help; }
        }

        public bool ParseCode(string code)
        {
            // Name is everything from the start of the code through the first Function keyword and
            // the token after it. The token stops at whitespace or an apostrophe, so "Function
            // Foo(a)\r\n..." gives "Function Foo(a)". Help receives the same text.
            Regex regex = new(@"\b(Function)[ \t]+[^\s']+", RegexOptions.IgnoreCase);
            Match match = regex.Match(code);
            if (!match.Success) return false;
            _name = code.Substring(0, match.Index + match.Length);
            _help = _name;
            _code = code;
            return true;
        }
    }

    public class ELSAVIALibraryFunctionsCollection : Dictionary<string, ELSAVIALibraryFunction>
    {
    }

    public class ELSAVIALibrariesCollection : Dictionary<string, ELSAVIALibraryFunctionsCollection>
    {
    }
}
