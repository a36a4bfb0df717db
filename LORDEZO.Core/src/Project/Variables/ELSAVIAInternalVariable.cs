/*
 * A variable with a type, a shared flag and an optional export class. It is emitted to the
 * compiler as "Name as Type", plus an export clause when an export class is set. Clone goes
 * through the copy constructor, which shares the source's defines collection instead of copying
 * it.
 */
using System.Text;

namespace LORDEZO.Core.Project.Variables
{
    public class ELSAVIAInternalVariable : ELSAVIAVariable
    {
        public ELSAVIAInternalVariable() : base()
        {
        }

        /// <summary>
        /// Keeps the defines that VectorDimension uses when a define name stands inside the
        /// brackets.
        /// </summary>
        public ELSAVIAInternalVariable(ELSAVIADefineVariablesCollection defines)
            : base(defines)
        {
        }
        /// <summary>
        /// Copies name, export class, share flag, size, type and defines; description and
        /// condition keep their defaults.
        /// </summary>
        public ELSAVIAInternalVariable(ELSAVIAInternalVariable v)
        {
            if (v == null)
                return;

            // Assigns the reference, so the copy and the source use the same defines list.
            _defines = v._defines;
            Name = v.Name;
            ExportClass = v.ExportClass;
            Shared = v.Shared;
            VarDim = v.VarDim;
            VarType = v.VarType;                        
        }
        
        public override ELSAVIAVariable Clone()
        {
        	return new ELSAVIAInternalVariable(this);
        }




        // Indica se è shared
        private bool _shared = false;
        public bool Shared
        {
            get { return _shared; }
            set { _shared = value; }
        }

        private string _exportClass = string.Empty;
        public string ExportClass
        {
            get { return _exportClass; }
            set { _exportClass = value; }
        }

        /// <summary>
        /// Example: name Cnt, type INT and export class A give "Cnt as INT $EXPORT$ A"; an empty or
        /// null export class leaves the clause out.
        /// </summary>
        public override string CompilerString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("{0} as {1}", Name, VarType);
                if (!string.IsNullOrEmpty(ExportClass))
                    sb.AppendFormat(" $EXPORT$ {0}", ExportClass);
                return sb.ToString();
            }
        }
    }
}
