namespace ValmeTix.Forms.Editors
{
    /// <summary>
    /// Raised after the editor settings have been saved, so that open editors apply them.
    /// </summary>
    public delegate void SettingsModified(object sender, ValmeTixDataEventArgs e);
}
