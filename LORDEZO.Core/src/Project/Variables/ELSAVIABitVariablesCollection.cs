/*
 * Builds and keeps the bit entries for one vector element. The target's type table gives a bit
 * count for the element's type, and one entry is made per bit, named from the element's base name,
 * its index when the parent is a vector, and the bit number. Both building and resizing look the
 * type up through Target, so Target has to be set first. When built on an empty list, entries are
 * appended in bit order, so list position matches BitIndex, and ResizeBitsList depends on that
 * when it grows or trims the tail.
 */
using System;
using System.Collections.Generic;
using LORDEZO.Core.Services;

namespace LORDEZO.Core.Project.Variables
{
    public class ELSAVIABitVariablesCollection : List<ELSAVIABitVariable>
    {
        #region TARGET
        private LORDEZO.Core.Services.Target.IVTBTarget _target;

        public LORDEZO.Core.Services.Target.IVTBTarget Target
        {
            get { return _target; }
            set
            {
                _target = value;
            }
        }

        /// <summary>
        /// Returns without adding anything if the element, the target or the type lookup is
        /// missing, so the caller gets no sign that no bits were made.
        /// </summary>
        public void AddELSAVIAVariable(ELSAVIAVectorVariable var)
        {            
            if (var == null)
                return;

            if (Target == null)
                return;

            Core.Services.Target.ELSAVIATargetType varTypeDat = Target.TargetTypes.FindType(var.Parent.VarType);
            if (varTypeDat == null)
                return;

            for (int i = 0; i < varTypeDat.BitDimension; i++)
            {
                ELSAVIABitVariable newVar = new ELSAVIABitVariable();
                newVar.BaseVariable =  var;
                newVar.BitIndex = i;
                // Example: base name Var and bit 3 give Var_Bit3 for a scalar parent; element
                // index 2 of a vector parent gives Var_2_Bit3.
                if (!var.Parent.IsVector)
                    newVar.Name = newVar.BaseVariable.BaseName + "_Bit" + newVar.BitIndex.ToString();
                else
                    newVar.Name = newVar.BaseVariable.BaseName + "_" + var.Index.ToString() + "_Bit" + newVar.BitIndex.ToString();
                Add(newVar);
            }
        }

        /// <summary>
        /// Matches the list to the bit count of the element's type. It appends the missing tail
        /// entries numbered from the current Count, or removes every entry past the count. Example:
        /// 8 entries and a 16-bit type add bits 8 to 15; 16 entries and an 8-bit type remove
        /// positions 8 to 15.
        /// </summary>
        public void ResizeBitsList(ELSAVIAVectorVariable var)
        {            
            Core.Services.Target.ELSAVIATargetType varTypeDat = Target.TargetTypes.FindType(var.Parent.VarType);
            if (varTypeDat == null)
                return;

            if (Count == varTypeDat.BitDimension)
                return;

            if (Count < varTypeDat.BitDimension)
            {
                for (int i = Count; i < varTypeDat.BitDimension; i++)
                {
                    ELSAVIABitVariable newVar = new ELSAVIABitVariable();
                    newVar.BaseVariable = var;
                    newVar.BitIndex = i;
                    if (!var.Parent.IsVector)
                        newVar.Name = newVar.BaseVariable.BaseName + "_Bit" + newVar.BitIndex.ToString();
                    else
                        newVar.Name = newVar.BaseVariable.BaseName + "_" + var.Index.ToString() + "_Bit" + newVar.BitIndex.ToString();
                    Add(newVar);
                }
                return;
            }
            if (Count > varTypeDat.BitDimension)
            {
                int diff = Count - varTypeDat.BitDimension;
                RemoveRange(varTypeDat.BitDimension, diff);
                return;
            }
        }

        #endregion

        /// <summary>
        /// Searches by BitIndex, not by list position, and returns the first match or null.
        /// </summary>
        public ELSAVIABitVariable FindVariable(int bit)
        {
            foreach (ELSAVIABitVariable v in this)
            {
                if (v.BitIndex == bit)
                    return v;
            }
            return null;
        }

    }
}
