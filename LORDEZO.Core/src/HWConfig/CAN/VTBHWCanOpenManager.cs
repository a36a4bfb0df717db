/*
 * Holds the CANopen bus settings of a project and turns them into controller source text. Setting
 * Project creates the CANopen data manager, which supplies the node list, and pushes the project
 * version into it; EdsPath loads device definitions into the settings service; CopManager holds
 * nodes read from a node file. GetCompileCode routes a task and section pair to one of three
 * generators, each of which emits nothing while Enable is false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services.Target;
using EldeTro.CANOpen;
using LORDEZO.Core.Services;
using LORDEZO.Core.Protocolls.HW.CANOpen;

namespace LORDEZO.Core.HWConfig.CAN
{
    public class VTBHWCanOpenManager
    {
        public VTBHWCanOpenManager()
        {

        }

        #region Topic properties
        private ELSAVIAProjectManager _project;

        public ELSAVIAProjectManager Project
        {
            get
            {
                return _project;
            }
            // The data manager is created only on the first non-null project and kept afterwards;
            // each non-null assignment refreshes its ProjectVersion, while assigning null leaves
            // the manager as it was.
            set
            {
                _project = value;
                if (_project != null)
                {
                    if (this.CANOpenDataManager == null)
                    {
                        _canopenDataManager = new ELSAVIAObjectCANOpenManager();
                    }
                    _canopenDataManager.ProjectVersion = _project.Version;
                }
            }
        }
        #endregion


        #region Parameters
        /// <summary>
        /// Null until Project is first set to a non-null value, so Clear, UpdateCanOpenData and
        /// GetCanMainInitCode need Project set beforehand.
        /// </summary>
        private ELSAVIAObjectCANOpenManager _canopenDataManager;
        public ELSAVIAObjectCANOpenManager CANOpenDataManager
        {
            get
            {
                return _canopenDataManager;
            }
        }
        private bool _enable;
        private bool _sync;
        private int _slowPx;
        private int _canErrManage;
        string _edsPath = string.Empty;
        string _libPath = string.Empty;
        string _canopenFile = string.Empty;
        CANOpenManager mng = new CANOpenManager();
        public string EdsPath
        {
            get
            {
                return _edsPath;
            }
            set
            {
                _edsPath = value;
                // Each assignment reloads the device definitions from the new path into the shared
                // settings service.
                ELSAVIAServiceManager.SettingsService.CanopenDefinitionDeviceManager.LoadDefs(value);
            }
        }

        public string LibPath
        {
            get
            {
                return _libPath;
            }
            set
            {
                _libPath = value;
            }
        }

        public string CANOpenFile
        {
            get
            {
                return _canopenFile;
            }
            set
            {
                _canopenFile = value;
            }
        }
        ELSAVIACopFileManager _copManager = new ELSAVIACopFileManager();
        public ELSAVIACopFileManager CopManager
        {
            get
            {
                return _copManager;
            }
        }

        /// <summary>
        /// Resets the node file name, disables the bus and empties both the CANopen data and the
        /// parsed node file; baud rate, sync and the other settings are kept.
        /// </summary>
        public void Clear()
        {
            _canopenFile = string.Empty;
            this.Enable = false;
            this.CANOpenDataManager.Clear();
            this.CopManager.Clear();
        }

        /// <summary>
        /// Bus rate passed as the first argument of pxco_init; 500000 unless set.
        /// </summary>
        int _canBaudRate = 500000;
        public int CanBaudRate
        {
            get
            {
                return _canBaudRate;
            }
            set
            {
                _canBaudRate = value;
            }
        }
        public bool Enable
        {
            get
            {
                return _enable;
            }
            set
            {
                _enable = value;
            }
        }
        public bool Sync
        {
            get
            {
                return _sync;
            }
            set
            {
                _sync = value;
            }
        }
        public int SlowPx
        {
            get
            {
                return _slowPx;
            }
            set
            {
                _slowPx = value;
            }
        }
        public int CanErrManage
        {
            get
            {
                return _canErrManage;
            }
            set
            {
                _canErrManage = value;
            }
        }
        #endregion
            
        #region Update related
        /// <summary>
        /// Copies start addresses in node order, data[i] going to the i-th node, so data needs at
        /// least NodesCount entries. Returns 0 whether or not anything was copied.
        /// </summary>
        public int UpdateCanOpenData(List<int> data)
        {
            if (!this.Enable)
                return 0;

            int index = 0;
            ELSAVIAObjectCANOpenNodesDataCollection nodes = this.CANOpenDataManager.GetNodesData();
            for (index = 0; index < this.CANOpenDataManager.NodesCount; index++)
            {
                nodes[index].StartAddr = data[index];
            }
            return 0;
        }
        #endregion
        #region Generazione codice
        /// <summary>
        /// Task -1 is served for section 0 (PLC task init) and section 1 (PLC task body), task 1
        /// only for section 0 (main init); any other pair gives an empty string.
        /// </summary>
        public string GetCompileCode(int taskId, int sectionId)
        {
            if (taskId == -1)
            {
                switch (sectionId)
                {
                    case 0:
                        return GetCanTaskPlcInitCode();
                    case 1:
                        return GetCanTaskPlcMainCode();
                }
            }
            else if (taskId == 1)
            {
                if (sectionId == 0)
                    return GetCanMainInitCode();
            }
            return string.Empty;
        }

        public string GetCanTaskPlcInitCode()
        {
            StringBuilder sb = new StringBuilder();
            if (this.Enable)
            {
                // TauMicro is converted to an integer, e.g. a 500000 baud rate and TauMicro 1000
                // give pxco_init(500000,1000).
                int tau = Convert.ToInt32(this.Project.ProjectSettings.TauMicro);
                sb.AppendFormat("pxco_init({0},{1})\n", this._canBaudRate, tau);
                sb.AppendFormat("pxco_slowpx({0})\n", this.SlowPx);
            }
            return sb.ToString();
        }
        public string GetCanTaskPlcMainCode()
        {
            StringBuilder sb = new StringBuilder();

            if (this.Enable)
            {
                // Sync maps to the argument 1 or 0, e.g. _can_status=pxco(1) when Sync is set.
                sb.AppendFormat("_can_status=pxco({0})\n", this.Sync ? 1 : 0);
            }
            return sb.ToString();
        }

        public string GetCanMainInitCode()
        {
            StringBuilder sb = new StringBuilder();
            // Fetched before the Enable check, so the data manager must exist even when the bus is
            // disabled.
            ELSAVIAObjectCANOpenNodesDataCollection nodes = this.CANOpenDataManager.GetNodesData();

            if (this.Enable)
            {
                // With CanErrManage 0 each node gets a plain pxco_cfg call; any other value wraps
                // per-node calls in an open_cancfgerr and close_cancfgerr block sized by the node
                // count.
                if (this.CanErrManage == 0)
                {
                    foreach (ELSAVIAObjectCANOpenNodeData node in nodes)
                    {
                        // The timeout line is emitted only when both repetitions and timeout
                        // differ from the string "0", e.g. 3 and 500 give pxco_cfgto(3, 500).
                        if (node.CfgTimeout.Ripetitions != "0" && node.CfgTimeout.Timeout != "0")
                        {
                            sb.AppendFormat("pxco_cfgto({0}, {1})\n", node.CfgTimeout.Ripetitions, node.CfgTimeout.Timeout);
                        }

                        // Node 5 gives pxco_cfg(5,CANOPEN_CFG_NODE_5); the second argument is a
                        // symbol name built from the node number.
                        sb.AppendFormat("pxco_cfg({0},{1}{2})\n", node.Node, "CANOPEN_CFG_NODE_", node.Node);
                    }
                }
                else
                {
                    sb.AppendFormat("open_cancfgerr({0})\n", nodes.Count);
                    foreach (ELSAVIAObjectCANOpenNodeData node in nodes)
                    {
                        if (node.CfgTimeout.Ripetitions != "0" && node.CfgTimeout.Timeout != "0")
                        {
                            sb.AppendFormat("pxco_cfgto({0}, {1})\n", node.CfgTimeout.Ripetitions, node.CfgTimeout.Timeout);
                        }

                        // Node 5 gives cancfgerr(5,pxco_cfg1(5,CANOPEN_CFG_NODE_5)).
                        sb.AppendFormat("cancfgerr({0},pxco_cfg1({1},{2}{3}))\n", node.Node, node.Node, "CANOPEN_CFG_NODE_", node.Node);
                    }
                    sb.AppendLine("close_cancfgerr()");
                }
            }
            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// Variable declarations come from the data manager for the given conditions; a disabled
        /// bus declares nothing.
        /// </summary>
        public string GetDefineVars(string[] conditions)
        {
            if (this.Enable)
                return this.CANOpenDataManager.GetDefineVars(conditions);
            return string.Empty;
        }
    }
}
