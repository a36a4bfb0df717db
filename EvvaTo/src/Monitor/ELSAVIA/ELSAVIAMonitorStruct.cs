namespace EvvaTo.Monitor.ELSAVIA
{
    /// <summary>
    /// Structure definition: header values plus an ordered list of member names.
    /// </summary>
    public class ELSAVIAMonitorStruct
    {
        public ELSAVIAMonitorStruct()
        {
            // The items collection is created once and only replaced through the private setter.
            Items = new ELSAVIAMonitorStructItemsCollection(this);
        }

        /// <summary>
        /// Struct name
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        /// <summary>
        /// Struct byte dimension
        /// </summary>
        public int ByteSize
        {
            get;
            set;
        }
        /// <summary>
        /// Struct array dimension
        /// </summary>
        public int VectorSize
        {
            get;
            set;
        }
        /// <summary>
        /// Struct sub-items collection
        /// </summary>
        public ELSAVIAMonitorStructItemsCollection Items
        {
            get;
            private set;
        }

        /// <summary>
        /// Import Struct definition from file lines
        /// </summary>
        /// <param name="lines">Definition lines</param>
        /// <returns>True if Ok, false otherwise</returns>
        public bool ImportFromLines(string[] lines)
        {
            if (lines == null)
            {
                return false;
            }
            if (lines.Length == 0)
            {
                return false;
            }
            // Returns false on a null array, no lines, a null first line or fewer than three
            // header fields.
            if (lines[0] == null)
            {
                return false;
            }

            string[] parts = lines[0].Split(' ');
            if (parts == null)
            {
                return false;
            }
            if (parts.Length < 3)
            {
                return false;
            }
            // First Line: Struct name, size and length
            Name = parts[0];
            // Convert.ToInt32 throws on non-numeric text, so a bad header raises instead of
            // returning false.
            VectorSize = System.Convert.ToInt32(parts[1]);
            ByteSize = System.Convert.ToInt32(parts[2]);
            for (int i = 1; i < lines.Length; i++)
            {
                // A null line after the first throws here.
                parts = lines[i].Trim().Split('.');
                ELSAVIAMonitorStructItem item = new ELSAVIAMonitorStructItem();
                item.Name = parts[parts.Length - 1];
                // Other lines: Sub items name
                Items.Add(item);
            }
            // Setting the parent after the loop pushes this struct into every item, so FullName
            // resolves as "Struct.Item".
            Items.ParentStruct = this;
            return true;
        }
    }
}
