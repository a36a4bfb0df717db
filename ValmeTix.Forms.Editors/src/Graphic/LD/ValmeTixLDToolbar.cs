namespace ValmeTix.Forms.Editors.Graphic.LD
{
    /// <summary>
    /// Adds contacts, coils and jumps to the selected network of a ladder POU (their kind is changed
    /// with the graph toolbar).
    /// </summary>
    public class ValmeTixLDToolbar : ValmeTixEditorToolbar
    {
        public ValmeTixLDToolbar()
        {
            AddCommand("| |", "Contatto", ValmeTixGraphCommand.Contact);
            AddCommand("( )", "Bobina", ValmeTixGraphCommand.Coil);
            AddCommand(">>", "Salto", ValmeTixGraphCommand.Jump);
        }
    }
}
