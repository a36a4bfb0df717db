/*
 * Holds the list of Parameter objects and keeps it in step with other sources. Entries are matched
 * by Id: a second collection can be merged in, and default values can be loaded from an XML file.
 * Each entry carries its own Changed flag, and the collection-level Changed property either checks
 * all of them or sets all of them. The list also serves as its own IComparer, so sorting first
 * stores a sort key and then sorts against itself.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.ComponentModel;
using LORDEZO.Core.Properties;
using Velrazo.Core.Globalization;

namespace LORDEZO.DataExporter
{
    /// <summary>
    /// Collection di parametri recuperati dal progetto e usato dall'esportatore dati
    /// </summary>
    public class DataExporterParametersCollection: List<Parameter>, IComparer<Parameter>
    {
        #region Membri

        /// <summary>
        /// Read by Compare on every comparison. Sort(SortType) sets it just before sorting, and it
        /// keeps the last key used.
        /// </summary>
        protected SortType _sortType;

        #endregion

        /// <summary>
        /// Costruttore
        /// </summary>
        public DataExporterParametersCollection():base()
        {
        }

        #region Proprietà

        /// <summary>
        /// On an empty collection the getter returns false and the setter does nothing.
        /// </summary>
        public bool Changed
        {
            get
            {
                //Scorre i dati
                foreach (Parameter p in this)
                {
                    //Se uno solo di questi è cambiato la variabile diventa vera
                    if (p.Changed) return true;
                }

                return false;
            }
            set
            {
                //Imposta tutti i dati a seconda del valore che hanno
                foreach (Parameter p in this)
                {
                    p.Changed = value;
                }
            }
        }

        #endregion

        #region Funzioni

        /// <summary>
        /// Aggiorna la lista coi valori da un altra lista
        /// </summary>
        /// <param name="pars"></param>
        public void UpdateFromList(DataExporterParametersCollection pars)
        {
            // Each incoming entry is matched by Id. Unmatched ones are added and marked changed;
            // matched ones are updated in place through UpdateFrom.
            foreach (Parameter p in pars)
            {
                Parameter newData = FindFromId(p.Id);
                if(newData == null)
                {
                    // The incoming instance itself is added, not a copy, so both collections then
                    // hold the same object.
                    this.Add(p);
                    newData = p;
                    newData.Changed = true;
                }
                else
                {
                    newData.UpdateFrom(p);
                }
            }

        }
        /// <summary>
        /// Linear scan that returns the first entry with that Id, or null when there is none.
        /// </summary>
        public Parameter FindFromId(int id)
        {
            foreach (Parameter p in this)
            {
                if (p.Id == id) return p;
            }
            return null;
        }
        public void ImportParametersValues(string filename)
        {
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, external resources referenced by the file are not fetched while it
            // loads.
            xDoc.XmlResolver = null;
            try
            {
                xDoc.Load(filename);
                XmlNodeList nList = xDoc.GetElementsByTagName("Parameter");
                foreach (XmlNode n in nList)
                {
                    try
                    {
                        // A missing Id or Value attribute, or text that Convert.ToInt32 rejects
                        // (for example "2.5"), throws here and skips only this node. Ids not in
                        // the collection are ignored.
                        XmlAttribute attId = n.Attributes["Id"];
                        XmlAttribute attValue = n.Attributes["Value"];
                        int id = Convert.ToInt32(attId.Value);
                        Parameter p = this.FindFromId(id);
                        if (p != null)
                        {
                            p.DefValue = Convert.ToInt32(attValue.Value);
                            p.Changed = true;
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }
        public Parameter CreateParam()
        {
            // The new Id is one more than the largest Id present, or 0 when the list is empty.
            // Example: Ids 3, 7 and 5 give 8. Because the scan starts from 0, a list holding only
            // Id -1 gives 1.
            int id = 0;
            if (this.Count > 0)
            {
                foreach (Parameter p in this)
                {
                    if (id < p.Id) id = p.Id;
                }
                id++;
            }
            // The new parameter is returned without being added; the caller must Add it.
            Parameter tmpPar = new Parameter();
            tmpPar.Id = id;
            tmpPar.Changed = true;
            return tmpPar;

        }
        public void Remove(DataExporterParametersCollection pars)
        {
            if (pars == null) return;
            foreach (Parameter p in pars)
            {
                // Parameter does not override Equals, so only the very same instances are removed.
                if (this.Contains(p))
                {
                    base.Remove(p);
                }
            }
        }
        #endregion
        #region IComparer<Parameter> Membri

        /// <summary>
        /// Routine di sorting
        /// </summary>
        public void Sort()
        {
            this.Sort(SortType.Default);
        }
        public void Sort(SortType st)
        {
            _sortType = st;
            // Passes the list itself as comparer, so Compare uses the _sortType just stored.
            Sort(this);
        }
        int IComparer<Parameter>.Compare(Parameter x, Parameter y)
        {
            if (_sortType == SortType.Group)
            {
                // Ordinal comparison is case-sensitive and goes by character code, so "Z" sorts
                // before "a".
                return String.CompareOrdinal(x.Group, y.Group);
            }
            else if (_sortType == SortType.Name)
                return String.CompareOrdinal(x.Name, y.Name);
            else if (_sortType == SortType.DisplayName)
                return String.CompareOrdinal(x.DisplayName, y.DisplayName);
            else
            {
                //Ordina per ID
                if (x.Id > y.Id) return 1;
                // Any SortType other than Group, Name or DisplayName falls back to ascending Id
                // order.
                if (x.Id < y.Id) return -1;
                return 0;
            }
        }

        #endregion

        public bool ExportToExcel(string filename)
        {
            return true;
        }

        public bool ImportFromExcel(string filename)
        {
            return true;
        }

        public override string ToString()
        {
            // The label shown for the collection is the localized text found under this key.
            return Locale.Instance["@_Parametri"];
        }
    }
}
