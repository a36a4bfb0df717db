using LORDEZO.Core.Project.Variables;

namespace LORDEZO.DocumentViews.Variables
{
    /// <summary>
    /// Entry of the bit variables combo: a variable that can hold bits, shown by its name.
    /// </summary>
    public class ELSAVIABitVariablesComboboxItem
    {
        public ELSAVIABitVariablesComboboxItem(ELSAVIAVectorVariable variable)
        {
            Variable = variable;
        }

        public ELSAVIAVectorVariable Variable { get; private set; }

        public override string ToString()
        {
            return Variable.Parent == null ? Variable.Name : Variable.Parent.Name;
        }
    }
}
