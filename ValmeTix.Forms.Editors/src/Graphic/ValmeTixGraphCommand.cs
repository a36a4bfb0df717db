namespace ValmeTix.Forms.Editors.Graphic
{
    /// <summary>
    /// Commands of the graphic editors, the numbers that the toolbars send and MenageCommand takes.
    /// Delete is the host's own delete command.
    /// </summary>
    public enum ValmeTixGraphCommand
    {
        Delete = 6,

        AddNetwork = 100,
        InsertNetwork = 101,
        RemoveNetwork = 102,
        NetworkLabel = 103,

        EditName = 110,
        ChangeType = 111,

        Contact = 120,
        Coil = 121,
        Jump = 122
    }
}
