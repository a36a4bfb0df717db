/*
 * Maps struct names to struct definitions read from a text file. ImportFromFile works in two
 * passes. The first pass collects the trimmed lines between "#BEGIN STRUCT" and "#END STRUCT". The
 * second pass hands each "#TYPE DEF" … "#END TYPE" block within those lines to
 * ELSAVIAMonitorStruct.ImportFromLines, and a later block with the same name replaces an earlier
 * one. Find gives callers a null-returning lookup instead of the indexer's exception.
 */
using System.Collections.Generic;
using System.IO;

namespace EvvaTo.Monitor.ELSAVIA
{
    public class ELSAVIAMonitorStructsCollection : Dictionary<string, ELSAVIAMonitorStruct>
    {
        public ELSAVIAMonitorStructsCollection()
        {
        }

        /// <summary>
        /// Import Struct collection from file
        /// </summary>
        /// <param name="filename">The filename where to load the collection</param>
        /// <returns>True if operation is successful, false otherwise</returns>
        public bool ImportFromFile(string filename)
        {
            // The method returns false only for a missing or empty file; it returns true even when
            // no struct section is found or a block fails to parse.
            bool ret = true;
            if (!File.Exists(filename))
            {
                return false;
            }

            string[] lines = File.ReadAllLines(filename);
            if (lines == null)
            {
                return false;
            }
            if (lines.Length == 0)
            {
                return false;
            }

            List<string> strurLines = new List<string>();
            bool init = false;
            // Pass one: lines before "#BEGIN STRUCT" are ignored. Without "#END STRUCT",
            // collection runs to the end of the file, and the marker lines themselves are never
            // stored.
            foreach (string line in lines)
            {
                string data = line.Trim();
                if (!init)
                {
                    if (string.Compare("#BEGIN STRUCT", data) == 0)
                    {
                        init = true;
                    }
                }
                else
                {
                    if (init)
                    {
                        if (string.Compare("#END STRUCT", data) == 0)
                        {
                            // Only the first STRUCT section is read; anything after its end marker
                            // is ignored.
                            break;
                        }
                    }
                    strurLines.Add(data);
                }
            }
            if (strurLines.Count <= 0)
            {
                return ret;
            }

            List<string> structDef = new List<string>();
            init = false;
            // Pass two: lines outside a TYPE DEF block are skipped. A block left open at the end
            // is never imported.
            foreach (string line in strurLines)
            {
                string data = line.Trim();
                if (!init)
                {
                    if (string.Compare("#TYPE DEF", data) == 0)
                    {
                        init = true;
                        // The buffer is reused for every block, so it is emptied at each block
                        // start to keep earlier blocks' lines out.
                        structDef.Clear();
                    }
                }
                else
                {
                    if (init)
                    {
                        if (string.Compare("#END TYPE", data) == 0)
                        {
                            ELSAVIAMonitorStruct st = new ELSAVIAMonitorStruct();
                            // For the block lines "S 2 8", "S.a" and "S.b", this gives struct S
                            // with VectorSize 2, ByteSize 8 and items a and b. A first line with
                            // fewer than three words makes ImportFromLines return false, and the
                            // block is dropped.
                            if (st.ImportFromLines(structDef.ToArray()))
                            {
                                if (!ContainsKey(st.Name))
                                {
                                    Add(st.Name, st);
                                }
                                else
                                {
                                    this[st.Name] = st;
                                }
                            }
                            init = false;
                            continue;
                        }
                    }
                    structDef.Add(data);
                }
            }
            return ret;
        }

        /// <summary>
        /// Find an Elf file Struct by his name in an ELSAVIAMonitorStructsCollection
        /// </summary>
        /// <param name="name">The name of the Struct to find</param>
        /// <returns>The found Struct, if any, null otherwise</returns>
        public ELSAVIAMonitorStruct Find(string name)
        {
            // Returns null for an unknown name instead of throwing KeyNotFoundException; name
            // matching is the dictionary's default, case-sensitive comparison.
            if (!ContainsKey(name))
            {
                return null;
            }
            return this[name];
        }
    }
}
