/*
 * Wraps a PxDebugVariable for data binding, exposing its type, flags, struct item names and name,
 * with fallbacks when no variable is set. The current value is held in an
 * ELSAVIADebugVariableValue that the constructor creates and seeds with the variable's type and an
 * empty string. Read fetches a value through the static ELSAVIADebuggerService.Debugger and stores
 * it through the Value setter, which raises PropertyChanged. Write sends a value through the same
 * service. Both return early when the passed manager or the variable is null.
 */
using Velrazo.Debug.Data;
using System.ComponentModel;
using System.Collections.Generic;
using System.ServiceModel;

namespace LORDEZO.Debugger.Common
{
    public class ELSAVIADebugValueVariable : INotifyPropertyChanged
    {
        public PxDebugVariable Variable
        {
            get; set;
        }

        public string VarType
        {
            get
            {
                if (Variable == null)
                    return "n/a";

                return Variable.VarType.ToString();
            }
        }

        public bool IsVector
        {
            get
            {
                if (Variable == null)
                    return false;

                return Variable.IsVector;
            }
        }

        public int VectorSize
        {
            get
            {
                if (Variable == null)
                    return 0;

                // Gives 0 when there is no variable or it is not a vector, so callers can treat 0
                // as having no elements.
                if (!IsVector)
                    return 0;

                return Variable.VectorSize;
            }
        }

        public bool IsStruct
        {
            get
            {
                if (Variable == null)
                    return false;

                return Variable.IsStruct;
            }
        }

        public bool IsBit
        {
            get
            {
                if (Variable == null)
                    return false;

                return Variable.IsBit;
            }
        }

        public string[] Items
        {
            get
            {
                // A new array is built on each get, holding the struct item names in order; it is
                // empty when the variable or its item list is null.
                List<string> lst = new List<string>();

                if(Variable != null && Variable.Items != null)
                {
                    foreach(PxDebugStructItem item in Variable.Items)
                    {
                        lst.Add(item.Name);
                    }
                }

                return lst.ToArray();
            }
        }
        public string Name
        {
            get
            {
                if (Variable == null)
                    return "n/a";

                return Variable.Name;
            }
        }

        public ELSAVIADebugVariableValue _value;
        /// <summary>
        /// Backed by _value, which each constructor creates, so it is never null after
        /// construction.
        /// </summary>
        public object Value
        {
            get
            {
                return _value.Value;
            }
            set
            {
                _value.Value = value;
                RaisePropertyChanged("Value");
            }
        }

        public ELSAVIADebugValueVariable()
            : this(null)
        {

        }
        public ELSAVIADebugValueVariable(PxDebugVariable v)
        {
            Variable = v;
            _value = new ELSAVIADebugVariableValue();
            // With a null variable the value keeps its default type.
            if (v != null)
                _value.VarType = v.VarType;
            _value.Value = "";
        }

        public void Read(IVTBDebugger mng)
        {
            if (mng == null)
                return;

            if (Variable == null)
                return;

            // Assigning through the Value setter makes bound listeners receive a "Value" change
            // notification.
            Value = ELSAVIADebuggerService.Debugger.ReadVariableValue(Variable);
        }

        public void Write(IVTBDebugger mng, object val)
        {
            if (mng == null)
                return;

            if (Variable == null)
                return;

            // _value is not updated here, so Value shows the new data only after a later Read.
            ELSAVIADebuggerService.Debugger.WriteVariableValue(Variable, val);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
