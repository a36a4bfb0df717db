/*
 * Turns one comma-separated line from a debug file into a variable description. Field 0 is the
 * name, field 1 the offset, field 2 the type name, field 3 the category code and field 6 the bit
 * index. Fields 4 and 5 are not read, but a line needs at least seven fields. Any conversion error
 * makes FromString return null instead of throwing.
 */
using System;
using System.Globalization;

namespace LORDEZO.Debugger.Common
{
    /// <summary>
    /// Debug variable class
    /// </summary>
    public class ELSAVIADebugVariable
    {

        /// <summary>
        /// FromString sets these values from the exact digit strings in field 3; for example, "3"
        /// gives VCB.
        /// </summary>
        public enum DebugVariableCategory {
            INTERNAL = 1,
            VCB = 3,
            SYSTEM = 6,
            STATIC = 8,
        }


        /// <summary>
        /// FromString sets CHAR through FLOAT from the type name and sets BIT from the bit-index
        /// field. It does not assign POINTER.
        /// </summary>
        public enum DebugVariableType
        {
            CHAR = 1,
            UCHAR = 2,
            INT = 3,
            UINT = 4,
            LONG = 5,
            FLOAT = 7,
            POINTER = 105,
            BIT = 1000,
        }

        public ELSAVIADebugVariable() 
        {
            
        }

        /// <summary>
        /// Variable name 
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Variable offset in bytes
        /// </summary>
        public int Offset { get; set; }

        /// <summary>
        /// Variable address
        /// </summary>
        public int Address { get; set; }

        /// <summary>
        /// Variable type
        /// </summary>
        public DebugVariableType VarType { get; set; }

        /// <summary>
        /// Variable category
        /// </summary>
        public DebugVariableCategory VarCategory { get; set; }

        /// <summary>
        /// Pointer flag
        /// </summary>
        public bool IsPointer { get; set; }

        /// <summary>
        /// Bit index
        /// </summary>
        public int BitIndex { get; set; }

        /// <summary>
        /// Variable dimension in bytes
        /// </summary>
        public int ByteDimension { get; set; }

        /// <summary>
        /// Creates a new debugger variable from a string
        /// </summary>
        /// <param name="str">String to convert</param>
        /// <returns>Converted variable</returns>
        public static ELSAVIADebugVariable FromString(string str)
        {
            if (string.IsNullOrEmpty(str)) { return null; }

            string[] parts = str.Split(',');

            if (parts.Length < 7) { return null; }

            ELSAVIADebugVariable var = new ELSAVIADebugVariable();

            try
            {
                // The name is not trimmed, so spaces around the commas stay part of it.
                var.Name = parts[0];
                var.Offset = Convert.ToInt32(parts[1]);

                // -1 marks a size that is still unknown. ParseVariablesData fills it in from
                // another variable at the same offset.
                var.ByteDimension = -1;

                // The type name is matched case-insensitively. CHAR and UCHAR take 1 byte, INT and
                // UINT 2, LONG and FLOAT 4. Any other name leaves VarType at 0, which is not one
                // of the listed values, and the size at -1.
                switch (parts[2].ToUpper(CultureInfo.InvariantCulture))
                {
                    case "CHAR":
                        var.VarType = DebugVariableType.CHAR;
                        var.ByteDimension = 1;
                        break;

                    case "UCHAR":
                        var.VarType = DebugVariableType.UCHAR;
                        var.ByteDimension = 1;
                        break;

                    case "INT":
                        var.VarType = DebugVariableType.INT;
                        var.ByteDimension = 2;
                        break;

                    case "UINT":
                        var.VarType = DebugVariableType.UINT;
                        var.ByteDimension = 2;
                        break;

                    case "LONG":
                        var.VarType = DebugVariableType.LONG;
                        var.ByteDimension = 4;
                        break;

                    case "FLOAT":
                        var.VarType = DebugVariableType.FLOAT;
                        var.ByteDimension = 4;
                        break;
                }

                // Any other text leaves VarCategory at 0.
                switch (parts[3])
                {
                    case "1": var.VarCategory = DebugVariableCategory.INTERNAL;
                        break;

                    case "3": var.VarCategory = DebugVariableCategory.VCB;
                        break;

                    case "6": var.VarCategory = DebugVariableCategory.SYSTEM;
                        break;

                    case "8": var.VarCategory = DebugVariableCategory.STATIC;
                        break;
                }

                // A bit-index field of two or more characters replaces the type from field 2 with
                // BIT, but the size set from field 2 is kept. For example, "05" gives BIT with
                // BitIndex 5, while "5" keeps the parsed type with BitIndex 5.
                if (parts[6].Length > 1) {
                    var.VarType = DebugVariableType.BIT;
                }

                // Text that is not a number throws here, and the catch below turns the whole
                // result into null.
                int bitIndex = Convert.ToInt32(parts[6]);
                var.BitIndex = bitIndex;
            }
            catch
            {
                var = null;
            }

            return var;
        }
    }
}
