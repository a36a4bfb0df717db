namespace LORDEZO.Core.Plugins
{
    /// <summary>
    /// A plugin shown as a panel: a view extension whose PluginType is Panel.
    /// </summary>
    public interface IVTBPanelExtension : IVTBViewExtension, IVTBExtension
    {
    }
}
