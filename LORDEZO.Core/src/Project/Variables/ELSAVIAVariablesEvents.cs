/*
 * Add, modify and remove take ELSAVIAVariablesManagerEventArgs, while VariableTypesModified and
 * VariablesModified take plain System.EventArgs and carry no variable.
 */
namespace LORDEZO.Core.Project.Variables
{
    public delegate void VariableAdded(object sender, ELSAVIAVariablesManagerEventArgs e);

    public delegate void VariableModified(object sender, ELSAVIAVariablesManagerEventArgs e);

    public delegate void VariableRemoved(object sender, ELSAVIAVariablesManagerEventArgs e);

    public delegate void VariableTypesModified(object sender, System.EventArgs e);

    public delegate void VariablesModified(object sender, System.EventArgs e);
}
