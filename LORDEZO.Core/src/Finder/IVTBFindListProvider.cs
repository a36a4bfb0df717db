using LORDEZO.Core.Services.Finder;

namespace LORDEZO.Core.Finder
{
    /// <summary>
    /// Service provider  interface.
    /// Defines the interface that 
    /// find manager or list objects should implement 
    /// to be compatible with ELSAVIAManager
    /// </summary>
    public interface IVTBFindListProvider
    {
        /// <summary>
        /// Select the referenced element in the find list
        /// </summary>
        /// <param name="reference"></param>
        void SelectFindData(ELSAVIAReference reference);
    }
}
