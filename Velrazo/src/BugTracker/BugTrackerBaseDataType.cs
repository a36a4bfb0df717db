namespace Velrazo.BugTracker
{
    /// <summary>
    /// Kind of report sent by the bug tracker.
    /// </summary>
    public enum BugTrackerBaseDataType
    {
        dtBug,
        dtSuggestion
    }
}
