using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace LORDEZO.Core.Project.Variables
{
    /// <summary>
    /// Dictionary delle collezioni di bit.
    /// Chiave: variabile vettore
    /// Value: Bit collection
    /// </summary>
    public class ELSAVIABitVariablesDictionary : Dictionary<ELSAVIAVectorVariable, ELSAVIABitVariablesCollection>
    {
        #region TARGET
        private LORDEZO.Core.Services.Target.IVTBTarget _target;

        /// <summary>
        /// Setting the target also pushes it into every existing collection, so collections added
        /// later get it from AddELSAVIAVariable.
        /// </summary>
        public LORDEZO.Core.Services.Target.IVTBTarget Target
        {
            get { return _target; }
            set { _target = value;
                  foreach (ELSAVIABitVariablesCollection ma in this.Values)
                  {
                      ma.Target = _target;
                  }
            }
        }

        /// <summary>
        /// Aggiunge i dati di un altro dictionary
        /// </summary>
        /// <param name="dic">dictionary sorgente</param>
        public void AddData(ELSAVIABitVariablesDictionary dic)
        {
            // Aggiungo tutte le variabili mancanti
            foreach (ELSAVIAVectorVariable var in dic.Keys)
            {
                // Missing elements are matched by name and index rather than by key identity, so
                // an equal element from another project is not added twice.
                if (!this.ContainsELSAVIAVariable(var))
                    AddELSAVIAVariable(var);
            }

            // ora aggiorniamo tutti i valori di tutte le variabili bit
            foreach (ELSAVIAVectorVariable var in this.Keys)
            {
                // Second pass: for every element, copies the bit names from the source dictionary
                // onto bits with the same BitIndex; bits absent from the source keep their
                // generated names.
                ELSAVIABitVariablesCollection srcCollection = this[var];
                if (srcCollection != null)
                {
                    ELSAVIABitVariablesCollection dsstCollection;
                    // TryGetValue uses key equality, so elements added by name match in the first
                    // pass may not be found here.
                    dic.TryGetValue(var, out dsstCollection);
                    if (dsstCollection != null)
                    {
                        srcCollection.Target = Target;
                        foreach (ELSAVIABitVariable bitVar in dsstCollection)
                        {
                            ELSAVIABitVariable dstBitVar = srcCollection.FindVariable(bitVar.BitIndex);
                            if (dstBitVar != null)
                            {
                                dstBitVar.Name = bitVar.Name;
                                dstBitVar.BitIndex = bitVar.BitIndex;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Returns false on null or an existing key; otherwise builds the bit collection with the
        /// current target, which stays empty when the target is null.
        /// </summary>
        public bool AddELSAVIAVariable(ELSAVIAVectorVariable var)
        {
            if (var == null)
                return false;

            if (this.ContainsKey(var))
                return false;

            ELSAVIABitVariablesCollection newCollection = new ELSAVIABitVariablesCollection();
            newCollection.Target = _target;

            // creo anche la collezione
            newCollection.AddELSAVIAVariable(var);
            


            Add(var, newCollection);
            return true;
        }
        #endregion

        /// <summary>
        /// A negative vectorIndex matches the first element with that parent name, whatever its
        /// index.
        /// </summary>
        public ELSAVIAVectorVariable FindBaseVariable(string varName, int vectorIndex)
        {
            foreach (ELSAVIAVectorVariable var in this.Keys)
            {
                if (var.Parent.Name == varName)
                {
                    if (vectorIndex < 0)
                        return var;
                    else
                    {
                        if (var.Index == vectorIndex)
                            return var;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Controlla se contiene la variabile
        /// </summary>
        /// <param name="var"></param>
        /// <returns>TRUE se esiste nel dictionary</returns>
        public bool ContainsELSAVIAVariable(ELSAVIAVectorVariable var)
        {
            if (var == null)
                return false;

            // Passes the element's own Name, which FindBaseVariable compares with Parent.Name.
            return ContainsELSAVIAVariable(var.Name, var.Index);
        }

        public bool ContainsELSAVIAVariable(string varName, int vectorIndex)
        {
            ELSAVIAVectorVariable vectVariable = FindBaseVariable(varName, vectorIndex);
            return (vectVariable != null);
        }
        /// <summary>
        /// Serializza in stringa la tabella
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("#TABELLA BIT#");
            foreach (ELSAVIAVectorVariable var in this.Keys)
            {
                foreach (ELSAVIABitVariable bit in this[var])
                {
                    // One line per bit: bit name, element name, bit index.
                    sb.AppendFormat("{0},{1},{2}", bit.Name, bit.BaseVariable.Name, bit.BitIndex);
                    sb.AppendLine();
                }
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
    }
}
