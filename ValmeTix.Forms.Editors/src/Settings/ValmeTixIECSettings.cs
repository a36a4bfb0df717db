/*
 * Groups each editor's settings; the constructor gives all three properties default instances, so
 * none is null unless a setter assigns null.
 */
namespace ValmeTix.Forms.Editors
{
    /// <summary>
    /// The settings of each IEC 61131 editor.
    /// </summary>
    public class ValmeTixIECSettings
    {
        public ValmeTixIECSettings()
        {
            ELSAVIA = new ValmeTixELSAVIASettings();
            Ladder = new ValmeTixLDSettings();
            General = new ValmeTixGeneralSettings();
        }

        public ValmeTixELSAVIASettings ELSAVIA { get; set; }

        public ValmeTixLDSettings Ladder { get; set; }

        public ValmeTixGeneralSettings General { get; set; }
    }
}
