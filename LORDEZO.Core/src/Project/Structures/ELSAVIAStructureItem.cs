namespace LORDEZO.Core.Project.Structures
{
    /// <summary>Singolo elemento di una struttura</summary>
    public class ELSAVIAStructureItem
    {
		#region Interface
		private string _name = string.Empty;
		private string _varType = string.Empty;
		private string _description = string.Empty;
		protected ELSAVIAStructureItemsCollection _parent = null;
		/// <summary>Nome della variabile</summary>
		public string Name
		{
			get { return _name;  }
			// Each setter notifies the owning collection, if there is one, even when the value has
			// not changed.
			set { _name = value;
				if (Parent != null)
					Parent.RaiseStructureItemModified(new ELSAVIAStructuresManagerEventArgs());
			}
		}
		/// <summary>Tipo della variabile</summary>
		public string VarType
		{
			get { return _varType;  }
			set { _varType = value;
				if (Parent != null)
					Parent.RaiseStructureItemModified(new ELSAVIAStructuresManagerEventArgs());
			}
		}
		/// <summary>Descrizione associata all'elemento della struttura</summary>
		public string Description
		{
			get { return _description;  }
			set {
				_description = value;
				if (Parent != null)
					Parent.RaiseStructureItemModified(new ELSAVIAStructuresManagerEventArgs());
			}
		}
		/// <summary>Indica la presenza di una struttura interna</summary>
		public bool HasChilds
		{
			// HasChilds needs no null check because _childItems is created with the item and has
			// no setter.
			get { return ChildItems.Count > 0; }
		}
		/// <summary>Strutture interne</summary>
		protected ELSAVIAStructureItemsCollection _childItems = new ELSAVIAStructureItemsCollection();
		/// <summary>Strutture interne</summary>
		public ELSAVIAStructureItemsCollection ChildItems
		{
			get { return _childItems; }
		}
		/// <summary>Riferimento alla struttura padre</summary>
		public ELSAVIAStructureItemsCollection Parent
		{
			// Set by ELSAVIAStructureItemsCollection.Add; an item built outside a collection has no
			// parent and raises no events.
			get { return _parent; }
			set { _parent = value; }
		}
		#endregion

	}
}
