/*
 * Result codes for an import: no error, or one reason for failure.
 */
using System.Windows.Forms;


namespace Velrazo.Ethercat
{
    public enum ImportError
    {
        NoError,
        FileNotValid,
        NoMaster,
        NoMasterInfo,
        MasterTypeNotValid,
    }
}
