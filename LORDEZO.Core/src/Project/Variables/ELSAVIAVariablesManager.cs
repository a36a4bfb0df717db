using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LORDEZO.Core.Services.Target;
using Velrazo.Core.Globalization;

namespace LORDEZO.Core.Project.Variables
{
    /// <summary>
    /// Manager delle variabili
    /// </summary>
    public class ELSAVIAVariablesManager
    {
        #region private
        /// <summary>
        /// The manager owns one instance of each group for its whole life. The properties return
        /// these same instances, so callers edit them in place, and Clear empties them rather than
        /// replacing them.
        /// </summary>
        private ELSAVIAInternalVariablesCollection _variables = new ELSAVIAInternalVariablesCollection();
        private ELSAVIABitVariablesDictionary _bitVariables = new ELSAVIABitVariablesDictionary();
        private ELSAVIADefineVariablesCollection _defineVariables = new ELSAVIADefineVariablesCollection();
        private ELSAVIAStaticVariablesCollection _staticVariables = new ELSAVIAStaticVariablesCollection();
        private ELSAVIAFixedVariablesCollection _fixedVariables = new ELSAVIAFixedVariablesCollection();
        private ELSAVIACodeVariable _codeVariables = new ELSAVIACodeVariable();
        private IVTBTarget _target;
        private ELSAVIAProjectManager _project;
        private bool _modified;
        #endregion

        /// <summary>
        /// Costruttore
        /// </summary>
        public ELSAVIAVariablesManager()
        {
        }

        /// <summary>
        /// Lista delle variabili interne
        /// </summary>
        public ELSAVIAInternalVariablesCollection Variables
        {
            get { return _variables; }
        }

        /// <summary>
        /// Lista di variabili bit associate
        /// </summary>
        public ELSAVIABitVariablesDictionary BitVariables
        {
            get { return _bitVariables; }
        }

        /// <summary>
        /// Lista di variabili define
        /// </summary>
        public ELSAVIADefineVariablesCollection DefineVariables
        {
            get { return _defineVariables; }
        }

        /// <summary>
        /// Lista di variabili statiche
        /// </summary>
        public ELSAVIAStaticVariablesCollection StaticVariables
        {
            get { return _staticVariables; }
        }

        /// <summary>
        /// Lista di variabili fisse
        /// </summary>
        public ELSAVIAFixedVariablesCollection FixedVariables
        {
            get { return _fixedVariables; }
        }

        /// <summary>
        /// Variabili da codice
        /// </summary>
        public ELSAVIACodeVariable CodeVariable
        {
            get { return _codeVariables; }
        }

        /// <summary>
        /// Target
        /// </summary>
        public IVTBTarget Target
        {
            get { return _target; }
            set
            {
                // The bit and fixed collections keep their own target. Assigning through this
                // property is what keeps all three in step, so set the target here rather than on
                // the collections.
                _target = value;
                _bitVariables.Target = value;
                _fixedVariables.Target = value;
            }
        }

        /// <summary>
        /// Progetto
        /// </summary>
        public ELSAVIAProjectManager Project
        {
            get { return _project; }
            set { _project = value; }
        }

        /// <summary>
        /// Indica se il progetto è stato modificato
        /// </summary>
        public bool Modified
        {
            get { return _modified; }
            set{ _modified = value; }
        }

        /// <summary>
        /// Pulisce la lista delle variabili
        /// </summary>
        public void Clear()
        {
            // Clear neither sets Modified nor raises any event, so listeners must refresh on their
            // own after a reset.
            this.Variables.Clear();
            this.BitVariables.Clear();
            this.DefineVariables.Clear();
            this.StaticVariables.Clear();
            this.FixedVariables.Clear();
            this.CodeVariable.Clear();
            // Going through the Target setter also resets the target held by the bit and fixed
            // collections.
            this.Target = null;
        }

