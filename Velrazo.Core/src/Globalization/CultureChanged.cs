namespace Velrazo.Core.Globalization
{
    /// <summary>
    /// Raised by Locale when the current culture changes or is applied again.
    /// </summary>
    public delegate void CultureChanged(object sender, LocaleEventArgs e);
}
