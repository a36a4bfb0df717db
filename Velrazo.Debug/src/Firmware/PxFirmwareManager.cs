/*
 * Declares a firmware manager with only a parameterless constructor.
 */
using System.IO.Ports;


namespace Velrazo.Debug.Firmware
{
    public class PxFirmwareManager
    {
        public PxFirmwareManager()
        {
        }
    }
}
