/*
 * Holds variables placed at fixed addresses and tracks which bytes of the target's fixed area are
 * taken. A list of flags, one per byte, is rebuilt all free each time Target is set, even for
 * variables already listed. Target must therefore be assigned before variables are added,
 * otherwise there are no flags and no range gets marked. Add and AddVariable both size the
 * variable from the target and mark its bytes, but only AddVariable first checks that the range is
 * free. RemoveVariable clears the bytes again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LORDEZO.Core.Project.Variables
{
    public class ELSAVIAFixedVariablesCollection : List<ELSAVIAFixedVariable>
    {
        #region TARGET
        private LORDEZO.Core.Services.Target.IVTBTarget _target;

        public LORDEZO.Core.Services.Target.IVTBTarget Target
        {
            get { return _target; }
            set { _target = value;
                    GenerateFreeList();
                }
        }

        /// <summary>
        /// Hides List.Add, so sizing and marking happen only when the call goes through this type;
        /// there is no overlap check, and without a target the size is 1 byte.
        /// </summary>
        public new void Add(ELSAVIAFixedVariable v)
        {
            if (Target != null)
            {
                v.VarDim = Target.GetByteTypeDimension(v.VarType);
            }
            else
                v.VarDim = 1;
            UpdateFreeList(v.StartAddr, v.VarDim, true);
            base.Add(v);
        }

        /// <summary>
        /// Returns false and leaves the list unchanged if any byte of the range is taken or outside
        /// the area, though VarDim has already been overwritten by then.
        /// </summary>
        public bool AddVariable(ELSAVIAFixedVariable v)
        {
            if (Target != null)
            {
                v.VarDim = Target.GetByteTypeDimension(v.VarType);
            }
            else
                v.VarDim = 1;
            
            if (!IsAddressFree(v.StartAddr, v.VarDim))
                return false;
            UpdateFreeList(v.StartAddr, v.VarDim, true);
            base.Add(v);
            return true;            
        }

        /// <summary>
        /// Clears the range from the variable's current StartAddr and VarDim, so these must not
        /// change while it is in the list.
        /// </summary>
        public bool RemoveVariable(ELSAVIAFixedVariable v)
        {
            UpdateFreeList(v.StartAddr, v.VarDim, false);
            return Remove(v);
        }
        #endregion

        // Free memory list.
        private List<bool> _freeList = new List<bool>();

        /// <summary>
        /// Serializza in stringa la tabella
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("#TABELLA FIXED#");
            foreach (ELSAVIAFixedVariable var in this)
            {
                // Each row holds name, start address, type and export class, separated by commas.
                sb.AppendFormat("{0},{1},{2},{3}", var.Name, var.StartAddr, var.VarType, var.ExportClass);
                sb.AppendLine();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Carica da una stringa
        /// </summary>
        /// <param name="str"></param>
        public void FromString(string str)
        {
        }

        /// <summary>
        /// Genera la stringa per il compilatore
        /// </summary>
        /// <returns></returns>
        public string GetCompilerString()
        {
            String s = String.Empty;

            return s;
        }

        public ELSAVIAFixedVariable FindVariable(string name)
        {
            foreach (ELSAVIAFixedVariable def in this)
            {
                if (String.Compare(def.Name, name,true) == 0)
                    return def;
            }
            return null;
        }

        /// <summary>
        /// Example: with a 10-byte area, address 8 and size 2 check bytes 8 and 9 and can pass,
        /// while size 3 reaches byte 10 and fails. A size of 0 or less checks only the start byte.
        /// </summary>
        public bool IsAddressFree(int addr, int vardim)
        {
            if (addr < 0 || addr >= _freeList.Count || _freeList[addr])
                return false;

            for (int i = addr; i < addr + vardim; i++)
            {

                if (i >= _freeList.Count)
                {
                    return false;
                }
                if (_freeList[i])
                    return false;
            }
            return true;
        }

        private void GenerateFreeList()
        {
            _freeList.Clear();
            if (Target == null)
                return;
            // A new bool array is all false, so every byte of the target's fixed area starts free.
            bool[] vals = new bool[Target.FixedVariablesByteCount];
            _freeList.AddRange(vals);
        }

        private void UpdateFreeList(int addr, int size, bool add)
        {
            // A range that runs past the end of the area is not marked at all, not even partly.
            if (addr + size > _freeList.Count)
                return;
            for (int i = addr; i < addr + size; i++)
            {
                if (add)
                    _freeList[i] = true;
                else
                    _freeList[i] = false;
            }
        }

    }
}
