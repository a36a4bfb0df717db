/*
 * Holds one setting as a name and value pair of strings, set through the properties or the
 * two-argument constructor.
 */
namespace EvvaTo.Monitor.ELSAVIA
{
    public class ELSAVIAMonitorSetting
    {
        public ELSAVIAMonitorSetting()
        {
        }

        public ELSAVIAMonitorSetting(string name, string val)
        {
            this.Name = name;
            this.Value = val;
        }


        public string Name { get; set; }

        public string Value { get; set; }

    }
}
