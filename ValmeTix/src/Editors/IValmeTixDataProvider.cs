namespace ValmeTix.Editors
{
    /// <summary>
    /// Supplies variables to an editor; variables are passed as untyped objects the provider itself
    /// produced.
    /// </summary>
    public interface IValmeTixDataProvider
    {
        object SelectVariable();
        string GetVariableName(object obj);

        /// <summary>
        /// Create object based on instertType
        /// </summary>
        object CreateObject(int typ);
        /// <summary>
        /// Get variable value from object
        /// </summary>
        object GetVariableValue(object obj);
    }
}
