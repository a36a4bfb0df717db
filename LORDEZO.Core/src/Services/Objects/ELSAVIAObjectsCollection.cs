/*
 * Collects the objects of one type, links each added object back to this collection, and tells
 * subscribers about additions, removals and edits. It also answers queries over its members: a
 * combined VTBCANOpenInfo, whether any object carries drive data, lookups by name and type, and a
 * unique numbered name for a new object.
 */
using System;
using System.Collections.Generic;
using EldeTro.CANOpen;

namespace LORDEZO.Core.Services.Objects
{
    /// <summary>
    /// Keeps ELSAVIAObject items and raises ObjectAdded, ObjectRemoved and ObjectModified events. Add,
    /// Remove and Clear hide the List members, so calls made through a List&lt;ELSAVIAObject&gt;
    /// reference skip the events and the parent link.
    /// </summary>
    public class ELSAVIAObjectsCollection : List<ELSAVIAObject>
    {
        // Fields...
        private ELSAVIAObjectsType _category;

        public ELSAVIAObjectsType Category
        {
            get { return _category; }
            set { _category = value; }
        }



        public VTBCANOpenInfo CANOpenInfos
        {
            get
            {
                VTBCANOpenInfo info = new VTBCANOpenInfo();

                // A new VTBCANOpenInfo is built on each read. The foreach casts every element to
                // IVTBCANOpenInfo, so an element that does not implement it throws
                // InvalidCastException.
                foreach (IVTBCANOpenInfo o in this)
                {
                    info.Add(o);
                }

                return info;
            }
        }

        public bool DrivesParametersEnabled
        {
            get
            {
                // Gives false for an empty collection and stops at the first object that has drive
                // data.
                if (Count > 0)
                {
                    foreach (ELSAVIAObject o in this)
                    {
                        if (o.HasDriveData)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }



        public new void Add(ELSAVIAObject obj)
        {
            // The parent link is set before ObjectAdded fires, so handlers already see
            // ParentCollection pointing here.
            base.Add(obj);

            //Imposto la collection di appartenenza
            obj.ParentCollection = this;

            ELSAVIAObjectsCollectionEventArgs e = new ELSAVIAObjectsCollectionEventArgs();
            e.Object = obj;
            RaiseObjectAdded(e);
        }

        public new bool Remove(ELSAVIAObject obj)
        {
            ELSAVIAObjectsCollectionEventArgs e = new ELSAVIAObjectsCollectionEventArgs();
            e.Object = obj;

            // ObjectRemoved fires only when the object was actually in the list. ParentCollection
            // is left unchanged.
            bool b = base.Remove(obj);
            if (b)
            {
                RaiseObjectRemoved(e);
            }

            return b;
        }

        /// <summary>
        /// Raises ObjectModified for any object passed, whether or not it is in this collection.
        /// </summary>
        public void Modified(ELSAVIAObject obj)
        {
            ELSAVIAObjectsCollectionEventArgs e = new ELSAVIAObjectsCollectionEventArgs();
            e.Object = obj;

            RaiseObjectModified(e);
        }

        public new void Clear()
        {
            base.Clear();

            // One ObjectRemoved with a null Object covers the whole clear, so handlers must accept
            // null.
            ELSAVIAObjectsCollectionEventArgs e = new ELSAVIAObjectsCollectionEventArgs();
            e.Object = null;
            RaiseObjectRemoved(e);
        }

        /// <summary>
        /// Picks a name of the form base plus number that no member already uses. It writes that
        /// name to the object, to its name property and, if present, to its drive data. The base is
        /// the object's Name, or the name property's value when Name is empty.
        /// </summary>
        public void SetNomeOggetto(ELSAVIAObject obj)
        {
            // Generazione nome standard...
            int i, c;

            //Prendo il nome dell'oggetto
            string s = obj.Name;
            ELSAVIAObjectProperty p = obj.Properties.FindFromName("Nome|Name");

            if (p != null && String.IsNullOrEmpty(s))
            {
                s = p.Value.ToString();
            }

            c = 1;
            i = 0;

            //Controllo se esiste un oggetto con lo stesso nome
            string ns = s + c;
            // Setting i to -1 restarts the scan from index 0 after each hit. Example: with members
            // Axis1 and Axis2 and base Axis, Axis1 hits, then Axis2 hits, and Axis3 is chosen. The
            // == compare is case-sensitive, unlike Find.
            for (i = 0; i < this.Count; i++)
            {
                if (this[i].Name == ns)
                {
                    ++c;
                    ns = s + c;
                    i = -1;
                }
            }

            //Imposto il nome scelto
            if (p != null)
            {
                p.Value = ns;
            }

            //Imposto il nome dell'oggetto
            obj.Name = ns;

            //Se l'oggetto ha i dati per il drive (coda comandi)
            //imposto il nome anche nella coda comandi del drive
            if (obj.HasDriveData)
            {
                obj.DriveDataManager.DriveName = ns;
            }

        }

        public ELSAVIAObject Find(string name)
        {
            foreach (ELSAVIAObject o in this)
            {
                // Ignores case and returns the first match, or null when none matches.
                if (String.Compare(o.Name, name, true) == 0)
                {
                    return o;
                }
            }

            return null;
        }

        public bool HasObjectOfType(string objType)
        {
            foreach (ELSAVIAObject obj in this)
            {
                // ObjectType is compared with ==, so the match is case-sensitive.
                if (obj.ObjectType == objType)
                {
                    return true;
                }
            }

            return false;
        }

        #region Eventi
        public event ObjectAdded ObjectAdded;

        /// <summary>
        /// Handlers run synchronously on the caller's thread. With no subscribers, nothing happens.
        /// </summary>
        private void RaiseObjectAdded(ELSAVIAObjectsCollectionEventArgs e)
        {
            if (ObjectAdded != null)
            {
                ObjectAdded(this, e);
            }
        }

        public event ObjectRemoved ObjectRemoved;

        private void RaiseObjectRemoved(ELSAVIAObjectsCollectionEventArgs e)
        {
            if (ObjectRemoved != null)
            {
                ObjectRemoved(this, e);
            }
        }
        #endregion

        #region Eventi
        public event ObjectModified ObjectModified;

        private void RaiseObjectModified(ELSAVIAObjectsCollectionEventArgs e)
        {
            if (ObjectModified != null)
            {
                ObjectModified(this, e);
            }
        }
        #endregion

    }
}
