/*
 * A variable with a type and a shared flag, emitted to the compiler as "Name as Type" with no
 * export clause. Clone uses the copy constructor, which shares the source's defines collection.
 * The copy leaves out description and condition, so those keep their defaults.
 */
using System.Text;

namespace LORDEZO.Core.Project.Variables
{
    public class ELSAVIAStaticVariable : ELSAVIAVariable
    {
        public ELSAVIAStaticVariable() : base()
        {
        }

        public ELSAVIAStaticVariable(ELSAVIADefineVariablesCollection defs)
            : base(defs)
        {
        }

        /// <summary>
        /// Copies name, share flag, size, type and defines only.
        /// </summary>
        public ELSAVIAStaticVariable(ELSAVIAStaticVariable v)
        {
            if (v == null)
                return;

            _defines = v._defines;
            Name = v.Name;
            Shared = v.Shared;
            VarDim = v.VarDim;
            VarType = v.VarType;
        }

        public override ELSAVIAVariable Clone()
        {
            return new ELSAVIAStaticVariable(this);
        }
        



        // Indica se è shared
        private bool _shared = false;
        public bool Shared
        {
            get { return _shared; }
            set { _shared = value; }
        }

        /// <summary>
        /// Example: name Tmp(4) with type INT gives "Tmp(4) as INT", because the name is written as
        /// stored, brackets included.
        /// </summary>
        public override string CompilerString
        {
            get 
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("{0} as {1}", Name, VarType);
                return sb.ToString();
            }
        }
    }
}
