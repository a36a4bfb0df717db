/*
 * Declares the contract a debugger provider offers: a NumberFormatInfo, a logger and two calls
 * that read variable values. It also holds enums of result codes and command identifiers.
 */
using System.Net.Sockets;
using System.IO.Ports;
using Velrazo.Debug.LogData;
using System.Globalization;

using Velrazo.Debug.Breakpoints;

namespace Velrazo.Debug
{
    #region Interfaces

    public interface IPxDebuggerProvider
    {
        NumberFormatInfo NI { get; }
        PxLogDataManager Logger { get; }

        void ReadVariablesValues();
        void ReadSystemVariablesValues();
    }

    #endregion

    #region Enums

    public enum PxDebuggerCode {
        READ_OK = 1,
        NO_PAGE = 2,
        TIMEOUT = 100,
        INVALID_INDEX = 101
    }

    /// <summary>
    /// Values mix decimal and hex literals; 0x10 and 0x11 are 16 and 17.
    /// </summary>
    public enum PxDebuggerCommand
    {
        COM_READ = 1,
        IDWRITEMEMORY = 0x2,
        IDREADINT32MEMORY = 0x3,
        COM_READ_PUNT = 14,
        IDWRITECHARMEMORY = 0x10,
        IDREADCHARMEMORY = 0x11
    }

    #endregion

}
