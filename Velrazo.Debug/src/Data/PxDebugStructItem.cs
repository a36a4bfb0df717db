/*
 * Describes one field of a structured variable and turns it into a standalone variable for a
 * chosen element of its parent.
 */
using System;

namespace Velrazo.Debug.Data
{
    public class PxDebugStructItem
    {
        public PxDebugStructItem()
        {
        }

        public PxDebugStructItem Clone()
        {
            // The copy shares the same Parent object as the source.
            return new PxDebugStructItem { Name = this.Name, VarType = this.VarType, ByteDimension = this.ByteDimension, BaseOffset = this.BaseOffset, Parent = this.Parent };
        }

        public String Name { get; set; }

        public PxDebugVariable.VariableType VarType { get; set; }

        // Size in Bytes
        public int ByteDimension { get; set; }

        public int BaseOffset { get; set; }

        public PxDebugVariable Parent { get; set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Requires Parent to be set. Example: a vector parent Motor with Offset 100 and
        /// ByteDimension 12, field Speed with BaseOffset 4 and parentIndex 2 gives name
        /// Motor(2).Speed and offset 100 + 12*2 + 4 = 128; a non-vector parent gives Motor.Speed.
        /// </summary>
        public PxDebugVariable ToVariable(int parentIndex)
        {
            PxDebugVariable ret = new PxDebugVariable();

            // --- Name      
            if (Parent.IsVector)
                ret.Name = Parent.Name + "(" + parentIndex + ")." + Name;
            else
                ret.Name = Parent.Name + "." + Name;

            ret.Offset = Parent.Offset + Parent.ByteDimension * parentIndex + BaseOffset;
            ret.VarType = VarType;
            ret.MemType = Parent.MemType;

            // The result is a plain scalar: not a pointer, not a bit and not a vector element.
            ret.IsPointer = false;
            ret.BitIndex = -1;
            ret.ByteDimension = ByteDimension;
            ret.VectorSize = -1;
            ret.VectorIndex = -1;

            return ret;
        }
    }
}
