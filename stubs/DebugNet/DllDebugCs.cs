// Stand-in for DebugNet.DllDebugCs, the debug manager of the outside DebugNet library for the NG
// series controllers, which is not here. ELSAVIANgsDebugger only takes and keeps the object.
namespace DebugNet
{
    public class DllDebugCs
    {
    }
}
