/*
 * Declares a single-method output sink that receives error text as plain strings.
 */
namespace LORDEZO.Core.Services.Target
{
    public interface IVTBTargetManagerOutput
    {
        void PrintErrorString(string text);
    }
}
