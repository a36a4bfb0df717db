/*
 * Gives lazy access to the exporter's embedded images. A single ResourceManager is created on
 * first use from the assembly that holds this class, and the icon property casts the looked-up
 * object to Icon.
 */
using System.Drawing;
using System.Resources;

namespace LORDEZO.DataExporter.Resources
{
    /// <summary>
    /// Images of the data exporter (LORDEZO_DataExporter.resx).
    /// </summary>
    internal static class LORDEZO_DataExporter
    {
        private static ResourceManager _resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceMan == null)
                    _resourceMan = new ResourceManager("LORDEZO.DataExporter.Resources.LORDEZO_DataExporter", typeof(LORDEZO_DataExporter).Assembly);
                return _resourceMan;
            }
        }

        internal static Icon DataExp
        {
            get { return (Icon)ResourceManager.GetObject("DataExp"); }
        }
    }
}
