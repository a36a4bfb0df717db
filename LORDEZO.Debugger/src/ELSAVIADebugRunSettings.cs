using Velrazo.Debug.Communication;

namespace LORDEZO.Debugger
{
    /// <summary>
    /// Connection settings a debug communication channel is opened with.
    /// </summary>
    public class ELSAVIADebugRunSettings : ConnectionSettings
    {
    }
}
