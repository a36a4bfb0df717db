/*
 * Adapts the library's PxDebugger to the IVTBDebugger contract. Initialize needs a host
 * implementing IVTBDebuggerHost3. It creates the PxDebugger once, sets this object as its
 * provider, publishes it to ELSAVIADebuggerService and loads the host's monitor file. Variables
 * are added and removed by name, copied from the project's variables, and every change is saved to
 * a ".last" file that LoadLastData reads back. As IPxDebuggerProvider the class reads the
 * monitored values, the PLC cycle times and the system version, and exposes the times as
 * properties that raise PropertyChanged. One lock object guards the monitored list and the reads
 * through the PxDebugger.
 */
using System;
using System.Collections.Generic;

using Velrazo.Debug;
using Velrazo.Debug.Data;
using Velrazo.Debug.LogData;
using LORDEZO.Debugger.Common;

using System.Globalization;

using System.ComponentModel;
using System.IO;

namespace LORDEZO.Debugger.Managers.Internal
{
    public class ELSAVIADebugger : ELSAVIADebuggerBase, IPxDebuggerProvider, INotifyPropertyChanged
    {
        #region Declarations
        private PxDebugger _debugger;
        /// <summary>
        /// True only while LoadLastData re-adds saved names, so that SaveLastData skips writing
        /// during the load.
        /// </summary>
        private bool _isLoading;
        private double _plcActTime;
        private double _plcPercActTime;
        private double _plcMaxTime;
        private double _plcPercMaxTime;
        private string _strVersion = "";
        /// <summary>
        /// Shared by AddVariable, RemoveVariable, ReadVariablesValues and the system-variable
        /// reads, so changes to the list do not interleave with reads.
        /// </summary>
        private object _lock = new object();
        private string _errorMessage = "";
        #endregion


        #region Costruttore
        public ELSAVIADebugger()
            : base()
        {
            base.MonitorVariables = new ELSAVIADebugValueVariablesCollection();
            // Number format with "." as the decimal separator, exposed to the library through the
            // NI property.
            NI = new NumberFormatInfo();
            NI.NumberDecimalSeparator = ".";
        }
        #endregion


        #region Proprietà

        public double PlcActTime
        {
            get { return _plcActTime; }
            // The setter raises PropertyChanged on every assignment, even when the value does not
            // change.
            set
            {
                _plcActTime = value;
                OnPropertyChanged("PlcActTime");
            }
        }

        public double PlcPercActTime
        {
            get { return _plcPercActTime; }
            set
            {
                _plcPercActTime = value;
                OnPropertyChanged("PlcPercActTime");
            }
        }

        public double PlcMaxTime
        {
            get { return _plcMaxTime; }
            set
            {
                _plcMaxTime = value;
                OnPropertyChanged("PlcMaxTime");
            }
        }

        public double PlcPercMaxTime
        {
            get { return _plcPercMaxTime; }
            set
            {
                _plcPercMaxTime = value;
                OnPropertyChanged("PlcPercMaxTime");
            }
        }

        public override string ErrorMessage
        {
            get
            {
                // The message is cleared as it is returned, so a second read gives "" until a new
                // error is stored.
                string temp = _errorMessage;
                _errorMessage = "";
                return temp;
            }

            protected set
            {
                _errorMessage = value;
            }
        }

        #endregion


        #region Metodi

        public override bool Initialize(IVTBDebuggerHost host)
        {

            // Cast ad Host3
            IVTBDebuggerHost3 Host3 = host as IVTBDebuggerHost3;
            // Without IVTBDebuggerHost3 the method fails before anything changes: no debugger is
            // created and no ini file is written.
            if (Host3 == null) return false;


            // The PxDebugger is created once and kept across later Initialize calls, which only
            // reload the monitor file; the static ELSAVIADebuggerService.Debugger is set at the
            // same moment to the same instance.
            if (_debugger == null)
            {
                _debugger = new PxDebugger();
                _debugger.Provider = this;
                // Necessario!!
                ELSAVIADebuggerService.Debugger = _debugger;
            }
            _debugger.Initialize(Host3.MonitorFile);
            // The monitored list is emptied on every Initialize; call LoadLastData afterwards to
            // restore the saved names.
            MonitorVariables.Clear();

            return base.Initialize(host);
        }

        public override bool Start()
        {
            if (_debugger == null) return false;

            if (!_debugger.Connect())
            {
                // The library's error text is copied so that ErrorMessage can report why Connect
                // failed.
                ErrorMessage = _debugger.ErrorMessage;
                return false;
            }

            _debugger.StartRead();
            RaiseStarted(new ELSAVIADebuggerEventArgs());
            return true;
        }

