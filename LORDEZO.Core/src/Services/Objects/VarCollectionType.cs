/*
 * Variable collection kinds; vctGlobal is 0, the default value.
 */
namespace LORDEZO.Core.Services.Objects
{
    public enum VarCollectionType
    {
        vctGlobal,
        vctSDO,
        vctProperty
    }
}
