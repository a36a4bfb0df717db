/*
 * Declares an empty configuration item type and a dictionary of such items keyed by string.
 */
using System.Collections.Generic;

namespace LORDEZO.Core.HWConfig
{
  public class VTBHWConfigItem
  {
    public VTBHWConfigItem()
    {
    }
  }

  public class VTBHWConfigItemsCollection : Dictionary<string, VTBHWConfigItem>
  {
    public VTBHWConfigItemsCollection()
    {

    }
  }
}
