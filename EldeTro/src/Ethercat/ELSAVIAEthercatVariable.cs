/*
 * Carries one variable's name, data type, bit size and bit offset as plain strings. The properties
 * neither validate nor convert, so whoever needs BitSize and BitOffs as numbers must parse them,
 * and each value is null until set.
 */
namespace EldeTro.Ethercat
{
    public class ELSAVIAEthercatVariable
    {
        private string m_Name;
        private string m_DataType;
        private string m_BitSize;
        private string m_BitOffs;

        public string Name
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

        public string DataType
        {
            get
            {
                return m_DataType;
            }
            set
            {
                m_DataType = value;
            }
        }

        public string BitSize
        {
            get
            {
                return m_BitSize;
            }
            set
            {
                m_BitSize = value;
            }
        }

        public string BitOffs
        {
            get
            {
                return m_BitOffs;
            }
            set
            {
                m_BitOffs = value;
            }
        }
    }
}
