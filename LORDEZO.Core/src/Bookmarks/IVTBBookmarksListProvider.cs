namespace LORDEZO.Core.Bookmarks
{
    /// <summary>
    /// Service provider  interface.
    /// Defines the interface that 
    /// bookmarks manager or list objects should implement 
    /// to be compatible with ELSAVIAManager
    /// </summary>
    public interface IVTBBookmarksListProvider
    {
        /// <summary>
        /// Select the referenced element in the bookmarks list
        /// </summary>
        /// <param name="reference"></param>
        void SelectBookmark(ELSAVIAReference reference);

    }
}
