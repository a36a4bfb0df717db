/*
 * Builds the tree view of one slave while the configuration is loaded. Each Add override, most of
 * them after calling the base, hangs a group node of name = value rows under the slave's own node.
 * Init commands need two calls in order: AddSectionInitCmds creates the InitCmds group, and
 * AddInitCmd finds that group by key to add each command. The init command and DC nodes carry
 * their data in Tag, so UpdateDCNode can rewrite the DC rows from that data.
 */
namespace PxEtCatConfig
{
    using System;
    using System.Windows.Forms;
    using EldeTro.Ethercat;

    /// <summary>
    /// A slave of the configuration, shown as a "Slave" node of the tree with its info, process
    /// data, mailbox, init commands and DC.
    /// </summary>
    class SlaveCs : ELSAVIAEthercatSlave
    {
        /// <summary>
        /// The form whose ActualConfig tree receives the nodes.
        /// </summary>
        private MainCtrl MyForm;
        private TreeNode MyNode;

        public SlaveCs(MainCtrl Fm)
        {
            MyForm = Fm;
            // All slaves are created in a row right after the master, so slave n is top-level
            // node n + 1.
            MyNode = MyForm.ActualConfig.Nodes.Add("Slave", "Slave", 1, 1);
        }

        public override void AddInfoSlave(ELSAVIAEthercatInfoSlave info)
        {
            base.AddInfoSlave(info);
            // The slave's node is renamed once its info arrives: a slave named X is shown as
            // "Slave (X)".
            MyNode.Text = "Slave (" + info.Name + ")";
            var n = MyNode.Nodes.Add("Info", "Info", 2, 2);
            n.Nodes.Add("Name", "Name = " + info.Name, 4, 4);
            n.Nodes.Add("PhysAddr", "PhysAddr = " + info.PhysAddr, 4, 4);
            n.Nodes.Add("AutoIncAddr", "AutoIncAddr = " + info.AutoIncAddr, 4, 4);
            n.Nodes.Add("Physics", "Physics = " + info.Physics, 4, 4);
            n.Nodes.Add("VendorId", "VendorId = " + info.VendorId, 4, 4);
            n.Nodes.Add("ProductCode", "ProductCode = " + info.ProductCode, 4, 4);
            n.Nodes.Add("RevisionNo", "RevisionNo = " + info.RevisionNo, 4, 4);
            n.Nodes.Add("SerialNo", "SerialNo = " + info.SerialNo, 4, 4);
        }

        public override void AddProcessData(ELSAVIAEthercatProcessDataSlave Process, Int32 IndexSlave)
        {
            base.AddProcessData(Process, IndexSlave);
            var n = MyNode.Nodes.Add("ProcessData", "ProcessData", 10, 10);
            // Send and receive groups appear only for the directions that are present; each gets a
            // Start row and a Length row.
            if (Process.SendData != null)
                AddRange(n, "Send", 7, Process.SendData.BitStart, Process.SendData.BitLength, null);
            if (Process.ReceiveData != null)
                AddRange(n, "Recv", 8, Process.ReceiveData.BitStart, Process.ReceiveData.BitLength, null);
        }

        public override void AddMailBox(ELSAVIAEthercatMailBoxes MyBox, Int32 IndexSlave)
        {
            base.AddMailBox(MyBox, IndexSlave);
            var n = MyNode.Nodes.Add("Mailbox", "Mailbox", 6, 6);
            if (MyBox.SendData != null)
                AddRange(n, "Send", 7, MyBox.SendData.Start, MyBox.SendData.Length, null);
            // Only the receive side of a mailbox has a poll time, so only that side passes one to
            // AddRange.
            if (MyBox.ReceiveData != null)
                AddRange(n, "Recv", 8, MyBox.ReceiveData.Start, MyBox.ReceiveData.Length, MyBox.ReceiveData.PollTime);
            n.Nodes.Add("Protocol", "Protocol = " + MyBox.Protocol, 9, 9);
            // Each mailbox init command gets its own group, numbered by its IndexInit.
            foreach (ELSAVIAEthercatInitCmdMailBox cmd in MyBox.InitCmd)
            {
                var c = n.Nodes.Add("InitCmd", "InitCmd(" + cmd.IndexInit.ToString() + ")", 5, 5);
                c.Nodes.Add("Comment", "Comment = " + cmd.Comment, 4, 4);
                c.Nodes.Add("Index", "Index = " + cmd.Index, 4, 4);
                c.Nodes.Add("SubIndex", "SubIndex = " + cmd.SubIndex, 4, 4);
                c.Nodes.Add("Data", "Data = " + cmd.Data, 4, 4);
            }
        }

