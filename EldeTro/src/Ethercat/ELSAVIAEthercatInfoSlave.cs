/*
 * Holds the identity and addressing fields of one EtherCAT slave as strings, each behind a plain
 * get/set property with no parsing or checks; ELSAVIAEthercatSlave keeps one of these in its Info
 * property.
 */
namespace EldeTro.Ethercat
{
	using System;
	
			/// <summary>
	/// classe che incapsula le informazioni di a slave ethercat
	/// </summary>

	public class ELSAVIAEthercatInfoSlave
	{
		/// <summary>
		/// Every field is null until its setter runs, since the class has only the default
		/// constructor.
		/// </summary>
		private string m_Name;
		private string m_PhysAddr;
		private string m_AutoIncAddr;
		private string m_Physics;
		private string m_VendorId;
		private string m_ProductCode;
		private string m_RevisionNo;
		private string m_SerialNo;

		public String PhysAddr
		{
			get
			{
				return m_PhysAddr;
			}
			set
			{
				m_PhysAddr = value;
			}
		}
		public String AutoIncAddr
		{
			get
			{
				return m_AutoIncAddr;
			}
			set
			{
				m_AutoIncAddr = value;
			}
		}
		public String Physics
		{
			get
			{
				return m_Physics;
			}
			set
			{
				m_Physics = value;
			}
		}
		public String Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}
		public String VendorId
		{
			get
			{
				return m_VendorId;
			}
			set
			{
				m_VendorId = value;
			}
		}
		public String ProductCode
		{
			get
			{
				return m_ProductCode;
			}
			set
			{
				m_ProductCode = value;
			}
		}
		public String RevisionNo
		{
			get
			{
				return m_RevisionNo;
			}
			set
			{
				m_RevisionNo = value;
			}
		}
		public String SerialNo
		{
			get
			{
				return m_SerialNo;
			}
			set
			{
				m_SerialNo = value;
			}
		}
	}
}
