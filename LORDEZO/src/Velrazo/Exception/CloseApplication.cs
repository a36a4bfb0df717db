namespace Velrazo.Exception
{
    /// <summary>
    /// Tells the application that it is closing because of an exception.
    /// </summary>
    public delegate void CloseApplication(object sender, System.EventArgs e);
}