        /// <summary>
        /// Aggiunge una variabile interna alla lista
        /// </summary>
        /// <param name="var">Variabile</param>
        /// <param name="index">Indice in cui inserirla</param>
        public void AddVariable(ELSAVIAInternalVariable var, int index)
        {
            // A null argument creates a CHAR variable named from the current count. For example,
            // with three variables the new one is "Var3". The name is not checked against existing
            // names.
            ELSAVIAInternalVariable v = var;
            if ( v == null )
            {
                //nome standard
                v = new ELSAVIAInternalVariable(_defineVariables);
                v.Name = "Var" + this.Variables.Count.ToString();
                v.VarType = "CHAR";//il primo della lista
            }
            // A negative index appends. Any other value is passed to Insert unchanged.
            if ( index < 0 )
            {
                this.Variables.Add(v);
            }
            else
            {
                this.Variables.Insert(index, v);
            }

            // Every add keeps this order: set the flag, raise VariableAdded for the item, then
            // raise one VariablesModified.
            _modified = true;
            ELSAVIAVariablesManagerEventArgs args = new ELSAVIAVariablesManagerEventArgs();
            args.Variable = v;
            this.RaiseVariableAdded(args);
            this.RaiseVariablesModified();
        }

        /// <summary>
        /// Aggiunge una variabile bit alla lista
        /// </summary>
        /// <param name="var">Variabile a cui è abbinata la variabile bit</param>
        /// <param name="idx">indice</param>
        /// <returns>Variabile aggiunta</returns>
        public ELSAVIAVectorVariable AddBitVariable(ELSAVIAVariable var, int idx)
        {
            // The event below carries the base variable with IsMainBitVariable true, not the new
            // vector entry. Callers get the entry from the return value.
            ELSAVIAVectorVariable v = new ELSAVIAVectorVariable(var);
            v.Index = idx;
            //controllo se esiste gia
            if ( !_bitVariables.AddELSAVIAVariable(v) )
            {
                // When the dictionary refuses the entry, null is returned and neither the flag nor
                // any event changes.
                return null;
            }
            _modified = true;
            //Invio Messaggi
            ELSAVIAVariablesManagerEventArgs args = new ELSAVIAVariablesManagerEventArgs(var,true);
            this.RaiseVariableAdded(args);
            this.RaiseVariablesModified();

            return v;
        }

        /// <summary>
        /// Aggiunge una variabile Define
        /// </summary>
        /// <param name="var">Variabile define</param>
        /// <param name="index">prossimo indice</param>
        public void AddDefineVariable(ELSAVIADefineVariable var, int index)
        {
            ELSAVIADefineVariable v = var;
            if ( v == null )
            {
                //nome standard
                v = new ELSAVIADefineVariable();
                v.Name = "Define" + this.DefineVariables.Count.ToString();
            }
            if ( index < 0 )
            {
                this.DefineVariables.Add(v);
            }
            else
            {
                this.DefineVariables.Insert(index, v);
            }

            _modified = true;
            ELSAVIAVariablesManagerEventArgs args = new ELSAVIAVariablesManagerEventArgs();
            args.Variable = v;
            this.RaiseVariableAdded(args);
            this.RaiseVariablesModified();
        }

        /// <summary>
        /// Aggiungo variabile multipla
        /// </summary>
        /// <param name="nameTemplate">Template del nome variabile</param>
        /// <param name="def">Definizione base</param>
        /// <returns>true se ok</returns>
        public bool AddDefineMultipleValues(string nameTemplate, string def)
        {
            // The returned items are added here one by one, each with its own VariableAdded, and
            // VariablesModified is raised once after all of them. An empty result returns false
            // and leaves Modified untouched.
            ELSAVIADefineVariablesCollection arr = this.DefineVariables.AddMultipleValues(nameTemplate, def);
            if ( arr.Count <= 0 )
            {
                return false;
            }
            foreach ( ELSAVIADefineVariable d in arr )
            {
                this.DefineVariables.Add(d);
                ELSAVIAVariablesManagerEventArgs args = new ELSAVIAVariablesManagerEventArgs();
                args.Variable = d;
                this.RaiseVariableAdded(args);
            }
            _modified = true;
            this.RaiseVariablesModified();
            return true;
        }

