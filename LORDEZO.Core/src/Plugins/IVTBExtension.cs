/*
 * Base contract that the other extension interfaces derive from: a plugin type, an output sink and
 * Init.
 */
using LORDEZO.Core.Services;

namespace LORDEZO.Core.Plugins
{
    public interface IVTBExtension
    {
        ExtensionType PluginType { get; }
        IVTBOutput Output { get; set; }
        
        void Init(object obj);
    }
}
