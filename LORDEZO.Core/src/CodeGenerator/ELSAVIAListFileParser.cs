/*
 * Reads a list file into a static list holding the first space-separated token of each non-empty
 * line that contains no '*'. Load clears the list first, so a missing file returns false and
 * leaves Files empty.
 */
using System;
using System.Collections.Generic;

namespace LORDEZO.Core.CodeGenerator
{
    class ELSAVIAListFileParser
    {
        private static List <string> _files = new List<string>();

        public static List <string> Files
        {
            get { return _files; }
        }

        public static bool Load(string file)
        {
            _files.Clear();

            if(System.IO.File.Exists(file) == false) return false;
            
            string text;
            using (System.IO.StreamReader reader = new System.IO.StreamReader(file))
            {
                text = reader.ReadToEnd();
            }

            // Splitting on both '\r' and '\n' turns each CRLF into an empty entry, which the next
            // check skips.
            string[] lines =  text.Split(new char[] { '\r', '\n'});

            foreach(string line in lines)
            {
                if (string.IsNullOrEmpty(line)) continue;
                if (line.Contains("*")) continue;
                // Example: "main.obj 120 4" adds "main.obj". A line starting with a space adds an
                // empty string.
                string[] firstTables = line.Split(new char[] { ' ' });
                if (firstTables.Length == 0) continue;
                _files.Add(firstTables[0]);
            }
            
            return true;
        }    
    }
}