        public override bool Stop()
        {
            // With no debugger Stop still returns true, but raises no Stopped event.
            if (_debugger == null) return true;
            _debugger.StopRead();
            _debugger.Disconnect();
            RaiseStopped(new ELSAVIADebuggerEventArgs());
            return true;
        }

        public override bool AddVariable(string varName)
        {
            lock (_lock)
            {
                // Lo cerco per farne una copia
                PxDebugVariable var = _debugger.ProjectVariables.FindFromName(varName);
                // Names unknown to the project's variables are rejected, and so are names already
                // in the list, so no variable is ever monitored twice.
                if (var == null) return false;
                // Check se c'e' gia'!
                if (MonitorVariables.Contains(varName)) return false;



                MonitorVariables.Add(new ELSAVIADebugValueVariable(var));
                // Writes the .last file after each add; while LoadLastData is running this call
                // returns without writing.
                SaveLastData();
                return true;
            }
        }

        public override bool RemoveVariable(string varName)
        {
            lock (_lock)
            {
                ELSAVIADebugValueVariable var = MonitorVariables.Find(varName);
                if (var == null) return false;
                // The file is saved only when the name was found; the result of the save is not
                // part of the returned value.
                bool res = MonitorVariables.Remove(var);
                SaveLastData();
                return res;
            }
        }

        public override ELSAVIADebugValueVariable FindVariable(string varName)
        {
            if (_debugger == null) return null;

            string cercaNome = varName;
            // Takes no lock and does not touch the monitored list; the wrapper it returns is new
            // each time.
            PxDebugVariable var = _debugger.ProjectVariables.FindFromName(cercaNome);
            if (var == null) return null;

            return new ELSAVIADebugValueVariable(var);
        }

        public override string[] GetVariableNames()
        {
            return MonitorVariables.GetVariableNames();
        }

        public override string GetVariableValue(string varName)
        {
            ELSAVIADebugValueVariable var = MonitorVariables.Find(varName);
            if (var == null) return "n/a";
            return var.Value.ToString();
        }

        public override string GetVariableValue(ELSAVIADebuggerSysVariable varId)
        {
            switch (varId)
            {
                case ELSAVIADebuggerSysVariable.vPlcActTime:
                    // Rounded to three decimals and formatted with the current culture, not with
                    // NI, so 1.23456 gives "1.235" or "1,235" depending on the culture.
                    return Math.Round(PlcActTime, 3).ToString();
                case ELSAVIADebuggerSysVariable.vPlcPercActTime:
                    return Math.Round(PlcPercActTime, 3).ToString();
                case ELSAVIADebuggerSysVariable.vPlcMaxTime:
                    return Math.Round(PlcMaxTime, 3).ToString();
                case ELSAVIADebuggerSysVariable.vPlcPercMaxTime:
                    return Math.Round(PlcPercMaxTime, 3).ToString();

                case ELSAVIADebuggerSysVariable.vTargetType:
                    return _debugger.Settings.TargetName;
                case ELSAVIADebuggerSysVariable.vTAU:
                    return _debugger.Settings.Tau;
                case ELSAVIADebuggerSysVariable.vVersion:
                    // Empty until ReadSystemVariablesValues has run once while connected; after
                    // that it holds the formatted version or "n/a".
                    return _strVersion;
                default:
                    return base.GetVariableValue(varId);
            }
        }

        public override bool ResetLogInfo()
        {
            if (_debugger == null) return false;
            return _debugger.ResetLogInfo();
        }

        public override void ResetLogIterator()
        {
            if (_debugger == null) return;
            _debugger.ResetLogIterator();
        }

        public override ELSAVIADebugLogInfo ReadNextLogInfo()
        {
            if (_debugger == null) return null;
            // Copies the type, time and description of the library entry into a new
            // ELSAVIADebugLogInfo; null from the library is passed on as null.
            PxDebugLogInfo info = _debugger.ReadNextLogInfo();
            if (info == null) return null;

            ELSAVIADebugLogInfo res = new ELSAVIADebugLogInfo();
            res.LogType = info.LogType;
            res.Time = info.Time;
            res.Description = info.Description;
            return res;
        }

        public override bool LoadLastData()
        {
            if (_debugger == null) return false;
            try
            {
                string filename = "";
                // The saved list sits next to the project, for example BasePath "C:\p" and
                // Filename "proj" give "C:\p\proj.last".
                filename = Path.Combine(_debugger.BasePath, _debugger.Filename + ".last");
                string[] vars = MonitorVariables.Load(filename);
                // A null result from Load means failure; an empty array means success with nothing
                // to add.
                if (vars == null) return false;
                if (vars.Length == 0) return true;


                // Each name goes through AddVariable, so names no longer in the project or already
                // present are skipped silently while the load still returns true.
                _isLoading = true;
                foreach (string varName in vars)
                {
                    AddVariable(varName);
                }
                _isLoading = false;
                return true;
            }
            catch (Exception)
            {
                return false; ;
            }
        }

