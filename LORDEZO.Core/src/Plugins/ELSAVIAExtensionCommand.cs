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
        Command,
        /// <summary>
        /// The document views are view extensions: Document names the same value as View.
        /// </summary>
        Document = View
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
