/*
 * Reads an EDS device description, an INI-style text of bracketed sections with key=value lines,
 * into a VTBCANOpenDeviceFile. LoadFile reads all lines and has FindSectionsPositions record each
 * section's line range in _sectionPositions. It then runs the section readers, which all look up
 * their ranges there. That dictionary is instance state rebuilt on each call, so one instance must
 * not load two files at once. FileInfo and DeviceInfo are required, the object collection is
 * always added, and the other sections only when present.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using EldeTro.Utils;

namespace EldeTro.CANOpen.DeviceInfo.EDS
{
    public class CANOpenEdsReader
    {
        /// <summary>
        /// Returns null when FileInfo or DeviceInfo is absent or when any step throws, such as on a
        /// missing file. A section is added only under a name not already in Sections.
        /// </summary>
        public VTBCANOpenDeviceFile LoadFile(string filename)
        {
            VTBCANOpenDeviceFile DeviceFile = new VTBCANOpenDeviceFile();
            try
            {
                string[] lines = File.ReadAllLines(filename);
                FindSectionsPositions(lines);
                VTBCANOpenDeviceFileInfoSection FileInfoSection = ReadFileInfoSection(lines);
                if (FileInfoSection == null)
                {
                    return null;
                }
                else
                {
                    if (!DeviceFile.Sections.ContainsKey(FileInfoSection.Name))
                    {
                        DeviceFile.Sections.Add(FileInfoSection.Name, FileInfoSection);
                    }
                }

                VTBCANOpenDeviceDeviceInfoSection DeviceInfoSection = ReadDeviceInfoSection(lines);
                if (DeviceInfoSection == null)
                {
                    return null;
                }
                else
                {
                    if (!DeviceFile.Sections.ContainsKey(DeviceInfoSection.Name))
                    {
                        DeviceFile.Sections.Add(DeviceInfoSection.Name, DeviceInfoSection);
                    }
                }

                VTBCANOpenDeviceObjectsCollection Objects = ReadObjectsSection(lines);
                // Objects are appended even when the file has no object section, since the
                // collection always holds at least the default entry.
                DeviceFile.Objects.AddRange(Objects);

                VTBCANOpenDeviceCommentsSection CommentsSection = ReadCommentsSection(lines);
                if (CommentsSection != null)
                {
                    if (!DeviceFile.Sections.ContainsKey(CommentsSection.Name))
                    {
                        DeviceFile.Sections.Add(CommentsSection.Name, CommentsSection);
                    }
                }

                VTBCANOpenDeviceDummyUsageSection DummyUsageSection = ReadDummyUsageSection(lines);
                if (DummyUsageSection != null)
                {
                    if (!DeviceFile.Sections.ContainsKey(DummyUsageSection.Name))
                    {
                        DeviceFile.Sections.Add(DummyUsageSection.Name, DummyUsageSection);
                    }
                }

                VTBCANOpenDeviceMandatoryObjects MandatoryObjectsList = ReadMandatoryObjectsSection(lines);
                if (MandatoryObjectsList != null)
                {
                    if (!DeviceFile.Sections.ContainsKey(MandatoryObjectsList.Name))
                    {
                        DeviceFile.Sections.Add(MandatoryObjectsList.Name, MandatoryObjectsList);
                    }
                }
            }
            catch (Exception)
            {
                DeviceFile = null;
            }

            return DeviceFile;
        }

        protected void FindSectionsPositions(string[] lines)
        {
            _sectionPositions.Clear();
            if (lines == null)
            {
                return;
            }

            if (lines.Length == 0)
            {
                return;
            }

            int i = 0;
            string sectionName;
            LineRange PrevRange = null;
            for (; i < lines.Length; i++)
            {
                string line = lines[i];
                if (string.IsNullOrEmpty(line))
                {
                    continue;
                }

                // Only a '[' in the first column starts a section, since lines are not trimmed
                // here. All brackets are removed to form the name, which the readers look up
                // case-sensitively.
                if (line[0] == '[')
                {
                    sectionName = line.Replace("[", "");
                    sectionName = sectionName.Replace("]", "");
                    // The previous range is closed even when the new header repeats a name, so a
                    // duplicate still ends the section before it. The first occurrence keeps the
                    // entry, and later ones are not recorded.
                    if (PrevRange != null)
                    {
                        PrevRange.End = i - 1;
                    }

                    PrevRange = new LineRange();
                    PrevRange.Start = i;
                    if (!_sectionPositions.ContainsKey(sectionName))
                    {
                        _sectionPositions.Add(sectionName, PrevRange);
                    }
                    else
                    {
                        sectionName = "";
                    }
                }
            }

            if (PrevRange != null)
            {
                PrevRange.End = i;
            }
        }

        /// <summary>
        /// Builds one object per object section, after the default entry from CreateDefault(true).
        /// Names are split at SUB: 1018sub2 gives index 0x1018 and subindex 0x2, while 1000 alone
        /// gives 0x1000 and the unprefixed default subindex 0. A name with an empty index part,
        /// such as sub1, yields -1 and is skipped.
        /// </summary>
        protected VTBCANOpenDeviceObjectsCollection ReadObjectsSection(string[] lines)
        {
            VTBCANOpenDeviceObjectsCollection objects = new VTBCANOpenDeviceObjectsCollection();
            VTBCANOpenDeviceObject obj = VTBCANOpenDeviceObject.CreateDefault(true);
            objects.Add(obj);
            foreach (string name in _sectionPositions.Keys)
            {
                if (!IsObjectSection(name))
                {
                    continue;
                }

                string sIndex = "";
                string sSubindex = "";
                string objName = name.ToUpper(CultureInfo.InvariantCulture);
                // The name is upper-cased first, so sub, Sub and SUB split the same way.
                int subIndex = objName.IndexOf("SUB");
                if (subIndex < 0)
                {
                    sIndex = objName;
                }
                else
                {
                    sIndex = objName.Substring(0, subIndex);
                    sSubindex = objName.Substring(subIndex + 3);
                }

                // GetValue adds the 0x prefix, so Index and Subindex hold hexadecimal text, not
                // numbers.
                string sIndexVal = GetValue(sIndex, "-1", true);
                string sSubindexVal = GetValue(sSubindex, "0", true);
                if (sIndexVal == "-1")
                {
                    continue;
                }

                obj = new VTBCANOpenDeviceObject();
                obj.Index = sIndexVal;
                obj.Subindex = sSubindexVal;
                LineRange objRange = _sectionPositions[name];
                // The loop also stops at lines.Length, since the last range ends one past the
                // final line.
                for (int i = objRange.Start; i <= objRange.End && i < lines.Length; i++)
                {
                    // Object lines are trimmed, unlike the header scan, so indented keys are still
                    // read.
                    string line = lines[i].Trim();
                    if (string.IsNullOrEmpty(line) || line[0] == ';' ||
                        line[0] == '[')
                    {
                        continue;
                    }

                    // Only the text between the first and second '=' becomes the value, and
                    // anything after a second '=' is dropped. Both the key and the value are
                    // trimmed.
                    string[] args = line.Split('=');
                    if (args.Length < 1)
                    {
                        continue;
                    }

                    string param = args[0].Trim();
                    string val = "";
                    if (args.Length > 1 && !string.IsNullOrEmpty(args[1]))
                    {
                        val = args[1].Trim();
                    }

                    if (string.Compare(param, "ParameterName", true) == 0)
                    {
                        obj.ParameterName = val;
                    }
                    else if (string.Compare(param, "AccessType", true) == 0)
                    {
                        // Access types match case-insensitively; any text not listed, including an
                        // empty value, gives oatNULL.
                        val = val.ToLower(CultureInfo.InvariantCulture);
                        switch (val)
                        {
                            case "rw":
                                obj.AccessType = ObjectAccesType.oatRW; continue;
                            case "ro":
                                obj.AccessType = ObjectAccesType.oatRO; continue;
                            case "wo":
                                obj.AccessType = ObjectAccesType.oatRW; continue;
                            case "const":
                                obj.AccessType = ObjectAccesType.oatCONST; continue;
                            default:
                                obj.AccessType = ObjectAccesType.oatNULL; continue;
                        }
                    }
                    else if (string.Compare(param, "ObjectType", true) == 0)
                    {
                        // An empty value falls back to the text 4. A number with no named enum
                        // member makes GetName return null, Enum.Parse then throws, and the catch
                        // sets otNULL.
                        int iOType = ValueConverter.Val(GetValue(val, "4", true));
                        string sOType = Enum.GetName(typeof(ObjectType), iOType);
                        try
                        {
                            obj.ObjectType = (ObjectType)Enum.Parse(typeof(ObjectType), sOType);
                        }
                        catch
                        {
                            obj.ObjectType = ObjectType.otNULL;
                        }
                    }
                    else if (string.Compare(param, "DataType", true) == 0)
                    {
                        // DataType is decoded the same way, falling back to odtNULL.
                        int iOType = ValueConverter.Val(GetValue(val, "4", true));
                        string sDType = Enum.GetName(typeof(ObjectDataType), iOType);
                        try
                        {
                            obj.DataType = (ObjectDataType)Enum.Parse(typeof(ObjectDataType), sDType);
                        }
                        catch
                        {
                            obj.DataType = ObjectDataType.odtNULL;
                        }
                    }
                    else if (string.Compare(param, "PDOMapping", true) == 0)
                    {
                        // Only the exact text 0 clears PDOMapping; an empty value or 0x0 sets it.
                        obj.PDOMapping = val == "0" ? false : true;
                    }
                }

                objects.Add(obj);
            }

            return objects;
        }

        /// <summary>
        /// The info-section readers share one pattern. Keys are trimmed and upper-cased with the
        /// invariant culture. Values are the trimmed text after the first '=', and a key without
        /// '=' gets an empty value. A repeated key keeps its last value, and lines starting with
        /// ';' or '[' are skipped.
        /// </summary>
        protected VTBCANOpenDeviceFileInfoSection ReadFileInfoSection(string[] lines)
        {
            if (lines == null)
            {
                return null;
            }

            if (lines.Length == 0)
            {
                return null;
            }

            // The lookup is case-sensitive, so a header written [FILEINFO] is not found and
            // LoadFile returns null.
            if (!_sectionPositions.ContainsKey("FileInfo"))
            {
                return null;
            }

            LineRange range = _sectionPositions["FileInfo"];
            VTBCANOpenDeviceFileInfoSection section = new
                VTBCANOpenDeviceFileInfoSection();
            section.Name = "FileInfo";
            for (int i = range.Start; i <= range.End; i++)
            {
                string line = lines[i];
                line = line.Trim();
                if (string.IsNullOrEmpty(line) || line[0] == '[' ||
                    line[0] == ';')
                {
                    continue;
                }

                string[] args = line.Split('=');
                if (args.Length == 0)
                {
                    continue;
                }

                string key = args[0].Trim().ToUpperInvariant();
                string val = "";
                if (args.Length > 1)
                {
                    val = args[1].Trim();
                }

                if (!section.ContainsKey(key))
                {
                    section.Add(key, val);
                }
                else
                {
                    section[key] = val;
                }
            }

            return section;
        }

        protected VTBCANOpenDeviceDeviceInfoSection ReadDeviceInfoSection(
            string[] lines)
        {
            if (lines == null)
            {
                return null;
            }

            if (lines.Length == 0)
            {
                return null;
            }

            // Without this section, LoadFile returns null as well.
            if (!_sectionPositions.ContainsKey("DeviceInfo"))
            {
                return null;
            }

            LineRange range = _sectionPositions["DeviceInfo"];
            VTBCANOpenDeviceDeviceInfoSection section = new
                VTBCANOpenDeviceDeviceInfoSection();
            section.Name = "DeviceInfo";
            for (int i = range.Start; i <= range.End; i++)
            {
                string line = lines[i];
                line = line.Trim();
                if (string.IsNullOrEmpty(line) || line[0] == '[' ||
                    line[0] == ';')
                {
                    continue;
                }

                string[] args = line.Split('=');
                if (args.Length == 0)
                {
                    continue;
                }

                string key = args[0].Trim().ToUpperInvariant();
                string val = "";
                if (args.Length > 1)
                {
                    val = args[1].Trim();
                }

                if (!section.ContainsKey(key))
                {
                    section.Add(key, val);
                }
                else
                {
                    section[key] = val;
                }
            }

            return section;
        }


        protected VTBCANOpenDeviceCommentsSection ReadCommentsSection(
            string[] lines)
        {
            if (lines == null)
            {
                return null;
            }

            if (lines.Length == 0)
            {
                return null;
            }

            if (!_sectionPositions.ContainsKey("Comments"))
            {
                return null;
            }

            LineRange range = _sectionPositions["Comments"];
            VTBCANOpenDeviceCommentsSection section = new
                VTBCANOpenDeviceCommentsSection();
            section.Name = "Comments";
            for (int i = range.Start; i <= range.End; i++)
            {
                // A section that is last in the file ends at lines.Length, and this check stops
                // the loop before indexing past the array.
                if (i >= lines.Length)
                {
                    break;
                }

                string line = lines[i];
                line = line.Trim();
                if (string.IsNullOrEmpty(line) || line[0] == '[' ||
                    line[0] == ';')
                {
                    continue;
                }

                string[] args = line.Split('=');
                if (args.Length == 0)
                {
                    continue;
                }

                string key = args[0].Trim().ToUpperInvariant();
                string val = "";
                if (args.Length > 1)
                {
                    val = args[1].Trim();
                }

                if (!section.ContainsKey(key))
                {
                    section.Add(key, val);
                }
                else
                {
                    section[key] = val;
                }
            }

            return section;
        }

        protected VTBCANOpenDeviceDummyUsageSection ReadDummyUsageSection(
            string[] lines)
        {
            if (lines == null)
            {
                return null;
            }

            if (lines.Length == 0)
            {
                return null;
            }

            // DummyUsage is optional; returning null here makes LoadFile leave it out.
            if (!_sectionPositions.ContainsKey("DummyUsage"))
            {
                return null;
            }

            LineRange range = _sectionPositions["DummyUsage"];
            VTBCANOpenDeviceDummyUsageSection section = new
                VTBCANOpenDeviceDummyUsageSection();
            section.Name = "DummyUsage";
            for (int i = range.Start; i <= range.End; i++)
            {
                string line = lines[i];
                line = line.Trim();
                if (string.IsNullOrEmpty(line) || line[0] == '[' ||
                    line[0] == ';')
                {
                    continue;
                }

                string[] args = line.Split('=');
                if (args.Length == 0)
                {
                    continue;
                }

                string key = args[0].Trim().ToUpperInvariant();
                string val = "";
                if (args.Length > 1)
                {
                    val = args[1].Trim();
                }

                if (!section.ContainsKey(key))
                {
                    section.Add(key, val);
                }
                else
                {
                    section[key] = val;
                }
            }

            return section;
        }

        protected VTBCANOpenDeviceMandatoryObjects ReadMandatoryObjectsSection(
            string[] lines)
        {
            if (lines == null)
            {
                return null;
            }

            if (lines.Length == 0)
            {
                return null;
            }

            // MandatoryObjects is kept as plain keys and values, like the info sections, not
            // turned into objects.
            if (!_sectionPositions.ContainsKey("MandatoryObjects"))
            {
                return null;
            }

            LineRange range = _sectionPositions["MandatoryObjects"];
            VTBCANOpenDeviceMandatoryObjects section = new
                VTBCANOpenDeviceMandatoryObjects();
            section.Name = "MandatoryObjects";
            for (int i = range.Start; i <= range.End; i++)
            {
                string line = lines[i];
                line = line.Trim();
                if (string.IsNullOrEmpty(line) || line[0] == '[' ||
                    line[0] == ';')
                {
                    continue;
                }

                string[] args = line.Split('=');
                if (args.Length == 0)
                {
                    continue;
                }

                string key = args[0].Trim().ToUpperInvariant();
                string val = "";
                if (args.Length > 1)
                {
                    val = args[1].Trim();
                }

                if (!section.ContainsKey(key))
                {
                    section.Add(key, val);
                }
                else
                {
                    section[key] = val;
                }
            }

            return section;
        }

        /// <summary>
        /// Seven fixed names, compared case-insensitively, are not objects. Any other section,
        /// whatever its name, is read as an object, so a section named Foo becomes an object with
        /// index 0xFOO.
        /// </summary>
        protected bool IsObjectSection(string name)
        {
            if (string.Compare(name, "Comments", true) == 0)
            {
                return false;
            }

            if (string.Compare(name, "DeviceInfo", true) == 0)
            {
                return false;
            }

            if (string.Compare(name, "DummyUsage", true) == 0)
            {
                return false;
            }

            if (string.Compare(name, "FileInfo", true) == 0)
            {
                return false;
            }

            if (string.Compare(name, "MandatoryObjects", true) == 0)
            {
                return false;
            }

            if (string.Compare(name, "OptionalObjects", true) == 0)
            {
                return false;
            }

            if (string.Compare(name, "ManufacturerObjects", true) == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Prefixes 0x to text that has no x or X anywhere, so 1018 becomes 0x1018 and 0x1018 stays
        /// as it is. Null or empty text returns defValue unchanged, without a prefix.
        /// </summary>
        public static string GetValue(string str, string defValue, bool hex)
        {
            string ret = defValue;
            if (string.IsNullOrEmpty(str))
            {
                return ret;
            }
            if (str.IndexOfAny(new char[] { 'x', 'X' }) < 0)
            {
                try
                {
                    ret = "0x" + str;
                }
                catch
                {
                    ret = "0x" + defValue;
                }
            }
            else
            {
                try
                {
                    ret = str;
                }
                catch
                {
                    ret = defValue;
                }
            }

            return ret;
        }

        /// <summary>
        /// Maps section names to line ranges. It is filled by FindSectionsPositions and read by
        /// every section reader, with the default case-sensitive string comparer.
        /// </summary>
        protected Dictionary<string, LineRange> _sectionPositions = new Dictionary<string, LineRange>();
    }
}
