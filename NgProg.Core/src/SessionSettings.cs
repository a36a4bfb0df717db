/*
 * Holds the settings of one programming session and raises PropertyChanged for every change, so
 * bound views stay current. Values come from three places: property setters, command-line
 * arguments through UpdateFrom, and an XML file through Load. Save writes only the public
 * read/write properties that are not marked XmlIgnore. Target and NetworkInterface are stored as
 * plain strings through proxy properties and turned back into objects by lookups in
 * NgProgServices. Changing Target or CommunicationType re-raises the dependent enable flags and
 * runs UpdateFilenames, which can clear ApplicationFilename.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace NgProg.Core
{
    public class SessionSettings : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler is attached, so changes made before any binding
        /// exists notify nobody.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

        #region Private data

        /// <summary>
        /// Marked XmlIgnore below, so it is never saved and is left unchanged by Load.
        /// </summary>
        private IOperationProvider _operationProvider;
        private TargetData _target;
        private bool _isRunFromArguments = false;
        private NetworkInterfaceData _networkInterface;
        private String _execCommand = "";
        /// <summary>
        /// Defaults that a new instance starts with. Clear replaces them with empty strings.
        /// </summary>
        private String _communicationType = "COM";
        private String _serialPort = "COM1";
        private String _ipAddress = "10.0.0.80";
        private string _firmwareFilename = "";
        private string _applicationFilename = "";
        private string _codeFilename = "";
        private string _codePassword = "";
        private string _insertedPassword = "";

        #endregion

        #region constructor

        public SessionSettings()
        {
            OperationProvider = null;
        }

        [XmlIgnore]
        public IOperationProvider OperationProvider
        {
            get { return _operationProvider; }
            set { _operationProvider = value; OnPropertyChanged("OperationProvider"); }
        }

        public void UpdateFrom(ArgumentsData ad)
        {
            ExecCommand = ad.Command;
            CommunicationType = ad.CommunicationType;
            IpAddress = ad.IpAddress;
            // The port number gets a prefix, so an argument of 3 becomes "COM3".
            SerialPort = "COM" + ad.SerialPort.ToString();
            ApplicationFilename = ad.ApplicationFilename;
            CodeFilename = ad.CodeFilename;
            CodePassword = ad.CodePassword;
            // PSWCODE is also the password given for a code download.
            InsertedPassword = ad.CodePassword;
            // Target is assigned after ApplicationFilename and CommunicationType, so
            // UpdateFilenames checks the new filename against the new communication type. It may
            // empty the filename just set from the arguments.
            Target = NgProgServices.Targets.FindTarget(ad.Target);
            IsRunFromArguments = true;
        }

        /// <summary>
        /// Leaves IsRunFromArguments, InsertedPassword, NetworkInterface and FirmwareFilename
        /// unchanged.
        /// </summary>
        public void Clear()
        {
            ExecCommand = "";
            CommunicationType = "";
            IpAddress = "";
            SerialPort = "";
            ApplicationFilename = "";
            CodeFilename = "";
            CodePassword = "";
            Target = null;
        }

        #endregion

        #region properties

        [XmlIgnore]
        public TargetData Target
        {
            get { return _target; }
            set
            {
                // The three flags read Target, so they are re-raised here for bindings that depend
                // on them.
                _target = value;
                OnPropertyChanged("Target");
                OnPropertyChanged("IsEthetnetEnabled");
                OnPropertyChanged("IsManageCodeEnabled");
                OnPropertyChanged("IsDownloadApplicationEnabled");

                // A new target can change which application file still fits, so the filename check
                // runs again.
                UpdateFilenames();
            }
        }

        /// <summary>
        /// Saved form of Target: the type name, or "" when no target is set.
        /// </summary>
        [XmlElement("Target")]
        public string TargetProxy
        {
            get
            {
                if (Target == null)
                {
                    return "";
                }

                return Target.TypeName;
            }
            set
            {
                // The lookup runs only while no target is set, as on a freshly deserialized
                // instance. An instance that already has a target ignores this setter.
                if (Target == null)
                {
                    Target = NgProgServices.Targets.FindTarget(value);
                }
            }
        }

        /// <summary>
        /// Depends only on the target's capability. Unlike the two flags below, it does not look at
        /// CommunicationType.
        /// </summary>
        [XmlIgnore]
        public bool IsEthetnetEnabled
        {
            get
            {
                if (Target == null)
                {
                    return false;
                }

                return Target.UploadWithEth;
            }
        }

        [XmlIgnore]
        public bool IsDownloadApplicationEnabled
        {
            get
            {
                if (Target == null)
                {
                    return false;
                }
                // The comparison is exact and case-sensitive. Any value other than "COM",
                // including "", falls through to the target's capability.
                if (CommunicationType == "COM")
                {
                    return false;
                }

                return Target.UploadWithEth;
            }
        }

        [XmlIgnore]
        public bool IsManageCodeEnabled
        {
            get
            {
                if (Target == null)
                {
                    return false;
                }
                if (CommunicationType == "COM")
                {
                    return false;
                }

                return Target.CodeUploadEnable;
            }
        }

        /// <summary>
        /// "Valid" only means the name is non-empty. Whether the file exists is not checked.
        /// </summary>
        [XmlIgnore]
        public bool IsApplicationFileValid
        {
            get
            {
                if (!String.IsNullOrEmpty(ApplicationFilename))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        [XmlIgnore]
        public bool IsCodeFileValid
        {
            get
            {
                if (!String.IsNullOrEmpty(CodeFilename))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        [XmlIgnore]
        public bool IsRunFromArguments
        {
            get { return _isRunFromArguments; }
            set { _isRunFromArguments = value; OnPropertyChanged("IsRunFromArguments"); }
        }

        [XmlIgnore]
        public String ExecCommand
        {
            get { return _execCommand; }
            set { _execCommand = value; OnPropertyChanged("ExecCommand"); }
        }

        public String CommunicationType
        {
            get { return _communicationType; }
            set
            {
                _communicationType = value;
                OnPropertyChanged("CommunicationType");
                OnPropertyChanged("IsEthetnetEnabled");
                OnPropertyChanged("IsManageCodeEnabled");
                OnPropertyChanged("IsDownloadApplicationEnabled");

                // Runs after the notifications, so listeners see the new type before
                // ApplicationFilename may be cleared.
                UpdateFilenames();
            }
        }

        public String SerialPort
        {
            get { return _serialPort; }
            set { _serialPort = value; OnPropertyChanged("SerialPort"); }
        }

        public String IpAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; OnPropertyChanged("IpAddress"); }
        }

        [XmlIgnore]
        public NetworkInterfaceData NetworkInterface
        {
            get { return _networkInterface; }
            set { _networkInterface = value; OnPropertyChanged("NetworkInterface"); }
        }

        [XmlElement("NetworkInterface")]
        public string NetworkInterfaceProxy
        {
            get
            {
                if (NetworkInterface == null) { return ""; }
                return NetworkInterface.Address;
            }
            // Unlike TargetProxy, this always replaces the current interface with the lookup
            // result.
            set { NetworkInterface = NgProgServices.NetworkInterfaces.Find(value); }
        }

        [XmlIgnore]
        public string FirmwareFilename
        {
            get { return _firmwareFilename; }
            set { _firmwareFilename = value; OnPropertyChanged("FirmwareFilename"); }
        }

        public string ApplicationFilename
        {
            get { return _applicationFilename; }
            set { _applicationFilename = value; OnPropertyChanged("ApplicationFilename"); }
        }

        public string CodeFilename
        {
            get { return _codeFilename; }
            set { _codeFilename = value; OnPropertyChanged("CodeFilename"); }
        }

        [XmlIgnore]
        public string CodePassword
        {
            get { return _codePassword; }
            set { _codePassword = value; OnPropertyChanged("CodePassword"); }
        }

        [XmlIgnore]
        public string InsertedPassword
        {
            get { return _insertedPassword; }
            set { _insertedPassword = value; OnPropertyChanged("InsertedPassword"); }
        }

        #endregion

        #region serialization

        /// <summary>
        /// Deserializes into a separate instance and copies chosen values into this one, so
        /// existing subscribers get change notifications. Passwords, ExecCommand, FirmwareFilename
        /// and IsRunFromArguments are not read from the file. On any error the failure is logged,
        /// not thrown, and the values already set remain.
        /// </summary>
        public void Load(String filename)
        {
            XmlSerializer x = new XmlSerializer(this.GetType());
            TextReader reader = null;
            try
            {
                reader = new StreamReader(filename);
                SessionSettings ss = x.Deserialize(reader) as SessionSettings;
                if (ss != null)
                {
                    // Checks the loaded filename against the loaded communication type before any
                    // copying.
                    ss.UpdateFilenames();

                    ApplicationFilename = ss.ApplicationFilename;
                    CodeFilename = ss.CodeFilename;
                    // Copied after the filenames, so this instance runs UpdateFilenames on the
                    // loaded filename. Target below runs the check once more.
                    CommunicationType = ss.CommunicationType;
                    IpAddress = ss.IpAddress;
                    SerialPort = ss.SerialPort;
                    NetworkInterface = ss.NetworkInterface;
                    Target = ss.Target;
                }
            }
            catch (Exception e)
            {
                NgProgServices.Logger.Log(LoggerType.ERROR, e.Message, e);
            }
            finally
            {
                // The reader stays null when opening the file throws, so there is nothing to
                // close.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Unlike Load, failures are passed to the caller, wrapped in a new Exception that keeps
        /// the original as InnerException.
        /// </summary>
        public void Save(String filename)
        {
            try
            {
                XmlSerializer x = new XmlSerializer(this.GetType());

                using (TextWriter writer = new StreamWriter(filename))
                {
                    x.Serialize(writer, this);
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
        }

        #endregion

        /// <summary>
        /// Clears ApplicationFilename when its extension is not found in the filter string for the
        /// current CommunicationType.
        /// </summary>
        private void UpdateFilenames()
        {
            if (!String.IsNullOrEmpty(ApplicationFilename))
            {
                string extension = System.IO.Path.GetExtension(ApplicationFilename);
                String extensionsFilter = NgProgServices.GetDefaultExtensionFromCommunication(CommunicationType);
                // This is a substring test on a string. For "app.xyz" the name is kept only if the
                // filter text contains ".xyz". A name with no extension gives "", which every
                // string contains, so that name is always kept.
                if (!extensionsFilter.Contains(extension))
                {
                    ApplicationFilename = "";
                }
            }
        }
    }
}
