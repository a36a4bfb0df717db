namespace PxEtCatConfig
{
    using EldeTro.Ethercat;

    /// <summary>
    /// The cyclic commands of the configuration, each shown under the "Cyclic" node of the tree.
    /// </summary>
    class CyclicCs : ELSAVIAEthercatCyclic
    {
        private MainCtrl MyForm;
        private System.Windows.Forms.TreeNode MyNode;

        public CyclicCs(MainCtrl Fm)
        {
            MyForm = Fm;
            // 11 and 12 are the positions of Cyclic.png and Command.png in imageList1.
            MyNode = MyForm.ActualConfig.Nodes.Add("Cyclic", "Cyclic", 11, 11);
        }

        public ELSAVIAEthercatCyclic Cyclic
        {
            get { return this; }
        }

        public override void AddCyclicStru(ELSAVIAEthercatCmdCyclic cmd)
        {
            base.AddCyclicStru(cmd);
            var n = MyNode.Nodes.Add("Cmd", "Cmd(" + Count.ToString() + ")", 12, 12);
            n.Nodes.Add("State", "State = " + (cmd.State != null ? cmd.StateList : ""), 4, 4);
            n.Nodes.Add("Comment", "Comment = " + cmd.Comment, 4, 4);
            n.Nodes.Add("Cmd", "Cmd = " + cmd.Cmd, 4, 4);
            n.Nodes.Add("Addr", "Addr = " + cmd.Addr, 4, 4);
            n.Nodes.Add("DataLength", "DataLength = " + cmd.DataLength, 4, 4);
            n.Nodes.Add("Cnt", "Cnt = " + cmd.Cnt, 4, 4);
            n.Nodes.Add("InputOffs", "InputOffs = " + cmd.InputOffs, 4, 4);
            n.Nodes.Add("OutputOffs", "OutputOffs = " + cmd.OutputOffs, 4, 4);
        }
    }
}
