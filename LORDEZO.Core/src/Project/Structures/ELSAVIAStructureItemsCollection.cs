using System.Collections.Generic;

namespace LORDEZO.Core.Project.Structures
{
    /// <summary>Definizione di una struttura</summary>
    public class ELSAVIAStructureItemsCollection : List<ELSAVIAStructureItem>
    {
		#region Interface
		private string _name = string.Empty;
		/// <summary>Nome della struttura</summary>
		public string Name
		{
			get { return _name;  }
			set { _name = value; }
		}
		#endregion
        #region Overridings
		/// <summary>Crea e aggiunge un nuovo elemento alla struttura</summary>
		/// <param name="itemName">Nome della variabile</param>
		/// <param name="itemType">Tipo della variabile</param>
		public void Add(string itemName, string itemType)
		{
			// Name and type are set before the item is added, while Parent is still null, so these
			// assignments raise no modified event.
			ELSAVIAStructureItem item = new ELSAVIAStructureItem();
			item.Name = itemName;
			item.VarType = itemType;
			Add(item);
		}
		/// <summary>Aggiunge un nuovo elemento alla struttura</summary>
		public new void Add(ELSAVIAStructureItem item)
		{
			// Parent is set before the base add so that later edits to the item reach this
			// collection.
			item.Parent = this;
            base.Add(item);
            // The added event carries the shared Empty args, so handlers cannot tell from the args
            // which structure changed.
            RaiseStructureItemAdded(ELSAVIAStructuresManagerEventArgs.Empty);
		}
		/// <summary>Rimuove un elemento dalla struttura</summary>
		public new bool Remove(ELSAVIAStructureItem item)
        {
            // A new args object is made for each removal so that one handler's Cancel does not
            // affect the next call.
            ELSAVIAStructuresManagerEventArgs e = new ELSAVIAStructuresManagerEventArgs(false, null);
            RaiseStructureItemRemoving(e);
            // If a handler cancels, the item stays in the list and false is returned.
            if (e.Cancel)
                return false;
            bool retV = base.Remove(item);
            // If the item was not in the list, no removed event is raised.
            if (!retV)
                return retV;
            RaiseStructureItemRemoved(ELSAVIAStructuresManagerEventArgs.Empty);
            return retV;
        }
        /// <summary>Rimuove un elemento dalla struttura</summary>
        public new void RemoveAt(int idx)
        {
            ELSAVIAStructuresManagerEventArgs e = new ELSAVIAStructuresManagerEventArgs(false, null);
            // The removing event is raised before the index is checked, so an index out of range
            // throws only after handlers have run.
            RaiseStructureItemRemoving(e);
            if (e.Cancel)
                return;
            base.RemoveAt(idx);
            RaiseStructureItemRemoved(ELSAVIAStructuresManagerEventArgs.Empty);
        }
        #endregion
        #region Helpers
        /// <summary>Crea e aggiunge un nuovo elemento alla struttura</summary>
        /// <param name="itemName">Nome della variabile</param>
        /// <param name="itemType">Tipo della variabile</param>
        /// <param name="itemDescr">Variable description</param>
        public void Add(string itemName, string itemType, string itemDescr)
        {
            ELSAVIAStructureItem item = new ELSAVIAStructureItem();
            item.Name = itemName;
            item.VarType = itemType;
            item.Description = itemDescr;
            Add(item);
        }
        #endregion
        #region Events
        /// <summary>Evento scatenato quando un elemento viene aggiunto alla struttura</summary>
        public event StructureItemAdded StructureItemAdded;
        /// <summary>Esegue l'evento <see cref="StructureItemAdded"/></summary>
        protected void RaiseStructureItemAdded(ELSAVIAStructuresManagerEventArgs ev)
        {
            if (StructureItemAdded != null)
                StructureItemAdded(this, ev);
        }
        /// <summary>Evento scatenato quando un elemento sta per essere rimosso</summary>
        public event StructureItemRemoving StructureItemRemoving;
        /// <summary>Esegue l'evento <see cref="StructureItemRemoving"/></summary>
        protected void RaiseStructureItemRemoving(ELSAVIAStructuresManagerEventArgs ev)
        {
            if (StructureItemRemoving != null)
                StructureItemRemoving(this, ev);
        }
        /// <summary>Evento scatenato quando un elemento è stato rimosso</summary>
        public event StructureItemRemoved StructureItemRemoved;
        /// <summary>Esegue l'evento <see cref="StructureItemRemoved"/></summary>
        protected void RaiseStructureItemRemoved(ELSAVIAStructuresManagerEventArgs ev)
        {
            if (StructureItemRemoved != null)
                StructureItemRemoved(this, ev);
        }
        /// <summary>Evento scatenato quando un elemento della struttura viene modificato:Nome,tipo,descrizione</summary>
        public event StructureItemModified StructureItemModified;
        /// <summary>Esegue l'evento <see cref="StructureItemModified"/></summary>
        internal void RaiseStructureItemModified(ELSAVIAStructuresManagerEventArgs ev)
        {
            if (StructureItemModified != null)
                StructureItemModified(this, ev);
        }

        #endregion
    }
}
