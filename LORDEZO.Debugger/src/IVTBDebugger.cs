/*
 * Declares the debugger contract and its three event delegates. A debugger is given a host through
 * Initialize and then controlled with Start and Stop. It manages breakpoints described by SetBrS
 * and a list of monitored variables addressed by name. It also offers log iteration, saving and
 * loading of its last data, and typed reads and writes.
 */
using Velrazo.Debug.Commands;

using LORDEZO.Debugger.Common;

namespace LORDEZO.Debugger
{
    /// <summary>
    /// ELSAVIA debugger Event handler
    /// </summary>
    /// <param name="sender">Event source</param>
    /// <param name="e">Event arguments</param>
    public delegate void DebuggerStarted(object sender, ELSAVIADebuggerEventArgs e);

    /// <summary>
    /// ELSAVIA debugger Event handler
    /// </summary>
    /// <param name="sender">Event source</param>
    /// <param name="e">Event arguments</param>
    public delegate void DebuggerStopped(object sender, ELSAVIADebuggerEventArgs e);

    /// <summary>
    /// ELSAVIA debugger Event handler
    /// </summary>
    /// <param name="sender">Event source</param>
    /// <param name="e">Event arguments</param>
    public delegate void DebuggerDataChanged(object sender, ELSAVIADebuggerEventArgs e);



    public interface IVTBDebugger
    {
        IVTBDebuggerHost Host { get; }

        string ErrorMessage { get; }

        /// <summary>
        /// This is an ObservableCollection, so a view bound to it sees items being added and
        /// removed.
        /// </summary>
        ELSAVIADebugValueVariablesCollection MonitorVariables { get; }





        /// <summary>
        /// The host supplies the paths, connection settings and message output described in
        /// IVTBDebuggerHost.
        /// </summary>
        bool Initialize(IVTBDebuggerHost host);





        bool Start();

        bool Stop();





        void RemoveBreak();
        int RemoveBreak(SetBrS Pbr);
        int[] GetBreakAtPage(int Pagina);
        int SetBreakPoint(SetBrS Pbr);
        void SetNextLine(SetBrS Pbr);

        bool AddVariable(string varName);        
        bool RemoveVariable(string varName);
        ELSAVIADebugValueVariable FindVariable(string varName);
        string[] GetVariableNames();
        string GetVariableValue(string varName);
        /// <summary>
        /// This overload reads a system value chosen by ELSAVIADebuggerSysVariable instead of a
        /// monitored variable name.
        /// </summary>
        string GetVariableValue(ELSAVIADebuggerSysVariable varId);

        bool ResetLogInfo();
        void ResetLogIterator();
        ELSAVIADebugLogInfo ReadNextLogInfo();


        bool LoadLastData();
        bool SaveLastData();

        #region READ/WRITE COMMANDS
        /// <summary>
        /// Each read has a matching write that takes the same name and index. The bit forms take no
        /// index.
        /// </summary>
        bool ReadBit(string varName);
        char ReadInt8(string varName, int index);
        byte ReadUInt8(string varName, int index);
        short ReadInt16(string varName, int index);
        ushort ReadUInt16(string varName, int index);
        int ReadInt32(string varName, int index);
        uint ReadUInt32(string varName, int index);
        double ReadFloat(string varName, int index);

        bool WriteBit(string varName, bool val);
        bool WriteInt8(string varName, int index, char val);
        bool WriteUInt8(string varName, int index, byte val);
        bool WriteInt16(string varName, int index, short val);
        bool WriteUInt16(string varName, int index, ushort val);
        bool WriteInt32(string varName, int index, int val);
        bool WriteUInt32(string varName, int index, uint val);
        bool WriteFloat(string varName, int index, double val);
        #endregion



        event DebuggerStarted Started;
        /// <summary>
        /// Stopped is declared with the DebuggerStarted delegate type. Its signature matches
        /// DebuggerStopped, so any method with that signature can subscribe.
        /// </summary>
        event DebuggerStarted Stopped;
        event DebuggerDataChanged DataChanged;
    }
}
