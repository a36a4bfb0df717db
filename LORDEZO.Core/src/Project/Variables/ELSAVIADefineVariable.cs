/*
 * A named constant with a text value, emitted to the compiler as "Name as Val"; a copy carries
 * only the name and the value.
 */
namespace LORDEZO.Core.Project.Variables
{
    public class ELSAVIADefineVariable : ELSAVIAVariable
    {
        string _val = string.Empty;
        public ELSAVIADefineVariable()
        {

        }
        /// <summary>
        /// Copy constructor used by Clone; a null source leaves the base's "?" name and an empty
        /// value.
        /// </summary>
        public ELSAVIADefineVariable(ELSAVIADefineVariable v)
        {
            if (v == null)
                return;

            Name = v.Name;
            Val = v.Val;
        }

        public override ELSAVIAVariable Clone()
        {
            return new ELSAVIADefineVariable(this);
        }

        public string Val
        {
            get { return _val; }
            set { _val = value; }
        }

        public override string CompilerString
        {
            get { return Name + " as " + Val; }
        }
    }
}
