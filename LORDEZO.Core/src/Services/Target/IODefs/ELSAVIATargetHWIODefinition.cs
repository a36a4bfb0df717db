/*
 * Describes a hardware I/O definition: a type name, a CANOpenSlave flag, an image with its size,
 * and a connectors dictionary. The constructor creates the dictionary, and only this class can
 * replace it.
 */
using System.Drawing;

namespace LORDEZO.Core.Services.Target.IODefs
{
	public class ELSAVIATargetHWIODefinition
	{

		#region Ctor
		public ELSAVIATargetHWIODefinition()
		{
			Connectors = new ELSAVIATargetHWIOConnectorsCollection();
		}
		#endregion


		public string TypeName
		{
			get;
			set;
		}

		public bool CANOpenSlave
		{
			get;
			set;
		}

		public Image Image
		{
			get;
			set;
		}

		public Size ImageSize
		{
			get;
			set;
		}

		public ELSAVIATargetHWIOConnectorsCollection Connectors
		{
			get;
			private set;
		}
	}


}
