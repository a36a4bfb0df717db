/*
 * Builds text reports from PxVersionAttribute entries found on assemblies and on their types. Each
 * report starts with a dashed header naming the assembly or type, followed by one line per
 * attribute's Data in ascending Id order. The directory method loads every file that matches the
 * filter and joins the per-assembly reports. The type method returns one report per type, keyed by
 * the type's full name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Velrazo
{
    public class PxVersionReader
    {
        /// <summary>
        /// Any file that fails to load or to report, such as a non-assembly file or one with
        /// duplicate Ids, is silently skipped, and an empty directory yields an empty string.
        /// </summary>
        public string GetAssembliesVersionDescription(string path, string filter)
        {
            StringBuilder description = new StringBuilder();

            string[] files = Directory.GetFiles(path, filter);

            foreach (string file in files)
            {
                try
                {
                    Assembly asm = Assembly.LoadFrom(file);

                    if (asm == null)
                    {
                        continue;
                    }

                    // The report already ends with a newline, so AppendLine adds a blank line that
                    // separates assemblies.
                    description.AppendLine(GetAssemblyVersionDescription(asm));
                }
                catch
                {
                }
            }

            return description.ToString();
        }

        public string GetAssemblyVersionDescription(string filename)
        {
            Assembly asm = Assembly.LoadFrom(filename);

            if (asm == null)
            {
                return String.Empty;
            }

            return GetAssemblyVersionDescription(asm);
        }

        public string GetAssemblyVersionDescription(Assembly asm)
        {
            if (asm == null)
            {
                return String.Empty;
            }

            StringBuilder description = new StringBuilder();

            // ids gives the print order, and entries maps each Id to its Data.
            List<int> ids = new List<int>();
            Dictionary<int, string> entries = new Dictionary<int, string>();

            description.AppendLine("------------------------------------------------------------------");
            description.AppendLine("Assembly -> " + asm.FullName);
            description.AppendLine("------------------------------------------------------------------");

            object[] objs = asm.GetCustomAttributes(typeof(PxVersionAttribute), true);

            foreach (object obj in objs)
            {
                PxVersionAttribute attr = obj as PxVersionAttribute;

                if (attr != null)
                {
                    ids.Add(attr.Id);
                    // Two entries with the same Id make Add throw ArgumentException, so Ids must
                    // be unique within an assembly.
                    entries.Add(attr.Id, attr.Data);
                }
            }

            // For example, Ids 3, 1 and 2 print the Data of 1, then 2, then 3 beneath the header.
            ids.Sort();

            foreach (int id in ids)
            {
                description.AppendLine(entries[id]);
            }

            return description.ToString();
        }

        /// <summary>
        /// Unlike the directory method, load failures here propagate to the caller.
        /// </summary>
        public PxVersionDescriptions GetAssemblyTypesVersionDescription(string filename)
        {
            Assembly asm = Assembly.LoadFrom(filename);

            if (asm == null)
            {
                return null;
            }

            return GetAssemblyTypesVersionDescription(asm);
        }

        public PxVersionDescriptions GetAssemblyTypesVersionDescription(Assembly asm)
        {
            PxVersionDescriptions descs = new PxVersionDescriptions();

            Type[] types = asm.GetTypes();

            if (types == null)
            {
                return null;
            }

            foreach (Type type in types)
            {
                StringBuilder description = new StringBuilder();

                List<int> ids = new List<int>();
                Dictionary<int, string> entries = new Dictionary<int, string>();

                description.AppendLine("------------------------------------------------------------------");
                description.AppendLine("Type -> " + type.FullName);
                description.AppendLine("------------------------------------------------------------------");

                // With inherit set to true, a type also receives its base classes' entries, so a
                // base and a derived type that share an Id make the Add below throw.
                object[] objs = type.GetCustomAttributes(typeof(PxVersionAttribute), true);

                foreach (object obj in objs)
                {
                    PxVersionAttribute attr = obj as PxVersionAttribute;

                    if (attr != null)
                    {
                        ids.Add(attr.Id);
                        entries.Add(attr.Id, attr.Data);
                    }
                }

                ids.Sort();

                foreach (int id in ids)
                {
                    description.AppendLine(entries[id]);
                }

                // Every type gets an entry, even one with no attributes, in which case the entry
                // holds just its header.
                descs.Add(type.FullName,description.ToString());
            }

            return descs;
        }
    }
}
