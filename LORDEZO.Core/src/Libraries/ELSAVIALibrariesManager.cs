/*
 * Reads a library source file and cuts it into chunks, each running from a Function keyword to the
 * next EndFunction keyword, both matched as whole words in any case. Each chunk gets a line break
 * appended and is parsed into a library function, which is stored under its parsed name. When two
 * chunks yield the same name, the first one is kept.
 */
using System.IO;
using System.Text.RegularExpressions;

namespace LORDEZO.Core.Libraries
{
    public class ELSAVIALibrariesManager
    {
        ELSAVIALibraryFunctionsCollection _functions = new();
        public ELSAVIALibraryFunctionsCollection Functions
        {
            get { return _functions; }
        }

        public void LoadLibrary(string path)
        {
            // A missing file is ignored, and the collection is left as it was.
            if (!File.Exists(path)) return;
            using StreamReader reader = new(path);
            string libCode = reader.ReadToEnd();

            int lastIndex = 0;
            Regex regexFn = new(@"\bFunction\b", RegexOptions.IgnoreCase);
            Regex regexEndFn = new(@"\bEndFunction\b", RegexOptions.IgnoreCase);
            string code = string.Empty;
            while (true)
            {
                Match match = regexFn.Match(libCode, lastIndex);
                if (!match.Success) break;
                lastIndex = match.Index;
                match = regexEndFn.Match(libCode, lastIndex);
                if (!match.Success) break;
                code = libCode.Substring(lastIndex, ((match.Index + match.Length) - lastIndex)) + "\r\n";

                ELSAVIALibraryFunction lbf = new();
                if (lbf.ParseCode(code))
                {
                    if (!Functions.ContainsKey(lbf.Name))
                    {
                        Functions.Add(lbf.Name, lbf);
                    }
                }
                // The search can resume at the EndFunction match, because \bFunction\b cannot
                // match inside EndFunction: there is no word boundary before its F.
                lastIndex = match.Index;
            }
        }
    }
}
