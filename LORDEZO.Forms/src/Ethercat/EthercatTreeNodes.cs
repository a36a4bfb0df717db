/*
 * Defines tree node types that each take one EtherCAT configuration object, store it in Tag, set
 * their text and image, and add read-only "key = value" child rows built from its properties. The
 * base class supplies a constructor that sets text, image and Tag together, plus the AddValue row
 * helper; the other classes set the same fields by hand. Rows are filled in the constructors, so a
 * node shows property values as they were when it was built. Value rows carry no Tag, so a type
 * lookup that starts on a row moves up to the node that owns the data.
 */
using System.Windows.Forms;
using EldeTro.Ethercat;

namespace LORDEZO.Forms.Ethercat 
{
    /// <summary>
    /// Base for the configuration nodes. Calling UpdateNodeData through an EthercatTreeNode
    /// reference runs this empty body unless a subclass overrides it.
    /// </summary>
    public class EthercatTreeNode : TreeNode
    {
        public virtual void UpdateNodeData() { }

        /// <summary>
        /// Leaves text, image and Tag at their TreeNode defaults; subclasses that use this
        /// constructor assign them themselves.
        /// </summary>
        public EthercatTreeNode()
        {
        }

        /// <summary>
        /// Node with its text, one image for both states and the object it displays.
        /// </summary>
        protected EthercatTreeNode(string text, int imageIndex, object tag)
        {
            Text = text;
            ImageIndex = imageIndex;
            SelectedImageIndex = imageIndex;
            Tag = tag;
        }

        /// <summary>
        /// Adds a read-only "key = value" row.
        /// </summary>
        protected void AddValue(string text)
        {
            // Rows get image 4 and no Tag, so GetNodeData started on a row moves on to this node.
            TreeNode n = Nodes.Add(text);
            n.ImageIndex = 4;
            n.SelectedImageIndex = 4;
        }
    }

    public class TreeNodeMasterInfo : EthercatTreeNode 
    {
        /// <summary>
        /// Adds four rows (Name, Destination, Source, EtherType); info must be non-null because its
        /// properties are read at once.
        /// </summary>
        public TreeNodeMasterInfo(ELSAVIAEthercatInfoMaster info)
        {
            Text = "Info";
            ImageIndex = 2;
            SelectedImageIndex = 2;
            Tag = info;

            TreeNode n3 = Nodes.Add("Name = " + info.Name);
            n3.ImageIndex = 4;
            n3.SelectedImageIndex = 4;

            TreeNode n4 = Nodes.Add("Destination = " + info.Destination);
            n4.ImageIndex = 4;
            n4.SelectedImageIndex = 4;

            TreeNode n5 = Nodes.Add("Source = " + info.Source);
            n5.ImageIndex = 4;
            n5.SelectedImageIndex = 4;

            TreeNode n6 = Nodes.Add("EtherType = " + info.EtherType);
            n6.ImageIndex = 4;
            n6.SelectedImageIndex = 4;
        }

        public ELSAVIAEthercatInfoMaster Info
        {
            // Yields null if Tag has since been set to an object of another type.
            get { return Tag as ELSAVIAEthercatInfoMaster; }
        }
    }

    public class TreeNodeInitCmd : EthercatTreeNode 
    {
        public TreeNodeInitCmd(ELSAVIAEthercatInitCmd cmd)
        {
            // For a command with IndexInit 3, the label is "InitCmd (3)".
            Text = "InitCmd (" + cmd.IndexInit + ")";
            ImageIndex = 5;
            SelectedImageIndex = 5;
            Tag = cmd;

            // Called after Tag is set, because UpdateNodeData reads the command back through Cmd,
            // which casts Tag.
            UpdateNodeData();
        }

        public ELSAVIAEthercatInitCmd Cmd
        {
            get { return Tag as ELSAVIAEthercatInitCmd; }
        }

