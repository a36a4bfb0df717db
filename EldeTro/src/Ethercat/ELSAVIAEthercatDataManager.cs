using System;

namespace EldeTro.Ethercat
{
    /// <summary>
    /// The data of one EtherCAT configuration: master, slaves, cyclic frames and IO images, read
    /// from the XML configuration and written to the .pxe file. The derived managers read and
    /// write it for their own master; this one does it as ELSAVIAEthercatDataManagerWarp does.
    /// </summary>
    public class ELSAVIAEthercatDataManager
    {
        ELSAVIAEthercatSlaveCollection _slaves = new ELSAVIAEthercatSlaveCollection();
        IVTBEthercatProvider _provider;
        ELSAVIAEthercatDataManager _default;

        public ELSAVIAEthercatDataManager()
        {
            Master = new ELSAVIAEthercatMaster();
            Cyclic = new ELSAVIAEthercatCyclic();
            Inputs = new ELSAVIAEthercatIO();
            Outputs = new ELSAVIAEthercatIO();
            LastError = string.Empty;
            Filename = string.Empty;
        }

        public ELSAVIAEthercatMaster Master { get; set; }
        public ELSAVIAEthercatSlaveCollection Slaves { get { return _slaves; } }
        public ELSAVIAEthercatCyclic Cyclic { get; set; }
        public ELSAVIAEthercatIO Inputs { get; set; }
        public ELSAVIAEthercatIO Outputs { get; set; }
        public string LastError { get; set; }
        /// <summary>
        /// The XML configuration of the last load that succeeded.
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// The program's provider; the default one when none was given.
        /// </summary>
        public IVTBEthercatProvider Provider
        {
            get
            {
                if (_provider == null)
                    _provider = new ELSAVIAEthercatDefaultProvider();
                return _provider;
            }
            set { _provider = value; }
        }

        public virtual bool LoadFile(string filename)
        {
            return RunDefault(m => m.LoadFile(filename));
        }

        public virtual bool SaveFile(string filename)
        {
            return RunDefault(m => m.SaveFile(filename));
        }

        public virtual bool GeneratePxeFile(string filename)
        {
            return RunDefault(m => m.GeneratePxeFile(filename));
        }

        /// <summary>
        /// Runs a job on the Warp manager kept by this one, with this manager's data, and takes
        /// its data back.
        /// </summary>
        bool RunDefault(Func<ELSAVIAEthercatDataManager, bool> job)
        {
            if (_default == null)
                _default = new ELSAVIAEthercatDataManagerWarp();
            CopyData(this, _default);
            bool ret = job(_default);
            CopyData(_default, this);
            return ret;
        }

        static void CopyData(ELSAVIAEthercatDataManager src, ELSAVIAEthercatDataManager dst)
        {
            dst._provider = src.Provider;
            dst._slaves = src._slaves;
            dst.Master = src.Master;
            dst.Cyclic = src.Cyclic;
            dst.Inputs = src.Inputs;
            dst.Outputs = src.Outputs;
            dst.LastError = src.LastError;
            dst.Filename = src.Filename;
        }
    }
}
