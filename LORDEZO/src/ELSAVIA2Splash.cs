/*
 * Reads the "Splash" image from the LORDEZO.ELSAVIA2Splash resources of this assembly; each read
 * of Splash calls GetObject.
 */
using System.Drawing;
using System.Resources;

namespace LORDEZO
{
    /// <summary>
    /// Immagini della splash screen (ELSAVIA2Splash.resx).
    /// </summary>
    internal static class ELSAVIA2Splash
    {
        private static readonly ResourceManager _resources = new ResourceManager("LORDEZO.ELSAVIA2Splash", typeof(ELSAVIA2Splash).Assembly);

        internal static Image Splash
        {
            get { return (Image)_resources.GetObject("Splash"); }
        }
    }
}
