namespace EldeTro.Ethercat
{
	using System;
	using System.Collections.Generic;
	
	/// <summary>
	/// Classe contenitore delle informazioni di comando da inviare a inizializzazione 
	/// </summary>

	public class ELSAVIAEthercatInitCmd
	{

		#region Membri

		/// <summary>
		/// Stays null until the first AddTransition call, so Transition can return null.
		/// </summary>
		private string[] m_Transition;
		private string m_BeforeSlave;
		private string m_Comment;
		private string m_Requires;
		private string m_Cmd;
		private string m_Adp;
		private string m_Ado;
		private string m_Data;
		private string m_Retries;
		private string m_DataLength;
		private string m_Cnt;
		private string m_Ccs;
		private string m_ValidateData;
		private string m_ValidateDataMask;
		private string m_ValidateTimeOut;
		private string m_Addr;

		public String Addr
        {
			get
            {
				return m_Addr;
            }
			set
            {
				m_Addr = value;
            }
        }
		public String Ccs
        {
			get
            {
				return m_Ccs;
            }
			set
            {
				m_Ccs = value;
            }
        }
		/// <summary>
		/// Position of this command in an in-memory array, set by the caller; the default is 0.
		/// </summary>
		private int m_IndexInit;
		#endregion
		
		/// <summary>
		/// Imposta transanzione
		/// </summary>
		
		public void AddTransition(string Value)
		{
			// The first call creates a one-element array instead of growing a null one.
			if (m_Transition == null)
			{
				m_Transition = new string[1];
				m_Transition[0] = Value;
				return;
			}
			// Each add copies into an array one element longer, so n adds cost O(n²) copies; order
			// of addition is kept.
			string[] temp = new string[m_Transition.Length + 1];
			m_Transition.CopyTo(temp, 0);
			temp[temp.Length - 1] = Value;
			m_Transition = new string[temp.Length];
			temp.CopyTo(m_Transition, 0);
		}
		/// <summary>
		/// Imposta/legge indice dell'inizializzazione in un array su memoria
		/// </summary>
		public Int32 IndexInit
		{
			get
			{
				return m_IndexInit;
			}
			set
			{
				m_IndexInit = value;
			}
		}
			

		/// <summary>
		/// Legge Transanzione
		/// </summary>
		public String[] Transition
		{
			get
			{
				return m_Transition;
			}
		}
		/// <summary>
		/// Imposta valida
		/// </summary>
		public String ValidateData
		{
			get
			{
				return m_ValidateData;
			}
			set
			{
				m_ValidateData = value;
			}
		}
		/// <summary>
		/// Imposta valida data micheck
		/// </summary>
		public String ValidateDataMask
		{
			get
			{
				return m_ValidateDataMask;
			}
			set
			{
				m_ValidateDataMask = value;
			}
		}
		/// <summary>
		/// Imposta validare time out
		/// </summary>
		public String ValidateTimeOut
		{
			get
			{
				return m_ValidateTimeOut;
			}
			set
			{
				m_ValidateTimeOut = value;
			}
		}
		/// <summary>
		/// Imposta Before Slave
		/// </summary>
		public String BeforeSlave
		{
			get
			{
				return m_BeforeSlave;
			}
			set
			{
				m_BeforeSlave = value;
			}
		}
		/// <summary>
		/// Imposta commenti
		/// </summary>
		public String Comment
		{
			get
			{
				return m_Comment;
			}
			set
			{
				m_Comment = value;
			}
		}
		/// <summary>
		/// Imposta Requires
		/// </summary>
		public String Requires
		{
			get
			{
				return m_Requires;
			}
			set
			{
				m_Requires = value;
			}
		}
		/// <summary>
		/// Imposta comando CMD
		/// </summary>
		public String Cmd
		{
			get
			{
				return m_Cmd;
			}
			set
			{
				m_Cmd = value;
			}
		}	
		/// <summary>
		/// Imposta Cnt
		/// </summary>
		public String Cnt
		{
			get
			{
				return m_Cnt;
			}
			set
			{
				m_Cnt = value;
			}
		}	

		/// <summary>
		/// Imposta byte indirizzo slave
		/// </summary>
		public String Adp
		{
			get
			{
				return m_Adp;
			}
			set
			{
				m_Adp = value;
			}
		}
		/// <summary>
		/// Imposta indirizzo regione
		/// </summary>
		public String Ado
		{
			get
			{
				return m_Ado;
			}
			set
			{
				m_Ado = value;
			}
		}
		/// <summary>
		/// Imposta byte dimensione
		/// </summary>
		public String Data
		{
			get
			{
				return m_Data;
			}
			set
			{
				m_Data = value;
			}
		}
		/// <summary>
		/// Imposta data lenght
		/// </summary>
		public String DataLength
		{
			get
			{
				return m_DataLength;
			}
			set
			{
				m_DataLength = value;
			}
		}
		/// <summary>
		/// Imposta tentativi
		/// </summary>
		public String Retries
		{
			get
			{
				return m_Retries;
			}
			set
			{
				m_Retries = value;
			}
		}
		/// <summary>
		/// Imposta testo transazioni
		/// </summary>
		public String TransitionsText
		{
			// Joins the transitions with commas and no spaces; for example {"IP","PS"} gives
			// "IP,PS".
			get
			{
				string s = "";
				bool first = true;
				// Reads Transition, which is null before any AddTransition, so this throws
				// NullReferenceException in that case.
				for (int i = 0; i < Transition.Length; i++)
				{
					if (!first)
						s += ",";
					s += Transition[i];
					first = false;
				}
				return s;
			}
		}
	}
		/// <summary>
		/// Classe contenitore di i comandi di inizializzazione Ethercat
		/// </summary>
		
		public class ELSAVIAEthercatInitCmdCollection : List<ELSAVIAEthercatInitCmd>
		{
		}
		
		
}
