namespace ValmeTix.Forms.Editors.Graphic
{
    /// <summary>
    /// Adds, inserts, removes and labels the networks of a graphic POU.
    /// </summary>
    public class ValmeTixNetworksToolbar : ValmeTixEditorToolbar
    {
        public ValmeTixNetworksToolbar()
        {
            AddCommand("+Net", "Aggiungi network", ValmeTixGraphCommand.AddNetwork);
            AddCommand("Ins", "Inserisci network", ValmeTixGraphCommand.InsertNetwork);
            AddCommand("-Net", "Elimina network", ValmeTixGraphCommand.RemoveNetwork);
            AddCommand("Label", "Etichetta del network", ValmeTixGraphCommand.NetworkLabel);
        }
    }
}
