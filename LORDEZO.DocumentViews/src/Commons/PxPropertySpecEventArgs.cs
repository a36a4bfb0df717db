/*
 * Carries a PxPropertySpec together with a value to event handlers. Property is fixed when the
 * object is built, while Value also has a setter, so a handler can overwrite the value held in the
 * arguments.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using LORDEZO.DocumentViews.Commons;

namespace LORDEZO.DocumentViews.Commons
{       
    public class PxPropertySpecEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor; there is no setter.
        /// </summary>
        private PxPropertySpec property;
        private object val;
        public PxPropertySpecEventArgs(PxPropertySpec property, object val)
        {
            this.property = property;
            this.val = val;
        }
        public PxPropertySpec Property
        {
            get
            {
                return property;
            }
        }
        public object Value
        {
            get
            {
                return val;
            }
            set
            {
                val = value;
            }
        }
    }
}