        /// <summary>
        /// Aggiunge una variabile statica alla lista
        /// </summary>
        /// <param name="var">Variabile statica</param>
        /// <param name="index">Indice dove inserirla</param>
        public void AddStaticVariable(ELSAVIAStaticVariable var, int index)
        {
            ELSAVIAStaticVariable v = var;
            if ( v == null )
            {
                //creo nuova
                v = new ELSAVIAStaticVariable();
                v.Name = "Static" + this.StaticVariables.Count.ToString();
                v.VarType = "CHAR";//il primo della lista
            }
            if ( index < 0 )
            {
                this.StaticVariables.Add(v);
            }
            else
            {
                this.StaticVariables.Insert(index, v);
            }

            _modified = true;
            ELSAVIAVariablesManagerEventArgs args = new ELSAVIAVariablesManagerEventArgs();
            args.Variable = v;
            this.RaiseVariableAdded(args);
            this.RaiseVariablesModified();
        }

        /// <summary>
        /// Aggiunge una variabile fissa alla lista
        /// </summary>
        /// <param name="var">Variabile fissa</param>
        /// <param name="startAddr">Indirizzo</param>
        /// <param name="typ">Tipo</param>
        public void AddFixedVariable(ELSAVIAFixedVariable var, int startAddr, ELSAVIATargetType typ)
        {
            // startAddr and typ are used only when no variable is passed, and typ is dereferenced
            // only in that case.
            ELSAVIAFixedVariable v = var;
            if ( v == null )
            {
                v = new ELSAVIAFixedVariable();
                v.StartAddr = startAddr;
                v.Name = "Fixed" + this.FixedVariables.Count.ToString();
                v.VarType = typ.TypeName;
            }
            // A variable the collection refuses is dropped silently, with no flag and no event.
            if ( !this.FixedVariables.AddVariable(v) )
            {
                return;
            }

            _modified = true;
            ELSAVIAVariablesManagerEventArgs args = new ELSAVIAVariablesManagerEventArgs();
            args.Variable = v;
            this.RaiseVariableAdded(args);
            this.RaiseVariablesModified();
        }

        /// <summary>
        /// Rimuove una variabile interna
        /// </summary>
        /// <param name="var"></param>
        public void RemoveVariable(ELSAVIAInternalVariable var)
        {
            // Linked bit variables go first because the user can cancel there. On cancel the
            // variable stays and nothing is raised. sendEvent is false so listeners get a single
            // removal event, for this variable.
            if ( var == null ) return;

            //rimuovo le variabili bit
            if ( !this.RemoveBitVariable(var,-1,false) ) return;
            //rimuovo la variabile
            this.Variables.Remove(var);

            _modified = true;
            ELSAVIAVariablesManagerEventArgs args = new ELSAVIAVariablesManagerEventArgs();
            args.Variable = var;
            this.RaiseVariableRemoved(args);
            this.RaiseVariablesModified();
        }

