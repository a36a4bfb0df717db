using System;
using System.Collections.Generic;
using System.IO;

namespace LORDEZO.Tests
{
    /// <summary>
    /// The folders that a test makes; the test class's Dispose deletes them (the tests run one at
    /// a time).
    /// </summary>
    internal static class TempFolder
    {
        private static readonly List<string> _made = new List<string>();

        public static string New(string parent, string prefix)
        {
            string dir = Path.Combine(parent, prefix + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            _made.Add(dir);
            return dir;
        }

        public static void DeleteAll()
        {
            foreach (string dir in _made)
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            _made.Clear();
        }
    }
}
