namespace ValmeTix.Forms.Editors
{
    /// <summary>
    /// Numbers of the editor commands that the host sends by name (those of LORDEZO.Core.Plugins.ELSAVIAExtensionCommand).
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Comments (parameter 1) or uncomments (parameter 0) the selected lines.
        /// </summary>
        public const int TextEditorComment = 12;
    }
}