        /// <summary>
        /// Rimuove una variabile bit
        /// </summary>
        /// <param name="var">Variabile associata</param>
        /// <param name="idx">Indice</param>
        /// <param name="sendEvent">true se vogliamo mandare l'evento</param>
        /// <returns>false se si annulla l'eliminazione</returns>
        public bool RemoveBitVariable(ELSAVIAVariable var, int idx, bool sendEvent)
        {
            // A null variable counts as nothing to remove, so callers go on with their own
            // removal.
            if ( var == null ) return true;

            List<ELSAVIAVectorVariable> vtemp = new List<ELSAVIAVectorVariable>();

            // For a vector with a negative idx, collect the bit entries of every element from 0 to
            // VectorDimension-1; dimension 4 checks indices 0 to 3. For a vector with an idx, take
            // only that element. For a non-vector, look up index -1.
            if ( var.IsVector )
            {
                if ( idx < 0 )
                {
                    //è vettore e non c'è l'indice
                    int dim = var.VectorDimension;
                    for ( int i = 0 ; i < dim ; i++ )
                    {
                        ELSAVIAVectorVariable v = _bitVariables.FindBaseVariable(var.Name,i);
                        if ( v == null ) continue;
                        //aggiungo alla lista dei dati da eliminare
                        vtemp.Add(v);
                    }
                }
                else
                {
                    //indice presente
                    ELSAVIAVectorVariable v = _bitVariables.FindBaseVariable(var.Name,idx);
                    if (v != null)
                    {
                        //aggiungo alla lista dei dati da eliminare
                        vtemp.Add(v);
                    }
                }
            }
            else
            {
                //non vettore
                ELSAVIAVectorVariable v = _bitVariables.FindBaseVariable(var.Name,-1);//nessun vettore
                if ( v != null )
                {
                    //aggiungo alla lista dei dati da eliminare
                    vtemp.Add(v);
                }
            }

            // Entries are gathered before asking, so the user is asked at most once and only when
            // something would be removed. Answering No returns false with nothing removed.
            if ( vtemp.Count > 0 )
            {
                //ok
                if ( System.Windows.Forms.MessageBox.Show(Locale.Instance["@_L'eliminazione della variabile eliminerà anche le variabili bit assegnate. Continuare ?"],System.Windows.Forms.Application.ProductName,System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.Yes )
                {
                    return false;
                }

                //rimozione
                foreach ( ELSAVIAVectorVariable v in vtemp )
                {
                    _bitVariables.Remove(v);
                }

                _modified = true;

                // Messaggio di Removed
                if (sendEvent)
                {
                    // Removal events carry the base variable with IsMainBitVariable true. When
                    // sendEvent is false the caller raises its own events instead.
                    ELSAVIAVariablesManagerEventArgs args = new ELSAVIAVariablesManagerEventArgs(var,true);
                    this.RaiseVariableRemoved(args);
                    this.RaiseVariablesModified();
                }
            }

            return true;
        }

        /// <summary>
        /// Rimuove una variabile define
        /// </summary>
        /// <param name="var"></param>
        public void RemoveDefineVariable(ELSAVIADefineVariable var)
        {
            // Null and instances of a subtype are ignored without any event; only an exact
            // ELSAVIADefineVariable is removed. No bit variables are looked up for defines.
            if ( var == null ) return;
            //controllo che non sia di sottotipo
            if ( var.GetType() != typeof(ELSAVIADefineVariable) ) return;

            //elimino la variabile
            this.DefineVariables.Remove(var);
            _modified = true;
            ELSAVIAVariablesManagerEventArgs args = new ELSAVIAVariablesManagerEventArgs();
            args.Variable = var;
            this.RaiseVariableRemoved(args);
            this.RaiseVariablesModified();
        }

        /// <summary>
        /// Rimuove una variabile statica
        /// </summary>
        /// <param name="var"></param>
        public void RemoveStaticVariable(ELSAVIAStaticVariable var)
        {
            // Null and subtypes are ignored. Linked bit variables are removed before the static
            // one, and a cancelled prompt leaves it in place.
            if ( var == null ) return;
            //controllo che non sia di sottotipo
            if ( var.GetType() != typeof(ELSAVIAStaticVariable) ) return;

            //elimino eventuali variabili associate
            if ( !this.RemoveBitVariable(var,-1,false) ) return;

            this.StaticVariables.Remove(var);
            _modified = true;
            ELSAVIAVariablesManagerEventArgs args = new ELSAVIAVariablesManagerEventArgs();
            args.Variable = var;
            this.RaiseVariableRemoved(args);
            this.RaiseVariablesModified();
        }

        /// <summary>
        /// Rimuove una variabile fissa
        /// </summary>
        /// <param name="var"></param>
        public void RemoveFixedVariable(ELSAVIAFixedVariable var)
        {
            // Null and subtypes are ignored. Linked bit variables go first and a cancelled prompt
            // keeps the variable. Removal goes through the collection's RemoveVariable, the
            // counterpart of AddVariable.
            if ( var == null ) return;
            //controllo che non sia di sottotipo
            if ( var.GetType() != typeof(ELSAVIAFixedVariable) ) return;

            //elimino eventuali variabili associate
            if ( !this.RemoveBitVariable(var,-1,false) ) return;

            this.FixedVariables.RemoveVariable(var);
            _modified = true;
            ELSAVIAVariablesManagerEventArgs args = new ELSAVIAVariablesManagerEventArgs();
            args.Variable = var;
            this.RaiseVariableRemoved(args);
            this.RaiseVariablesModified();
        }


        /// <summary>
        /// Verifica se esiste una variabile con un certo tipo
        /// </summary>
        /// <param name="typ">Tipo</param>
        /// <returns>true se esiste una variabile</returns>
        public bool ExistVariableWithType(string typ)
        {
            // Only internal variables are checked, with an exact, case-sensitive string
            // comparison.
            foreach ( ELSAVIAInternalVariable v in this.Variables )
            {
                if ( v.VarType == typ ) return true;
            }
            return false;
        }

        /// <summary>
        /// Cerca una variabile con quel nome
        /// </summary>
        /// <param name="name">Nome</param>
        /// <returns>La variabile o null se non esiste</returns>
        public ELSAVIAVariable FindVariable(string name)
        {
            // Search order is internal, fixed, static, CANopen, then EtherCAT. The first
            // case-sensitive name match wins, so a name used in two groups resolves to the earlier
            // one. Define and bit variables are not searched.
            foreach ( ELSAVIAVariable v in this.Variables )
            {
                if ( v.Name == name ) return v;
            }

            foreach ( ELSAVIAFixedVariable v in this.FixedVariables )
            {
                if ( v.Name == name ) return v;
            }

            foreach ( ELSAVIAStaticVariable v in this.StaticVariables )
            {
                if ( v.Name == name ) return v;
            }

            // Project must be set before looking up a name that is not in the first three groups,
            // otherwise this line throws NullReferenceException.
            foreach ( VTBVCBVariable v in this.Project.HWManager.CanOpenVariables )
            {
                if ( v.Name == name ) return v;
            }

            foreach ( VTBVCBVariable v in this.Project.HWManager.EthercatVariables )
            {
                if ( v.Name == name ) return v;
            }

            return null;
        }

        public void FromString(string str)
        {
        }

        /// <summary>
        /// Ritorna l'elenco di tutte le variabili
        /// </summary>
        /// <returns>elenco</returns>
        public string[] GetPropertyVariablesList()
        {
            // Only internal variable names are returned, in list order; other groups are not
            // offered.
            List<string> l = new List<string>();
            foreach ( ELSAVIAInternalVariable v in _variables )
            {
                l.Add(v.Name);
            }

            return l.ToArray();
        }


        /// <summary>
        /// Aggiorna le variabili dopo un cambio di tipo
        /// </summary>
        public void UpdateTypes()
        {
            // Nothing is recomputed here; listeners of VariableTypesModified do the update.
            this.RaiseVariableTypesModified();
        }

        /// <summary>
        /// Verifica se una variabile è una variabile vettoriale BIT
        /// </summary>
        /// <param name="v">Variabile</param>
        /// <returns>true se è una variabile bit</returns>
        public bool IsBitsVariable(ELSAVIAVariable v)
        {
            if ( v == null ) return false;
            // A match is by BaseName against the variable name, found by a linear scan over all
            // keys.
            foreach ( ELSAVIAVectorVariable v1 in this.BitVariables.Keys )
            {
                if ( v1.BaseName == v.Name ) return true;
            }

            return false;
        }

        /// <summary>
        /// Aggiorna le variabili bit
        /// </summary>
        /// <param name="v">Variabile di riferimento grafico</param>
        public void UpdateVarBits(ELSAVIAVariable v)
        {
            if ( v == null ) return;
            // Stops at the first key whose BaseName matches, so other keys with the same base name
            // are not resized.
            foreach ( ELSAVIAVectorVariable v1 in this.BitVariables.Keys )
            {
                if ( v1.BaseName == v.Name )
                {
                    //aggiorno la base variable
                    this.BitVariables[v1].ResizeBitsList(v1);
                    return;
                }
            }
        }

        /// <summary>
        /// Ritorna la stringa di costruzione
        /// </summary>
        /// <returns>Stringa</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // Groups are written in a fixed order, and code variables are not included.
            sb.Append(this.Variables.ToString());

            sb.Append(this.BitVariables.ToString());

            sb.Append(this.DefineVariables.ToString());

            sb.Append(this.StaticVariables.ToString());

            sb.Append(this.FixedVariables.ToString());
            //se si aggiungono gruppi di variabili ricordarsi di agganciarli

            return sb.ToString();
        }

