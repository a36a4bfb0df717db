namespace EvvaTo
{
    /// <summary>
    /// A compiler that PxBuild runs for the COMPILE task.
    /// </summary>
    public interface IPxCompiler
    {
        PxBuildErrorList Errors { get; }
        PxBuildErrorList Warnings { get; }
        PxBuildErrorList Logs { get; }

        bool Compile(PxBuildFileManager cfg, IPxVerbose verb);

        event CompileStarting CompileStarting;
        event CompileMessage CompileMessage;
        event CompileTeminated CompileTeminated;
        event CompileFailed CompileFailed;
    }
}
