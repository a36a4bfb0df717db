/*
 * Adds Load and Save overloads that take an object instead of a path.
 */
namespace LORDEZO.Core.Plugins
{
    public interface IVTBDocumentViewExtension2 : IVTBDocumentViewExtension, IVTBViewExtension, IVTBExtension
    {
        bool Load(object obj);
        void Save(object obj);
    }
}
