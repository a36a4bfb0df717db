/*
 * Represents the EtherCAT master and builds its subtree in the form's configuration tree. AddInfo
 * must run first on an empty tree. It stores the header through the base class and creates the
 * Master node as top-level node 0, with Info as child 0 and InitCmds as child 1. AddInitCmd then
 * appends each command both to the InitCmds list and as a node under that InitCmds child. It uses
 * the list count to locate the new node, so the list and the tree children must stay in step.
 */
namespace PxEtCatConfig
{
	using System;
	using System.Windows.Forms;
    using EldeTro.Ethercat;




	//*****************************************************************************************
	//***********************               VTBMASTER            ******************************
	//*****************************************************************************************

	class MasterCs : ELSAVIAEthercatMaster
	{
		/// <summary>
		/// Owning control whose ActualConfig tree receives the master nodes.
		/// </summary>
		private MainCtrl MyForm;

		//***** Constructor
		public MasterCs(MainCtrl Fm, ELSAVIAEthercatMasterCfgData cfg)
		{
            MyForm = Fm;
            // With a null cfg, a default configuration object is created.
            if (cfg == null)
                Config = new ELSAVIAEthercatMasterCfgData();
            else
                Config = cfg;
		}

		//***** Metodo ereditato
		internal void AddInfo(String Destination, String Source, String EtherType, String Name)
		{
			base.SetInfo (Destination, Source, EtherType, Name);
	        
			// Every later index assumes this node is top-level node 0; its Tag holds the
			// configuration object.
			MyForm.ActualConfig.Nodes.Add("Master", "Master", 0, 0).Tag = this.Config;
			MyForm.ActualConfig.Nodes[0].Nodes.Add("Info", "Info", 2, 2);
			MyForm.ActualConfig.Nodes[0].Nodes[0].Nodes.Add("Name", "Name = " + base.Info.Name, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[0].Nodes.Add("Destination", "Destination = " + base.Info.Destination, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[0].Nodes.Add("Source", "Source = " + base.Info.Source, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[0].Nodes.Add("EtherType", "EtherType = " + base.Info.EtherType, 4, 4);
			// InitCmds is child 1, the index AddInitCmd hardcodes.
			MyForm.ActualConfig.Nodes[0].Nodes.Add("InitCmds", "InitCmds", 3, 3);
		}

		//****************************************************

		public override void AddInitCmd(ELSAVIAEthercatInitCmd Init)
		{
            // The command is added to the list first so that Count-1 addresses the node created
            // next; for example, the third command gives Count 3 and node index 2.
            this.InitCmds.Add(Init);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes.Add("InitCmd", "InitCmd(" + Init.IndexInit.ToString() + ")", 5, 5).Tag = Init;
			// Adds one Transition line per array element; an empty array adds none.
			for (int i = 0; i < Init.Transition.Length; i ++)
				MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("Transition", "Transition = " + Init.Transition[i], 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("BeforeSlave", "BeforeSlave = " + Init.BeforeSlave, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("Comment", "Comment = " + Init.Comment, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("Requires", "Requires = " + Init.Requires, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("Cmd", "Cmd = " + Init.Cmd, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("Cnt", "Cnt = " + Init.Cnt, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("Ccs", "Ccs = " + Init.Ccs, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("Adp", "Adp = " + Init.Adp, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("Ado", "Ado = " + Init.Ado, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("Addr", "Addr = " + Init.Addr, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("Data", "Data = " + Init.Data, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("DataLength", "DataLength = " + Init.DataLength, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("Retries", "Retries = " + Init.Retries, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("ValidateData", "Validate Data = " + Init.ValidateData, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("ValidateDataMask", "Validate DataMask= " + Init.ValidateDataMask, 4, 4);
			MyForm.ActualConfig.Nodes[0].Nodes[1].Nodes[InitCmds.Count-1].Nodes.Add("ValidateTimeOut", "Validate TimeOut= " + Init.ValidateTimeOut, 4, 4);
		}

		//****************************************************

		internal ELSAVIAEthercatInfoMaster GetInfo
		{
			get
			{
				// Read-only access to the header stored by AddInfo.
				return base.Info;
			}
		}
		
	}



}
