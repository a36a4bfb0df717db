/*
 * Provides a default debugger that implements IVTBDebugger and has matching virtual methods for
 * the extended and poke operations, most of them stubs that return false, zero, null or "n/a".
 * Initialize stores the host and writes a cfgdbg.ini file built from the host's settings into its
 * compile directory. Start requires that host and then raises Started; Stop raises Stopped.
 * Derived debuggers override the virtual members and reuse the host, the ini generation and the
 * protected Raise helpers. MonitorVariables has only a protected setter and is never assigned
 * here, so it is null until a subclass sets it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LORDEZO.Debugger.Common;
using System.IO;


namespace LORDEZO.Debugger
{
    public class ELSAVIADebuggerBase : IVTBDebugger
    {
        #region Declarations

        /// <summary>
        /// Set by Initialize and read by Start and GenerateIniFile; with a null host both of them
        /// fail.
        /// </summary>
        protected IVTBDebuggerHost _host;
        #endregion

        #region Costruttor

        public ELSAVIADebuggerBase() { }

        #endregion


        public IVTBDebuggerHost Host { get { return _host; } }

        #region Proprietà

        public virtual string ErrorMessage
        {
            get;
            protected set;
        }

        public ELSAVIADebugValueVariablesCollection MonitorVariables
        {
            get;
            protected set;
        }


        #endregion

        #region Metodi

        public virtual bool Initialize(IVTBDebuggerHost host)
        {
            // The host is stored before the ini file is written, so it stays set even when writing
            // fails; a null host makes GenerateIniFile, and so this method, return false.
            _host = host;
            if (!GenerateIniFile()) return false;
            return true;
        }

        public virtual bool Start()
        {
            // Only the presence of a host is checked; no connection is made here, and Started is
            // raised at once on the caller's thread.
            if (_host == null) return false;

            RaiseStarted(new ELSAVIADebuggerEventArgs());

            return true;
        }

        public virtual bool Stop()
        {
            // Raises Stopped and returns true even if Start was never called.
            RaiseStopped(new ELSAVIADebuggerEventArgs());
            return true;
        }

        /// <summary>
        /// The breakpoint members below do nothing: the int-returning ones give 0 and
        /// GetBreakAtPage gives null, not an empty array.
        /// </summary>
        public void RemoveBreak()
        {
        }

        public int RemoveBreak(SetBrS Pbr)
        {
            return 0;
        }

        public int[] GetBreakAtPage(int Pagina)
        {
            return null;
        }

        public int SetBreakPoint(SetBrS Pbr)
        {
            return 0;
        }

        public void SetNextLine(SetBrS Pbr)
        {
        }

        public virtual bool AddVariable(string varName)
        {
            return true;
        }

        public virtual bool RemoveVariable(string varName)
        {
            return true;
        }

        public virtual ELSAVIADebugValueVariable FindVariable(string varName)
        {
            return null;
        }

        public virtual string[] GetVariableNames()
        {
            // Returns an empty array, never null, so callers can iterate the result without a
            // check.
            List<string> temp = new List<string>();
            return temp.ToArray();
        }

        /// <summary>
        /// "n/a" is the text used for any value that cannot be given; the internal debugger returns
        /// the same text.
        /// </summary>
        public virtual string GetVariableValue(string varName) { return "n/a"; }
        public virtual string GetVariableValue(ELSAVIADebuggerSysVariable varId) { return "n/a"; }

        /// <summary>
        /// Log reset and loading or saving the monitored list report false here.
        /// </summary>
        public virtual bool ResetLogInfo() { return false; }

        public virtual void ResetLogIterator() { }

        public virtual ELSAVIADebugLogInfo ReadNextLogInfo() { return null; }

        public virtual bool LoadLastData() { return false; }
        public virtual bool SaveLastData() { return false; }

        /// <summary>
        /// The worker of this debugger family; a series debugger returns its own.
        /// </summary>
        protected virtual ELSAVIADebuggerThread CreateThread() { return new ELSAVIADebuggerThread(); }

        /// <summary>
        /// Hands an outside debug manager to a debugger that uses one; the base uses none.
        /// </summary>
        public virtual void SetDebugManager(object obj) { }



        public virtual bool ReadBit(string varName) { return false; }
        public virtual char ReadInt8(string varName, int index) { return '\0'; }
        public virtual byte ReadUInt8(string varName, int index) { return 0; }
        public virtual Int16 ReadInt16(string varName, int index) { return 0; }
        public virtual UInt16 ReadUInt16(string varName, int index) { return 0; }
        public virtual Int32 ReadInt32(string varName, int index) { return 0; }
        public virtual UInt32 ReadUInt32(string varName, int index) { return 0; }
        public virtual double ReadFloat(string varName, int index) { return 0; }

        public virtual bool WriteBit(string varName, bool val) { return false; }
        public virtual bool WriteInt8(string varName, int index, char val) { return false; }
        public virtual bool WriteUInt8(string varName, int index, byte val) { return false; }
        public virtual bool WriteInt16(string varName, int index, Int16 val) { return false; }
        public virtual bool WriteUInt16(string varName, int index, UInt16 val) { return false; }
        public virtual bool WriteInt32(string varName, int index, Int32 val) { return false; }
        public virtual bool WriteUInt32(string varName, int index, UInt32 val) { return false; }
        public virtual bool WriteFloat(string varName, int index, double val) { return false; }

        #endregion



        #region Helpers
        /// <summary>
        /// Returns false without writing when there is no host; otherwise writes the file and
        /// returns true. Any IO exception from creating the directory or the file is not caught and
        /// reaches the caller.
        /// </summary>
        protected virtual bool GenerateIniFile()
        {
            if (_host == null) return false;


            #region GENERE INI
            StringBuilder res = new StringBuilder();
            // Each entry is a "#KEY value" line; this first line ends with Environment.NewLine
            // through AppendLine, while the later ones end with a literal "\n".
            res.AppendLine("#VERSIONE 3.6.0");
            res.AppendFormat("#APPPATH {0}\n", Host.CompileDirectory);
            res.AppendFormat("#PORT {0}\n", Host.CommType);
            res.AppendFormat("#NPORT {0}\n", Host.SerCom);
            res.AppendFormat("#BAUD {0}\n", Host.SerBaudRate);
            res.AppendFormat("#IPADDR {0}\n", Host.IPAddress);
            // OPENDOORS is always written as 0 and is not taken from the host.
            res.AppendFormat("#OPENDOORS 0\n");
            res.AppendFormat("#ADDRVAR {0}\n", Host.AddrVars);
            res.AppendFormat("#TIPOH {0}\n", Host.TargetType);
            res.AppendFormat("#WARNING {0}\n", Host.WarningLevel);
            // These four keys are written only when the host also implements IVTBDebuggerHost2;
            // IsBigEndian is written as "True" or "False".
            IVTBDebuggerHost2 Host2 = Host as IVTBDebuggerHost2;
            if (Host2 != null)
            {
                res.AppendFormat("#TARGETNAME {0}\n", Host2.TargetName);
                res.AppendFormat("#TIMEMUL {0}\n", Host2.TimeMutiplier);
                res.AppendFormat("#TIMEDIV {0}\n", Host2.TimeDivider);
                res.AppendFormat("#ISBIGENDIAN {0}\n", Host2.IsBigEndian.ToString());
            }
            #endregion


            #region GENERE FILE
            // CREO DIRECTORY SE NECESSARIO
            if (!Directory.Exists(Host.CompileDirectory))
            {
                Directory.CreateDirectory(Host.CompileDirectory);
            }
            // The path is the compile directory, a separator and cfgdbg.ini, so "C:\build" gives
            // "C:\build\cfgdbg.ini"; a StreamWriter opened on a path replaces any file already
            // there.
            StreamWriter myf = new StreamWriter(Host.CompileDirectory + Path.DirectorySeparatorChar + "cfgdbg.ini");
            myf.Write(res.ToString());
            myf.Flush();
            myf.Close();
            #endregion

            return true;
        }
        #endregion


        #region EVENTI

        public event DebuggerStarted Started;
        public event DebuggerStarted Stopped;
        public event DebuggerDataChanged DataChanged;

        /// <summary>
        /// Handlers run synchronously on the caller's thread. Nothing is marshalled here, unlike in
        /// ELSAVIADebuggerThread.
        /// </summary>
        protected void RaiseStarted(ELSAVIADebuggerEventArgs e)
        {
            if (Started != null) Started(this, e);
        }

        protected void RaiseStopped(ELSAVIADebuggerEventArgs e)
        {
            if (Stopped != null) Stopped(this, e);
        }

        /// <summary>
        /// Like the other Raise helpers here, calls the handlers directly on the current thread.
        /// </summary>
        protected void RaiseDataChanged(ELSAVIADebuggerEventArgs e)
        {
            if (DataChanged != null) DataChanged(this, e);
        }



        #endregion
    }
}
