using System.Xml;

namespace EldeTro.Ethercat
{
    /// <summary>
    /// What a data manager asks of the program that uses it: the cycle time, the order of the
    /// variable lists, the objects it creates and the master configuration it saves.
    /// </summary>
    public interface IVTBEthercatProvider
    {
        double TAU { get; }
        bool InvertVariableList { get; }
        string TempFitt { get; }
        ELSAVIAEthercatSlave CreateSlave();
        ELSAVIAEthercatCyclic CreateCyclic();
        ELSAVIAEthercatIO CreateIO();
        void AddMasterConfig(XmlDocument doc, ELSAVIAEthercatMasterCfgData data);
    }
}
