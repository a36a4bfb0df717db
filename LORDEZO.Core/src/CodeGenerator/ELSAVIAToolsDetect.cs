/*
 * Finds installed .NET Framework versions in the registry under HKLM\SOFTWARE\Microsoft\NET
 * Framework Setup\NDP and keeps them in a static list that GetFrameworksDefs filters by type.
 * FindFrameworks must run first; it clears the list and fills it again. Each subkey of NDP adds at
 * most one entry: from its own InstallPath value or, failing that, from the first child key that
 * has one. Every entry found is typed CSharpPC, and a version without a dot gets ".0" appended.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace LORDEZO.Core.CodeGenerator
{
    /// <summary>
    /// Read-only description of one framework; all four values are fixed by the constructor.
    /// </summary>
    public class FrameworkDefs
    {
        private FrameworkType _frameworkType;
        private string _name = string.Empty;
        private string _version = string.Empty;
        private string _installPath = string.Empty;

        public FrameworkDefs(string name, string ver, string path, FrameworkType typ)
        {
            _name = name;
            _version = ver;
            _installPath = path;
            _frameworkType = typ;
        }

        public FrameworkType FrameworkType
        {
            get
            {
                return _frameworkType;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string Version
        {
            get
            {
                return _version;
            }
        }

        public string InstallPath
        {
            get
            {
                return _installPath;
            }
        }

        /// <summary>
        /// Returns the registry key name, for example "v4".
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Collection class for FrameworkDefs
    /// </summary>
    /// <remarks>FrameworkDefs</remarks>
    public class FrameworksCollection : List<FrameworkDefs>
    {
        public FrameworksCollection()
        {

        }
    }

    /// <summary>
    /// Class that gather all available .NET frameworks on the computer.
    /// </summary>
    /// <remarks>FrameworksCollection, FrameworkDefs</remarks>
    public class ELSAVIAFrameworksFinder
    {
        /// <summary>
        /// Shared by every caller; FindFrameworks fills it and GetFrameworksDefs reads it.
        /// </summary>
        private static FrameworksCollection _frameworks = new FrameworksCollection();

        private static string _msRegKey = @"SOFTWARE\Microsoft\";
        private static string _regKeyBase = string.Empty;

        /// <summary>
        /// Finds all available frameworks
        /// </summary>
        public static void FindFrameworks()
        {
            _frameworks.Clear();

            RegistryKey localKey = Registry.LocalMachine;

            string key = _msRegKey + @"NET Framework Setup\NDP";
            // OpenSubKey returns null when the NDP key is absent, and the list then stays empty.
            localKey = localKey.OpenSubKey(key);

            if (localKey != null)
            {
                string[] subnames = localKey.GetSubKeyNames();

                foreach (string subkey in subnames)
                {
                    RegistryKey rkb = localKey.OpenSubKey(subkey);
                    if (rkb != null)
                    {
                        string[] vals = rkb.GetValueNames();
                        bool founded = false;
                        foreach (string v in vals)
                        {
                            // Value names are matched exactly, so only "InstallPath" with this
                            // casing counts.
                            if (v == "InstallPath")
                            {
                                object obj = rkb.GetValue(v);
                                if (obj != null)
                                {
                                    string path = obj.ToString();
                                    string ver = subkey;
                                    // Example: key "v4" gives version "v4.0", while "v3.5" is kept
                                    // as is.
                                    if (ver.Contains(".") == false)
                                        ver = ver + ".0";
                                    FrameworkDefs def = new FrameworkDefs(subkey, ver, path, FrameworkType.CSharpPC);
                                    _frameworks.Add(def);
                                    founded = true;
                                    break;
                                }
                            }
                        }

                        // Example: if "v4" has no InstallPath but its child keys do, the first
                        // child listed with one supplies the path. Name and version still come
                        // from "v4", so a single entry "v4" / "v4.0" is added.
                        if (founded == false)
                        // probe next level keys
                        {
                            string[] subsubnames = rkb.GetSubKeyNames();

                            foreach (string subsubkey in subsubnames)
                            {
                                RegistryKey rkbb = rkb.OpenSubKey(subsubkey);
                                if (rkbb != null)
                                {
                                    string[] vals2 = rkbb.GetValueNames();
                                    // Reset for each child, so only this child's values decide
                                    // whether the search stops.
                                    founded = false;
                                    foreach (string v in vals2)
                                    {
                                        if (v == "InstallPath")
                                        {
                                            object obj = rkbb.GetValue(v);
                                            if (obj != null)
                                            {
                                                string path = obj.ToString();
                                                string ver = subkey;
                                                if (ver.Contains(".") == false)
                                                    ver = ver + ".0";
                                                FrameworkDefs def = new FrameworkDefs(subkey, ver, path, FrameworkType.CSharpPC);
                                                _frameworks.Add(def);
                                                founded = true;
                                                break;
                                            }
                                        }
                                    }
                                    // Stops at the first child with a path, so each top-level key
                                    // adds at most one entry.
                                    if (founded)
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Return frameworks collection for specified framework type
        /// </summary>
        /// <param name="typ">Framework type</param>
        /// <returns>Collection of frameworks</returns>
        public static FrameworksCollection GetFrameworksDefs(FrameworkType typ)
        {
            // Builds a new collection on each call that shares the FrameworkDefs instances. It is
            // empty if FindFrameworks has not run or no entry has this type.
            FrameworksCollection col = new FrameworksCollection();
            foreach (FrameworkDefs def in _frameworks)
            {
                if (def.FrameworkType == typ)
                    col.Add(def);
            }
            return col;
        }
    }
}
