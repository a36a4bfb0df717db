using VariableType = Velrazo.Debug.Data.PxDebugVariable.VariableType;

namespace EvvaTo.Monitor.ELSAVIA
{
    /// <summary>
    /// Struct member; type, size and offset stay at defaults until filled from the variable with
    /// the matching full name.
    /// </summary>
    public class ELSAVIAMonitorStructItem
    {
        public ELSAVIAMonitorStructItem()
        {
        }
        /// <summary>
        /// Copies data fields but not ParentStruct, so a clone has no parent and FullName returns
        /// the bare Name.
        /// </summary>
        public ELSAVIAMonitorStructItem(ELSAVIAMonitorStructItem src)
        {
            Name = src.Name;
            VarType = src.VarType;
            ByteSize = src.ByteSize;
            BaseOffset = src.BaseOffset;
        }

        public ELSAVIAMonitorStructItem Clone()
        {
            return new ELSAVIAMonitorStructItem(this);
        }

        /// <summary>
        /// Parent variable
        /// </summary>
        public ELSAVIAMonitorStruct ParentStruct
        {
            get;
            set;
        }
        /// <summary>
        /// Arm Elf variable name
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        /// <summary>
        /// Variable type
        /// </summary>
        public VariableType VarType
        {
            get;
            set;
        }
        /// <summary>
        /// The variable byte size
        /// </summary>
        public int ByteSize
        {
            get;
            set;
        }
        /// <summary>
        /// The variable start base adress in pSOS+
        /// </summary>
        public int BaseOffset
        {
            get;
            set;
        }
        /// <summary>
        /// Return the item full name
        /// </summary>
        public string FullName
        {
            // "Parent.Item" when a parent is set, e.g. struct "AX" with item "pos" gives "AX.pos",
            // the form matched against variable names.
            get
            {
                if (ParentStruct == null)
                {
                    return Name;
                }
                return ParentStruct.Name + "." + Name;
            }
        }
    }
}
