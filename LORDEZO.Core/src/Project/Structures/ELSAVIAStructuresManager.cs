using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.CodeGenerator;

namespace LORDEZO.Core.Project.Structures
{
    /// <summary>Gestore delle strutture utente</summary>
    public class ELSAVIAStructuresManager : List<ELSAVIAStructureItemsCollection>
    {
		#region Interface
		private IVTBTarget _target = null;
		private ELSAVIAProjectManager _project = null;
		/// <summary>Riferimento al target corrente</summary>
		public IVTBTarget Target
		{
			get { return _target;  }
			set { _target = value; }
		}

		/// <summary>Riferimento al progetto</summary>
		public ELSAVIAProjectManager Project
		{
			get { return _project;  }
			set { _project = value; }
		}
		/// <summary>Restituisce true se il nome della struttura è definita</summary>
		public bool IsStruct(string name)
		{
			// Structure names are compared without regard to case, so "Motor" and "MOTOR" count as
			// the same name.
			foreach (ELSAVIAStructureItemsCollection item in this)
                if (string.Compare(item.Name, name, true) == 0)
					return true;
			return false;
		}
		
		/// <summary>Restituisce la struttura corrispondente al nome passato se esiste o null</summary>
		public ELSAVIAStructureItemsCollection FindStruct(string name)
        {
            foreach (ELSAVIAStructureItemsCollection item in this)
                if (string.Compare(item.Name, name, true) == 0)
                    return item;
            return null;
        }
        #endregion
        #region Overridables
		/// <summary>Adds a new structure to the collection</summary>
		/// <param name="str"></param>
        public new void Add(ELSAVIAStructureItemsCollection str)
        {
            // The structure is added to the list before its events are subscribed and before
            // StructureAdded is raised.
            base.Add(str);
            str.StructureItemAdded += new StructureItemAdded(Struct_StructureItemAdded);
            str.StructureItemModified += new StructureItemModified(Struct_StructureItemModified);
            str.StructureItemRemoving += new StructureItemRemoving(Struct_StructureItemRemoving);
            str.StructureItemRemoved += new StructureItemRemoved(Struct_StructureItemRemoved);
            ELSAVIAStructuresManagerEventArgs e = new ELSAVIAStructuresManagerEventArgs(str);
            RaiseStructureAdded(e); 
        }
		/// <summary>Remove a structure from the collection</summary>
		/// <param name="str"></param>
        public new bool Remove(ELSAVIAStructureItemsCollection str)
		{
            // The same args object is used for the removing event and the removed event, so
            // handlers of both see the same Struct and Cancel values.
            ELSAVIAStructuresManagerEventArgs e = new ELSAVIAStructuresManagerEventArgs(false, str);
            RaiseStructureRemoving(e);
            if (e.Cancel)
                return false;
            bool retV = base.Remove(str);
            if (retV)
            {
                // Unsubscribing with new delegate objects works because delegates with the same
                // target and method compare as equal.
                str.StructureItemAdded -= new StructureItemAdded(Struct_StructureItemAdded);
                str.StructureItemModified -= new StructureItemModified(Struct_StructureItemModified);
                str.StructureItemRemoving -= new StructureItemRemoving(Struct_StructureItemRemoving);
                str.StructureItemRemoved -= new StructureItemRemoved(Struct_StructureItemRemoved);
            }
            // StructureRemoved is raised even when the structure was not in the list; callers can
            // tell from the return value.
            RaiseStructureRemoved(e);
            return retV;
		}
		#endregion
		#region Helpers
		#region Structures events Handlers
        /// <summary>
        /// Item removal and modification events are forwarded as structure-level events using the
        /// item's args, in which Struct is null; an added item is reported as a modification of its structure.
        /// </summary>
        void Struct_StructureItemRemoving(object sender, ELSAVIAStructuresManagerEventArgs e)
        {
            // A Cancel set by a manager-level handler flows back through the shared args and
            // blocks the item removal.
            RaiseStructureRemoving(e);
        }

        void Struct_StructureItemRemoved(object sender, ELSAVIAStructuresManagerEventArgs e)
        {
            RaiseStructureRemoved(e);
        }

        void Struct_StructureItemModified(object sender, ELSAVIAStructuresManagerEventArgs e)
        {
            RaiseStructureModified(e);
        }

