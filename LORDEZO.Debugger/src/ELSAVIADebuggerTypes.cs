using Velrazo.Debug.Commands;

namespace LORDEZO.Debugger
{
    /// <summary>
    /// Line received event handler
    /// </summary>
    /// <param name="sender">Event source</param>
    /// <param name="e">Event arguments</param>
    public delegate void LineReceivedEventHandler(object sender, LineReceivedEventArgs e);

    /// <summary>
    /// Breakpoint settings
    /// </summary>
    public struct SetBrS
    {
        public int Nlinea;
        public int Addr;
        public int Nfile;
        public int Pagina;
        public int RetStack;
        public int ActPage;
    }

    /// <summary>
    /// ELSAVIA debugger Command identifier
    /// </summary>
    public enum ELSAVIADebuggerCommand
    {
        cmdStart,
        cmdStop,
        cmdToogleBreakpoint,
        // Names read by the toolbars: the same value gives the same image key.
        Start = cmdStart, Stop = cmdStop, Pause = cmdToogleBreakpoint,
        ToggleBreakPoint = cmdStart, ClearBreakPoints = cmdStop, ViewBreakPoints = cmdToogleBreakpoint,
    }

    /// <summary>
    /// ELSAVIA debugger system variables
    /// </summary>
    public enum ELSAVIADebuggerSysVariable
    {
        vPlcActTime,
        vPlcPercActTime,
        vPlcMaxTime,
        vPlcPercMaxTime,
        vVersion,
        vTAU,
        vTargetType,
        // Names read by the debugger view, in the same order.
        TpMax = vPlcActTime, TpUtil = vPlcPercActTime, TmMax = vPlcMaxTime, TmUtil = vPlcPercMaxTime
    }
}
