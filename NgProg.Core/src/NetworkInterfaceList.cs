/*
 * Lists the machine's active Ethernet and Wi-Fi addresses. Initialize adds one
 * NetworkInterfaceData for each qualifying unicast address, and Find looks an entry up by its
 * address text. Each entry pairs the adapter type name with an address.
 */
using System.Collections.ObjectModel;
using System.Net.NetworkInformation;

namespace NgProg.Core
{
    /// <summary>
    /// Only collection of network adapters
    /// </summary>
    public class NetworkInterfacesList : ObservableCollection<NetworkInterfaceData>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NetworkInterfacesList()
        {
        }

        /// <summary>
        /// Repopulate the collection
        /// </summary>
        public void Initialize()
        {
            // Initialize never clears the collection, so a second call appends every address
            // again.
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Skip if is not operational
                if (networkInterface.OperationalStatus != OperationalStatus.Up)
                    continue;

                // skip if not is ethernet or WIFI
                if( (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211) &&
                    (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet) &&
                    (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet3Megabit) &&
                    (networkInterface.NetworkInterfaceType != NetworkInterfaceType.FastEthernetFx) &&
                    (networkInterface.NetworkInterfaceType != NetworkInterfaceType.FastEthernetT) &&
                    (networkInterface.NetworkInterfaceType != NetworkInterfaceType.GigabitEthernet))
                    continue;

                // An adapter with several qualifying unicast addresses contributes one entry for
                // each.
                foreach (UnicastIPAddressInformation ipAddr in networkInterface.GetIPProperties().UnicastAddresses)
                {
                    if (ipAddr.IPv4Mask.ToString() == "0.0.0.0")
                    {
                        continue;
                    }

                    // AdapterType holds the enum name, such as Ethernet or Wireless80211, not the
                    // adapter's own name.
                    NetworkInterfaceData data = new NetworkInterfaceData(networkInterface.NetworkInterfaceType.ToString(), ipAddr.Address.ToString());
                    Add(data);
                }
            }
        }

        /// <summary>
        /// Search the adapter name
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        public NetworkInterfaceData Find(string addr)
        {
            // Uses an exact, case-sensitive match and returns the first entry with that address,
            // or null when none matches.
            foreach (NetworkInterfaceData nInterface in this)
            {
                if (nInterface.Address == addr)
                    return nInterface;
            }
            
            return null;
        }
    }

    /// <summary>
    /// Data of Network Adapter
    /// </summary>
    public class NetworkInterfaceData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NetworkInterfaceData() : this("","")
        {
        }

        /// <summary>
        /// Constructor with type and Address
        /// </summary>
        /// <param name="adapterType">Adapter Type</param>
        /// <param name="address">Ip Address</param>
        public NetworkInterfaceData(string adapterType, string address)
        {
            AdapterType = adapterType;
            Address = address;
        }

        public string AdapterType { get; set; }

        /// <summary>
        /// Ip Address
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// Empty only when both fields are empty, as after the parameterless constructor. Otherwise
        /// the format is AdapterType(Address), so "Ethernet" with an empty address gives
        /// Ethernet().
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(AdapterType) && string.IsNullOrEmpty(Address))
                return "";
            return AdapterType + "(" + Address + ")";
        }
    }
}
