
/*
 * Defines string key names for CPU link settings (serial port, baud rate, Ethernet IP, mask and
 * gateway), CANopen options and EtherCAT settings. The class holds only these constants, with no
 * state or methods.
 */
namespace LORDEZO.Core.HWConfig
{
  /// <summary>
  /// Classe base dati per gestione CPU
  /// </summary>
  public class ELSAVIATargetCpuRecords
  {
    #region Constants
    public const string LinkPrc_Port = "Port";
    public const string LinkPrc_BaudRate = "BaudRate";
    public const string LinkPrc_IP = "IP";
    public const string LinkPrc_EthMask = "EthMask";
    public const string LinkPrc_EthGateway = "EthGateway";
    public const string CANOpen_EnableCANOpen = "EnableCANOpen";
    public const string CANOpen_BaudRateCANOpen = "BaudRateCANOpen";
    public const string CANOpen_SyncCANOpen = "SyncCANOpen";
    public const string CANOpen_SlowPxCANOpen = "SlowPxCANOpen";
    public const string CANOpen_CheckErrorsCANOpen = "CheckErrorsCANOpen";
    /// <summary>
    /// This one names a section, while the other constants name keys.
    /// </summary>
    public const string Ethercat_Section = "Ethercat";
    public const string Ethercat_EnableEthercat = "EnableEthercat";
    #endregion
  }
}
