using System.Collections.ObjectModel;
using System.IO.Ports; 

namespace NgProg.Core
{
    /// <summary>
    /// Only collection of serial port names
    /// </summary>
    public class ComPortsList : ObservableCollection<string>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ComPortsList()
        {
        }

        /// <summary>
        /// Repopulate the collection
        /// </summary>
        public void Initialize()
        {
            // clear
            Clear();

            // Get serial ports
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();

            // no ports
            if (ports == null)
                return;
            
            // Add
            foreach (string port in ports)
            {
                // Names are added in the order GetPortNames returns them, which is not sorted.
                // Clear runs first, so repeated calls do not duplicate entries.
                Add(port);
            }
        }
    }
}
