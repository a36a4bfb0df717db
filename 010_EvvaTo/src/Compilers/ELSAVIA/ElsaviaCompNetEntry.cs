// Stand-in, until the compiler front end (ElsaviaCompNet.cs, .2.cs and .3.cs, left out of the
// build in EvvaTo.csproj) is completed: it holds only the entry members that ELSAVIACompiler
// calls, and fnVtbcomp reports that the front end is missing instead of compiling.
namespace EvvaTo.Compilers.ELSAVIA
{
    public partial class ElsaviaCompNet
    {
        public PxBuildErrorList MyErrors { get; } = new PxBuildErrorList();
        public PxBuildErrorList MyWarnings { get; } = new PxBuildErrorList();

        public bool fnVtbcomp(PxBuildFileManager cfg, IPxVerbose verb, out PxBuildErrorList errors, out PxBuildErrorList warnings, ref int nCountSource)
        {
            MyErrors.Add(new PxBuildError(-1, "The ELSAVIA compiler front end is not in this build", "", "", -1));
            errors = MyErrors;
            warnings = MyWarnings;
            return false;
        }

        public void ResetStreams()
        {
        }
    }
}
