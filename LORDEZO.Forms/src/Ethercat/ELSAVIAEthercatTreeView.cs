/*
 * Builds a Windows Forms tree of an EtherCAT configuration held by a manager object, and maps tree
 * nodes back to the objects they show. Assigning Manager clears the tree, and the Update*Node
 * methods add up to five root groups, filling them with node objects that copy property values
 * into their text. Data nodes keep their source object in Tag, and GetNodeData climbs from a node
 * through its parents to the first Tag of the requested type. Node text is fixed when it is built,
 * so the tree shows values as they were when Manager was last set.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EldeTro.Ethercat;

namespace LORDEZO.Forms.Ethercat 
{
    /// <summary>
    /// Tree view that rebuilds its whole node hierarchy from a ELSAVIAEthercatDataManager each time one
    /// is assigned; nodes carry their source objects in Tag so callers can map a selection back to
    /// data.
    /// </summary>
    public class ELSAVIAEthercatTreeView 
        : TreeView
    {
        /// <summary>
        /// Only the Manager setter writes this field, and each write triggers a full rebuild.
        /// </summary>
        ELSAVIAEthercatDataManager _manager = null;

        public ELSAVIAEthercatTreeView() : base() 
        {

        }

        public ELSAVIAEthercatDataManager Manager
        {
            get { return _manager; }
            // Every assignment discards all nodes and rebuilds, even for the same instance;
            // assigning null leaves the tree empty.
            set { 
                _manager = value; 
                UpdateTree(); 
            }
        }

        private void UpdateTree()
        {
            // Clearing first stops repeated assignments from stacking duplicate root groups.
            Nodes.Clear();

            if (Manager == null)
                return;

            // Root groups appear in this fixed order, and a group whose manager section is null is
            // left out.
            if (Manager.Master != null) UpdateMasterNode();
            if (Manager.Slaves != null) UpdateSlavesNode();
            if (Manager.Cyclic != null) UpdateCyclicNode();
            if (Manager.Inputs != null) UpdateInputsNode();
            if (Manager.Outputs != null) UpdateOutputsNode();
        }

        /// <summary>
        /// Returns null when nothing is selected; otherwise it returns the result of the ancestor
        /// search, boxed as object.
        /// </summary>
        public Object GetSelectedData<T>()
        {
            if (SelectedNode == null) return null;
            return GetNodeData<T>(SelectedNode);
        }

        /// <summary>
        /// Example: from a "Name = ..." row under a slave's Info node with T =
        /// ELSAVIAEthercatInfoSlave, the row's Tag is null, so the search moves to the Info node,
        /// whose Tag matches and is returned.
        /// </summary>
        public Object GetNodeData<T>(TreeNode t)
        {
            if (t == null) return null;
            // The runtime type must equal T exactly, so a Tag of a type derived from T does not
            // match and the search goes on upward.
            if (t.Tag != null && t.Tag.GetType() == typeof(T))
                    return (T)t.Tag;
            return RecursiveGetNodeData<T>(t.Parent);
        }

        protected Object RecursiveGetNodeData<T>(TreeNode t )
        {
            // Recursion stops at a root node, whose Parent is null, and then gives null.
            if (t == null) return null;
            if (t.Tag != null && t.Tag.GetType() == typeof(T))
                    return (T)t.Tag;
            return RecursiveGetNodeData<T>(t.Parent);
        }

        private void UpdateMasterNode()
        {
            TreeNode nMaster = Nodes.Add("Master");
            nMaster.ImageIndex = 0;
            nMaster.SelectedImageIndex = 0;
            nMaster.Tag = Manager.Master;

            UpdateMasterInfoNode(nMaster);
            UpdateMasterInitCmdsNode(nMaster);
        }

        private void UpdateMasterInfoNode(TreeNode nMaster)
        {
            TreeNodeMasterInfo tnmi = new TreeNodeMasterInfo(Manager.Master.Info);
            nMaster.Nodes.Add(tnmi);
        }

        private void UpdateMasterInitCmdsNode(TreeNode nMaster)
        {
            TreeNode nInitCmds = nMaster.Nodes.Add("InitCmds");
            nInitCmds.ImageIndex = 3;
            nInitCmds.SelectedImageIndex = 3;
            nInitCmds.Tag = Manager.Master.InitCmds;

            // One child per master init command, in list order; InitCmds must be non-null because
            // Count is read.
            for ( int i = 0 ; i < Manager.Master.InitCmds.Count ; i++ )
            {
                TreeNodeInitCmd tnmi = new TreeNodeInitCmd(Manager.Master.InitCmds[i]);
                nInitCmds.Nodes.Add(tnmi);
            }
        }

        private void UpdateSlavesNode()
        {
            TreeNode nSlaves = Nodes.Add("Slaves");
            nSlaves.ImageIndex = 1;
            nSlaves.SelectedImageIndex = 1;
            nSlaves.Tag = Manager.Slaves;

            for ( int i = 0 ; i < Manager.Slaves.Count ; i++)
            {
                ELSAVIAEthercatSlave s = Manager.Slaves[i];
                UpdateSlaveNode(nSlaves, s);
            }        
        }

        private void UpdateSlaveNode(TreeNode main, ELSAVIAEthercatSlave slave)
        {
            // For a slave named X1 this gives "Slave(X1)".
            TreeNode nSlave = main.Nodes.Add("Slave(" +slave.Info.Name+ ")");
            nSlave.ImageIndex = 1;
            nSlave.SelectedImageIndex = 1;
            // This node's Tag is the node itself, not the slave, so a lookup for ELSAVIAEthercatSlave
            // never stops here.
            nSlave.Tag = nSlave;
            
            TreeNode nSlaveInfo = new TreeNodeSlaveInfo(slave.Info);
            nSlave.Nodes.Add(nSlaveInfo);

            TreeNode nSlavePrecessData = new TreeNodeSlavePrecessData(slave.ProcessData);
            nSlave.Nodes.Add(nSlavePrecessData);

            TreeNode nSlaveMailBox = new TreeNodeSlaveMailBox(slave.MailBox);
            nSlave.Nodes.Add(nSlaveMailBox);

            TreeNode nSlaveInitCmd = new TreeNodeSlaveInitCmd(slave.InitCmds);
            nSlave.Nodes.Add(nSlaveInitCmd);

            TreeNode nSlaveDC = new TreeNodeSlaveDC(slave.DC);
            nSlave.Nodes.Add(nSlaveDC);
        }

        private void UpdateCyclicNode()
        {
            TreeNode nCyclic = Nodes.Add("Cyclic");
            nCyclic.ImageIndex = 11;
            nCyclic.SelectedImageIndex = 11;
            nCyclic.Tag = Manager.Cyclic;

            for ( int i = 0 ; i < Manager.Cyclic.Count ; i++ )
            {
                TreeNodeCyclic tnc = new TreeNodeCyclic(Manager.Cyclic[i]);
                nCyclic.Nodes.Add(tnc);
            }
        }

        private void UpdateInputsNode()
        {
            TreeNode nInputs = Nodes.Add("Inputs");
            nInputs.ImageIndex = 13;
            nInputs.SelectedImageIndex = 13;
            nInputs.Tag = Manager.Inputs;

            for (int i = 0; i < Manager.Inputs.Variables.Count; i++)
            {
                ELSAVIAEthercatVariable v = Manager.Inputs.Variables[i];
                // Variables whose Name contains Manager.Provider.TempFitt get no node, so Provider
                // must be set whenever Inputs is non-null.
                if(!v.Name.Contains(Manager.Provider.TempFitt))
                {
                    TreeNodeVariable tnv = new TreeNodeVariable(v);
                    nInputs.Nodes.Add(tnv);
                }
            }
        }

        private void UpdateOutputsNode()
        {
            TreeNode nOutputs = Nodes.Add("Outputs");
            nOutputs.ImageIndex = 14;
            nOutputs.SelectedImageIndex = 14;
            nOutputs.Tag = Manager.Outputs;

            for (int i = 0; i < Manager.Outputs.Variables.Count; i++)
            {
                ELSAVIAEthercatVariable v = Manager.Outputs.Variables[i];
                // Uses the same name filter as the inputs.
                if(!v.Name.Contains(Manager.Provider.TempFitt))
                {
                    TreeNodeVariable tnv = new TreeNodeVariable(v);
                    nOutputs.Nodes.Add(tnv);
                }
            }

        }
    }
}
