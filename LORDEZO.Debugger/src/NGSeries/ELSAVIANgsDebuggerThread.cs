/*
 * Thread variant whose DoWork only runs the base class work.
 */
namespace LORDEZO.Debugger.NGSeries;

public class ELSAVIANgsDebuggerThread : ELSAVIADebuggerThread
{
    public ELSAVIANgsDebuggerThread() { }

    protected override void DoWork()
    {
        base.DoWork();
    }
}
