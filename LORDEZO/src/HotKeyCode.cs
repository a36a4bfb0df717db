namespace LORDEZO
{
    public enum HotKeyCode
    {
        /// <summary>
        /// Values are distinct single bits, so they can be combined as flags.
        /// </summary>
        FindInProject = 0x00000001,
        ReplaceInProject = 0x00000002
    }
}
