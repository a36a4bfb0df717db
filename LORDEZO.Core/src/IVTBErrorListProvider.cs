namespace LORDEZO.Core
{
    /// <summary>
    /// Service provider  interface.
    /// Defines the interface that 
    /// error manager or list objects should implement 
    /// to be compatible with ELSAVIAManager
    /// </summary>
    public interface IVTBErrorListProvider
    {
        /// <summary>
        /// Select the referenced element in the error list
        /// </summary>
        /// <param name="reference"></param>
        void SelectErrorData(ELSAVIAReference reference);

    }
}
