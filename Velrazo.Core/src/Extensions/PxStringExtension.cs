using System;
using System.Text;

namespace Velrazo.Core.Extensions
{
    public static class PxStringExtension
    {
        /// <summary>
        /// Whether value is in source; caseSensitive false ignores case.
        /// </summary>
        public static bool Contains(this string source, string value, bool caseSensitive)
        {
            if (source == null || value == null)
                return false;
            return source.IndexOf(value, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Inserts chars, count times, at position.
        /// </summary>
        public static string AddCharsAtPosition(this string source, string chars, int count, int position)
        {
            StringBuilder inserted = new StringBuilder();
            for (int i = 0; i < count; i++)
                inserted.Append(chars);
            return source.Insert(position, inserted.ToString());
        }
    }
}
