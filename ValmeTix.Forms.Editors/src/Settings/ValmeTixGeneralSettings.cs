namespace ValmeTix.Forms.Editors
{
    /// <summary>
    /// Settings shared by the editors.
    /// </summary>
    public class ValmeTixGeneralSettings
    {
        public ValmeTixGeneralSettings()
        {
            DebugInterval = 100;
        }

        /// <summary>Milliseconds between two passes of an editor's debug loop.</summary>
        public int DebugInterval { get; set; }
    }
}
