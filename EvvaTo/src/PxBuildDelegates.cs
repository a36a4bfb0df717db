/*
 * Declares the event handler signatures of the build pipeline: build, compile and link each have a
 * starting, message, terminated and failed handler taking the sender and that stage's event
 * arguments, and export has three.
 */
namespace EvvaTo
{
    public delegate void BuildStarting(object sender, BuildEventArgs e);
    public delegate void BuildMessage(object sender, BuildEventArgs e);
    public delegate void BuildTeminated(object sender, BuildEventArgs e);
    public delegate void BuildFailed(object sender, BuildEventArgs e);

    public delegate void CompileStarting(object sender, CompilerEventArgs e);
    public delegate void CompileMessage(object sender, CompilerEventArgs e);
    public delegate void CompileTeminated(object sender, CompilerEventArgs e);
    public delegate void CompileFailed(object sender, CompilerEventArgs e);

    public delegate void LinkStarting(object sender, LinkEventArgs e);
    public delegate void LinkMessage(object sender, LinkEventArgs e);
    public delegate void LinkTeminated(object sender, LinkEventArgs e);
    public delegate void LinkFailed(object sender, LinkEventArgs e);

    /// <summary>
    /// Export handlers carry BuildEventArgs, the same arguments as the whole build, and export has
    /// no message handler.
    /// </summary>
    public delegate void BuildExporting(object sender, BuildEventArgs e);
    public delegate void BuildExported(object sender, BuildEventArgs e);
    public delegate void BuildExportFailed(object sender, BuildEventArgs e);
}
