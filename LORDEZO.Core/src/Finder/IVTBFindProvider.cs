/*
 * Contract that takes references one at a time and can clear them.
 */
using LORDEZO.Core.Services.Finder;

namespace LORDEZO.Core.Finder
{
    public interface IVTBFindProvider
    {
        void AddReference(ELSAVIAReference re);
        void Clear();
    }
}
