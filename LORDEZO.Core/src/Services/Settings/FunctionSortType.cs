/*
 * Function sort choices; NoOrder is 0, the default value.
 */
namespace LORDEZO.Core.Services.Settings
{
    public enum FunctionSortType
    {
        NoOrder,
        Name,
        Module
    }
}
