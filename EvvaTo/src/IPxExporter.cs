namespace EvvaTo
{
    /// <summary>
    /// A library generator that PxBuild runs for the EXPORT task.
    /// </summary>
    public interface IPxExporter
    {
        bool Init(PxBuildFileManager cfg, IPxVerbose verb);
        bool Build(IPxVerbose verb);

        event BuildExporting BuildExporting;
        event BuildExported BuildExported;
        event BuildExportFailed BuildExportFailed;
    }
}
