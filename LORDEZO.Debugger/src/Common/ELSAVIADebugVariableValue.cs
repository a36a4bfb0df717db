/*
 * Holds one monitored value together with its type and formats it for display. The setter unboxes
 * the incoming object to the CLR type chosen by VarType, so VarType must be set first. The boxed
 * type must match exactly: a boxed int with VarType Byte fails and stores "n/a". Types not listed
 * in the switch leave the old value in place. Reading Value always gives a string.
 */
using System;

using Velrazo.Core.Extensions;

using Velrazo.Debug.Data;

namespace LORDEZO.Debugger.Common
{
    public class ELSAVIADebugVariableValue
    {
        protected object _value; //generic object (byte, int, bool, ect...)
       
        public ELSAVIADebugVariableValue() { }

        public PxDebugVariable.VariableType VarType { get; set; }

        /// <summary>
        /// Variable value
        /// </summary>
        public object Value 
        { 
            get 
            {
                // The field is null only until a value has been set, whether or not that set
                // succeeded.
                if (this._value == null) { return "n/a"; }
                return this.ToString(); 
            }
            set 
            {
                try
                {
                    switch (this.VarType)
                    {
                        case PxDebugVariable.VariableType.SByte: _value = (sbyte)value; break;
                        case PxDebugVariable.VariableType.Byte: _value = (byte)value; break;
                        case PxDebugVariable.VariableType.Int16: _value = (short)value; break;
                        case PxDebugVariable.VariableType.UInt16: _value = (ushort)value; break;
                        case PxDebugVariable.VariableType.Int32: _value = (int)value; break;
                        case PxDebugVariable.VariableType.Float: _value = (double)value; break;
                        case PxDebugVariable.VariableType.Bool: _value = (bool)value; break;
                    }
                }
                catch (Exception) 
                {
                    // After this, the numeric cases in ToString fail their cast and return "n/a".
                    // Bool prints the same "n/a" through _value.ToString().
                    this._value = "n/a";
                }
            } 
        }

        public override string ToString()
        {
            // The static flag is read on every call, so switching between hex and decimal changes
            // the display without setting values again.
            bool hex = ELSAVIADebuggerService.ShowHexadecimalValue;
            string currFormat = "d";

            if (hex)
            {
                currFormat = "X";
            }

            try
            {
                switch (this.VarType)
                {
                    case PxDebugVariable.VariableType.SByte:
                        // The value is widened to int before it is formatted. In hex, -1 therefore
                        // prints as "FFFFFFFF".
                        int si = (sbyte)this._value;
                        return si.ToString(currFormat);

                    case PxDebugVariable.VariableType.Byte:
                        return Convert.ToByte((byte)this._value).ToString(currFormat);

                    case PxDebugVariable.VariableType.Int16:
                        return Convert.ToInt16((short)this._value).ToString(currFormat);

                    case PxDebugVariable.VariableType.UInt16:
                        return Convert.ToUInt16((ushort)this._value).ToString(currFormat);

                    case PxDebugVariable.VariableType.Int32:
                        return Convert.ToInt32((int)this._value).ToString(currFormat);

                    case PxDebugVariable.VariableType.Float:
                        // Float ignores the hex flag and uses default double formatting.
                        return Convert.ToDouble((double)this._value).ToString();

                    case PxDebugVariable.VariableType.Bool:
                        return this._value.ToString();
                }
            }
            catch 
            {
            }
            // This is reached for a type not listed in the switch, or when a cast fails.
            return "n/a";
        }
    }
}
