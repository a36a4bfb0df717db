namespace EldeTro
{
    /// <summary>
    /// Supplies the project's defines to the CANopen output (EldeTroService.Provider).
    /// </summary>
    public interface IPxProtocolProvider
    {
        /// <summary>
        /// Returns the value that the project defines for defString.
        /// </summary>
        string GetDefineValue(string defString);
    }
}
