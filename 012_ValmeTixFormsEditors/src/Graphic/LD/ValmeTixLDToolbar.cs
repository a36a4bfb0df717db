namespace ValmeTix.Forms.Editors.Graphic.LD
{
    /// <summary>
    /// Adds contacts, coils and jumps to the selected network of a ladder POU.
    /// </summary>
    public class ValmeTixLDToolbar : ValmeTixEditorToolbar
    {
        public ValmeTixLDToolbar()
        {
            AddCommand("| |", "Contatto", ValmeTixGraphCommand.Contact);
            AddCommand("|/|", "Contatto negato", ValmeTixGraphCommand.NegatedContact);
            AddCommand("|P|", "Contatto fronte positivo", ValmeTixGraphCommand.PositiveContact);
            AddCommand("|N|", "Contatto fronte negativo", ValmeTixGraphCommand.NegativeContact);
            AddCommand("( )", "Bobina", ValmeTixGraphCommand.Coil);
            AddCommand("(/)", "Bobina negata", ValmeTixGraphCommand.NegatedCoil);
            AddCommand("(S)", "Bobina set", ValmeTixGraphCommand.SetCoil);
            AddCommand("(R)", "Bobina reset", ValmeTixGraphCommand.ResetCoil);
            AddCommand(">>", "Salto", ValmeTixGraphCommand.Jump);
        }
    }
}
