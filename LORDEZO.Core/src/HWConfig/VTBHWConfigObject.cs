/*
 * Wraps a collection of hardware configuration items in one object and provides a list type for
 * several such objects, holding them without further behaviour.
 */
using System.Collections.Generic;

namespace LORDEZO.Core.HWConfig
{
    #region Manage all objects for spx firmware
    public class VTBHWConfigObject
    {
        private VTBHWConfigItemsCollection _items = new VTBHWConfigItemsCollection();
        public VTBHWConfigItemsCollection Items
        {
            get
            {
                return (_items);
            }
        }
    }

    public class VTBHWConfigObjectsCollection : List<VTBHWConfigObject>
    {

    }

    #endregion
}
