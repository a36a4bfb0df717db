namespace LORDEZO.Core.ELSAVIAApplication
{
    /// <summary>
    /// Command ids of the document views, the same numbers as <see cref="LORDEZO.Debugger.ELSAVIADebugCommands"/>.
    /// </summary>
    public enum ViewCommand
    {
        DeleteVariable = 6,
        Refresh = 10,
        TurnOn = 11
    }
}
