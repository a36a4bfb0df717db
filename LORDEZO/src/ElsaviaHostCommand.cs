using LORDEZO.Core.Plugins;

namespace LORDEZO
{
    /// <summary>
    /// Comandi che la MainForm invia ai documenti (ExecCommand), con i codici di ELSAVIAExtensionCommand.
    /// </summary>
    public enum ElsaviaHostCommand
    {
        Find = ELSAVIAExtensionCommand.ecFind,
        GotoPosition = ELSAVIAExtensionCommand.ecGoto,
        ProjectChanged = ELSAVIAExtensionCommand.ecReplaceTerminated
    }
}
