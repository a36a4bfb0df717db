namespace Velrazo.Core
{
    /// <summary>
    /// A switch known to PxCommandLineParser: its name, the text typed on the command line
    /// (Value, e.g. "-c") and its description.
    /// </summary>
    public class PxCommandLineSwitch
    {
        public PxCommandLineSwitch(string name, string value, string description)
        {
            Name = name;
            Value = value;
            Description = description;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }

        public string Description { get; private set; }
    }
}
