/*
 * Describes one cyclic command as a set of unparsed string fields plus an ordered list of state
 * names. States are appended with AddState and read back either as the raw array or as one
 * comma-joined string from StateList. Nothing here converts or checks the address, length or
 * offset values.
 */
using System;
using System.Collections.Generic;

namespace EldeTro.Ethercat
{
    public class ELSAVIAEthercatCmdCyclic
    {
        /// <summary>
        /// Null until the first AddState call; afterwards holds every added value in call order,
        /// duplicates included.
        /// </summary>
        private string[] m_State;
        private string m_Comment;

        private string m_Cmd;
        private string m_Addr;
        private string m_Adp;
        private string m_Ado;
        private string m_DataLength;
        private string m_Cnt;
        private string m_InputOffs;
        private string m_OutputOffs;

        public string Adp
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

        public string Ado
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

        public string DataLength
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

        public string Cmd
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

        public string Cnt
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

        public string InputOffs
        {
            get
            {
                return m_InputOffs;
            }
            set
            {
                m_InputOffs = value;
            }
        }

        public string OutputOffs
        {
            get
            {
                return m_OutputOffs;
            }
            set
            {
                m_OutputOffs = value;
            }
        }

        public string Addr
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

        /// <summary>
        /// Replaces the array with a copy one slot longer that holds Value at the end, so n calls
        /// copy about n²/2 elements in total; a null Value is stored as is.
        /// </summary>
        public void AddState(string Value)
        {
            if (m_State == null)
            {
                m_State = new string[1];
                m_State[0] = Value;
            }
            else
            {
                string[] Tmp = new string[m_State.Length + 1];
                m_State.CopyTo(Tmp, 0);
                Tmp[Tmp.Length - 1] = Value;
                m_State = new string[Tmp.Length];
                Tmp.CopyTo(m_State, 0);
            }
        }

        /// <summary>
        /// Returns the field's own array rather than a copy, so writing into its elements changes
        /// the stored states; it is null if AddState was never called.
        /// </summary>
        public string[] State
        {
            get
            {
                return m_State;
            }
        }

        public string Comment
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
        /// Joins the states with commas and no spaces, e.g. states "A" then "B" give "A,B". At
        /// least one AddState call is needed first, because iterating the null array throws
        /// NullReferenceException.
        /// </summary>
        public string StateList
        {
            get
            {
                string v = "";
                bool First = true;
                foreach (string State in this.State)
                {
                    if (First == false)
                    {
                        v += ",";
                    }

                    First = false;
                    v += State;

                }
                return v;
            }
        }
    }
}
