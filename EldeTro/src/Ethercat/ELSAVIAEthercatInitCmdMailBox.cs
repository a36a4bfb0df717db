using System;
using System.Collections.Generic;

namespace EldeTro.Ethercat
{
    /// <summary>
    /// Classe contenitore delle informazioni di comando da inviare a inizializzazione a mailbox
    /// </summary>
    public class ELSAVIAEthercatInitCmdMailBox
    {
        #region Membri

        /// <summary>
        /// Stays null until the first AddTransition, so Transition can return null.
        /// </summary>
        private string[] m_Transition;
        private string m_Timeout;
        private string m_Comment;
        private string m_Ccs;
        private string m_Index;
        private string m_Cnt;
        private string m_BeforeSlave;
        private string m_SubIndex;
        private string m_Data;
        private string m_DataLength;
        private string m_Requires;
        private string m_ValidateData;
        private string m_ValidateDataMask;
        private string m_ValidateTimeOut;

        /// <summary>
        /// Index of the command in the memory array; set by the caller, default 0.
        /// </summary>
        private int m_IndexInit;

        #endregion

        /// <summary>
        /// The first call creates a one-element array.
        /// </summary>
        public void AddTransition(string Value)
        {
            if (m_Transition == null)
            {
                m_Transition = new string[1];
                m_Transition[0] = Value;
                return;
            }
            // Grows by one element per call with two copies each time; the order of addition is
            // kept.
            var temp = new string[m_Transition.Length + 1];
            m_Transition.CopyTo(temp, 0);
            temp[temp.Length - 1] = Value;
            m_Transition = new string[temp.Length];
            temp.CopyTo(m_Transition, 0);
        }

        /// <summary>
        /// Imposta indice
        /// </summary>
        public int IndexInit
        {
            get { return m_IndexInit; }
            set { m_IndexInit = value; }
        }

        /// <summary>
        /// Imposta Before Slave
        /// </summary>
        public String BeforeSlave
        {
            get { return m_BeforeSlave; }
            set { m_BeforeSlave = value; }
        }

        /// <summary>
        /// Imposta Requires
        /// </summary>
        public String Requires
        {
            get { return m_Requires; }
            set { m_Requires = value; }
        }


        /// <summary>
        /// Legge Transizione
        /// </summary>
        public String[] Transition
        {
            get { return m_Transition; }
        }

        /// <summary>
        /// Imposta validare data
        /// </summary>
        public String ValidateData
        {
            get { return m_ValidateData; }
            set { m_ValidateData = value; }
        }

        /// <summary>
        /// Imposta Validare data micheck
        /// </summary>
        public String ValidateDataMask
        {
            get { return m_ValidateDataMask; }
            set { m_ValidateDataMask = value; }
        }

        /// <summary>
        /// Imposta validdare tempo scaduto
        /// </summary>
        public String ValidateTimeOut
        {
            get { return m_ValidateTimeOut; }
            set { m_ValidateTimeOut = value; }
        }

        /// <summary>
        /// Imposta tempo scaduto
        /// </summary>
        public String Timeout
        {
            get { return m_Timeout; }
            set { m_Timeout = value; }
        }

        /// <summary>
        /// Imposta data lenght
        /// </summary>
        public String DataLength
        {
            get { return m_DataLength; }
            set { m_DataLength = value; }
        }

        /// <summary>
        /// Imposta commenti
        /// </summary>
        public String Comment
        {
            get { return m_Comment; }
            set { m_Comment = value; }
        }

        /// <summary>
        /// Imposta Cnt
        /// </summary>
        public String Cnt
        {
            get { return m_Cnt; }
            set { m_Cnt = value; }
        }

        /// <summary>
        /// Imposta CCS
        /// </summary>
        public String Ccs
        {
            get { return m_Ccs; }
            set { m_Ccs = value; }
        }

        /// <summary>
        /// Imposta Indice
        /// </summary>
        public String Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }

        /// <summary>
        /// imposta subindice
        /// </summary>
        public String SubIndex
        {
            get { return m_SubIndex; }
            set { m_SubIndex = value; }
        }

        /// <summary>
        /// Imposta Dato
        /// </summary>
        public String Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }
    }

    /// <summary>
    /// Classe contenitore di i comandi di inizializzazione Ethercat
    /// </summary>
    public class ELSAVIAEthercatInitCmdMailBoxCollections : List<ELSAVIAEthercatInitCmdMailBox>
    {
    }
}
