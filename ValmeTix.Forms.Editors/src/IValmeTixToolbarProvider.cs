namespace ValmeTix.Forms.Editors
{
    /// <summary>
    /// Raised with the control of the document that became active, or null when none is.
    /// </summary>
    public delegate void DocumentActivated(object sender, object doc);

    /// <summary>
    /// The window that hosts the editor toolbars: it tells them which document is active.
    /// </summary>
    public interface IValmeTixToolbarProvider
    {
        event DocumentActivated DocumentActivated;
    }
}
