/*
 * Groups one slave's info, distributed-clock settings, process data, mailbox and init command
 * groups. The constructor creates an empty instance of each, so none is null until a setter or Add
 * method replaces it. The Add methods for single objects swap in the passed reference, while
 * AddStruInitCmd appends.
 */
namespace EldeTro.Ethercat
{
	using System;
	/// <summary>
	/// Insieme di tutti i dati del mio slave
	/// </summary>
	
	public class ELSAVIAEthercatSlave
	{
		public ELSAVIAEthercatInfoSlave Info { get; protected set; }
		public ELSAVIAEthercatDCSlave DC { get; set; }
		public ELSAVIAEthercatProcessDataSlave ProcessData { get; set; }
		public ELSAVIAEthercatMailBoxes MailBox { get; set; }
		public ELSAVIAEthercatInitCmdSlaveCollection InitCmds { get; protected set; }
		public ELSAVIAEthercatSlave()
		{
			Info = new ELSAVIAEthercatInfoSlave();
			DC = new ELSAVIAEthercatDCSlave();
			ProcessData = new ELSAVIAEthercatProcessDataSlave();
			MailBox = new ELSAVIAEthercatMailBoxes();
			InitCmds = new ELSAVIAEthercatInitCmdSlaveCollection();
		}
		
		public virtual void AddSectionInitCmds(Int32 idx)
        {
		}
		public virtual void AddInfoSlave(ELSAVIAEthercatInfoSlave info)
        {
			Info = info;
        }
		public virtual void AddDC(ELSAVIAEthercatDCSlave Dc, Int32 Node)
        {
			DC = Dc;
        }
		public virtual void AddProcessData(ELSAVIAEthercatProcessDataSlave Process, Int32 IndexSlave)
        {
			ProcessData = Process;
        }
		public virtual void AddMailBox(ELSAVIAEthercatMailBoxes MyBox, Int32 IndexSlave)
        {
			MailBox = MyBox;
        }
		public virtual void AddInitCmd(ELSAVIAEthercatInitCmd Init, Int32 IndexSlave, Int32 Count)
        {
        }
		/// <summary>
		/// Repeated calls keep adding groups to InitCmds; nothing here removes or deduplicates
		/// them.
		/// </summary>
		public virtual void AddStruInitCmd(ELSAVIAEthercatInitCmdSlave Init)
        {
			InitCmds.Add(Init);
        }
	}
}
