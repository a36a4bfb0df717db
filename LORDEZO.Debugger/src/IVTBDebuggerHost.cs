/*
 * Lists what the debugger reads from the application that hosts it: paths, including the compile
 * directory scanned for debug files, and connection and target settings as strings, plus a sink
 * for messages. Two derived interfaces add target name, time scaling, byte order and a monitor
 * file.
 */
namespace LORDEZO.Debugger
{
    /// <summary>
    /// ELSAVIA debugger Host interface
    /// </summary>
    public interface IVTBDebuggerHost
    {
        string AppPath { get; }
        string CompileDirectory { get;}
        string CommType { get; }
        string SerCom { get; }
        string SerBaudRate { get; }
        string IPAddress { get; }
        string AddrVars { get; }
        string TargetType { get; }
        string WarningLevel { get;  }





        void OutputDebugMessage(string msg);
    }

    public interface IVTBDebuggerHost2 : IVTBDebuggerHost 
    {
        string TargetName { get; }

        double TimeMutiplier { get; }

        double TimeDivider { get; }

        bool IsBigEndian { get; }
    }

    public interface IVTBDebuggerHost3 : IVTBDebuggerHost2
    {
        string MonitorFile { get; }
    }
}
