namespace LORDEZO.Forms.Dialogs
{
    /// <summary>
    /// Tools > Plug-ins: the name MainForm uses for the plug-ins list of LORDEZO.Core.
    /// </summary>
    public class ELSAVIAPluginsManagerForm : LORDEZO.Core.Plugins.PluginsManagerForm
    {
    }
}
