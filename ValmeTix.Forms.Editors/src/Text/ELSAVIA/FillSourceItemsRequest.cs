namespace ValmeTix.Forms.Editors.Text.ELSAVIA
{
    /// <summary>
    /// Raised by the autocomplete menu when it needs the items for a typed fragment.
    /// </summary>
    public delegate void FillSourceItemsRequest(object sender, FillSourceItemsEventArgs e);
}
