/*
 * Describes one monitored variable: its name, address, type, memory type, size, and optional bit
 * and vector indices. FromString builds a variable from one comma-separated line of a variable
 * file. Save writes the variable as an XML Variable element, and when a struct definition is given
 * it adds an Items child that lists the members with offsets relative to this variable's address.
 * IsBit and IsVector are derived from BitIndex and VectorSize rather than stored.
 */
using System;
using System.Globalization;
using System.Xml;
using VariableType = Velrazo.Debug.Data.PxDebugVariable.VariableType;

namespace EvvaTo.Monitor.ELSAVIA
{
    public class ELSAVIAMonitorVariable
    {
        public ELSAVIAMonitorVariable()
            : this("")
        {
        }

        /// <summary>
        /// The -1 values mark address, bit index and vector fields as unset, so a fresh variable
        /// reports IsBit and IsVector as false.
        /// </summary>
        public ELSAVIAMonitorVariable(string name)
        {
            Name = name;
            BaseAddress = -1;
            BaseVariable = "";
            ByteSize = 0;
            BitIndex = -1;
            VectorSize = -1;
            VectorIndex = -1;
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
        /// Starting base address in pSOS+ program memory
        /// </summary>
        public int BaseAddress
        {
            get;
            set;
        }
        /// <summary>
        /// Base variable, if variable is contextual to a structo or union
        /// </summary>
        public string BaseVariable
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
        /// Variable memory type
        /// </summary>
        public MemoryType MemType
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
        /// True for any BitIndex of zero or more; the -1 default means the variable is not a bit.
        /// </summary>
        public bool IsBit
        {
            get
            {
                return (BitIndex >= 0);
            }
        }
        public int BitIndex
        {
            get;
            set;
        }
        public bool IsVector
        {
            get
            {
                // Both the -1 default and 0 mean the variable is not a vector.
                return (VectorSize > 0);
            }
        }
        public int VectorSize
        {
            get;
            set;
        }
        public int VectorIndex
        {
            get;
            set;
        }

        /// <summary>
        /// doc and parent are not checked here, so callers must pass non-null nodes from the same
        /// document. Returns true whenever it completes.
        /// </summary>
        public bool Save(XmlDocument doc, XmlNode parent, ELSAVIAMonitorStruct stru)
        {
            // Create Variable element node
            XmlElement varNode = doc.CreateElement("Variable");
            XmlAttribute att = doc.CreateAttribute("Name");
            att.Value = Name;
            varNode.Attributes.Append(att);
            // Set address
            att = doc.CreateAttribute("BaseAddress");
            att.Value = BaseAddress.ToString();
            varNode.Attributes.Append(att);
            // Set base variable (if any)
            att = doc.CreateAttribute("BaseVariable");
            att.Value = BaseVariable.ToString();
            varNode.Attributes.Append(att);
            // Set variable type
            att = doc.CreateAttribute("VarType");
            // VarType is written as its enum name, while MemType below is written as its integer
            // value.
            att.Value = VarType.ToString();
            varNode.Attributes.Append(att);
            // Set memory source type
            att = doc.CreateAttribute("MemType");
            att.Value = ((int)MemType).ToString();
            varNode.Attributes.Append(att);
            // Set variable size
            att = doc.CreateAttribute("ByteSize");
            att.Value = ByteSize.ToString();
            varNode.Attributes.Append(att);

            // Set variable bit index
            att = doc.CreateAttribute("BitIndex");
            att.Value = BitIndex.ToString();
            varNode.Attributes.Append(att);

            // Set variable vector dimension
            att = doc.CreateAttribute("VectorSize");
            att.Value = VectorSize.ToString();
            varNode.Attributes.Append(att);
            // Set variable vector index
            att = doc.CreateAttribute("VectorIndex");
            att.Value = VectorIndex.ToString();
            varNode.Attributes.Append(att);

            // Check if is a complex variable
            if (stru != null)
            { // Yes, this variable is a struct or union
                int vOffset = 0;
                // Create sub variables element
                XmlNode itemsNode = doc.CreateElement("Items");
                foreach (ELSAVIAMonitorStructItem item in stru.Items)
                {
                    XmlNode itemNode = doc.CreateElement("Item");
                    itemsNode.AppendChild(itemNode);

                    att = doc.CreateAttribute("Name");
                    att.Value = item.Name;
                    itemNode.Attributes.Append(att);
                    att = doc.CreateAttribute("VarType");
                    att.Value = item.VarType.ToString();
                    itemNode.Attributes.Append(att);
                    att = doc.CreateAttribute("ByteSize");
                    att.Value = item.ByteSize.ToString();
                    itemNode.Attributes.Append(att);

                    // Converts the member's absolute address into an offset from this variable,
                    // e.g. BaseAddress 4096 and member BaseOffset 4100 give 4. This relies on
                    // ELSAVIAMonitorVariablesCollection.Save having already copied the member
                    // variable's BaseAddress into BaseOffset.
                    vOffset = item.BaseOffset - BaseAddress;

                    att = doc.CreateAttribute("BaseOffset");
                    att.Value = vOffset.ToString();
                    itemNode.Attributes.Append(att);
                }
                varNode.AppendChild(itemsNode);
            }
            parent.AppendChild(varNode);
            return true;
        }
        /// <summary>
        /// Expects at least seven comma-separated fields: name, decimal base address, type name,
        /// memory type number, vector size, a field that is not read, and bit index. The fields are
        /// not trimmed. Returns null for empty input, too few fields, a name containing "?", memory
        /// type TYPE4 or TYPE7, or any conversion failure.
        /// </summary>
        public static ELSAVIAMonitorVariable FromString(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            string[] fields = str.Split(',');
            if (fields.Length < 7)
            {
                return null;
            }
            ELSAVIAMonitorVariable variable = new ELSAVIAMonitorVariable();
            try
            {
                // Checked inside the try block, so this early null return is separate from the
                // catch that handles conversion failures.
                if (fields[0].Contains("?"))
                {
                    return null;
                }
                variable.Name = fields[0];
                variable.BaseAddress = System.Convert.ToInt32(fields[1]);
                // The -1 stays as the ByteSize when the type name matches no case below; VarType
                // then keeps its default value.
                variable.ByteSize = -1;
                // Type names are matched in any letter case, so "float" and "FLOAT" both give
                // FLOAT with 4 bytes.
                switch (fields[2].ToUpper(CultureInfo.InvariantCulture))
                {
                    case "CHAR":
                        variable.VarType = VariableType.CHAR;
                        variable.ByteSize = 1;
                        break;
                    case "UCHAR":
                        variable.VarType = VariableType.UCHAR;
                        variable.ByteSize = 1;
                        break;
                    case "INT":
                        variable.VarType = VariableType.INT;
                        variable.ByteSize = 2;
                        break;
                    case "UINT":
                        variable.VarType = VariableType.UINT;
                        variable.ByteSize = 2;
                        break;
                    case "LONG":
                        variable.VarType = VariableType.LONG;
                        variable.ByteSize = 4;
                        break;
                    case "FLOAT":
                        variable.VarType = VariableType.FLOAT;
                        variable.ByteSize = 4;
                        break;
                }
                // Any integer is cast to MemoryType, and only TYPE4 and TYPE7 reject the line.
                variable.MemType = (MemoryType)System.Convert.ToInt32(fields[3]);
                if ((variable.MemType == MemoryType.TYPE4) ||
                    (variable.MemType == MemoryType.TYPE7))
                {
                    return null;
                }
                variable.VectorSize = System.Convert.ToInt32(fields[4]);
                // A bit field longer than one character switches the type to BIT: "12" gives BIT
                // with BitIndex 12, while "3" keeps the parsed type with BitIndex 3. Either way
                // IsBit becomes true for non-negative values.
                if (fields[6].Length > 1)
                {
                    variable.VarType = VariableType.BIT;
                }
                variable.BitIndex = System.Convert.ToInt32(fields[6]);
            }
            catch
            {
                // Any exception, such as a non-numeric address or too large a number, discards the
                // partly filled variable.
                variable = null;
            }
            return variable;
        }
    }
}
