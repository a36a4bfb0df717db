namespace Velrazo.Core.Tools
{
    /// <summary>
    /// A language of the user interface, by its three-letter name ("ita", "eng" ...).
    /// </summary>
    public class LanguageInfo
    {
        public LanguageInfo(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
