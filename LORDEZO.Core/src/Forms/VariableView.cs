using System.Windows.Forms;

namespace LORDEZO.Core.Forms
{
    /// <summary>
    /// Classe interna per la definizione delle informazioni gestite nelle liste di variabili proposte in automatico dall'editor
    /// </summary>
    public class VariableItem
    {
        /// <summary>
        /// Parameterless constructor leaves Name and Description null until they are set.
        /// </summary>
        public VariableItem() { }
        public VariableItem(string name, string descr) { this.Name = name; this.Description = descr; }
        public VariableItem(string name, string varType, string descr) : this(name, descr) { this.VarType = varType; }

        public string Name { get; set; }
        public string VarType { get; set; }
        public string Description { get; set; }
    }
    /// <summary>
    /// Classe interna per la definizione delle informazioni gestite nelle liste di funzioni proposte in automatico dall'editor
    /// </summary>
    public class FunctionItem
    {
        public FunctionItem() { }
        public FunctionItem(string name, string descr) { this.Name = name; this.Description = descr; }

        public string Name { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Classe interna per la definizione delle informazioni gestite nelle liste di variabili e funzioni proposte in automatico dall'editor
    /// </summary>
    public class ELSAVIAObjectItem
    {
        /// <summary>
        /// The wrapped object is kept as Tag; the suggestion list gets its display text from
        /// ToString.
        /// </summary>
        public ELSAVIAObjectItem(LORDEZO.Core.Services.Objects.ELSAVIAObject obj) { this.Tag = obj; }

        public Services.Objects.ELSAVIAObject Tag { get; set; }
        /// <summary>
        /// Shows the object's name in the suggestion list, or "n/a" when no object is attached, so
        /// a null Tag never throws.
        /// </summary>
        public override string ToString()
        {
            if (this.Tag == null)
                return "n/a";
            return this.Tag.Name;
        }
    }
}
