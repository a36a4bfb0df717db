/*
 * Shortens a backslash-separated path for display: it keeps the first two segments and the last
 * one, and replaces middle segments with "..." until the length fits.
 */
using System.Collections.Generic;
using System.Linq;

namespace NgProg.Core
{
    public class PxPathManipulator
    {
        public static string PathShortener(string path, int maxLength)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            if (path.Length <= maxLength)
            {
                return path;
            }

            List<string> pathList = new List<string>(path.Split('\\'));
            // A path with no backslash cannot be shortened.
            if (pathList.Count <= 1)
            {
                return path;
            }
            string firstPart = pathList[0] + "\\" + pathList[1];
            pathList.RemoveAt(1);
            pathList.RemoveAt(0);
            // With only two segments there is no last part apart from the first part to keep.
            if (pathList.Count <= 0)
            {
                return path;
            }
            string lastPart = pathList[pathList.Count - 1];
            pathList.RemoveAt(pathList.Count - 1);
            pathList.Insert(0, "...");

            // The estimate counts each remaining entry plus one separator per entry. For
            // "C:\a\bb\ccc\file.txt" with maxLength 15: 4 + 8 + (3+2+3) + 3 = 23, so "bb" is
            // dropped, then 4 + 8 + (3+3) + 2 = 20, so "ccc" is dropped. When only "..." is left
            // the loop stops even if the result is still too long.
            while (pathList.Count > 1)
            {
                if ((firstPart.Length + lastPart.Length + pathList.Sum(p => p.Length) + pathList.Count) <= maxLength)
                {
                    break;
                }
                pathList.RemoveAt(1);
            }
            string mid = "";
            pathList.ForEach(p => { mid += p + "\\"; });
            return firstPart + mid + lastPart;
        }
    }
}
