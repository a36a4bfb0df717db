using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace EvvaTo.Utility
{
    /// <summary>
    /// Reads the memory that one linked task uses, from the header of its .COD file ("Codice
    /// start end length", "Dati address"), and checks it against the areas of mem.cfg ("NAME
    /// 0xSTART 0xEND"): the code must end inside CODE, the data address inside DATA or, when the
    /// target has one, inside FARDATA once it is past DATA.
    /// </summary>
    public class GeneratedMemReader
    {
        private Dictionary<string, int[]> _areas = new Dictionary<string, int[]>();
        private int _codeStart;
        private int _codeEnd;
        private int _codeSize;
        private int _dataAddress;

        public string TaskName { get; private set; }
        public bool ExceedAppMemory { get; private set; }
        public bool ExceedNearMemory { get; private set; }
        public bool ExceedFarMemory { get; private set; }

        public bool IsValid
        {
            get { return !(ExceedAppMemory || ExceedNearMemory || ExceedFarMemory); }
        }

        /// <summary>
        /// mapFile is the task's path without extension, as list.cmd names it. Returns false when
        /// its .COD file or the memory file is missing or unreadable.
        /// </summary>
        public bool Load(string mapFile, string memFile)
        {
            TaskName = Path.GetFileName(mapFile);
            ExceedAppMemory = ExceedNearMemory = ExceedFarMemory = false;
            string codFile = mapFile + ".COD";
            if (!File.Exists(codFile) || !File.Exists(memFile))
                return false;
            try
            {
                _areas.Clear();
                foreach (string line in File.ReadAllLines(memFile))
                {
                    string[] items = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (items.Length >= 3 && items[1].StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                        _areas[items[0].ToUpper(CultureInfo.InvariantCulture)] = new int[] { Hex(items[1]), Hex(items[2]) };
                }
                foreach (string line in File.ReadAllLines(codFile))
                {
                    string[] items = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (items.Length >= 4 && items[0] == "Codice")
                    {
                        _codeStart = Hex(items[1]);
                        _codeEnd = Hex(items[2]);
                        _codeSize = Hex(items[3]);
                    }
                    if (items.Length >= 2 && items[0] == "Dati")
                        _dataAddress = Hex(items[1]);
                    if (items[0] == "Task")
                        break;
                }
            }
            catch
            {
                return false;
            }
            int[] area;
            if (_areas.TryGetValue("CODE", out area) && _codeSize > 0)
                ExceedAppMemory = _codeEnd > area[1];
            int[] far;
            bool hasFar = _areas.TryGetValue("FARDATA", out far);
            if (_areas.TryGetValue("DATA", out area) && _dataAddress > area[1])
            {
                ExceedNearMemory = !hasFar;
                ExceedFarMemory = hasFar && (_dataAddress < far[0] || _dataAddress > far[1]);
            }
            return true;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0,-12} code {1,8} (0x{2:X08}-0x{3:X08}) data at 0x{4:X08}",
                TaskName, _codeSize, _codeStart, _codeEnd, _dataAddress);
            if (ExceedAppMemory) sb.Append(" CODE MEMORY EXCEEDED");
            if (ExceedNearMemory) sb.Append(" NEAR MEMORY EXCEEDED");
            if (ExceedFarMemory) sb.Append(" FAR MEMORY EXCEEDED");
            sb.AppendLine();
            return sb.ToString();
        }

        private static int Hex(string val)
        {
            if (val.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                val = val.Substring(2);
            return Convert.ToInt32(val, 16);
        }
    }
}
