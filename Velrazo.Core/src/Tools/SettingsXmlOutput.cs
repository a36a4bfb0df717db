using Velrazo.Core.Xml;

namespace Velrazo.Core.Tools
{
    /// <summary>
    /// The XML builder used to write the settings file.
    /// </summary>
    public class SettingsXmlOutput : PxXmlOutput
    {
    }
}
