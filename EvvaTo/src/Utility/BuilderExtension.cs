/*
 * Adds a Split overload whose bool argument is ignored; empty entries are always removed.
 */
using System;

namespace EvvaTo.Utility
{
    internal static class BuilderExtension
    {
        public static string[] Split(this string str, char[] separators, bool removeEmpty)
        {
            return str.Split(separators, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
