namespace ValmeTix.Data
{
    /// <summary>
    /// A match found in a program unit. NetworkId is used only by ladder units.
    /// </summary>
    public class ValmeTixReference
    {
        public string Text { get; set; }

        public ValmeTixLocation Location { get; set; }

        public int NetworkId { get; set; }
    }
}
