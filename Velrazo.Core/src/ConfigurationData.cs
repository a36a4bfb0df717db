namespace Velrazo.Core.Configuration
{
    /// <summary>
    /// A configuration node, kept by name in ConfigurationDataCollection.
    /// </summary>
    public class ConfigurationData
    {
    }
}
