/*
 * A variable placed at a fixed start address, with an export class text and a sub-variable flag;
 * the fixed collection reads StartAddr and VarDim to mark the bytes it occupies.
 */
namespace LORDEZO.Core.Project.Variables
{
    public class ELSAVIAFixedVariable : ELSAVIAVariable
    {
        public ELSAVIAFixedVariable() : base()
        {
        }

        /// <summary>
        /// Passes the defines to the base so that a define name inside the brackets can be resolved
        /// to a vector size.
        /// </summary>
        public ELSAVIAFixedVariable(ELSAVIADefineVariablesCollection defs)
            : base(defs)
        {
        }
       

        private string _exportClass = string.Empty;
        public string ExportClass
        {
            get { return _exportClass; }
            set { _exportClass = value; }
        }

        private int _startAddr = 0;
        public int StartAddr
        {
            get { return _startAddr; }
            set { _startAddr = value; }
        }

        
        private bool _isSubVar = false;
        public bool IsSubVar
        {
            get { return _isSubVar; }
            set { _isSubVar = value; }
        }
    }
}
