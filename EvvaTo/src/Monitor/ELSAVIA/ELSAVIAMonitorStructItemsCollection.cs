/*
 * Keeps a list of struct member items that share a parent struct. Assigning ParentStruct records
 * it and pushes it onto every item held at that moment; items added afterwards keep their own
 * ParentStruct until the property is assigned again.
 */
using System.Collections.Generic;

namespace EvvaTo.Monitor.ELSAVIA
{
    public class ELSAVIAMonitorStructItemsCollection : List<ELSAVIAMonitorStructItem>
    {
        protected ELSAVIAMonitorStruct _parentStruct;

        public ELSAVIAMonitorStructItemsCollection(ELSAVIAMonitorStruct parent)
        {
        }

        /// <summary>
        /// Parent data address
        /// </summary>
        public ELSAVIAMonitorStruct ParentStruct
        {
            get
            {
                return _parentStruct;
            }
            set
            {
                _parentStruct = value;
                foreach (ELSAVIAMonitorStructItem item in this)
                {
                    item.ParentStruct = value;
                }
            }
        }

        #region Public methods

        /// <summary>
        /// Copies each item through its Clone. The copies and the new list carry no ParentStruct,
        /// so a copied item's FullName is just its Name until a parent is assigned.
        /// </summary>
        public ELSAVIAMonitorStructItemsCollection Clone()
        {
            ELSAVIAMonitorStructItemsCollection c = new ELSAVIAMonitorStructItemsCollection(null);
            foreach (ELSAVIAMonitorStructItem item in this)
            {
                c.Add(item.Clone());
            }
            return c;
        }

        #endregion
    }
}