        protected void UpdateNodeData()
        {
            // Clearing first makes a repeat call replace the rows instead of appending duplicates;
            // if Tag is not an ELSAVIAEthercatInitCmd, the node is left with no rows.
            this.Nodes.Clear();
            if ( Cmd == null ) return;

            // The transition row uses TransitionsText, and the sixteen rows follow in a fixed
            // order.
            TreeNode n2 = Nodes.Add("Transition = " + Cmd.TransitionsText);
            n2.ImageIndex = 4; n2.SelectedImageIndex = 4;

            TreeNode n3 = Nodes.Add("BeforeSlave = " + Cmd.BeforeSlave);
            n3.ImageIndex = 4; n3.SelectedImageIndex = 4;

            TreeNode n4 = Nodes.Add("Comment = " + Cmd.Comment);
            n4.ImageIndex = 4; n4.SelectedImageIndex = 4;

            TreeNode n5 = Nodes.Add("Requires = " + Cmd.Requires);
            n5.ImageIndex = 4; n5.SelectedImageIndex = 4;

            TreeNode n6 = Nodes.Add("Cmd = " + Cmd.Cmd);
            n6.ImageIndex = 4; n6.SelectedImageIndex = 4;

            TreeNode n7 = Nodes.Add("Cnt = " + Cmd.Cnt);
            n7.ImageIndex = 4; n7.SelectedImageIndex = 4;

            TreeNode n8 = Nodes.Add("Ccs = " + Cmd.Ccs);
            n8.ImageIndex = 4; n8.SelectedImageIndex = 4;

            TreeNode n9 = Nodes.Add("Adp = " + Cmd.Adp);
            n9.ImageIndex = 4; n9.SelectedImageIndex = 4;

            TreeNode n10 = Nodes.Add("Ado = " + Cmd.Ado);
            n10.ImageIndex = 4; n10.SelectedImageIndex = 4;

            TreeNode n11 = Nodes.Add("Addr = " + Cmd.Addr);
            n11.ImageIndex = 4; n11.SelectedImageIndex = 4;

            TreeNode n12 = Nodes.Add("Data = " + Cmd.Data);
            n12.ImageIndex = 4; n12.SelectedImageIndex = 4;

            TreeNode n13 = Nodes.Add("DataLength = " + Cmd.DataLength);
            n13.ImageIndex = 4; n13.SelectedImageIndex = 4;

            TreeNode n14 = Nodes.Add("Retries = " + Cmd.Retries);
            n14.ImageIndex = 4; n14.SelectedImageIndex = 4;

            TreeNode n15 = Nodes.Add("ValidateData = " + Cmd.ValidateData);
            n15.ImageIndex = 4; n15.SelectedImageIndex = 4;

            TreeNode n16 = Nodes.Add("ValidateDataMask = " + Cmd.ValidateDataMask);
            n16.ImageIndex = 4; n16.SelectedImageIndex = 4;

            TreeNode n17 = Nodes.Add("ValidateTimeOut = " + Cmd.ValidateTimeOut);
            n17.ImageIndex = 4; n17.SelectedImageIndex = 4;

        }
    }

    public class TreeNodeSlaveInfo : EthercatTreeNode 
    {
        /// <summary>
        /// Adds eight rows, from Name through SerialNo, in a fixed order.
        /// </summary>
        public TreeNodeSlaveInfo(ELSAVIAEthercatInfoSlave info)
        {
            Text = "Info";
            ImageIndex = 2;
            SelectedImageIndex = 2;
            Tag = info;

            TreeNode n3 = Nodes.Add("Name = " + info.Name);
            n3.ImageIndex = 4;
            n3.SelectedImageIndex = 4;

            TreeNode n4 = Nodes.Add("PhysAddr = " + info.PhysAddr);
            n4.ImageIndex = 4;
            n4.SelectedImageIndex = 4;

            TreeNode n5 = Nodes.Add("AutoIncAddr = " + info.AutoIncAddr);
            n5.ImageIndex = 4;
            n5.SelectedImageIndex = 4;

            TreeNode n6 = Nodes.Add("Physics = " + info.Physics);
            n6.ImageIndex = 4;
            n6.SelectedImageIndex = 4;

            TreeNode n7 = Nodes.Add("VendorId = " + info.VendorId);
            n7.ImageIndex = 4;
            n7.SelectedImageIndex = 4;

            TreeNode n8 = Nodes.Add("ProductCode = " + info.ProductCode);
            n8.ImageIndex = 4;
            n8.SelectedImageIndex = 4;

            TreeNode n9 = Nodes.Add("RevisionNo = " + info.RevisionNo);
            n9.ImageIndex = 4;
            n9.SelectedImageIndex = 4;

            TreeNode n10 = Nodes.Add("SerialNo = " + info.SerialNo);
            n10.ImageIndex = 4;
            n10.SelectedImageIndex = 4;
        }

        /// <summary>
        /// Tag holds a ELSAVIAEthercatInfoSlave, so this cast gives null unless that type derives from
        /// ELSAVIAEthercatInfoMaster.
        /// </summary>
        public ELSAVIAEthercatInfoMaster Info
        {
            // Tag holds the ELSAVIAEthercatInfoSlave passed to the constructor, so this cast
            // yields null unless that type derives from ELSAVIAEthercatInfoMaster.
            get { return Tag as ELSAVIAEthercatInfoMaster; }
        }
    }