        #region Eventi
        /// <summary>
        /// Evento di variabile aggiunta
        /// </summary>
        public event VariableAdded VariableAdded;
        private void RaiseVariableAdded(ELSAVIAVariablesManagerEventArgs e)
        {
            // Handlers run synchronously on the caller's thread. An exception in a handler reaches
            // the add or remove method after the collection and Modified have already changed.
            if ( this.VariableAdded != null )
            {
                this.VariableAdded(this,e);
            }
        }

        /// <summary>
        /// Evento di variabile rimossa
        /// </summary>
        public event VariableRemoved VariableRemoved;
        private void RaiseVariableRemoved(ELSAVIAVariablesManagerEventArgs e)
        {
            if ( this.VariableRemoved != null )
            {
                this.VariableRemoved(this,e);
            }
        }

        /// <summary>
        /// Evento di variabile modificata
        /// </summary>
        public event VariableModified VariableModified;
        /// <summary>
        /// Scatena l'evento di variabile modificata
        /// </summary>
        /// <param name="e"></param>
        public void RaiseVariableModified(ELSAVIAVariablesManagerEventArgs e)
        {
            // Public, so code outside the manager can raise it after editing a variable. It does
            // not set Modified.
            if ( this.VariableModified != null )
            {
                this.VariableModified(this,e);
            }
        }

