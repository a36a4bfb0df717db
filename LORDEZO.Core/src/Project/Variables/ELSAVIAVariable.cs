/*
 * Base of the project's variable kinds, holding name, type, description, size, condition and an
 * optional defines collection used to resolve sizes. A name with a bracket group such as Var1(12)
 * marks a vector. One shared regex finds the first such group and is used to split off the base
 * name, read the size or index, and set the vector flag. The flag is recomputed each time Name is
 * set, while size and base name are worked out from Name on every read. Clone and CompilerString
 * are virtual; the base returns null and an empty string.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace LORDEZO.Core.Project.Variables
{
    public class ELSAVIAVariable
    {
        /// <summary>
        /// Defines used by VectorDimension to turn a bracketed name into a number; may be null.
        /// </summary>
        protected ELSAVIADefineVariablesCollection _defines = null;

        public ELSAVIAVariable() : this(null)
        {
        }

        private string _name = "?";
        private string _varType = "?";
        private string _varDescr = "?";
        /// <summary>
        /// Shared by all instances and created at whichever use site first finds it null. It
        /// matches the first pair of brackets that holds only letters, digits, underscores and
        /// spaces.
        /// </summary>
        static Regex _re = null;

        private int _varDim = 0;
        private string _condition = "";

        /// <summary>
        /// The parameterless constructor also lands here, passing null defines.
        /// </summary>
        public ELSAVIAVariable(ELSAVIADefineVariablesCollection defines)
        {            
            _defines = defines;
            if (_re == null)
                _re = new Regex(@"(\([\w\s]+\))", RegexOptions.Compiled);
            IsObjectVar = false;
        }	
       /// <summary>
       /// The base returns null; subclasses that override it return a copy made by their copy
       /// constructor.
       /// </summary>
       public virtual ELSAVIAVariable Clone()
        {        	
        	return null;
        }

        /// <summary>
        /// Setting the name re-evaluates IsVector, so the flag follows the last name assigned.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set 
            { 
                _name = value;
                UpdateVectorVars();
            }
        }

        public string VarType
        {
            get { return _varType; }
            set { _varType = value; }
        }

        public string VarDescription
        {
            get { return _varDescr; }
            set { _varDescr = value; }
        }

        public int VarDim
        {
            get { return _varDim; }
            set { _varDim = value; }
        }

        public string Condition
        {
            get { return _condition; }
            set { _condition = value; }
        }



        /// <summary>
        /// Indica se è una variabile di oggetto
        /// </summary>
        public bool IsObjectVar
        {
            get;
            set;
        }

        protected bool _isVector = false;
        /// <summary>
        /// Indica se è una variabile vettore 
        /// </summary>
        public bool IsVector
        {
            get { return _isVector; }
        }

        /// <summary>
        /// Not assigned in this class; VectorName prints it, so a name's bracket text does not
        /// reach this field here.
        /// </summary>
        protected int _vectorIndex;
        /// <summary>
        /// Indica l'indice del vettore della variabile
        /// </summary>
        public int VectorIndex
        {
            get { return _vectorIndex; }
        }

        /// <summary>
        ///  Wariable vector size
        /// </summary>
        public int VectorDimension
        {
            // Example: Var1(12) gives 12. Var1(MAXN) looks up define MAXN ignoring case and parses
            // its value, so a value of "20" gives 20. A missing or non-numeric define, a null
            // defines collection, or a name without brackets gives 0.
            get
            {
                int dim = 0;
                string searchstr = Name;
                if (_re == null)
                    _re = new Regex(@"(\([\w\s]+\))", RegexOptions.Compiled);
                Match m = _re.Match(searchstr);
                if (!m.Success)
                {
                    Services.ELSAVIAServiceManager.LoggingService.Debug("VECTOR NOT FOUND");
                    return dim;
                }
                // Drops the two bracket characters and keeps only the text between them.
                searchstr = searchstr.Substring(m.Index + 1, m.Length - 2);
                dim = 0;

                // questo č il nome di vettore
                // non č un numero
                if (!Int32.TryParse(searchstr, out dim))
                {
                    if (_defines != null)
                    {
                        ELSAVIADefineVariable def = _defines.FindDefine(searchstr);
                        if (def != null)
                        {
                            if (!Int32.TryParse(def.Val, out dim))
                                dim = 0;
                        }
                    }
                }
                return dim;
            }
        }

        /// <summary>
        /// Restituisce il nome base della virabile
        /// </summary>
        public string BaseName
        {
            get
            {
                string ret = Name;
                if (_re == null)
                    _re = new Regex(@"(\([\w\s]+\))", RegexOptions.Compiled);
                // Example: Var1(12) gives Var1, and a name without brackets comes back whole.
                Match match = _re.Match(ret);
                if (match.Success)
                {
                    ret = ret.Substring(0, match.Index);
                }
                return ret;
            }
        }

        /// <summary>
        /// Restituisce il nome completo della variabile
        /// tanto quanto rappresenta la variabile
        /// Esempi:
        /// Var1 -> Var1
        /// Var1(12) -> Var1(12)
        /// Var1(Define_18) -> Var1(18)
        /// </summary>
        public string VectorName
        {
            get
            {
                string ret = Name;
                if (_re == null)
                    _re = new Regex(@"(\([\w\s]+\))", RegexOptions.Compiled);
                // Example: Var1(12) gives the base name followed by VectorIndex in brackets, not
                // the text that stood in the original brackets.
                Match match = _re.Match(ret);
                if (match.Success)
                {
                    ret = BaseName;
                    ret += "(" + VectorIndex.ToString() + ")";
                }
                return ret;
            }
        }

        /// <summary>
        /// The base only sets IsVector from whether the name holds a bracket group; overrides run
        /// on every Name assignment.
        /// </summary>
        protected virtual void UpdateVectorVars()
        {
            if (_re == null)
                _re = new Regex(@"(\([\w\s]+\))", RegexOptions.Compiled);
            _isVector = false;
            
            if (_re.Match(Name).Success)
            {
                _isVector = true;
            }

        }

        public virtual string CompilerString
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns -1 for a null or empty name or one without brackets, and the number for a
        /// numeric bracket, so A(7) gives 7. Non-numeric text such as A(N) gives Int32.MinValue,
        /// which keeps it apart from the -1 of a name without brackets.
        /// </summary>
        public static int GetIndex(string name)
        {
            if (String.IsNullOrEmpty(name))
                return -1;
            int ret = -1;
            string searchstr = name;
            if (_re == null)
                _re = new Regex(@"(\([\w\s]+\))", RegexOptions.Compiled);
            Match m = _re.Match(searchstr);
            if (!m.Success)
            {
                return ret;
            }
            searchstr = searchstr.Substring(m.Index + 1, m.Length - 2);
            ret = -1;

            if (!Int32.TryParse(searchstr, out ret))
                ret = Int32.MinValue;
            
            return ret;
        }
    }
}
