namespace LORDEZO.Core.Plugins
{
    /// <summary>
    /// The member order fixes the numeric values.
    /// </summary>
    public enum ExtensionType
    {
        CommandLine,
        View,
        Panel,
        CodeExporter,
        Command
    }

    /// <summary>
    /// ecNull is 0 and means no command.
    /// </summary>
    public enum ELSAVIAExtensionCommand
    {
        ecNull,
        ecUndo,
        ecRedo,
        ecCut,
        ecCopy,
        ecPaste,
        ecDelete,
        ecSelectAll,
        ecFind,
        ecGoto,
        ecSave,
        ecDebug,
        ecCommentSelection,
        ecObjectBrowserData,
        ecAddNewPOU,
        ecReplaceTerminated
    }
}