    public class TreeNodeSlavePrecessData : EthercatTreeNode 
    {
        public TreeNodeSlavePrecessData(ELSAVIAEthercatProcessDataSlave ps)
        {
            Text = "ProcessData";
            ImageIndex = 10;
            SelectedImageIndex = 10;
            Tag = ps;

            // The Send and Recv children are always added. Their Tag is the send or receive
            // object, which may be null, and they get BitStart and BitLength rows only when that
            // object is non-null.
            TreeNode n0 = Nodes.Add("Send");
            n0.ImageIndex = 7;
            n0.SelectedImageIndex = 7;
            n0.Tag = ps.SendData;

            if (ps.SendData != null)
            {
                TreeNode n2 = n0.Nodes.Add("BitStart = " + ps.SendData.BitStart);
                n2.ImageIndex = 4;
                n2.SelectedImageIndex = 4;
                // Rows set Tag to null explicitly, so lookups pass through them to their parent.
                n2.Tag = null;

                TreeNode n3 = n0.Nodes.Add("BitLength = " + ps.SendData.BitLength);
                n3.ImageIndex = 4;
                n3.SelectedImageIndex = 4;
                n3.Tag = null;
            }

            TreeNode n1 = Nodes.Add("Recv");
            n1.ImageIndex = 8;
            n1.SelectedImageIndex = 8;
            n1.Tag = ps.ReceiveData;

            if (ps.ReceiveData != null)
            {
                TreeNode n4 = n1.Nodes.Add("BitStart = " + ps.ReceiveData.BitStart);
                n4.ImageIndex = 4;
                n4.SelectedImageIndex = 4;
                n4.Tag = null;

                TreeNode n5 = n1.Nodes.Add("BitLength = " + ps.ReceiveData.BitLength);
                n5.ImageIndex = 4;
                n5.SelectedImageIndex = 4;
                n5.Tag = null;
            }
        }

        /// <summary>
        /// Tag holds a ELSAVIAEthercatProcessDataSlave, so this cast gives null unless that type
        /// derives from ELSAVIAEthercatInfoMaster.
        /// </summary>
        public ELSAVIAEthercatInfoMaster Info
        {
            get { return Tag as ELSAVIAEthercatInfoMaster; }
        }
    }

    public class TreeNodeSlaveMailBox : EthercatTreeNode 
    {
        public TreeNodeSlaveMailBox(ELSAVIAEthercatMailBoxes ms)
        {
            Text = "Mailbox";
            ImageIndex = 6;
            SelectedImageIndex = 6;
            Tag = ms;

            // Child groups are added in the order Send, Recv, Protocol, InitCmds, and each of the
            // first two gets rows only when its data object is non-null.
            TreeNode n0 = Nodes.Add("Send");
            n0.ImageIndex = 7;
            n0.SelectedImageIndex = 7;
            n0.Tag = ms.SendData;

            if (ms.SendData != null)
            {
                TreeNode n3 = n0.Nodes.Add("Start = " + ms.SendData.Start);
                n3.ImageIndex = 4;
                n3.SelectedImageIndex = 4;
                n3.Tag = null;

                TreeNode n4 = n0.Nodes.Add("Length = " + ms.SendData.Length);
                n4.ImageIndex = 4;
                n4.SelectedImageIndex = 4;
                n4.Tag = null;
            }

            TreeNode n1 = Nodes.Add("Recv");
            n1.ImageIndex = 8;
            n1.SelectedImageIndex = 8;
            n1.Tag = ms.ReceiveData;

            if (ms.ReceiveData != null)
            {
                TreeNode n5 = n1.Nodes.Add("Start = " + ms.ReceiveData.Start);
                n5.ImageIndex = 4;
                n5.SelectedImageIndex = 4;
                n5.Tag = null;

                TreeNode n6 = n1.Nodes.Add("Length = " + ms.ReceiveData.Length);
                n6.ImageIndex = 4;
                n6.SelectedImageIndex = 4;
                n6.Tag = null;

                // Only the receive side has a PollTime row, so Recv can show three rows while Send
                // shows two.
                TreeNode n7 = n1.Nodes.Add("PollTime = " + ms.ReceiveData.PollTime);
                n7.ImageIndex = 4;
                n7.SelectedImageIndex = 4;
                n7.Tag = null;
            }

            // Has a null Tag and a single child row whose text is the protocol string itself, with
            // no "key =" prefix.
            TreeNode n2 = Nodes.Add("Protocol");
            n2.ImageIndex = 9;
            n2.SelectedImageIndex = 9;
            n2.Tag = null;

            TreeNode n8 = n2.Nodes.Add(ms.Protocol);
            n8.ImageIndex = 4;
            n8.SelectedImageIndex = 4;

            // This group gets no Tag, so a lookup that starts in it continues to the Mailbox node.
            // ms.InitCmd must be non-null because Count is read.
            TreeNode n3x = Nodes.Add("InitCmds");
            n3x.ImageIndex = 3;
            n3x.SelectedImageIndex = 3;

            for ( int i = 0 ; i < ms.InitCmd.Count ; i++ )
            {
                TreeNodeSlaveMailboxInitCmd tnmi = new TreeNodeSlaveMailboxInitCmd(ms.InitCmd[i]);
                n3x.Nodes.Add(tnmi);
            }
        }

