using System;

namespace LORDEZO.Core.Utils
{
    /// <summary>
    /// Struttura delle informazioni su un oggetto icona
    /// </summary>
    public struct IconInfo
    {
        /// <summary>
        /// When this is false, xHotspot and yHotspot give the cursor hotspot; for icons the hotspot
        /// is the centre.
        /// </summary>
        public bool fIcon;         // TRUE causa un effetto di tipo icon, FALSE uno di tipo cursor
        public Int32 xHotspot;
        public Int32 yHotspot;
        public IntPtr hbmMask;
        public IntPtr hbmColor;
    }
}
