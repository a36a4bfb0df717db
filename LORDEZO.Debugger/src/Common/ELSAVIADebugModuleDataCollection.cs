/*
 * Loads debug data for every module found in the host's compile directory, with one entry per file
 * base name. All ".dbg" files are read for variables first, then all ".brk" files for breakpoints,
 * so a module that has both files ends up with both kinds of data in the same entry. An error in
 * one file is reported through the host's OutputDebugMessage and the remaining files are still
 * read. The result is false only when there is no host or the folder does not exist. In that case
 * the previous contents are kept, because Clear runs after those checks.
 */
using System;
using System.Collections.Generic;

namespace LORDEZO.Debugger.Common
{
    /// <summary>
    /// ELSAVIA debug module collection
    /// </summary>
    public class ELSAVIADebugModuleDataCollection : Dictionary<string, ELSAVIADebugModuleData>
    {
        /// <summary>
        /// The host supplies the folder to scan and the message sink. When it is null,
        /// LoadDebugFiles returns false without changing anything.
        /// </summary>
        protected IVTBDebuggerHost _host;

        public ELSAVIADebugModuleDataCollection(IVTBDebuggerHost host)
        {
            this._host = host;
        }

        /// <summary>
        /// Reads any debug file
        /// </summary>
        public bool LoadDebugFiles()
        {
            if (this._host == null)
            {
                return false;
            }

            string folderName = this._host.CompileDirectory;

            if (!System.IO.Directory.Exists(folderName)) { return false; }

            this.Clear();

            foreach (string filename in System.IO.Directory.GetFiles(folderName, "*.dbg"))
            {
                try
                {
                    ELSAVIADebugModuleData moduleData = null; ;
                    // Keys are upper-cased with the invariant culture, so "Main.dbg" and
                    // "main.brk" both fill the entry "MAIN".
                    string filenameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(filename).ToUpper(System.Globalization.CultureInfo.InvariantCulture);

                    if (!this.ContainsKey(filenameWithoutExtension))
                    {
                        moduleData = new ELSAVIADebugModuleData();
                        moduleData.Name = filenameWithoutExtension;
                        this.Add(moduleData.Name, moduleData);
                    }

                    moduleData = this[filenameWithoutExtension]; 

                    string[] lines = System.IO.File.ReadAllLines(filename);

                    // The entry is created before the file is read, so an empty or unreadable file
                    // still leaves a named module with no variables.
                    if (lines == null || lines.Length == 0) { continue; }
                    moduleData.ParseVariablesData(lines);
                }
                catch (Exception exc)
                {
                    if (this._host != null)
                    {
                        this._host.OutputDebugMessage(exc.Message);
                    }
                }
            }

            // This second pass finds the entries the first pass created and adds breakpoints to
            // them.
            foreach (string filename in System.IO.Directory.GetFiles(folderName, "*.brk"))
            {
                try
                {
                    ELSAVIADebugModuleData moduleData = null; ;
                    string filenameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(filename).ToUpper(System.Globalization.CultureInfo.InvariantCulture);

                    if (!this.ContainsKey(filenameWithoutExtension))
                    {
                        moduleData = new ELSAVIADebugModuleData();
                        moduleData.Name = filenameWithoutExtension;
                        this.Add(moduleData.Name, moduleData);
                    }

                    moduleData = this[filenameWithoutExtension];

                    string[] lines = System.IO.File.ReadAllLines(filename);

                    if (lines == null || lines.Length == 0) { continue; }
                    moduleData.ParseBreakPointsData(lines);
                }
                catch (Exception exc)
                {
                    if (this._host != null)
                    {
                        this._host.OutputDebugMessage(exc.Message);
                    }
                }
            }

            return true;
        }
    }
}
