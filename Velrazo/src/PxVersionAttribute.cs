/*
 * Marks code elements with numbered text entries, which the reader lists in ascending Id order.
 */
using System;


namespace Velrazo
{
    /// <summary>
    /// Several instances may sit on one element, and types also receive their base class's entries.
    /// </summary>
    [AttributeUsage(AttributeTargets.All,AllowMultiple=true,Inherited=true)]
    public class PxVersionAttribute : System.Attribute
    {
        protected Int32 _id;
        protected String _data;

        public PxVersionAttribute(Int32 id, String list)
        {
            this._id = id;
            this._data = list;
        }

        public Int32 Id
        {
            get { return this._id; }
        }

        public String Data
        {
            get { return _data; }
        }
    }
}
