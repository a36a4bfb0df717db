namespace EvvaTo
{
    /// <summary>
    /// Base of the library generators: keeps the build configuration and the message sink that
    /// Init receives, and raises the export events.
    /// </summary>
    public abstract class PxExporterBase : IPxExporter
    {
        protected PxBuildFileManager _cfg;
        protected IPxVerbose _verb = new PxBuildVerbose();

        public abstract bool Init(PxBuildFileManager cfg, IPxVerbose verb);
        public abstract bool Build(IPxVerbose verb);

        public event BuildExporting BuildExporting;
        public event BuildExported BuildExported;
        public event BuildExportFailed BuildExportFailed;

        protected void RaiseBuildExporting(BuildEventArgs e)
        {
            if (BuildExporting != null)
                BuildExporting(this, e);
        }

        protected void RaiseBuildExported(BuildEventArgs e)
        {
            if (BuildExported != null)
                BuildExported(this, e);
        }

        protected void RaiseBuildExportFailed(BuildEventArgs e)
        {
            if (BuildExportFailed != null)
                BuildExportFailed(this, e);
        }
    }
}
