namespace PxEtCatConfig.Properties
{
    using System.Drawing;

    /// <summary>
    /// The images of the program, read from the PNG files embedded beside it (Resources/*.png).
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap about { get { return GetImage("about"); } }
        internal static Bitmap disk_blue { get { return GetImage("disk_blue"); } }
        internal static Bitmap exit { get { return GetImage("exit"); } }
        internal static Bitmap folder_out { get { return GetImage("folder_out"); } }

        private static Bitmap GetImage(string name)
        {
            var stream = typeof(Resources).Assembly.GetManifestResourceStream("PxEtCatConfig.Resources." + name + ".png");
            return stream == null ? null : new Bitmap(stream);
        }
    }
}
