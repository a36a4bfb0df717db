namespace LORDEZO.DataExporter
{
    /// <summary>
    /// Kind of file that an export writes.
    /// </summary>
    public enum ExporterType
    {
        TextFile,
        TargetFile,
        SpreadsheetFile,
        HTML
    }

    /// <summary>
    /// Order of the parameters: by id (Default), group, name or display name.
    /// </summary>
    public enum SortType
    {
        Default,
        Group,
        Name,
        DisplayName
    }

    /// <summary>
    /// Kind of a target message.
    /// </summary>
    public enum MsgType
    {
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// Raised with the record selected in a page of the data exporter.
    /// </summary>
    public delegate void ItemSelected(object sender, object data);
}
