using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace ValmeTix.Forms.Editors
{
    /// <summary>
    /// Settings of the ELSAVIA text editor, edited in the settings control's property grid.
    /// </summary>
    public class ValmeTixELSAVIASettings
    {
        public ValmeTixELSAVIASettings()
        {
            Font = new Font("Courier New", 10f);
            ShowLinesNumbers = true;
            UseAutoindentation = true;
            ShowIntellisense = true;
            TimeForIntellisense = 500;
            CharNumForIntellisense = 2;
        }

        /// <summary>Fixed-pitch font of the text.</summary>
        [Editor(typeof(ValmeTixFontUITypeEditor), typeof(UITypeEditor))]
        public Font Font { get; set; }

        public bool ShowLinesNumbers { get; set; }

        public bool UseAutoindentation { get; set; }

        /// <summary>Switches both the autocomplete menu and the function help.</summary>
        public bool ShowIntellisense { get; set; }

        /// <summary>Milliseconds between the last typed character and the autocomplete menu.</summary>
        public int TimeForIntellisense { get; set; }

        /// <summary>Characters typed before the autocomplete menu opens.</summary>
        public int CharNumForIntellisense { get; set; }

        public ValmeTixELSAVIASettings Clone()
        {
            return (ValmeTixELSAVIASettings)MemberwiseClone();
        }
    }
}
