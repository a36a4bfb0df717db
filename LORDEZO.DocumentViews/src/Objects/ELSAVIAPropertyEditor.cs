namespace LORDEZO.DocumentViews.Objects
{
    /// <summary>
    /// Handler signature whose payload is a ELSAVIAObjectEvent.
    /// </summary>
    public delegate void CreateObjectEvent(object sender, Core.Services.Objects.ELSAVIAObjectEvent e);
    /// <summary>
    /// The selection is passed as a plain string.
    /// </summary>
    public delegate void SelectObjectEvent(object sender, string e);
}
