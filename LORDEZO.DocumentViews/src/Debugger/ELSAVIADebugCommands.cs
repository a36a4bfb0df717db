namespace LORDEZO.Debugger
{
    /// <summary>
    /// Command ids the host sends to a document view (MainForm: 4 copy, 5 paste, 6 delete, 11
    /// enable status with 1 while debugging, 13 the object chosen in the objects browser); Edit is
    /// the refresh that writes an editor's text back to its data.
    /// </summary>
    public enum ELSAVIADebugCommands
    {
        Copy = 4,
        Paste = 5,
        Delete = 6,
        Edit = 10,
        ChangeEnableStatus = 11,
        AddToWatch = 13
    }
}
