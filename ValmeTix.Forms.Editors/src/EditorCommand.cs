using ValmeTix.Forms.Editors;

namespace ValmeTix
{
    /// <summary>
    /// Raised by an editor toolbar with the number of the command for the active editor.
    /// </summary>
    public delegate void EditorCommand(object sender, ValmeTixEditorEventArgs e);
}
