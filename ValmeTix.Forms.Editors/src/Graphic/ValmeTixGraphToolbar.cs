namespace ValmeTix.Forms.Editors.Graphic
{
    /// <summary>
    /// Changes and removes the selected element of a graphic POU.
    /// </summary>
    public class ValmeTixGraphToolbar : ValmeTixEditorToolbar
    {
        public ValmeTixGraphToolbar()
        {
            AddCommand("Nome", "Modifica il nome", ValmeTixGraphCommand.EditName);
            AddCommand("Tipo", "Cambia il tipo", ValmeTixGraphCommand.ChangeType);
            AddCommand("Del", "Elimina", ValmeTixGraphCommand.Delete);
        }
    }
}
