namespace EvvaTo
{
    /// <summary>
    /// A linker that PxBuild runs for the LINK task.
    /// </summary>
    public interface IPxLinker
    {
        PxBuildErrorList Errors { get; }
        PxBuildErrorList Warnings { get; }
        PxBuildErrorList Logs { get; }

        bool Link(PxBuildFileManager cfg, IPxVerbose verb);

        event LinkStarting LinkStarting;
        event LinkMessage LinkMessage;
        event LinkTeminated LinkTeminated;
        event LinkFailed LinkFailed;
    }
}
