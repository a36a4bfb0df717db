namespace ValmeTix.Events
{
    /// <summary>
    /// A program unit was added to a ValmeTixPOUCollection.
    /// </summary>
    public delegate void POUAdded(object sender, ValmeTixDataEventArgs e);

    /// <summary>
    /// A program unit was removed from a ValmeTixPOUCollection.
    /// </summary>
    public delegate void POURemoved(object sender, ValmeTixDataEventArgs e);
}
