namespace ValmeTix.Forms.Editors.Text
{
    /// <summary>
    /// Raised when an editor asks its host for a find.
    /// </summary>
    public delegate void RequestFind(object sender, ValmeTixEditorEventArgs e);
}
