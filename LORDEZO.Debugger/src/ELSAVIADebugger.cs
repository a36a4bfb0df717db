/*
 * Declares the contracts of a debugger attached to a host: a lifecycle (Initialize, then Start and
 * Stop), a set of monitored variables chosen by name, an extended part for listing values,
 * stepping through a log and loading or saving the monitored list, and a part for typed reads and
 * writes of variables by name and element index.
 */
using System;

namespace LORDEZO.Debugger
{
    public interface IVTBDebugger
    {
        bool Initialize(IVTBDebuggerHost host);
        bool Start();
        bool Stop();

        /// <summary>
        /// In ELSAVIADebugger, reading this clears the message.
        /// </summary>
        string ErrorMessage { get; }

        bool AddVariable(string varName);
        bool RemoveVariable(string varName);

        /// <summary>
        /// Looks a variable up by name and returns null when it is not found; the internal
        /// implementation returns a new object, not a member of the monitored list.
        /// </summary>
        Common.ELSAVIADebugValueVariable FindVariable(string varName);
    }


    public interface IVTBDebuggerExtendend
    {
        string[] GetVariableNames();
        string GetVariableValue(string varName);
        /// <summary>
        /// Overload for built-in values such as cycle times and version, chosen by enum instead of
        /// by name.
        /// </summary>
        string GetVariableValue(ELSAVIADebuggerSysVariable varId);

        // Reset del Log. Utile o necessario chiamarlo ad ogni passo
        bool ResetLogInfo();
        void ResetLogIterator();
        ELSAVIADebugLogInfo ReadNextLogInfo();

        bool LoadLastData();
        bool SaveLastData();
    }

    public interface IVTBDebuggerPoke
    {
        /// <summary>
        /// Unlike the other reads and writes, bit access takes no element index.
        /// </summary>
        bool ReadBit(string varName);
        char ReadInt8(string varName, int index);
        byte ReadUInt8(string varName, int index);
        Int16 ReadInt16(string varName, int index);
        UInt16 ReadUInt16(string varName, int index);
        Int32 ReadInt32(string varName, int index);
        UInt32 ReadUInt32(string varName, int index);
        double ReadFloat(string varName, int index);

        bool WriteBit(string varName, bool val);
        bool WriteInt8(string varName, int index, char val);
        bool WriteUInt8(string varName, int index, byte val);
        bool WriteInt16(string varName, int index, Int16 val);
        bool WriteUInt16(string varName, int index, UInt16 val);
        bool WriteInt32(string varName, int index, Int32 val);
        bool WriteUInt32(string varName, int index, UInt32 val);
        bool WriteFloat(string varName, int index, double val);

    }
}
