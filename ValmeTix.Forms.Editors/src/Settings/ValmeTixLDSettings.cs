namespace ValmeTix.Forms.Editors
{
    /// <summary>
    /// Settings of the ladder editor.
    /// </summary>
    public class ValmeTixLDSettings
    {
        public ValmeTixLDSettings Clone()
        {
            return (ValmeTixLDSettings)MemberwiseClone();
        }
    }
}