        public override bool SaveLastData()
        {
            // Returns true without writing while a load is in progress, so the file being read is
            // not rewritten mid-load.
            if (_isLoading) { return true; }

            if (_debugger == null) return false;
            try
            {
                string filename = "";
                filename = Path.Combine(_debugger.BasePath, _debugger.Filename + ".last");
                MonitorVariables.Save(filename);
                return true;
            }
            catch (Exception)
            {
                return false; ;
            }
        }

        #endregion

        #region IPxDebuggerProvider

        public NumberFormatInfo NI
        {
            get;
            private set;
        }

        /// <summary>
        /// Always null: this provider gives no log data manager.
        /// </summary>
        public PxLogDataManager Logger
        {
            // Non usato in questo caso
            get { return null; }
        }

        /// <summary>
        /// Each monitored variable reads its own value through this provider while the lock is
        /// held, so the list cannot change during the pass.
        /// </summary>
        public void ReadVariablesValues()
        {
            lock (_lock)
            {
                foreach (ELSAVIADebugValueVariable var in MonitorVariables)
                {
                    var.Read(this);
                }
            }
        }

        /// <summary>
        /// Does nothing unless a debugger exists and is connected; the previous times and version
        /// stay as they were.
        /// </summary>
        public void ReadSystemVariablesValues()
        {
            if (_debugger == null) return;
            if (!_debugger.IsConnected) return;

            PxDebugger dbg = _debugger;

            PxDebugVariable var = dbg.ProjectVariables.FindFromName("_SYSTEM_PLC_ACT_TIME");
            object valueRead = null;
            lock (_lock)
            {
                valueRead = dbg.ReadVariableValue(var);
            }

            if (valueRead != null)
            {
                try
                {
                    // The raw value becomes a time through CalculateTime, and the percentage is
                    // computed from that time; if conversion fails only the time is reset to 0 and
                    // the percentage keeps its old value.
                    double x = Convert.ToDouble(valueRead);
                    PlcActTime = PxDebugSystemUtility.CalculateTime(x, dbg);
                    PlcPercActTime = PxDebugSystemUtility.CalculatePercTime(PlcActTime, dbg);
                }
                catch (Exception)
                {
                    PlcActTime = 0.0;
                }
            }
            else
            {
                // A null read also resets only the time, not the percentage.
                PlcActTime = 0;
            }


            var = dbg.ProjectVariables.FindFromName("_SYSTEM_PLC_MAX_TIME");
            valueRead = null;
            lock (_lock)
            {
                valueRead = dbg.ReadVariableValue(var);
            }
            if (valueRead != null)
            {
                try
                {
                    double x = Convert.ToDouble(valueRead);
                    PlcMaxTime = PxDebugSystemUtility.CalculateTime(x, dbg);
                    PlcPercMaxTime = PxDebugSystemUtility.CalculatePercTime(PlcMaxTime, dbg);
                }
                catch (Exception)
                {
                    PlcMaxTime = 0.0;
                }
            }
            else
            {
                PlcMaxTime = 0;
            }


            // The version is read only while it is empty; once it holds a value or "n/a" it is
            // never read again.
            if (string.IsNullOrEmpty(_strVersion))
            {
                var = dbg.ProjectVariables.FindFromName("_SYSTEM_VER");
                valueRead = null;
                lock (_lock)
                {
                    valueRead = dbg.ReadVariableValue(var);
                }
                if (valueRead != null)
                {
                    try
                    {
                        // Builds "d.dd.dd" from the first five characters, e.g. "30512" gives
                        // "3.05.12"; a string shorter than five characters makes Substring throw
                        // and yields "n/a", and characters after the fifth are dropped.
                        string vv = valueRead.ToString();
                        string x = vv.Substring(0, 1);
                        x += ".";
                        x += vv.Substring(1, 2);
                        x += ".";
                        x += vv.Substring(3, 2);
                        _strVersion = x;
                    }
                    catch (Exception)
                    {
                        _strVersion = "n/a";
                    }
                }
                else
                {
                    _strVersion = "n/a";
                }
            }
        }

        #endregion


        #region INotifyPropertyChanged Members
        protected void OnPropertyChanged(string name)
        {
            // Handlers run on the thread that set the property, which during reading is the thread
            // calling ReadSystemVariablesValues.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

    }
}
