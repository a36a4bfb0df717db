namespace Velrazo.Exception
{
    /// <summary>
    /// Asks the application to send an error report: recipient, subject, body and the file to
    /// attach (the exception log).
    /// </summary>
    public delegate void SendData(object sender, string mailto, string mailobject, string mailbody, string attachname);
}
