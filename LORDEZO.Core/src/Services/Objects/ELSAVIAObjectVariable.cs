/*
 * Models one object variable and works out its vector form from the name. A name that holds a
 * parenthesized group of word characters or spaces, such as "Pos(5)", counts as a vector. The Name
 * setter recomputes IsVector through the virtual UpdateVectorVars, while BaseName, VectorDimension
 * and VectorName parse the name again on each read. One compiled Regex is shared by all instances
 * and created on first use.
 */
using System;
using Velrazo.Core.Xml;
using System.Text.RegularExpressions;

namespace LORDEZO.Core.Services.Objects
{
    public class ELSAVIAObjectVariable
    {
        // Fields...
        private String _name = String.Empty;
        private String _description = String.Empty;
        private String _condition = String.Empty;
        private String _varType = String.Empty;
        private Boolean _isProperty = false;
        private Boolean _isSDOProperty = false;
        private Boolean _isVisible = false;
        private Int32 _varDim = 0;

        // Static Fields...
        private static Regex _re;

        // Protected Fields...
        protected bool _isVector=false;
        /// <summary>
        /// _vectorIndex is only read in this class. VectorName inserts it, so it stays 0 unless a
        /// subclass assigns it.
        /// </summary>
        protected int _vectorIndex=0;

        public ELSAVIAObjectVariable()
        {
            if (_re == null)
            {
                _re = new Regex(@"(\([\w\s]+\))", RegexOptions.Compiled);
            }
        }

        #region Metodi pubblici
        public ELSAVIAObjectVariable Clone()
        {
            // Setting Name on the copy reruns UpdateVectorVars, so the copy's IsVector matches the
            // source.
            ELSAVIAObjectVariable res = new ELSAVIAObjectVariable();
            res.Name = this.Name;
            res.Description = this.Description;
            res.Condition = this.Condition;
            res.VarType = this.VarType;
            res.IsProperty = this.IsProperty;
            res.IsSDOProperty = this.IsSDOProperty;
            res.IsVisible = this.IsVisible;

            return res;
        }
        #endregion

        #region Proprietà
        public String Name
        {
            get { return _name; }
            set 
            {
                _name = value;
                UpdateVectorVars();
            }
        }

        public String Description
        {
            get { return _description; }
            set { _description = value; }
        }
 
        public String Condition
        {
            get { return _condition; }
            set { _condition = value; }
        }

        public String VarType
        {
            get { return _varType; }
            set { _varType = value; }
        }

        public Boolean IsProperty
        {
            get { return _isProperty; }
            set { _isProperty = value; }
        }

        public Boolean IsSDOProperty
        {
            get { return _isSDOProperty; }
            set { _isSDOProperty = value; }
        }

        public Boolean IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }

        public int VarDim
        {
            get { return _varDim; }
            set { _varDim = value; }
        }

        public bool IsVector
        {
            get { return _isVector; }
        }

        public int VectorIndex
        {
            get { return _vectorIndex; }
        }

        public int VectorDimension
        {
            get
            {
                int dim = 0;
                string varName = Name;

                if (_re == null)
                {
                    _re = new Regex(@"(\([\w\s]+\))", RegexOptions.Compiled);
                }

                // Example: "Pos(5)" matches "(5)" at index 3 with length 3. Substring(4, 1) gives
                // "5", so the result is 5.
                Match m = _re.Match(varName);
                if (!m.Success)
                {
                    return dim;
                }

                varName = varName.Substring(m.Index + 1, m.Length - 2);

                dim = 0;

                // For "Pos(N)" or "Pos(1 2)", TryParse fails and sets dim to 0, the same result as
                // a name with no match.
                Int32.TryParse(varName, out dim);

                return dim;

            }
        }

        public String BaseName
        {
            get
            {
                String name = Name;
                if (_re == null)
                {
                    _re = new Regex(@"(\([\w\s]+\))", RegexOptions.Compiled);
                }

                // Only the first match counts, so "Pos(2)(3)" gives "Pos". "Pos(-1)" does not
                // match, since '-' is neither a word character nor whitespace, and it is returned
                // whole.
                Match m = _re.Match(name);
                if (m.Success)
                {
                    name = name.Substring(0, m.Index);
                }

                return name;
            }
        }

        public String VectorName
        {
            get
            {
                String name = this.Name;

                if (_re == null)
                {
                    _re = new Regex(@"(\([\w\s]+\))", RegexOptions.Compiled);
                }

                Match m = _re.Match(name);
                // Keeps the base name but replaces the index. Example: "Pos(5)" with VectorIndex 0
                // becomes "Pos(0)". A name without a match is returned unchanged.
                if (m.Success)
                {
                    name = this.BaseName;
                    name = name + "(" + VectorIndex.ToString() + ")";
                }

                return name;

                
            }
        }
        #endregion

        #region Metodi protetti
        /// <summary>
        /// Being virtual, it lets a subclass update its own state whenever Name changes. It runs on
        /// every set, including the one inside Clone.
        /// </summary>
        protected virtual void UpdateVectorVars()
        {
            if (_re == null)
            {
                _re = new Regex(@"(\([\w\s]+\))", RegexOptions.Compiled);
            }

            // IsVector is reset before the test, so renaming "Pos(5)" to "Pos" clears it.
            _isVector = false;

            if (_re.Match(Name).Success)
            {
                _isVector = true;
            }
        }
        #endregion


        /// <summary>
        /// Example: a variable "Speed" of type "Int" gives "Speed as Int". Property and SDO
        /// variables show only their name.
        /// </summary>
        public override string ToString()
        {
            String buffer =Name;

            if (!IsProperty && !IsSDOProperty)
            {
                buffer = buffer + " as " + this.VarType;
            }

            return buffer;
        }



    }

}
