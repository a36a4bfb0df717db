using System.Collections;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace LORDEZO.DocumentViews.Commons
{
    /// <summary>
    /// PropertyTable class - an implementation of the PropertyBag class that
    /// stores properties in a Hashtable in memory.
    /// </summary>
    public class PxPropertyTable : PxPropertyBag
    {
        /// <summary>
        /// Collection of property values.
        /// </summary>
        private Hashtable propValues;
        /// <summary>
        /// PropertyTable constructor.
        /// </summary>
        public PxPropertyTable()
        {
            // Hashtable gives null for a key that was never set, so unknown property names read as
            // null instead of throwing.
            propValues = new Hashtable();
        }
        /// <summary>
        /// Provides access to the value of the property with the specified key.
        /// This property is the default member of the PropertyTable class.
        /// </summary>
        public object this[string key]
        {
            get { return propValues[key]; }
            set { propValues[key] = value; }
        }
        /// <summary>
        /// This method overrides PropertyBag.OnGetValue.
        /// </summary>
        protected override void OnGetValue(PxPropertySpecEventArgs e)
        {
            // The stored value is put on the event args before the base call, so base handling
            // sees it already in place. A name never set yields null.
            e.Value = propValues[e.Property.Name];
            base.OnGetValue(e);
        }
        /// <summary>
        /// This method overrides PropertyBag.OnSetValue.
        /// </summary>
        protected override void OnSetValue(PxPropertySpecEventArgs e)
        {
            // The table is updated before the base call, so the new value is already stored when
            // base handling runs.
            propValues[e.Property.Name] = e.Value;
            base.OnSetValue(e);
        }
    }
}