        /// <summary>
        /// Evento di variabili modificate
        /// </summary>
        public event VariablesModified VariablesModified;
        /// <summary>
        /// Fa scattare l'evento di variabili modificate
        /// </summary>
        public void RaiseVariablesModified()
        {
            // This does not set Modified either; raising it alone marks nothing as changed.
            if ( this.VariablesModified != null )
            {
                this.VariablesModified(this,EventArgs.Empty);
            }
        }

        /// <summary>
        /// Evento di tipo variabili modificato
        /// </summary>
        public event VariableTypesModified VariableTypesModified;
        /// <summary>
        /// Fa scattare l'evento variabili di tipo modificate
        /// </summary>
        public void RaiseVariableTypesModified()
        {
            if ( this.VariableTypesModified != null )
            {
                this.VariableTypesModified(this,EventArgs.Empty);
            }
        }

        #endregion
    }

    /// <summary>
    /// Classe di evento del variables manager
    /// </summary>
    public class ELSAVIAVariablesManagerEventArgs : EventArgs
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public ELSAVIAVariablesManagerEventArgs() : this(null,false)
        {
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="v"></param>
        public ELSAVIAVariablesManagerEventArgs(ELSAVIAVariable v) : this(v,false)
        {
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="v"></param>
        /// <param name="isMainBitVariable"></param>
        public ELSAVIAVariablesManagerEventArgs(ELSAVIAVariable v, bool isMainBitVariable)
        {
            // All constructors leave BitVariable and the Old values null; set them after
            // construction when needed.
            BitVariable = null;
            this.Variable = v;
            this.IsMainBitVariable = isMainBitVariable;
        }


        /// <summary>
        /// Variabile
        /// </summary>
        public ELSAVIAVariable Variable { get; set; }
        /// <summary>
        /// Indica se la variabile è la variabile principale dei bit
        /// </summary>
        public bool IsMainBitVariable { get; set; }
        /// <summary>
        /// Variabile Bit
        /// </summary>
        public ELSAVIABitVariable BitVariable { get; set; }
        /// <summary>
        /// Vecchio nome della variabile
        /// </summary>
        public string OldVariableName { get; set; }
        /// <summary>
        /// Vecchio tipo della variabile
        /// </summary>
        public string OldVariableType { get; set; }
        /// <summary>
        /// Vecchio valore della variabile
        /// </summary>
        public string OldVariableValue { get; set; }
    }
}
