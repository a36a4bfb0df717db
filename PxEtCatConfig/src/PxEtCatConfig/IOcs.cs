/*
 * Mirrors an EtherCAT I/O image into the form's configuration tree. The constructor adds a
 * top-level node. AddVar passes the form's variable counter into the base class's static counter,
 * lets the base add the variable, copies the updated counter back, and then hangs a Variable
 * subtree under the last top-level node. Because of this, variables for an instance must be added
 * before any other top-level node is created. UpdateNodeData later refreshes a Variable node's
 * label from its tagged variable.
 */
namespace PxEtCatConfig
{
	using System.Windows.Forms;
    using EldeTro.Ethercat;


	//*****************************************************************************************
	//*****************************************************************************************
	//*****************************************************************************************

	class IOcs : ELSAVIAEthercatIO
	{


		/// <summary>
		/// Owning control: its ActualConfig tree receives the nodes and its CountFittVar carries
		/// the counter from one instance to the next.
		/// </summary>
		private MainCtrl MyForm;


		//*********************************************************

		public IOcs(MainCtrl My, string  Txt, int  IndexImg)
		{
			MyForm = My;
			// The new node is appended last, which is the node AddVar targets.
			MyForm.ActualConfig.Nodes.Add(Txt, Txt, IndexImg, IndexImg);

		}
        //*********************************************************

public void AddVar(ELSAVIAEthercatVariable Var, int Min, int Max)
{
    // Copia il valore di CountFittVar da MyForm a ELSAVIAEthercatIO
    ELSAVIAEthercatIO.CountFittVar = MyForm.CountFittVar;


    // ***** AGGIUNTA per Tipologie VarTemp dinamiche *****
    base.TempFitt = "_TempAr_ETH_Var_";



    // Chiama il metodo base per aggiungere la variabile
    base.AddVariable(Var, Min, Max);

   
    // Salva il nuovo valore di CountFittVar in MyForm e ELSAVIAEthercatIO
    MyForm.CountFittVar = ELSAVIAEthercatIO.CountFittVar; ;
   

    // Aggiunge nodi alla TreeView
    int TreeIndex = MyForm.ActualConfig.Nodes.Count - 1;
    // The Tag keeps the variable object so UpdateNodeData can read it back from the tree node.
    MyForm.ActualConfig.Nodes[TreeIndex].Nodes.Add("Variable", "Variable", 15, 15).Tag = Var;
    int Index1 = MyForm.ActualConfig.Nodes[TreeIndex].Nodes.Count - 1;
    // Name is added as the first child; UpdateNodeData depends on finding it at Nodes[0].
    MyForm.ActualConfig.Nodes[TreeIndex].Nodes[Index1].Nodes.Add("Name", "Name = " + Var.Name, 16, 16);
    MyForm.ActualConfig.Nodes[TreeIndex].Nodes[Index1].Nodes.Add("DataType", "DataType = " + Var.DataType, 4, 4);
    MyForm.ActualConfig.Nodes[TreeIndex].Nodes[Index1].Nodes.Add("BitSize", "BitSize = " + Var.BitSize, 4, 4);
    MyForm.ActualConfig.Nodes[TreeIndex].Nodes[Index1].Nodes.Add("BitOffs", "BitOffs = " + Var.BitOffs, 4, 4);
}







		//************************************************************************

		public void UpdateNodeData(TreeNode tn)
		{
			// Nodes that are null or not tagged with a variable, such as the info leaves, are
			// ignored.
			if (tn == null) return;
            if (!(tn.Tag is ELSAVIAEthercatVariable)) return;
            ELSAVIAEthercatVariable Var = tn.Tag as ELSAVIAEthercatVariable;
			tn.Nodes[0].Text = "Name = " + Var.Name;
		}

	}

}
