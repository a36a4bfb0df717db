namespace LORDEZO.Debugger
{
    /// <summary>
    /// What a debugger is created for: the code generation, a develop-debug build or a download.
    /// </summary>
    public static class ELSAVIADebugSourceType
    {
        public const int Compiler = 0;
        public const int Build = 1;
        public const int Download = 2;
    }
}
