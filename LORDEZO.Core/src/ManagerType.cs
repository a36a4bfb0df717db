/*
 * Manager kinds; mtNULL is 0, the default value.
 */
namespace LORDEZO.Core
{
    public enum ManagerType
    {
        mtNULL,
        mtPROJECT,
        mtVARIABLES,
        mtOBJECTS,
        mtPAGES
    }
}
