/*
 * Logging contract with one string method per severity, from Fatal to Info.
 */
namespace LORDEZO.Core.Plugins
{
    public interface IPluginsManagerLogger
    {
        void Fatal(string message);
        void Error(string message);
        void Warn(string message);
        void Info(string message);
    }
}
