/*
 * Describes one event of an object: its name, its description, the handler name held in Value, the
 * handler's argument text and its source code. FromXml reads the attributes of an Event node.
 * ToXml writes Name, Value and Args, with the source code in a Code child. GetCallCode and
 * GetFunctionCode turn Value and Args into text for a call and for an empty function of that name.
 */
using System;
using System.Globalization;
using System.Xml;
using Velrazo.Core.Xml;

namespace LORDEZO.Core.Services.Objects
{
    /// <summary>
    /// Object Event
    /// </summary>
    public class ELSAVIAObjectEvent
    {
        protected string _sourceCode = string.Empty;

        /// <summary>
        /// Typed as object, but FromXml stores a string here and every other use goes through
        /// ToString.
        /// </summary>
        private object _value;

        private string _name = string.Empty;
        private string _description = string.Empty;
        private string _args = string.Empty;

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                this._description = value;
            }
        }

        public string Args
        {
            get
            {
                return this._args;
            }
            set
            {
                this._args = value;
            }
        }

        public object Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }

        public string SourceCode
        {
            get
            {
                return this._sourceCode;
            }
            set
            {
                this._sourceCode = value;
            }
        }

        /// <summary>
        /// Copies Name, Description, Value and Args; Value is shared by reference.
        /// </summary>
        public ELSAVIAObjectEvent Clone()
        {
            return new ELSAVIAObjectEvent
            {
                Name = this.Name,
                Description = this.Description,
                Value = this.Value,
                Args = Args
            };
        }

        /// <summary>
        /// Only the Name, Description, Value and Args attributes are read; any others are ignored.
        /// A node whose Attributes is null makes the loop throw, which is caught here, so the
        /// result is null.
        /// </summary>
        public static ELSAVIAObjectEvent FromXml(XmlNode node)
        {
            if (node == null) { return null; }

            ELSAVIAObjectEvent mEvent = new ELSAVIAObjectEvent();
            try
            {
                foreach (XmlAttribute attrib in node.Attributes)
                {
                    if (attrib.Name == "Name")
                    {
                        mEvent.Name = attrib.Value;
                    }
                    else if (attrib.Name == "Description")
                    {
                        mEvent.Description = attrib.Value;
                    }
                    else if (attrib.Name == "Value")
                    {
                        mEvent.Value = attrib.Value;
                    }
                    else if (attrib.Name == "Args")
                    {
                        mEvent.Args = attrib.Value;
                    }
                }

            }
            catch
            {
                mEvent = null;
            }

            return mEvent;
        }

        public void ToXml(PxXmlOutput output)
        {
            // A null Value is written as an empty string.
            output.Node("Event").
                Attribute("Name", this.Name).
                Attribute("Value", Value?.ToString() ?? string.Empty).
                Attribute("Args", Args).
                Within().
                Node("Code").InnerText(this.SourceCode, true).
                EndWithin();
        }

        public string GetCallCode()
        {
            string ret = string.Empty;

            // No call text is produced when Value is null, empty or "0"; the result is then an
            // empty string.
            if (!string.IsNullOrEmpty(Value?.ToString()) && Value?.ToString() != "0")
            {
                ret = "\t" + Value?.ToString() + "(";
                if (!string.IsNullOrEmpty(Args))
                {
                    // Args is split on single spaces and every third word is taken, starting with
                    // the first. E.g. Value "OnClick" with Args "a as int b as int" gives
                    // "\tOnClick(a,b)". Double spaces add empty words and shift the count.
                    string[] mArgs = Args.Split(' ');
                    for (int i = 0; i < mArgs.Length; i += 3)
                    {
                        if (i > 0) { ret += ","; }
                        ret += mArgs[i];
                    }
                }
                ret += ")";
            }
            return ret;
        }

        public string GetFunctionCode(string objName)
        {
            string ret = string.Empty;

            // Unlike GetCallCode, a Value of "0" still produces a function.
            if (!string.IsNullOrEmpty(Value?.ToString()))
            {
                ret = "function " + Value?.ToString() + "(";
                if (!string.IsNullOrEmpty(Args))
                {
                    // Args is lower-cased with the invariant culture before "?p1?" is replaced by
                    // objName, so objName keeps its case while everything else becomes lower case.
                    // E.g. Value "Run", Args "?P1? as int" and objName "Motor" give "function
                    // Run(Motor as int) as void" followed by a newline, "endfunction" and a
                    // newline.
                    string mFcn = Args.ToLower(CultureInfo.InvariantCulture).Replace("?p1?", objName);
                    ret += mFcn;
                }
                ret += ") as void";
                ret += "\nendfunction\n";
            }
            return ret;
        }
    }
}