        /// <summary>
        /// The loader calls this on the slave that owns the init commands; idx counts only the
        /// slaves with init commands, so it is not used to find the node.
        /// </summary>
        public override void AddSectionInitCmds(Int32 idx)
        {
            MyNode.Nodes.Add("InitCmds", "InitCmds", 3, 3);
        }

        public override void AddInitCmd(ELSAVIAEthercatInitCmd Init, Int32 IndexSlave, Int32 Count)
        {
            // Looked up by the key that AddSectionInitCmds used; that call must come first on this
            // slave, or cmds is null here.
            TreeNode cmds = MyNode.Nodes["InitCmds"];
            var n = cmds.Nodes.Add("InitCmd", "InitCmd(" + Init.IndexInit.ToString() + ")", 5, 5);
            // Tag keeps the command, so the node can be traced back to its data.
            n.Tag = Init;
            n.Nodes.Add("Comment", "Comment = " + Init.Comment, 4, 4);
            n.Nodes.Add("Cmd", "Cmd = " + Init.Cmd, 4, 4);
            n.Nodes.Add("Ado", "Ado = " + Init.Ado, 4, 4);
            n.Nodes.Add("Data", "Data = " + Init.Data, 4, 4);
        }

        public override void AddDC(ELSAVIAEthercatDCSlave Dc, Int32 Node)
        {
            base.AddDC(Dc, Node);
            var n = MyNode.Nodes.Add("DC", "DC", 17, 17);
            n.Tag = Dc;
            // The four rows are created empty and filled by UpdateDCNode, so their text is written
            // in one place.
            n.Nodes.Add("ReferenceClock", "", 4, 4);
            n.Nodes.Add("CycleTime0", "", 4, 4);
            n.Nodes.Add("CycleTime1", "", 4, 4);
            n.Nodes.Add("ShiftTime", "", 4, 4);
            UpdateDCNode(n);
        }

        /// <summary>
        /// Rewrites the lines of a DC node from the DC data it holds.
        /// </summary>
        internal void UpdateDCNode(TreeNode tn)
        {
            var dc = tn.Tag as ELSAVIAEthercatDCSlave;
            if (dc == null)
                return;
            // Rows are addressed by position, so they must stay in the order AddDC adds them; a
            // node whose Tag is not DC data is left unchanged.
            tn.Nodes[0].Text = "ReferenceClock = " + dc.ReferenceClock;
            tn.Nodes[1].Text = "CycleTime0 = " + dc.CycleTime0;
            tn.Nodes[2].Text = "CycleTime1 = " + dc.CycleTime1;
            tn.Nodes[3].Text = "ShiftTime = " + dc.ShiftTime;
        }

        private static void AddRange(TreeNode parent, string name, int img, string start, string length, string poll)
        {
            var n = parent.Nodes.Add(name, name, img, img);
            n.Nodes.Add("Start", "Start = " + start, 4, 4);
            n.Nodes.Add("Length", "Length = " + length, 4, 4);
            // A null poll adds no PollTime row, as for the process data and for the mailbox send
            // side.
            if (poll != null)
                n.Nodes.Add("PollTime", "PollTime = " + poll, 4, 4);
        }
    }
}