        void Struct_StructureItemAdded(object sender, ELSAVIAStructuresManagerEventArgs e)
        {
            RaiseStructureModified(new ELSAVIAStructuresManagerEventArgs(sender as ELSAVIAStructureItemsCollection));
        } 
        #endregion
        /// <summary>Restituisce la struttura compilabile</summary>
        public string GetCompilerstring()
        {
            // Output shape: "Type Name", one "item as type" line per field, then "endtype". Nested
            // ChildItems are not written.
            StringBuilder strB = new StringBuilder();
            foreach (ELSAVIAStructureItemsCollection list in this)
            {
                // The type and field lines end with "\n", but AppendLine ends with
                // Environment.NewLine, so the line endings are mixed.
                strB.AppendFormat("Type {0}\n", list.Name);
                foreach (ELSAVIAStructureItem item in list)
                {
                    strB.AppendFormat("{0} as {1}\n", item.Name, item.VarType);
                }
                strB.AppendLine("endtype");
            }
            return strB.ToString();
        }
		#endregion
        #region Events
        /// <summary>Evento scatenato quando una nuova stuttura viene aggiunta</summary>
        public event StructureAdded StructureAdded;
        /// <summary>Esegue l'evento <see cref="StructureAdded"/></summary>
        private void RaiseStructureAdded(ELSAVIAStructuresManagerEventArgs ev)
        {
            if (StructureAdded != null)
                StructureAdded(this, ev);
        }
        /// <summary>Evento scatenato quando una stuttura sta per essere rimossa</summary>
        public event StructureRemoving StructureRemoving;
        /// <summary>Esegue l'evento <see cref="StructureRemoving"/></summary>
        private void RaiseStructureRemoving(ELSAVIAStructuresManagerEventArgs ev)
        {
            if (StructureRemoving != null)
                StructureRemoving(this, ev);
        }
        /// <summary>Evento scatenato quando una stuttura viene rimossa</summary>
        public event StructureRemoved StructureRemoved;
        /// <summary>Esegue l'evento <see cref="StructureRemoved"/></summary>
        private void RaiseStructureRemoved(ELSAVIAStructuresManagerEventArgs ev)
        {
            if (StructureRemoved != null)
                StructureRemoved(this, ev);
        }
        /// <summary>Evento scatenato quando una stuttura è stata modificata</summary>
        public event StructureModified StructureModified;
        /// <summary>Esegue l'evento <see cref="StructureModified"/></summary>
        private void RaiseStructureModified(ELSAVIAStructuresManagerEventArgs ev)
        {
            if (StructureModified != null)
                StructureModified(this, ev);
        }
        /// <summary>Evento scatenato quando il caricamento delle strutture utente è completo</summary>
        public event StructuresLoaded StructuresLoaded;
        /// <summary>Esegue l'evento <see cref="StructuresLoaded"/></summary>
        private void RaiseStructuresLoaded(ELSAVIAStructuresManagerEventArgs ev)
        {
            if (StructuresLoaded != null)
                StructuresLoaded(this, ev);
        }
        /// <summary>Evento scatenato quando il salvataggio delle strutture utente è completo</summary>
        public event StructuresSaved StructuresSaved;
        /// <summary>Esegue l'evento <see cref="StructuresSaved"/></summary>
        private void RaiseStructuresSaved(ELSAVIAStructuresManagerEventArgs ev)
        {
            if (StructuresSaved != null)
                StructuresSaved(this, ev);
        }
        #endregion
    }
    /// <summary>Event data for events of structures modification</summary>
    /// <remarks>Events are:
    /// <see cref="ELSAVIAStructuresManager.StructureAdded"/>
    /// <see cref="ELSAVIAStructuresManager.StructureRemoving"/>
    /// <see cref="ELSAVIAStructuresManager.StructureRemoved"/>
    /// <see cref="ELSAVIAStructuresManager.StructureModified"/>
    /// <see cref="ELSAVIAStructuresManager.StructuresLoaded"/>
    /// <see cref="ELSAVIAStructuresManager.StructuresSaved"/>
    /// <see cref="ELSAVIAStructureItemsCollection.StructureItemAdded"/>
    /// <see cref="ELSAVIAStructureItemsCollection.StructureItemRemoving"/>
    /// <see cref="ELSAVIAStructureItemsCollection.StructureItemRemoved"/>
    /// <see cref="ELSAVIAStructureItemsCollection.StructureItemModified"/>
    /// </remarks>
    public class ELSAVIAStructuresManagerEventArgs : EventArgs
	{
		#region Event args
        /// <summary>True to cancel the execution of the called function</summary>
        private bool _cancel = false;
        /// <summary>Reference to changed structure</summary>
        private ELSAVIAStructureItemsCollection _struct = null;
        /// <summary>Default constructor</summary>
        public ELSAVIAStructuresManagerEventArgs() :
            this(false, null)
        {
        }
        /// <summary>Costruttore intrument</summary>
        public ELSAVIAStructuresManagerEventArgs(ELSAVIAStructureItemsCollection s) :
            this(false, s)
        {
        }
        /// <summary>Costruttore straordinario</summary>
        public ELSAVIAStructuresManagerEventArgs(bool cancel, ELSAVIAStructureItemsCollection s)
        {
            // Cancel starts out as the value passed in; handlers set it to true to stop the
            // operation.
            _cancel = cancel;
            _struct = s;
        }

        /// <summary>True to cancel the execution of the called function</summary>
        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
        /// <summary>La struttura attualmente modificata</summary>
        public ELSAVIAStructureItemsCollection Struct
        {
            get { return _struct; }
            set { _struct = value; }
        }
        /// <summary>Campo vuoto</summary>
		static ELSAVIAStructuresManagerEventArgs _empty = new ELSAVIAStructuresManagerEventArgs();
		/// <summary>Evento vuoto</summary>
        public static ELSAVIAStructuresManagerEventArgs Empty
        {
            get { return ELSAVIAStructuresManagerEventArgs._empty; }
        } 
		#endregion
	}
}
