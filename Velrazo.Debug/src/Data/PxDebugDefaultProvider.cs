/*
 * Provides a debugger provider whose read hooks do nothing and whose number format reads decimals
 * written with a point.
 */
using System.Globalization;

using Velrazo.Debug.LogData;



namespace Velrazo.Debug.Data
{
    public class PxDebugDefaultProvider : IPxDebuggerProvider
    {
        public PxDebugDefaultProvider()
        {
            NI = new NumberFormatInfo();
            NI.NumberDecimalSeparator = ".";
        }

        public NumberFormatInfo NI { get; private set; }
        /// <summary>
        /// Never assigned in this class, so it stays null and PxDebugger.Log drops every message
        /// sent through this provider.
        /// </summary>
        public PxLogDataManager Logger { get; private set; }

        public void ReadVariablesValues()
        {
        }

        public void ReadSystemVariablesValues()
        {
        }

    }
}
