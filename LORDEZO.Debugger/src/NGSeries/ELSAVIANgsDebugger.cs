/*
 * Debugger variant that creates NGS-series threads and holds a DllDebugCs manager; ReadBit returns
 * false for every variable.
 */
using DebugNet;

namespace LORDEZO.Debugger.NGSeries;

public class ELSAVIANgsDebugger : ELSAVIADebuggerBase
{
    private DebugNet.DllDebugCs _debug;
    
    public ELSAVIANgsDebugger() { }

    protected override ELSAVIADebuggerThread CreateThread()
    {
        return new ELSAVIANgsDebuggerThread();
    }

    public override void SetDebugManager(object obj)
    {
        if (obj == null)
        {
            _debug = null;
            return;
        }
        
        // Cast to DllDebugCs
        var dbg = obj as DllDebugCs;
        // Objects of any other type are ignored and the earlier manager stays in place; only null
        // clears it.
        if (dbg == null)
            return;
            
        _debug = dbg;
    }

    public override bool ReadBit(string varName)
    {
        return false;
    }
}
