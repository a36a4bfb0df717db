/*
 * Builds an XML monitor file for a project from its build settings and from files found in the
 * application folder. Generate copies connection and timing values from the PxBuildFileManager
 * into the settings collection. It then runs the loaders in a fixed order, each filling one of the
 * collections held in fields, and saves those collections under a MonitorData root. The
 * collections live as long as the instance: variables are cleared before each import, structs are
 * replaced, and memory regions are appended without clearing. Defines depend on variables already
 * being loaded, because each alias is looked up by its base name.
 */
namespace EvvaTo.Monitor.ELSAVIA
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;

    public class ELSAVIAMonitorFileGenerator
    {
        /// <summary>
        /// Keyed by name: Generate fills seven keys and LoadDbgFile two more, all with string
        /// values.
        /// </summary>
        private ELSAVIAMonitorSettingsCollection _settings = new ELSAVIAMonitorSettingsCollection();
        /// <summary>
        /// Only ImportMemoryData adds here, and it never clears, so each call appends its regions.
        /// </summary>
        private ELSAVIAMonitorMemoryCollection _memory = new ELSAVIAMonitorMemoryCollection();
        /// <summary>
        /// Replaced with a new instance in ImportStructData rather than cleared.
        /// </summary>
        private ELSAVIAMonitorStructsCollection _structs = new ELSAVIAMonitorStructsCollection();
        /// <summary>
        /// Holds both the variables imported from .dbg files and the define aliases added later by
        /// ImportProjectDefines.
        /// </summary>
        private ELSAVIAMonitorVariablesCollection _variables = new ELSAVIAMonitorVariablesCollection();
        private ELSAVIAMonitorAlarmsCollection _logAlarms = new ELSAVIAMonitorAlarmsCollection();

        public ELSAVIAMonitorFileGenerator()
        {
        }


        /// <summary>
        /// Clears the variables and reloads them from every .dbg file; it stops at the first file
        /// that fails.
        /// </summary>
        public bool ImportProjectVariables(string path)
        {
            // Directory.GetFiles throws if the folder is missing, and nothing here catches it;
            // Generate calls this outside its try block, so the exception leaves Generate.
            string[] files = Directory.GetFiles(path, "*.dbg");
            if (files == null)
            {
                return false;
            }
            if (files.Length == 0)
            {
                return false;
            }
            // Clearing happens only once at least one file exists, so a folder with no .dbg files
            // keeps the previous variables.
            _variables.Clear();
            foreach (string file in files)
            {
                // A failing file ends the loop, and variables from the files before it stay
                // loaded.
                if (!_variables.ImportFromFile(file))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds alias variables for defines of the form "NAME x BASE(n)" inside BEGIN DEFINE/END
        /// DEFINE. Each alias copies its base variable with VectorIndex n, so variables must be
        /// imported first.
        /// </summary>
        public bool ImportProjectDefines(string path)
        {
            string[] files = Directory.GetFiles(path, "*.pre");
            if (files == null)
            {
                return false;
            }
            if (files.Length == 0)
            {
                return false;
            }
            foreach (string file in files)
            {
                // An empty .pre file returns false at once and skips the remaining files, while
                // aliases already added stay in _variables.
                string[] lines = File.ReadAllLines(file);
                if (lines == null)
                {
                    return false;
                }
                if (lines.Length == 0)
                {
                    return false;
                }
                // Reset for each file; only the first BEGIN/END section of a file is read, because
                // END breaks out of that file's lines.
                bool isSection = false;
                foreach (string l in lines)
                {
                    string line = l.Trim();
                    if (!isSection)
                    {
                        // Matching is exact and case-sensitive after trimming.
                        if (string.Compare("BEGIN DEFINE", line) == 0)
                        {
                            isSection = true;
                        }
                    }
                    else
                    {
                        if (isSection && string.Compare("END DEFINE", line) == 0)
                        {
                            break;
                        }
                        // Splits on single spaces, so the declaration must be the third
                        // space-separated field, with exactly one space between fields.
                        string[] items = line.Split(new char[] { ' ' });
                        if (items != null)
                        {
                            if (items.Length >= 3)
                            {
                                // Example: "SPEED x MOTOR(3)" gives defineName SPEED and
                                // defineDecl "MOTOR(3)", with openIndex 5, closeIndex 7, baseName
                                // "MOTOR" and index text "3"; the second field is never used.
                                string defineName = items[0];
                                string defineDecl = items[2];
                                string baseName = defineDecl;
                                int varIndex = -1;
                                int openIndex = defineDecl.IndexOf("(");
                                int closeIndex = defineDecl.IndexOf(")");
                                // Requires "(" after at least one character and a ")" after it;
                                // other declarations are skipped.
                                if (openIndex > 0 && closeIndex > openIndex)
                                {
                                    baseName = baseName.Substring(0, openIndex);
                                    ELSAVIAMonitorVariable var = _variables.FindVariable(baseName);
                                    if (var != null)
                                    {
                                        // The text between the parentheses is taken as is, so
                                        // "MOTOR()" yields an empty string.
                                        string v = defineDecl.Substring(openIndex + 1, closeIndex - openIndex - 1);
                                        try
                                        {
                                            // An empty or non-integer index, such as "MOTOR(N)",
                                            // makes Convert.ToInt32 throw; the empty catch skips
                                            // that define without any signal.
                                            varIndex = Convert.ToInt32(v);
                                            ELSAVIAMonitorVariable newVar = new ELSAVIAMonitorVariable();
                                            newVar.Name = defineName;
                                            newVar.VarType = var.VarType;
                                            newVar.BaseAddress = var.BaseAddress;
                                            // The alias keeps its base's address and size and
                                            // records the base's name; VectorIndex selects the
                                            // element.
                                            newVar.BaseVariable = var.Name;
                                            newVar.ByteSize = var.ByteSize;
                                            newVar.VectorIndex = varIndex;
                                            _variables.Add(newVar);
                                        }
                                        catch
                                        {
                                        }
                                    }

                                }

                            }
                        }
                    }
                }
            }
            // True even when no file had a define section or no alias was added.
            return true;
        }
        public bool ImportMemoryData(string path)
        {
            string fileToRead = Path.Combine(path, "mem.cfg");
            if (!File.Exists(fileToRead))
            {
                return false;
            }
            // Any exception while reading or parsing, including a bad hex value in MemOffset,
            // gives false; regions added before the failure remain in _memory.
            bool ret = true;
            try
            {
                string[] lines = File.ReadAllLines(fileToRead);
                foreach (string line in lines)
                {
                    // Expects lines like "NAME 0xSTART 0xEND"; blank tokens from repeated
                    // whitespace are dropped.
                    string[] items = line.Split(new char[] { ' ', '\t' });
                    if (items.Length >= 3)
                    {
                        List<string> tokens = new List<string>();
                        foreach (string item in items)
                        {
                            string split = item.Trim();
                            if (!string.IsNullOrEmpty(split))
                            {
                                tokens.Add(split);
                            }
                        }
                        if (tokens.Count >= 3)
                        {
                            // Example: "ram 0x1000 0x1fff" becomes RAM, 0X1000 and 0X1FFF;
                            // upper-casing lets MemOffset find "0X", giving start 4096 and end
                            // 8191.
                            string name = tokens[0].Trim().ToUpper();
                            string memStart = tokens[1].Trim().ToUpper();
                            string memEnd = tokens[2].Trim().ToUpper();
                            // Names without a mapped type (UFLASH, FARDATA, DEBUG, unknown) yield
                            // null and are skipped.
                            ELSAVIAMonitorMemory item = ELSAVIAMonitorMemory.Create(name, MemOffset(memStart));
                            if (item != null)
                            {
                                // The end offset is parsed only after Create succeeds; a bad end
                                // value throws and ends reading of the whole file through the
                                // catch.
                                item.EndOffset = MemOffset(memEnd);
                                _memory.Add(item);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }
        public bool ImportStructData(string path)
        {
            string[] files = Directory.GetFiles(path, "*.dbg");
            if (files == null)
            {
                return false;
            }
            if (files.Length == 0)
            {
                return false;
            }
            // Struct import results are not checked.
            _structs = new ELSAVIAMonitorStructsCollection();
            foreach (string file in files)
            {
                // Every .dbg file is parsed into the same fresh collection, which Generate later
                // hands to the variables' Save.
                _structs.ImportFromFile(file);
            }
            return true;
        }

        public bool ImportLogData(string path)
        {
            // A missing alarm file returns false and leaves _logAlarms untouched.
            string fileToRead = Path.Combine(path, "_allarm_.inf");
            if (!File.Exists(fileToRead))
            {
                return false;
            }
            return _logAlarms.ImportFromFile(fileToRead);
        }

        /// <summary>
        /// Reads hex after "0X"; with no prefix, IndexOf gives -1 and the whole string is parsed
        /// from offset 1, so the first character is lost.
        /// </summary>
        private int MemOffset(string val)
        {
            // Example: "0X1A" gives hex_pos 0, substring "1A" and 26. Convert.ToInt32 with base 16
            // reads up to eight digits as two's complement, so "0XFFFFFFFF" gives -1.
            int hex_pos = val.IndexOf("0X");
            return Convert.ToInt32(val.Substring(hex_pos + 2), 16);
        }

        /// <summary>
        /// Writes &lt;TargetPath&gt;/Monitor/&lt;ProjectName&gt;.mon. The import results are
        /// ignored, so missing inputs just leave sections empty. Variables must load before
        /// defines, which reference them.
        /// </summary>
        public bool Generate(PxBuildFileManager cfg)
        {
            string path = Path.Combine(cfg.TargetPath, "Monitor");
            string filename = Path.Combine(path, cfg.ProjectName + ".mon");
            // CommPort, Baudrate and Timeout use current-culture ToString, while Tau uses the
            // invariant culture, so its text doesn't depend on the machine's settings.
            _settings["TargetName"].Value = cfg.TargetName;
            _settings["ConnectionType"].Value = cfg.DebugData.ConnectionType;
            _settings["CommPort"].Value = cfg.DebugData.CommPort.ToString();
            _settings["Baudrate"].Value = cfg.DebugData.Baudrate.ToString();
            _settings["IpAddress"].Value = cfg.DebugData.IpAddress;
            _settings["Timeout"].Value = cfg.DebugData.Timeout.ToString();
            _settings["Tau"].Value = cfg.Tau.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // The loaders run before the try block below, so only exceptions they don't handle
            // themselves escape Generate instead of becoming false. LoadDbgFile runs first so that
            // TimeMul and TimeDiv are set before the settings are saved.
            LoadDbgFile(cfg.ApplicationPath);
            ImportMemoryData(cfg.ApplicationPath);
            ImportStructData(cfg.ApplicationPath);
            ImportProjectVariables(cfg.ApplicationPath);
            ImportProjectDefines(cfg.ApplicationPath);
            ImportLogData(cfg.ApplicationPath);
            bool ret = true;
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                // The old file is deleted before any section is built, so when a Save step below
                // returns false, the previous file is already gone and no new one is written.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                //write xml header
                System.Xml.XmlDeclaration xmldecl;
                // Declares UTF-16 in the header; XmlDocument.Save writes the file in that
                // encoding.
                xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-16", "");
                doc.AppendChild(xmldecl);
                System.Xml.XmlElement root = doc.CreateElement("MonitorData");
                doc.AppendChild(root);
                // Sections are added under MonitorData in the order settings, memory, variables,
                // alarms; the first Save that returns false ends Generate before doc.Save runs.
                if (!_settings.Save(doc, root))
                {
                    return false;
                }
                if (!_memory.Save(doc, root))
                {
                    return false;
                }
                // Structs are passed so that variables can be written together with their struct
                // layouts.
                if (!_variables.Save(doc, root, _structs))
                {
                    return false;
                }
                if (!_logAlarms.Save(doc, root))
                {
                    return false;
                }
                doc.Save(filename);
            }
            catch
            {
                // Any exception, from directory creation to the final save, yields false.
                ret = false;
            }
            return ret;


        }

        /// <summary>
        /// Optional: reads #TIMEMUL/#TIMEDIV, case-insensitively, into the settings, with the value
        /// as the second field.
        /// </summary>
        private void LoadDbgFile(string path)
        {
            // A missing cfgdbg.ini leaves TimeMul and TimeDiv at whatever the settings already
            // hold.
            string filename = Path.Combine(path, "cfgdbg.ini");
            if (!File.Exists(filename))
            {
                return;
            }
            try
            {
                string[] lines = File.ReadAllLines(filename);
                foreach (string line in lines)
                {
                    // Splitting is on single separators, so "#TIMEMUL  10" with two spaces stores
                    // an empty value, and a line with leading whitespace has an empty tag and
                    // matches nothing.
                    string[] items = line.Split(new char[] { ' ', '\t' });
                    if (items.Length >= 2)
                    {
                        string tag = items[0].Trim();
                        string val = items[1].Trim();

                        // When a tag appears more than once, the last line wins, since each match
                        // overwrites the setting.
                        if (string.Compare(tag, "#TIMEMUL", true) == 0)
                        {
                            _settings["TimeMul"].Value = val;
                        }
                        else if (string.Compare(tag, "#TIMEDIV", true) == 0)
                        {
                            _settings["TimeDiv"].Value = val;
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