        /// <summary>
        /// Tag holds a ELSAVIAEthercatMailBoxes, so this cast gives null unless that type derives from
        /// ELSAVIAEthercatInfoMaster.
        /// </summary>
        public ELSAVIAEthercatInfoMaster Info
        {
            get { return Tag as ELSAVIAEthercatInfoMaster; }
        }
    }

    /// <summary>
    /// The slave's InitCmds group: one TreeNodeInitCmd per command of each init-command block.
    /// </summary>
    public class TreeNodeSlaveInitCmd : EthercatTreeNode
    {
        public TreeNodeSlaveInitCmd(ELSAVIAEthercatInitCmdSlaveCollection cmds)
            : base("InitCmds", 3, cmds)
        {
            // Flattens two levels, keeping order. Example: two blocks holding 2 and 3 commands
            // give 5 TreeNodeInitCmd children, the first block's commands first.
            foreach (ELSAVIAEthercatInitCmdSlave s in cmds)
                foreach (ELSAVIAEthercatInitCmd cmd in s.InitCmdSlave)
                    Nodes.Add(new TreeNodeInitCmd(cmd));
        }
    }

    public class TreeNodeSlaveDC : EthercatTreeNode
    {
        public TreeNodeSlaveDC(ELSAVIAEthercatDCSlave dc)
            : base("DC", 12, dc)
        {
            // Adds four timing rows; dc must be non-null, since its properties are read.
            AddValue("ReferenceClock = " + dc.ReferenceClock);
            AddValue("CycleTime0 = " + dc.CycleTime0);
            AddValue("CycleTime1 = " + dc.CycleTime1);
            AddValue("ShiftTime = " + dc.ShiftTime);
        }
    }

    public class TreeNodeCyclic : EthercatTreeNode
    {
        public TreeNodeCyclic(ELSAVIAEthercatCmdCyclic cmd)
            : base("Cmd (" + cmd.Cmd + ")", 5, cmd)
        {
            // When State is null the row reads "State = "; otherwise the text comes from
            // StateList, not from State.
            AddValue("State = " + (cmd.State == null ? string.Empty : cmd.StateList));
            AddValue("Comment = " + cmd.Comment);
            AddValue("Cmd = " + cmd.Cmd);
            AddValue("Addr = " + cmd.Addr);
            AddValue("Adp = " + cmd.Adp);
            AddValue("Ado = " + cmd.Ado);
            AddValue("DataLength = " + cmd.DataLength);
            AddValue("Cnt = " + cmd.Cnt);
            AddValue("InputOffs = " + cmd.InputOffs);
            AddValue("OutputOffs = " + cmd.OutputOffs);
        }
    }

    public class TreeNodeVariable : EthercatTreeNode
    {
        public TreeNodeVariable(ELSAVIAEthercatVariable v)
            : base(v.Name, 15, v)
        {
            AddValue("DataType = " + v.DataType);
            AddValue("BitSize = " + v.BitSize);
            AddValue("BitOffs = " + v.BitOffs);
        }
    }

    public class TreeNodeSlaveMailboxInitCmd : EthercatTreeNode
    {
        public TreeNodeSlaveMailboxInitCmd(ELSAVIAEthercatInitCmdMailBox cmd)
            : base("InitCmd (" + cmd.IndexInit + ")", 5, cmd)
        {
            // A null Transition gives an empty value; otherwise its elements are joined with
            // commas, so two elements A and B show as "A,B".
            AddValue("Transition = " + (cmd.Transition == null ? string.Empty : string.Join(",", cmd.Transition)));
            AddValue("BeforeSlave = " + cmd.BeforeSlave);
            AddValue("Comment = " + cmd.Comment);
            AddValue("Requires = " + cmd.Requires);
            // Unlike TreeNodeInitCmd, this node shows Timeout, Index and SubIndex and has no Adp,
            // Ado, Addr or Retries rows.
            AddValue("Timeout = " + cmd.Timeout);
            AddValue("Ccs = " + cmd.Ccs);
            AddValue("Index = " + cmd.Index);
            AddValue("SubIndex = " + cmd.SubIndex);
            AddValue("Data = " + cmd.Data);
            AddValue("DataLength = " + cmd.DataLength);
            AddValue("Cnt = " + cmd.Cnt);
            AddValue("ValidateData = " + cmd.ValidateData);
            AddValue("ValidateDataMask = " + cmd.ValidateDataMask);
            AddValue("ValidateTimeOut = " + cmd.ValidateTimeOut);
        }
    }
}
